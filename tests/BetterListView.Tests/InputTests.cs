/*
 * Simulates mouse, keyboard and wheel input on a TestListView by calling its protected On*
 * handlers, directly or by reflection, and checks the resulting events and state. The tests cover
 * hit testing and hover, click and key selection, checking, activation, drag selection, scrolling,
 * the context menu, column sorting, resizing, reordering and group collapsing. Modifier keys are
 * faked by writing Mono's X11 keyboard state table for the length of one click.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ComponentOwl.BetterListView;
using Xunit;

namespace BetterListView.Tests
{
	public class InputTests
	{
		/// <summary>
		/// Static is needed for the static Keyboard field read in ClickWith, and Instance for the
		/// handlers and the key table.
		/// </summary>
		private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

		private static void Call(Control control, string method, EventArgs e) => typeof(Control).GetMethod(method, Any).Invoke(control, new object[] { e });

		private static Point Center(Rectangle r) => new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);

		/// <summary>Clicks holding Shift (0x10) or Ctrl (0x11) in Mono's key state.</summary>
		private static void ClickWith(TestListView lv, int key, Point point)
		{
			object keyboard = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", Any).GetValue(null);
			var state = (byte[])keyboard.GetType().GetField("key_state_table", Any).GetValue(keyboard);
			// Only this one entry changes, and only for this click; clearing it afterwards keeps
			// later clicks unmodified.
			state[key] = 0x80;
			lv.Click(point);
			state[key] = 0;
		}

		private static void Drag(TestListView lv, Point from, Point to)
		{
			lv.MouseDownAt(from);
			lv.MouseMoveTo(to, MouseButtons.Left);
			lv.MouseUpAt(to);
		}

		[Fact]
		public void HitTestAndHover()
		{
			using (var lv = new TestListView())
			{
				var hits = new List<object>();
				// Records the item under the pointer, or the column header when no item was hit.
				lv.HitTestChanged += (s, e) => hits.Add((object)e.HitTestInfoNew.Item ?? e.HitTestInfoNew.ColumnHeader);
				lv.ItemMouseHover += (s, e) => hits.Add(e.SubItem);
				// At (300, 10) the pointer is in the header over the third column, which spans x
				// 250 to 350 after column widths of 150 and 100.
				lv.MouseMoveTo(new Point(300, 10));
				lv.MouseMoveTo(lv.LabelPoint(lv.Items[1]));
				// The repeated move changes no hit, so only one Items[1] entry is expected from
				// HitTestChanged.
				lv.MouseMoveTo(lv.LabelPoint(lv.Items[1]));
				// Hover is raised later through the message loop, so events are pumped for up to
				// 100 rounds of 20 ms until three hits are seen.
				for (int i = 0; i < 100 && hits.Count < 3; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
				Assert.Equal(new object[] { lv.Columns[2], lv.Items[1], lv.Items[1].SubItems[0] }, hits);
			}
		}

		[Fact]
		public void ClicksSelect()
		{
			using (var lv = new TestListView())
			{
				var items = lv.Items;
				lv.Click(lv.LabelPoint(items[1]));
				ClickWith(lv, 0x10, lv.LabelPoint(items[3]));
				Assert.Equal(items.Skip(1).Take(3), lv.SelectedItems);
				// Ctrl-click toggles item 2 out of the range 1 to 3 while still moving the focus
				// to it.
				ClickWith(lv, 0x11, lv.LabelPoint(items[2]));
				Assert.Equal(new[] { items[1], items[3] }, lv.SelectedItems);
				Assert.Same(items[2], lv.FocusedItem);
				lv.Click(new Point(200, 250));
				Assert.Empty(lv.SelectedItems);
			}
		}

		[Fact]
		public void KeysMoveFocus()
		{
			using (var lv = new TestListView())
			{
				var items = lv.Items;
				lv.KeyDownOf(Keys.Home);
				lv.KeyDownOf(Keys.Down);
				Assert.Equal(new[] { items[1] }, lv.SelectedItems);
				// Focus was on item 1, so Shift+End extends the selection to items 1 to 4 and
				// leaves focus on the last item, from where the circular Down wraps to item 0.
				lv.KeyDownOf(Keys.End | Keys.Shift);
				Assert.Equal(items.Skip(1), lv.SelectedItems);
				lv.CircularSelection = true;
				lv.KeyDownOf(Keys.Down);
				Assert.Equal(new[] { items[0] }, lv.SelectedItems);
				lv.KeyDownOf(Keys.A | Keys.Control);
				Assert.Equal(5, lv.SelectedItems.Count);
			}
		}

		[Fact]
		public void CheckBoxAndSpaceToggle()
		{
			using (var lv = new TestListView())
			{
				lv.CheckBoxes = BetterListViewCheckBoxes.TwoState;
				var items = lv.Items;
				// Cancelling the check for item 1 leaves only item 0 checked after both checkbox
				// clicks.
				lv.ItemCheck += (s, e) => e.Cancel = e.Item == items[1];
				lv.Click(Center(items[0].bounds.BoundsCheckBox));
				lv.Click(Center(items[1].bounds.BoundsCheckBox));
				Assert.Equal(new[] { items[0] }, lv.CheckedItems);
				lv.Click(lv.LabelPoint(items[0]));
				lv.KeyDownOf(Keys.Space);
				Assert.Empty(lv.CheckedItems);
			}
		}

		[Fact]
		public void MouseAndEnterActivate()
		{
			using (var lv = new TestListView())
			{
				var activated = new List<BetterListViewItem>();
				lv.ItemActivate += (s, e) => activated.Add(e.Item);
				Point point = lv.LabelPoint(lv.Items[2]);
				lv.Click(point);
				// Only the double-click and Enter activate item 2; the first single click adds
				// nothing until Activation is OneClick.
				Call(lv, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, point.X, point.Y, 0));
				lv.KeyDownOf(Keys.Enter);
				lv.Activation = ItemActivation.OneClick;
				lv.Click(lv.LabelPoint(lv.Items[3]));
				Assert.Equal(new[] { lv.Items[2], lv.Items[2], lv.Items[3] }, activated);
			}
		}

		[Fact]
		public void DragSelection()
		{
			using (var lv = new TestListView())
			{
				int before = 0;
				lv.BeforeDragSelection += (s, e) => before++;
				// Dragging from (200, 250) up to item 2's label selects item 2 and every item
				// after it.
				Drag(lv, new Point(200, 250), lv.LabelPoint(lv.Items[2]));
				Assert.Equal(1, before);
				Assert.Equal(lv.Items.Skip(2), lv.SelectedItems);
			}
		}

		[Fact]
		public void ReadOnlyStartsNoDragSelection()
		{
			using (var lv = new TestListView())
			{
				int before = 0;
				lv.BeforeDragSelection += (s, e) => before++;
				lv.Click(new Point(200, 250));
				lv.ReadOnly = true;
				Drag(lv, lv.LabelPoint(lv.Items[1]), lv.LabelPoint(lv.Items[3]));
				Assert.Equal(0, before);
				Assert.Empty(lv.SelectedItems);
			}
		}

		[Fact]
		public void WheelScrolls()
		{
			using (var lv = new TestListView(50))
			{
				int row = lv.Items[1].bounds.BoundsOuter.Top - lv.Items[0].bounds.BoundsOuter.Top;
				// A delta of -120 is one wheel notch down; the test expects it to scroll by two
				// rows, e.g. a value of 40 for rows 20 pixels apart.
				Call(lv, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 100, -120));
				Assert.Equal(2 * row, lv.vScrollBar.Value);
			}
		}

		[Fact]
		public void ContextMenu()
		{
			using (var lv = new TestListView())
			{
				int shown = 0;
				lv.ContextMenuStrip = new ContextMenuStrip();
				// ++shown > 0 is always true, so every opening is counted and then cancelled
				// before the menu shows.
				lv.ContextMenuStrip.Opening += (s, e) => e.Cancel = ++shown > 0;
				Point point = lv.LabelPoint(lv.Items[1]);
				lv.MouseDownAt(point, MouseButtons.Right);
				lv.MouseUpAt(point, MouseButtons.Right);
				lv.KeyDownOf(Keys.Apps);
				Assert.Equal(2, shown);
				Assert.Same(lv.Items[1], lv.SelectedItems.Single());
			}
		}

		[Fact]
		public void HeaderClicksSort()
		{
			using (var lv = new TestListView())
			{
				int clicks = 0;
				lv.HeaderStyle = BetterListViewHeaderStyle.Sortable;
				lv.ColumnClick += (s, e) => clicks++;
				lv.ColumnClicked += (s, e) => clicks += 10;
				// (50, 10) is in the first column's header; two clicks sort ascending then
				// descending, putting "Item 4" first, and each click adds 1 + 10 to clicks, giving
				// 22.
				lv.Click(new Point(50, 10));
				lv.Click(new Point(50, 10));
				Assert.Equal("Item 4", lv.Items[0].Text);
				Assert.Equal(22, clicks);
				lv.BeforeItemSort += (s, e) => e.Cancel = true;
				// With the sort cancelled, the third click leaves the descending order in place.
				lv.Click(new Point(50, 10));
				Assert.Equal(BetterListViewSortOrder.Descending, lv.sortList.Single().Value);
			}
		}

		[Fact]
		public void BorderDragAndDoubleClickResize()
		{
			using (var lv = new TestListView())
			{
				var widths = new List<int>();
				lv.ColumnWidthChanging += (s, e) => widths.Add(e.NewWidth);
				lv.ColumnWidthChanged += (s, e) => widths.Add(-e.NewWidth);
				// The first column's right border is at x 150; dragging it to 180 reports 180
				// while changing and, negated, once more when changed.
				Drag(lv, new Point(150, 10), new Point(180, 10));
				Assert.Equal(new[] { 180, -180 }, widths);
				// Double-clicking the moved border sizes the column to fit the short "Item n"
				// texts.
				Call(lv, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 180, 10, 0));
				Assert.InRange(lv.Columns[0].Width, 40, 120);
			}
		}

		[Fact]
		public void HeaderDragReorders()
		{
			using (var lv = new TestListView())
			{
				lv.ColumnReorderMode = BetterListViewColumnReorderMode.Enabled;
				int reordered = -1;
				lv.ColumnReordered += (s, e) => reordered = e.NewIndex;
				// Dropping the first header past the last column moves it to index 2, so its cells
				// start at x 200, after the two 100-pixel columns.
				Drag(lv, new Point(50, 10), new Point(380, 10));
				Assert.Equal(2, reordered);
				Assert.Equal(200, lv.Items[0].bounds.SubItemBounds[0].Left);
			}
		}

		[Fact]
		public void GroupsCollapseAndExpand()
		{
			using (var lv = new TestListView())
			{
				var group = lv.Groups.Add("Group");
				lv.ShowGroups = true;
				lv.Items[0].Group = group;
				var events = new List<bool>();
				lv.GroupCollapse += (s, e) => events.Add(false);
				lv.GroupExpand += (s, e) => events.Add(true);
				lv.Click(Center(group.bounds.BoundsExpandButton));
				// Clicking the group text focuses the group, so Right expands it again.
				lv.Click(Center(group.bounds.BoundsText));
				lv.KeyDownOf(Keys.Right);
				Assert.Equal(new[] { false, true }, events);
			}
		}
	}
}
