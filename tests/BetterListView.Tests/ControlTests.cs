/*
 * xUnit tests that build a TestListView, change its properties and check the outcome in three
 * ways. Event handlers append to a log that is compared with one joined string, rendered bitmaps
 * are probed pixel by pixel through Shows, and layout bounds and indices are read directly. The
 * expected strings show a default list of five items, Item 0 to Item 4, and a larger one when a
 * count is passed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ComponentOwl.BetterListView;
using Xunit;

namespace BetterListView.Tests
{
	public class ControlTests
	{
		/// <summary>
		/// Each call renders a fresh bitmap and scans a width x height block from (x, y) row by
		/// row, with index % width as the column and index / width as the row. It returns true at
		/// the first exact ARGB match. Example: width 2 and height 1 check (x, y) and (x + 1, y).
		/// </summary>
		static bool Shows(TestListView lv, int x, int y, Color color, int width = 1, int height = 1)
		{
			using Bitmap bitmap = lv.Render();
			for (int index = 0; index < width * height; index++) if (bitmap.GetPixel(x + index % width, y + index / width).ToArgb() == color.ToArgb()) return true;
			return false;
		}

		[Fact]
		public void ViewsLayOutGridsAndTiles()
		{
			using var lv = new TestListView();
			var log = new List<object>();
			// The log records each view transition followed by item 1's Y after the switch.
			lv.ViewChanged += (_, e) => log.Add(e.OldView + ">" + e.NewView);
			lv.TileSize = new Size(120, 60);
			foreach (var view in new[] { BetterListViewView.SmallIcon, BetterListViewView.Tile })
			{
				lv.View = view;
				log.Add(lv.Items[1].bounds.BoundsOuter.Y);
			}

			var tile = lv.Items[1].bounds;
			// Y 0 in both views means item 1 shares the first row. With 120 x 60 tiles it sits at
			// x 120, and its label ends where the second sub-item's cell begins.
			Assert.True(tile.BoundsOuter == new Rectangle(120, 0, 120, 60) && tile.BoundsLabel.Bottom == tile.SubItemBounds[1].Top);
			Assert.Equal("Details>SmallIcon 0 SmallIcon>Tile 0", string.Join(" ", log));
		}

		[Fact]
		public void GroupsDrawItemsUnderHeaders()
		{
			using var lv = new TestListView();
			var group = lv.Groups.Add("Group");
			lv.Groups.Add("Empty");
			group.ImageIndex = 0;
			lv.Items[0].Group = lv.Items[1].Group = group;
			lv.ShowGroups = true;
			lv.ImageListGroups = new ImageList { Images = { new Bitmap(16, 16) } };
			lv.ForeColorGroups = Color.Blue;
			Rectangle text = group.bounds.BoundsText;
			// Blue anywhere in a 30 px strip of text height at the text start shows that the
			// header text uses ForeColorGroups.
			Assert.True(!group.bounds.BoundsImage.IsEmpty && Shows(lv, text.X, text.Y, Color.Blue, 30, text.Height));
			var drawn = new List<string>();
			lv.DrawGroup += (_, e) => drawn.Add(e.Group.Header + (e.GroupBounds.BoundsExpandButton.IsEmpty ? "" : "+"));
			lv.DrawItem += (_, e) => drawn.Add(e.Item.Text);
			lv.Render().Dispose();
			lv.ShowDefaultGroupHeader = false;
			lv.ShowEmptyGroups = true;
			lv.ShowGroupExpandButtons = false;
			group.IsExpanded = false;
			lv.Render().Dispose();
			// The first render raises both headers, each with a +, before the five items. In the
			// second, the default header is hidden, Empty appears, there is no + without buttons,
			// and the collapsed group's items 0 and 1 are not drawn.
			Assert.Equal("Group+ Default+ Item 0 Item 1 Item 2 Item 3 Item 4 Group Empty Item 2 Item 3 Item 4", string.Join(" ", drawn));
		}

		[Fact]
		public void ForeColorColumnsRepaintsTheShownControl()
		{
			using var lv = new TestListView();
			int invalidated = 0;
			lv.Invalidated += (_, e) => invalidated++;
			lv.ForeColorColumns = Color.Red;
			// Setting the property must raise Invalidated at least once.
			Assert.NotEqual(0, invalidated);
		}

		[Fact]
		public void AppearancePropertiesChangeTheDrawing()
		{
			using var lv = new TestListView();
			int top = lv.ItemArea.Y;
			lv.GridLines = BetterListViewGridLines.Grid;
			lv.ColorGridLines = Color.Red;
			lv.sortList.Add(new KeyValuePair<int, BetterListViewSortOrder>(1, BetterListViewSortOrder.Ascending));
			lv.ColorSortedColumn = Color.Blue;
			// The pixel at x 149 on the top item row shows the red grid line, and (200, 250) shows
			// the blue tint of sorted column 1.
			Assert.True(Shows(lv, 149, top, Color.Red) && Shows(lv, 200, 250, Color.Blue));
			lv.SortedColumnsRowsHighlight = BetterListViewSortedColumnsRowsHighlight.Hide;
			lv.FullRowSelect = false;
			lv.SelectedItems = new[] { lv.Items[0] };
			new TextBox { Parent = lv.Form }.Focus();
			// Hide removes the tint, and turning FullRowSelect off ends the selection before x
			// 150. Moving focus to another control makes the selected pixel at (5, top + 2) white.
			Assert.True(!Shows(lv, 200, 250, Color.Blue) && lv.Items[0].bounds.BoundsSelection.Right < 150 && Shows(lv, 5, top + 2, Color.White));
			lv.HideSelectionMode = BetterListViewHideSelectionMode.GrayedOut;
			// GrayedOut keeps an unfocused selection visible, so that pixel is no longer white.
			Assert.False(Shows(lv, 5, top + 2, Color.White));
			lv.HeaderStyle = BetterListViewHeaderStyle.None;
			var image = new Bitmap(16, 16);
			using (Graphics graphics = Graphics.FromImage(image)) graphics.Clear(Color.Red);
			lv.BackgroundImage = image;
			lv.BackgroundImageLayout = ImageLayout.None;
			lv.BackgroundImageAlignment = ContentAlignment.BottomLeft;
			// HeaderStyle None moves the item area to the top, and the red image aligned
			// BottomLeft with layout None reaches pixel (1, 298).
			Assert.True(lv.ItemArea.Y == 0 && lv.BottomColumnIndex == 2 && Shows(lv, 1, 298, Color.Red));
			lv.BackgroundImageOpacity = 0;
			// At opacity 0, DrawBackground returns before drawing the image.
			Assert.False(Shows(lv, 1, 298, Color.Red));
		}

		[Fact]
		public void SelectionFocusAndChecksRaiseEventsOncePerChange()
		{
			using var lv = new TestListView();
			var log = new List<string>();
			lv.ItemSelectionChanged += (_, e) => log.Add(e.Item.Index + "" + e.IsSelected);
			lv.SelectedIndexChanged += (_, e) => log.Add("index");
			lv.SelectedItemsChanged += (_, e) => log.Add("items");
			lv.FocusedItemChanged += (_, e) => log.Add("focus " + (e.NewFocusedItem?.Text ?? e.NewFocusedGroup.Header));
			lv.ItemCheck += (_, e) => e.Cancel = e.Item.Index == 1;
			lv.ItemCheck += (_, e) => log.Add("check " + e.Item.Index);
			lv.ItemChecked += (_, e) => log.Add("checked " + e.Item.Index);
			lv.CheckedItemsChanged += (_, e) => log.Add("all " + e.CheckedItems.Count);
			var items = lv.Items.ToArray();
			lv.Groups.Add("Group");
			// The same steps run twice. On the second pass the state already matches, so only the
			// focus changes and the vetoed check are logged.
			for (int pass = 0; pass < 2; pass++)
			{
				lv.SelectedItems = new[] { items[0], items[2] };
				lv.FocusedGroup = lv.Groups[0];
				lv.FocusedItem = items[3];
				items[0].Checked = items[1].Checked = true;
				lv.MultiSelect = false;
				log.Add("|");
			}

			// ItemCheck handlers run in order: the first cancels item 1 and the second still logs
			// it, so item 1 gets no ItemChecked. Item 0 is checked and the count becomes 1.
			// MultiSelect false then drops item 2.
			Assert.Equal("0True 2True index items focus Group focus Item 3 check 1 check 0 checked 0 all 1 2False index items | focus Group focus Item 3 check 1 |", string.Join(" ", log));
			Assert.True(lv.CheckedItems.Single() == items[0] && lv.CheckedIndices.Single() == 0);
			// The focus rectangle of item 3 leaves a black pixel within 2 px from x 300 on its top
			// row.
			Assert.True(Shows(lv, 300, items[3].bounds.BoundsOuter.Y, Color.Black, 2));
		}

		[Fact]
		public void ScrollBarsAndBottomElements()
		{
			using var lv = new TestListView(40);
			// Forty items overflow the height, so only the vertical bar shows.
			Assert.True(lv.vScrollBar.Visible && !lv.hScrollBar.Visible);
			lv.HScrollBarDisplayMode = BetterListViewScrollBarDisplayMode.ShowAlways;
			lv.vScrollBar.Value = 30;
			// Scroll value 30 moves every item up by 30 px, and ShowAlways forces the horizontal
			// bar.
			Assert.True(lv.hScrollBar.Visible && lv.Items[0].bounds.BoundsOuter.Y == lv.ItemArea.Y - 30);
			var last = lv.Items.Last(item => item.bounds.BoundsOuter.Y < lv.ItemArea.Bottom);
			lv.Columns[0].Width = 500;
			// The bottom item is the last one starting above the item area's bottom, and the
			// widened column 0 becomes the bottom column.
			Assert.True(lv.BottomItem == last && lv.BottomItemIndex == last.Index && lv.BottomColumn == lv.Columns[0]);
			lv.Groups.Add("First");
			lv.Groups.Add("Second");
			foreach (var item in lv.Items) item.Group = lv.Groups[item.Index > 0 ? 1 : 0];
			lv.ShowGroups = true;
			// Item 0 is in First and the rest are in Second, so the bottom group index is 1.
			Assert.Equal(1, lv.BottomGroupIndex);
			lv.Items.Clear();
			lv.Columns.Clear();
			lv.VScrollBarDisplayMode = BetterListViewScrollBarDisplayMode.Hide;
			// With no items, groups or columns shown, each bottom index is -1, giving a sum of -3.
			Assert.True(!lv.vScrollBar.Visible && lv.BottomItem == null && lv.BottomItemIndex + lv.BottomGroupIndex + lv.BottomColumnIndex == -3);
		}

		[Fact]
		public void SortingFollowsTheSortList()
		{
			using var lv = new TestListView();
			var log = new List<string>();
			// Handlers run in subscription order. The first cancels only while the log is empty,
			// so the first sort call logs "before 1" and returns false.
			lv.BeforeItemSort += (_, e) => e.Cancel = log.Count == 0;
			lv.BeforeItemSort += (_, e) => log.Add("before " + e.SortList.Count);
			lv.AfterItemSort += (_, e) => log.Add(lv.Items[0].Text + lv.Items[4].Text);
			lv.sortList.Add(new KeyValuePair<int, BetterListViewSortOrder>(0, BetterListViewSortOrder.Descending));
			lv.SortVirtual = true;
			Assert.False(lv.TrySortAndUpdateView(false, false));
			// The second call proceeds, and SortVirtual leaves the order as Item 0 to Item 4.
			// Turning SortVirtual off sorts descending by column 0.
			Assert.True(lv.TrySortAndUpdateView(false, false));
			lv.SortVirtual = false;
			Assert.Equal("before 1 before 1 Item 0Item 4 before 1 Item 4Item 0", string.Join(" ", log));
		}

		[Fact]
		public void DataSourceAndDisplayMemberBuildTheItems()
		{
			using var lv = new TestListView();
			var log = new List<string>();
			lv.DataSourceChanged += (_, e) => log.Add("source");
			lv.DisplayMemberChanged += (_, e) => log.Add("member" + lv.Items.Count);
			lv.DisplayMember = "Major";
			var source = new[] { new Version(1, 2), new Version(3, 4) };
			lv.DataSource = source;
			// Assigning the same array again raises no second DataSourceChanged.
			lv.DataSource = source;
			lv.DisplayMember = "Minor";
			// The item texts come before the log entries. member5 is logged while the five default
			// items remain, and DisplayMember Minor rebuilds two items with minors 2 and 4.
			Assert.Equal("2 4 member5 source member2", string.Join(" ", lv.Items.Select(item => item.Text).Concat(log)));
		}

		[Fact]
		public void DesignerSupportAndGuards()
		{
			using var lv = new TestListView();
			var properties = TypeDescriptor.GetProperties(lv);
			lv.FontItems = lv.Font;
			lv.AllowDrop = true;
			foreach (var name in new[] { "FontItems", "AllowDrop" })
			{
				// Each property serializes once set and stops serializing after ResetValue.
				Assert.True(properties[name].ShouldSerializeValue(lv));
				properties[name].ResetValue(lv);
				Assert.False(properties[name].ShouldSerializeValue(lv));
			}

			// EditorService ticks the first entry of the drop-down. This turns LabelEditActivation
			// Default into SingleClick and adds Copy to the drag effects.
			var editor = (UITypeEditor)properties["AllowedDragEffects"].GetEditor(typeof(UITypeEditor));
			Assert.Equal(BetterListViewLabelEditActivation.SingleClick, editor.EditValue(new EditorService(), BetterListViewLabelEditActivation.Default));
			Assert.Equal(DragDropEffects.Copy | lv.AllowedDragEffects, editor.EditValue(new EditorService(), lv.AllowedDragEffects));
			// Each setter rejects its value with ArgumentException: zero width, NaN and a negative
			// delay.
			Assert.Throws<ArgumentException>(() => lv.VScrollBarWidth = 0);
			Assert.Throws<ArgumentException>(() => lv.MouseWheelScrollExtent = float.NaN);
			Assert.Throws<ArgumentException>(() => lv.SearchTimeoutDelay = -1);
		}

		sealed class EditorService : IServiceProvider, IWindowsFormsEditorService
		{
			/// <summary>
			/// It returns itself for any service type, so the editor finds
			/// IWindowsFormsEditorService.
			/// </summary>
			public object GetService(Type serviceType) => this;
			public void CloseDropDown() { }
			/// <summary>
			/// It ticks entry 0 of the list the editor shows, as a user click would.
			/// </summary>
			public void DropDownControl(Control control) => ((CheckedListBox)control).SetItemChecked(0, true);
			public DialogResult ShowDialog(Form dialog) => 0;
		}
	}
}
