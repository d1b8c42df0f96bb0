/*
 * Paints the control in layers: background (with an optional sorted-column tint), then groups,
 * items and grid lines clipped to the item area, then column headers clipped to the header area,
 * and last the overlays (column resize line, insertion mark, drag selection rectangle). Painting
 * walks the precomputed index ranges groupRange, itemRange and columnRange into the visible
 * element lists and uses each element's cached bounds, so layout must be current before a paint.
 * The look of each element is derived at paint time from selection, focusedIndex, mouseState,
 * pressedColumnHeader and dropHighlightItem. Focus changes only invalidate, so the next paint
 * picks up the new look.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace ComponentOwl.BetterListView
{
	public partial class BetterListView
	{
		/// <summary>Column whose header is held down by the mouse, or null.</summary>
		internal BetterListViewColumnHeader pressedColumnHeader;

		/// <summary>Item drawn as drop target, or null.</summary>
		internal BetterListViewItem dropHighlightItem;

		/// <summary>Client x of the line shown while a column is resized.</summary>
		internal int columnResizeLineX;

		/// <summary>Paints background, groups, items, grid lines, column headers, insertion mark and drag selection.</summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics graphics = e.Graphics;
			Rectangle itemArea = this.ItemArea;
			// The first sortList entry is the primary sort; it is matched by column Index among
			// the visible columns, so the result is null when nothing is sorted or that column is
			// hidden.
			BetterListViewColumnHeader sortedColumn = this.sortList.Count == 0 ? null : this.visibleColumns.FirstOrDefault(column => column.Index == this.sortList[0].Key);
			// ShowMultiColumnOnly needs more than one visible column, so a single-column list
			// sorted ascending gets no tint, while ShowAlways tints it.
			bool drawSortedColumn = sortedColumn != null && this.sortList[0].Value != BetterListViewSortOrder.None
				&& (this.sortedColumnsRowsHighlight == BetterListViewSortedColumnsRowsHighlight.ShowAlways || (this.sortedColumnsRowsHighlight == BetterListViewSortedColumnsRowsHighlight.ShowMultiColumnOnly && this.visibleColumns.Count > 1));
			// Takes the column's horizontal extent but only the item area's vertical extent, so
			// the tint never reaches into the header strip.
			Rectangle sortedColumnBounds = sortedColumn == null ? Rectangle.Empty : new Rectangle(sortedColumn.bounds.BoundsOuter.Left, itemArea.Top, sortedColumn.Width, itemArea.Height);
			OnDrawBackground(new BetterListViewDrawBackgroundEventArgs(graphics, ClientRectangle, drawSortedColumn, sortedColumnBounds));

			// Clipping keeps groups and items that are scrolled partly under the header from
			// overdrawing it.
			graphics.SetClip(itemArea);
			// Range ends are inclusive; when End is below Start, nothing is drawn.
			for (int index = this.groupRange.Start; index <= this.groupRange.End; index++)
			{
				BetterListViewGroup group = this.visibleGroups[index];
				// Groups with empty header bounds get neither a background nor a header.
				if (group.bounds.BoundsHeader.IsEmpty) continue;
				// Only the group under the mouse receives the hit locations; every other group
				// gets None and so can never be hot.
				BetterListViewGroupStateInfo groupState = GetGroupState(group, ReferenceEquals(this.mouseState.Group, group) ? this.mouseState.Locations : BetterListViewHitTestLocations.None);
				OnDrawGroupBackground(new BetterListViewDrawGroupBackgroundEventArgs(graphics, group, group.bounds));
				OnDrawGroup(new BetterListViewDrawGroupEventArgs(graphics, group, group.bounds, groupState));
			}

			for (int index = this.itemRange.Start; index <= this.itemRange.End; index++)
			{
				BetterListViewItem item = this.visibleItems[index];
				OnDrawItemBackground(new BetterListViewDrawItemBackgroundEventArgs(graphics, item, item.bounds));
				OnDrawItem(new BetterListViewDrawItemEventArgs(graphics, item, item.bounds, GetItemStateInfo(item), Enabled, Focused, true));
			}

			// Drawn after the items so the lines sit on top of item backgrounds, still inside the
			// item clip.
			DrawGridLines(graphics, itemArea);
			graphics.ResetClip();

			Rectangle headerArea = this.HeaderArea;
			// A header area with no height means there is nothing to draw, so the whole header
			// pass is skipped.
			if (headerArea.Height > 0)
			{
				graphics.SetClip(headerArea);
				// Tracks the outer right edge of the last drawn column; it stays 0 when the range
				// is empty, so the filler below then covers the whole strip.
				int right = 0;
				for (int index = this.columnRange.Start; index <= this.columnRange.End; index++)
				{
					BetterListViewColumnHeader column = this.visibleColumns[index];
					var stateInfo = new BetterListViewColumnHeaderStateInfo(ReferenceEquals(this.mouseState.ColumnHeader, column), ReferenceEquals(this.pressedColumnHeader, column), GetSortOrder(column));
					OnDrawColumnHeaderBackground(new BetterListViewDrawColumnHeaderBackgroundEventArgs(graphics, column, column.bounds, stateInfo));
					OnDrawColumnHeader(new BetterListViewDrawColumnHeaderEventArgs(graphics, column, column.bounds, stateInfo));
					right = column.bounds.BoundsOuter.Right;
				}

				// Fills the strip to the right of the last column with a plain header look, e.g.
				// columns ending at x 300 in a 500 wide header get a filler from 300 to 500.
				if (right < headerArea.Right) PaintHelpers.DrawColumnHeaderBackground(graphics, Rectangle.FromLTRB(right, headerArea.Top, headerArea.Right, headerArea.Bottom), KeyCode.Normal);
				graphics.ResetClip();
			}

			// Drawn without a clip from y 0 to the item area's bottom, so the line crosses both
			// the header and the items.
			if (this.stateInfo.State == BetterListViewState.ColumnResize)
			{
				using (var pen = new Pen(this.colorColumnResizeLine)) graphics.DrawLine(pen, this.columnResizeLineX, 0, this.columnResizeLineX, itemArea.Bottom);
			}

			// The insertion mark is drawn over items and headers alike.
			if (!this.insertionMark.IsEmpty) DrawInsertionMarkAt(graphics, this.insertionMark.Index);
			if (this.stateInfo.State == BetterListViewState.DragSelection)
			{
				graphics.SetClip(itemArea);
				// The rectangle is rebuilt from the current mouse position on every paint, so it
				// tracks the pointer while dragging.
				OnDrawDragSelection(new BetterListViewDrawDragSelectionEventArgs(graphics, DragSelectionRectangle(PointToClient(MousePosition))));
				graphics.ResetClip();
			}

			// The base call raises Paint after the built-in drawing, so handlers of that event
			// draw on top.
			base.OnPaint(e);
		}

		/// <summary>Repaints the selection in its focused look.</summary>
		protected override void OnGotFocus(System.EventArgs e)
		{
			base.OnGotFocus(e);
			Invalidate();
		}

		/// <summary>Repaints the selection in its unfocused look.</summary>
		protected override void OnLostFocus(System.EventArgs e)
		{
			base.OnLostFocus(e);
			Invalidate();
		}

		/// <summary>
		/// Flags combine, so one item can be Selected, Focused and Hot at once. Disabled overrides
		/// hot for the check box, and the check box is hot only when the mouse is over this item's
		/// check box part.
		/// </summary>
		private BetterListViewItemStateInfo GetItemStateInfo(BetterListViewItem item)
		{
			BetterListViewItemState state = BetterListViewItemState.Normal;
			if (this.selection.Contains(item)) state |= BetterListViewItemState.Selected;
			if (ReferenceEquals(this.focusedIndex.Element, item)) state |= BetterListViewItemState.Focused;
			if (ReferenceEquals(this.mouseState.Item, item)) state |= BetterListViewItemState.Hot;
			if (ReferenceEquals(this.dropHighlightItem, item)) state |= BetterListViewItemState.DropHighlight;
			bool hot = ReferenceEquals(this.mouseState.Item, item) && (this.mouseState.Locations & BetterListViewHitTestLocations.CheckBox) != 0;
			CheckBoxState checkBoxState;
			if (!Enabled) checkBoxState = item.Checked ? CheckBoxState.CheckedDisabled : CheckBoxState.UncheckedDisabled;
			else if (item.Checked) checkBoxState = hot ? CheckBoxState.CheckedHot : CheckBoxState.CheckedNormal;
			else checkBoxState = hot ? CheckBoxState.UncheckedHot : CheckBoxState.UncheckedNormal;
			return new BetterListViewItemStateInfo(state, checkBoxState);
		}

		/// <summary>
		/// Only the details view with columns gets grid lines. Vertical lines go one pixel inside
		/// the right edge of every visible column; horizontal lines go on the last pixel row of
		/// each item in itemRange, e.g. a row spanning y 0 to 20 gets its line at y 19.
		/// </summary>
		private void DrawGridLines(Graphics graphics, Rectangle itemArea)
		{
			if (ViewInternal != BetterListViewViewInternal.DetailsColumns || this.gridLines == BetterListViewGridLines.None) return;
			using (var pen = new Pen(this.colorGridLines))
			{
				if (this.gridLines == BetterListViewGridLines.Vertical || this.gridLines == BetterListViewGridLines.Grid)
				{
					foreach (BetterListViewColumnHeader column in this.visibleColumns)
					{
						graphics.DrawLine(pen, column.bounds.BoundsOuter.Right - 1, itemArea.Top, column.bounds.BoundsOuter.Right - 1, itemArea.Bottom);
					}
				}

				if (this.gridLines == BetterListViewGridLines.Horizontal || this.gridLines == BetterListViewGridLines.Grid)
				{
					for (int index = this.itemRange.Start; index <= this.itemRange.End; index++)
					{
						Rectangle row = this.visibleItems[index].bounds.BoundsOuter;
						graphics.DrawLine(pen, row.Left, row.Bottom - 1, row.Right - 1, row.Bottom - 1);
					}
				}
			}
		}

		/// <summary>Draws the insertion mark before the visible item of the given index (or after the last one).</summary>
		private void DrawInsertionMarkAt(Graphics graphics, int index)
		{
			// An index at or past Count means after the last item, and a negative index is clamped
			// to 0. In Details the mark is horizontal across the item's width at its top, or at
			// Bottom-1 of the last item; other views get a vertical mark of the item's height at
			// its left, or at Right-1. For example, with 3 items, index 3 uses item 2 and its
			// Bottom-1.
			if (this.visibleItems.Count == 0) return;
			bool after = index >= this.visibleItems.Count;
			Rectangle bounds = this.visibleItems[after ? this.visibleItems.Count - 1 : System.Math.Max(0, index)].bounds.BoundsOuter;
			bool horizontal = this.view == BetterListViewView.Details;
			Point location = horizontal ? new Point(bounds.Left, after ? bounds.Bottom - 1 : bounds.Top) : new Point(after ? bounds.Right - 1 : bounds.Left, bounds.Top);
			OnDrawInsertionMark(new BetterListViewDrawInsertionMarkEventArgs(graphics, location, horizontal ? bounds.Width : bounds.Height, horizontal, this.colorInsertionMark, Enabled));
		}
	}
}
