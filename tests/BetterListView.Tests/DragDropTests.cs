/*
 * Drives the list's drag-and-drop handlers directly, without a real drag session. Drag builds a
 * DragEventArgs over a chosen item row and invokes the protected Control handler by reflection,
 * and Mark paints the list to read where an insertion mark was drawn. The tests check that
 * starting a drag out raises BeforeDrag and then ItemDrag, and that the list's own items and
 * foreign data get different feedback. They also check that a failing ItemDrop handler is reported
 * through DragDropException and that refused drops change nothing.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ComponentOwl.BetterListView;
using Xunit;

namespace BetterListView.Tests
{
	public class DragDropTests
	{
		/// <summary>Calls a drag method with data over the item row's top or bottom.</summary>
		private static DragEventArgs Drag(TestListView list, string method, object data, int item, bool bottom = false)
		{
			Rectangle row = list.Items[item].bounds.BoundsOuter;
			// Two pixels inside the row's top or bottom edge picks which half of the row the
			// pointer is over; the point is converted to screen coordinates because DragEventArgs
			// carries screen positions.
			Point screen = list.PointToScreen(new Point(10, bottom ? row.Bottom - 2 : row.Top + 2));
			var e = new DragEventArgs(new DataObject(data), 0, screen.X, screen.Y, DragDropEffects.All, DragDropEffects.None);
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { e });
			return e;
		}

		/// <summary>Paints; returns the top of the drawn insertion mark or -1.</summary>
		private static int Mark(TestListView list)
		{
			int top = -1;
			// The handler stays attached after the call, and a paint that draws no mark leaves top
			// at -1.
			list.DrawInsertionMark += (s, e) => top = e.Location.Y;
			list.Render().Dispose();
			return top;
		}

		[Fact]
		public void DragOutRaisesBeforeDragThenItemDrag()
		{
			using (var list = new TestListView())
			{
				string log = "";
				list.AllowDrag = true;
				list.SelectedItems = new[] { list.Items[1] };
				// "Item 1" has six characters, so the first BeforeDrag leaves log at length 6 and
				// cancels; the second makes it twelve and lets the drag go on to ItemDrag.
				list.BeforeDrag += (s, e) => { log += e.Items[0].Text; e.Cancel = log.Length < 7; };
				// Stops before the modal DoDragDrop.
				list.ItemDrag += (s, e) => throw new OperationCanceledException(e.Items[0].Text);
				Point point = list.LabelPoint(list.Items[1]), moved = new Point(point.X + 20, point.Y);
				list.MouseDownAt(point);
				list.MouseMoveTo(moved, MouseButtons.Left);
				Assert.Equal("Item 1", log);
				list.MouseDownAt(point);
				Assert.Equal("Item 1", Assert.Throws<OperationCanceledException>(() => list.MouseMoveTo(moved, MouseButtons.Left)).Message);
			}
		}

		[Fact]
		public void OwnItemsShowTheMarkOtherDataTheHighlight()
		{
			using (var list = new TestListView())
			{
				list.AllowDrop = true;
				// Over the bottom half of row 1 the mark is placed before item 2, so its top
				// equals that row's top.
				Assert.Equal(DragDropEffects.Move, Drag(list, "OnDragOver", new[] { list.Items[3] }, 1, true).Effect);
				Assert.Equal(list.Items[2].bounds.BoundsOuter.Top, Mark(list));
				list.DragDropEffectSetting += (s, e) => e.Effect = DragDropEffects.Copy;
				Assert.Equal(DragDropEffects.Copy, Drag(list, "OnDragOver", "text", 1).Effect);
				Assert.Equal(-1, Mark(list));
				Assert.Same(list.Items[1], list.dropHighlightItem);
			}
		}

		[Fact]
		public void DropRaisesItemDropAndReportsItsException()
		{
			using (var list = new TestListView())
			{
				list.AllowDrop = true;
				BetterListViewItemDropEventArgs drop = null;
				object reported = null;
				list.ItemDrop += (s, e) => { drop = e; throw new InvalidOperationException(); };
				list.DragDropException += (s, e) => reported = e.Exception;
				// Drag returns normally even though the ItemDrop handler throws; the exception
				// arrives through DragDropException instead.
				Drag(list, "OnDragDrop", new[] { list.Items[3] }, 1);
				Assert.Equal((1, list.Items[1], DragDropEffects.Move), (drop.InsertionIndex, drop.TargetItem, drop.Effect));
				Assert.IsType<InvalidOperationException>(reported);
				Assert.Equal(-1, Mark(list));
			}
		}

		[Fact]
		public void RefusedDataOrAllowDropOffLeaveTheControlAsItWas()
		{
			using (var list = new TestListView())
			{
				Drag(list, "OnDragOver", new[] { list.Items[3] }, 1);
				Assert.Equal(-1, Mark(list));
				list.AllowDrop = true;
				Assert.Equal(DragDropEffects.None, Drag(list, "OnDragOver", "text", 1).Effect);
				Assert.Equal(-1, Mark(list));
				Assert.Null(list.dropHighlightItem);
			}
		}
	}
}
