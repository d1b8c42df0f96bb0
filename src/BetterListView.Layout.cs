/*
 * Computes the geometry of the list. LayoutView rebuilds the visible columns, groups and items
 * when the level is Setup or deeper, measures item labels and sizes the header. It then arranges
 * the content repeatedly until the scroll bars it needs are settled, sets the bars and arranges
 * once more at the scroll offset. Arrange gives bounds to columns, group headers and items,
 * shifted by an offset. UpdateVisibleRanges records the index ranges of elements that intersect
 * the view, and HitTest and ViewGroupAt walk only those ranges. EnsureVisible and ScrollBy change
 * only the scroll bar values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ComponentOwl.BetterListView
{
	public partial class BetterListView
	{
		private const int CheckBoxSize = 13;
		private const int Padding = 4;
		private const int GroupSpacing = 6;
		private const int ExpandButtonSize = 11;

		/// <summary>
		/// Rebuilt together with visibleGroups; Arrange indexes it for each visible group, so every
		/// visible group needs an entry.
		/// </summary>
		private readonly Dictionary<BetterListViewGroup, List<BetterListViewItem>> groupItems = new Dictionary<BetterListViewGroup, List<BetterListViewItem>>();
		private int headerHeight;
		/// <summary>
		/// contentSize is the arranged content; viewSize is the item area less the header and any
		/// visible scroll bars.
		/// </summary>
		private Size contentSize;
		private Size viewSize;

		/// <summary>Gets the area where items and groups are shown, in client coordinates.</summary>
		internal Rectangle ItemArea
		{
			// The item area starts below the header; viewSize already excludes the header height.
			get { return new Rectangle(0, this.headerHeight, this.viewSize.Width, this.viewSize.Height); }
		}

		/// <summary>Gets the area of the column headers, in client coordinates.</summary>
		internal Rectangle HeaderArea
		{
			get { return new Rectangle(0, 0, this.viewSize.Width, this.headerHeight); }
		}

		/// <summary>Lays out columns, groups and items to the given depth, sets the scroll bars and the visible ranges.</summary>
		internal override void LayoutView(BetterListViewInvalidationLevel level)
		{
			// Relies on the order of the enum: Setup or deeper rebuilds the visible lists, and
			// MeasureElements or deeper remeasures every item.
			if (level >= BetterListViewInvalidationLevel.Setup) SetupVisibleElements();
			foreach (BetterListViewItem item in this.visibleItems)
			{
				// Below MeasureElements, only invalidated items and items that were never arranged
				// (null bounds) are measured.
				if (level >= BetterListViewInvalidationLevel.MeasureElements || item.state == ElementState.Invalidated || item.bounds == null) MeasureItem(item);
			}

			this.headerHeight = 0;
			if (ColumnsVisible && this.headerStyle != BetterListViewHeaderStyle.None)
			{
				int imageHeight = this.columnImageList != null ? this.columnImageList.ImageSize.Height : 0;
				// For example, a 15 px font with 16 px column images gives a header 26 px high.
				this.headerHeight = Math.Max(FontColumns.Height, imageHeight) + 10;
			}

			// Scroll bars take room from the view; try without them first, then with those the content needs.
			bool showH = this.hScrollBarDisplayMode == BetterListViewScrollBarDisplayMode.ShowAlways;
			bool showV = this.vScrollBarDisplayMode == BetterListViewScrollBarDisplayMode.ShowAlways;
			// Showing one bar shrinks the view and can make the other bar needed. For example,
			// tall content needs a vertical bar, the narrower view then overflows in width, and a
			// third pass confirms both bars. The loop stops once the bars needed match the bars
			// assumed.
			for (int pass = 0; pass < 3; pass++)
			{
				this.viewSize = new Size(Math.Max(0, ClientSize.Width - (showV ? this.vScrollBarWidth : 0)), Math.Max(0, ClientSize.Height - this.headerHeight - (showH ? this.hScrollBarHeight : 0)));
				this.contentSize = Arrange(Point.Empty);
				bool needH = this.hScrollBarDisplayMode == BetterListViewScrollBarDisplayMode.ShowAlways || (this.hScrollBarDisplayMode == BetterListViewScrollBarDisplayMode.ShowIfNeeded && this.contentSize.Width > this.viewSize.Width);
				bool needV = this.vScrollBarDisplayMode == BetterListViewScrollBarDisplayMode.ShowAlways || (this.vScrollBarDisplayMode == BetterListViewScrollBarDisplayMode.ShowIfNeeded && this.contentSize.Height > this.viewSize.Height);
				if (needH == showH && needV == showV) break;
				showH = needH;
				showV = needV;
			}

			// Horizontal arrows step 16 px; vertical arrows step one row.
			SetScrollBar(this.hScrollBar, showH, new Rectangle(0, ClientSize.Height - this.hScrollBarHeight, ClientSize.Width - (showV ? this.vScrollBarWidth : 0), this.hScrollBarHeight), this.contentSize.Width, this.viewSize.Width, 16);
			SetScrollBar(this.vScrollBar, showV, new Rectangle(ClientSize.Width - this.vScrollBarWidth, 0, this.vScrollBarWidth, ClientSize.Height - (showH ? this.hScrollBarHeight : 0)), this.contentSize.Height, this.viewSize.Height, Math.Max(1, RowHeight()));
			// Second arrangement at the scroll offset; items start below the header, so the
			// vertical offset is headerHeight minus the scroll value.
			Arrange(new Point(-this.hScrollBar.Value, this.headerHeight - this.vScrollBar.Value));
			UpdateVisibleRanges();
		}

		private static void SetScrollBar(ScrollBar scrollBar, bool visible, Rectangle bounds, int content, int view, int smallChange)
		{
			// With Maximum set to content-1 and LargeChange set to view, a WinForms bar reaches
			// values 0 to content-view. For example, content 1000 and view 400 give Maximum 999
			// and a top value of 600.
			int maximum = Math.Max(0, content - 1);
			int largeChange = Math.Max(1, view);
			// The old value is clamped into the new range, and a hidden bar resets to 0. When the
			// content is smaller than the view, the Min is negative and the Max lifts it to 0.
			int value = visible ? Math.Max(0, Math.Min(scrollBar.Value, content - view)) : 0;
			scrollBar.Bounds = bounds;
			scrollBar.Maximum = maximum;
			scrollBar.LargeChange = largeChange;
			scrollBar.SmallChange = smallChange;
			scrollBar.Value = value;
			scrollBar.Visible = visible;
		}

		private void SetupVisibleElements()
		{
			// Changing the scroll bars can paint before the ranges are found again; they must not index the cleared lists.
			this.columnRange = this.groupRange = this.itemRange = BetterListViewRange.Empty;
			this.visibleColumns.Clear();
			// Drops columns owned by another control, then appends new columns at the end, keeping
			// the existing order of the rest.
			this.columnOrder.RemoveAll(column => !ReferenceEquals(column.OwnerControl, this));
			this.columnOrder.AddRange(this.columns.Except(this.columnOrder).ToList());
			if (ColumnsVisible) this.visibleColumns.AddRange(this.columnOrder);
			this.visibleGroups.Clear();
			this.visibleItems.Clear();
			this.groupItems.Clear();
			if (this.showGroups)
			{
				foreach (BetterListViewGroup group in this.groups)
				{
					List<BetterListViewItem> items = GetGroupItems(group);
					// Empty groups are shown only with showEmptyGroups. The default group comes
					// last and only when it has items.
					if (items.Count != 0 || this.showEmptyGroups) AddVisibleGroup(group, items);
				}

				List<BetterListViewItem> defaultItems = GetGroupItems(this.defaultGroup);
				if (defaultItems.Count != 0) AddVisibleGroup(this.defaultGroup, defaultItems);
			}
			else
			{
				AddVisibleGroup(this.defaultGroup, this.itemCollection.ToList());
			}
		}

		private void AddVisibleGroup(BetterListViewGroup group, List<BetterListViewItem> items)
		{
			this.visibleGroups.Add(group);
			this.groupItems[group] = items;
			// A collapsed group with a shown header hides its items. A group without a shown
			// header always lists its items.
			if (group.IsExpanded || !GroupHeaderShown(group)) this.visibleItems.AddRange(items);
		}

		private bool GroupHeaderShown(BetterListViewGroup group)
		{
			// The default group shows a header only with showDefaultGroupHeader; without groups no
			// header is shown.
			return this.showGroups && (this.showDefaultGroupHeader || !ReferenceEquals(group, this.defaultGroup));
		}

		private void MeasureItem(BetterListViewItem item)
		{
			Font font = item.SubItems[0].Font ?? FontItems;
			TextFormatFlags flags = TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
			Size proposed = new Size(int.MaxValue, int.MaxValue);
			if (this.view == BetterListViewView.LargeIcon)
			{
				// LargeIcon labels wrap within the item width less the padding on both sides;
				// other views measure a single unbounded line.
				flags = TextFormatFlags.NoPrefix | TextFormatFlags.WordBreak;
				proposed = new Size(LayoutItems.ItemWidth - 2 * Padding, int.MaxValue);
			}

			item.labelSize = TextRenderer.MeasureText(item.Text, font, proposed, flags);
			((IBetterListViewStateElement)item).ChangeState(ElementState.Measured);
		}

		private Size ImageSize()
		{
			ImageList imageList = ImageListCurrent;
			return imageList == null ? Size.Empty : imageList.ImageSize;
		}

		private int CheckBoxWidth()
		{
			return CheckBoxesVisible ? CheckBoxSize + Padding : 0;
		}

		/// <summary>Gets the height of a row in Details and SmallIcon views.</summary>
		private int RowHeight()
		{
			BetterListViewLayoutItems layout = LayoutItems;
			// An explicit ItemHeight wins. LargeIcon otherwise fits the image, two text lines and
			// three paddings; a 32 px image and a 13 px font give 12+32+26=70. Other views take
			// the tallest of font, image and check box plus 6, so 15, 16 and none give 22.
			if (layout.ItemHeight > 0) return layout.ItemHeight;
			if (this.view == BetterListViewView.LargeIcon) return Padding * 3 + ImageSize().Height + 2 * FontItems.Height;
			return Math.Max(Math.Max(FontItems.Height, ImageSize().Height), CheckBoxesVisible ? CheckBoxSize : 0) + 6;
		}

		private int GroupHeaderHeight()
		{
			int imageHeight = this.groupImageList != null ? this.groupImageList.ImageSize.Height : 0;
			return Math.Max(FontGroups.Height, imageHeight) + 12;
		}

		/// <summary>Places every visible element at the given offset of the content origin; returns the content size.</summary>
		private Size Arrange(Point offset)
		{
			BetterListViewViewInternal viewInternal = ViewInternal;
			bool details = this.view == BetterListViewView.Details;
			int columnsWidth = 0;
			foreach (BetterListViewColumnHeader column in this.visibleColumns)
			{
				// Column headers sit at y 0 and shift only horizontally, so they scroll sideways
				// but not down.
				ArrangeColumn(column, new Rectangle(offset.X + columnsWidth, 0, column.Width, this.headerHeight));
				columnsWidth += column.Width;
			}

			Size cell = new Size(LayoutItems.ItemWidth, RowHeight());
			if (details)
			{
				// DetailsColumns rows are as wide as all columns together. Other Details rows fit
				// the widest label plus indent, check box, image and padding, and are at least as
				// wide as the view.
				cell.Width = viewInternal == BetterListViewViewInternal.DetailsColumns ? columnsWidth
					: Math.Max(this.viewSize.Width, this.visibleItems.Select(item => item.labelSize.Width).DefaultIfEmpty(0).Max() + this.itemIndent + CheckBoxWidth() + ImageSize().Width + 3 * Padding);
			}
			else if (cell.Width <= 0)
			{
				// Without a set ItemWidth, cells fit the widest label capped at 250 plus check
				// box, image and three paddings.
				cell.Width = Math.Min(250, this.visibleItems.Select(item => item.labelSize.Width).DefaultIfEmpty(0).Max()) + CheckBoxWidth() + ImageSize().Width + 3 * Padding;
			}

			// Cells per row, at least one; for example a 500 px view with 120 px cells gives 4.
			int perRow = details ? 1 : Math.Max(1, this.viewSize.Width / Math.Max(1, cell.Width));
			int width = Math.Max(this.viewSize.Width, details ? cell.Width : perRow * cell.Width);
			int y = 0;
			foreach (BetterListViewGroup group in this.visibleGroups)
			{
				// Spacing goes only before a shown header that is not at the very top.
				if (y != 0 && GroupHeaderShown(group)) y += GroupSpacing;
				int top = y;
				Rectangle header = Rectangle.Empty;
				if (GroupHeaderShown(group))
				{
					header = new Rectangle(offset.X, offset.Y + y, width, GroupHeaderHeight());
					y += header.Height;
				}

				// An empty header means no header is shown, so the items are always laid out.
				if (group.IsExpanded || header.IsEmpty)
				{
					List<BetterListViewItem> items = this.groupItems[group];
					for (int index = 0; index < items.Count; index++)
					{
						// index % perRow gives the column and index / perRow the row; with 4 per
						// row, index 5 lands in column 1, row 1.
						Rectangle bounds = new Rectangle(offset.X + (index % perRow) * cell.Width, offset.Y + y + (index / perRow) * cell.Height, cell.Width, cell.Height);
						items[index].bounds = ArrangeItem(items[index], bounds, viewInternal);
					}

					// Rows are rounded up: 5 items at 4 per row take 2 rows.
					y += (items.Count + perRow - 1) / perRow * cell.Height;
				}

				// The group's outer bounds run from its header (after any spacing) to the end of
				// its items.
				ArrangeGroup(group, header, new Rectangle(offset.X, offset.Y + top, width, y - top));
			}

			// Details reports the row width, which can be narrower than the view; other views
			// report at least the view width.
			return new Size(details ? cell.Width : width, y);
		}

		private void ArrangeColumn(BetterListViewColumnHeader column, Rectangle outer)
		{
			// The border is a strip 2*Padding wide centred on the column's right edge, which
			// HitTest reports as ColumnHeaderBorder.
			var bounds = new BetterListViewColumnHeaderBounds { BoundsOuter = outer, BoundsBorder = new Rectangle(outer.Right - Padding, outer.Top, 2 * Padding, outer.Height) };
			int x = outer.Left + Padding;
			if (this.columnImageList != null && column.ImageIndex >= 0 && column.ImageIndex < this.columnImageList.Images.Count)
			{
				Size imageSize = this.columnImageList.ImageSize;
				bounds.BoundsImage = new Rectangle(x, outer.Top + (outer.Height - imageSize.Height) / 2, imageSize.Width, imageSize.Height);
				x += imageSize.Width + Padding;
			}

			// The text takes the rest of the width less the right padding, and is never negative.
			bounds.BoundsText = new Rectangle(x, outer.Top, Math.Max(0, outer.Right - Padding - x), outer.Height);
			column.bounds = bounds;
		}

		private void ArrangeGroup(BetterListViewGroup group, Rectangle header, Rectangle outer)
		{
			var bounds = new BetterListViewGroupBounds { BoundsOuter = outer, BoundsHeader = header };
			if (!header.IsEmpty)
			{
				int x = header.Left + Padding;
				int middle = header.Top + header.Height / 2;
				if (this.showGroupExpandButtons)
				{
					bounds.BoundsExpandButton = new Rectangle(x, middle - ExpandButtonSize / 2, ExpandButtonSize, ExpandButtonSize);
					x += ExpandButtonSize + Padding;
				}

				if (this.groupImageList != null && group.ImageIndex >= 0 && group.ImageIndex < this.groupImageList.Images.Count)
				{
					Size imageSize = this.groupImageList.ImageSize;
					bounds.BoundsImage = new Rectangle(x, middle - imageSize.Height / 2, imageSize.Width, imageSize.Height);
					x += imageSize.Width + Padding;
				}

				bounds.BoundsText = new Rectangle(x, header.Top, Math.Max(0, header.Right - Padding - x), header.Height);
			}

			group.bounds = bounds;
		}

		private BetterListViewItemBounds ArrangeItem(BetterListViewItem item, Rectangle outer, BetterListViewViewInternal viewInternal)
		{
			// Sized for the larger of the sub-item count and the column count, so either kind of
			// index fits.
			var bounds = new BetterListViewItemBounds { BoundsOuter = outer, SubItemBounds = new Rectangle[Math.Max(item.SubItems.Count, this.columns.Count)] };
			Size imageSize = ImageSize();
			Rectangle labelCell = outer;
			if (viewInternal == BetterListViewViewInternal.DetailsColumns)
			{
				foreach (BetterListViewColumnHeader column in this.visibleColumns)
				{
					// Each cell sits at its column's x but is stored by column.Index, so the
					// display order does not change which slot a sub-item uses.
					bounds.SubItemBounds[column.Index] = new Rectangle(column.bounds.BoundsOuter.Left, outer.Top, column.Width, outer.Height);
				}

				labelCell = bounds.SubItemBounds[0];
			}

			bounds.SubItemBounds[0] = labelCell;
			int middle = outer.Top + outer.Height / 2;
			int x = labelCell.Left + Padding + (this.view == BetterListViewView.Details ? this.itemIndent : 0);
			if (viewInternal == BetterListViewViewInternal.LargeIcon)
			{
				// LargeIcon puts the check box in the top-left corner, the image centred at the
				// top and the label below it.
				if (CheckBoxesVisible) bounds.BoundsCheckBox = new Rectangle(outer.Left + 2, outer.Top + 2, CheckBoxSize, CheckBoxSize);
				int y = outer.Top + Padding;
				if (!imageSize.IsEmpty) bounds.BoundsImage = new Rectangle(outer.Left + (outer.Width - imageSize.Width) / 2, y, imageSize.Width, imageSize.Height);
				y += imageSize.Height + Padding;
				bounds.BoundsLabel = new Rectangle(outer.Left + Padding, y, outer.Width - 2 * Padding, Math.Max(0, outer.Bottom - Padding - y));
				Rectangle text = new Rectangle(outer.Left + (outer.Width - item.labelSize.Width) / 2, y, item.labelSize.Width, Math.Min(item.labelSize.Height, bounds.BoundsLabel.Height));
				// Selection covers the image and the centred text together.
				bounds.BoundsSelection = bounds.BoundsImage.IsEmpty ? text : Rectangle.Union(bounds.BoundsImage, text);
				return bounds;
			}

			if (CheckBoxesVisible)
			{
				bounds.BoundsCheckBox = new Rectangle(x, middle - CheckBoxSize / 2, CheckBoxSize, CheckBoxSize);
				x += CheckBoxSize + Padding;
			}

			if (!imageSize.IsEmpty)
			{
				bounds.BoundsImage = new Rectangle(x, middle - imageSize.Height / 2, imageSize.Width, imageSize.Height);
				x += imageSize.Width + Padding;
			}

			// Kept at least x, so the label width is never negative.
			int labelRight = Math.Max(x, labelCell.Right - Padding);
			int left = bounds.BoundsImage.IsEmpty ? x - Padding / 2 : bounds.BoundsImage.Left - Padding / 2;
			if (viewInternal == BetterListViewViewInternal.Tile)
			{
				// The label and the sub-items stand in lines beside the image, as many as fit.
				int lineHeight = FontItems.Height;
				// As many lines as both sub-items and height allow; for example 3 sub-items, a 40
				// px height and a 15 px font give min(3, 2)=2 lines.
				int lines = Math.Max(1, Math.Min(item.SubItems.Count, outer.Height / lineHeight));
				int y = middle - lines * lineHeight / 2;
				for (int index = 0; index < lines; index++) bounds.SubItemBounds[index] = new Rectangle(x, y + index * lineHeight, labelRight - x, lineHeight);
				bounds.BoundsLabel = bounds.SubItemBounds[0];
				bounds.BoundsSelection = outer;
				return bounds;
			}

			bounds.BoundsLabel = new Rectangle(x, outer.Top, labelRight - x, outer.Height);
			bool fullRow = viewInternal == BetterListViewViewInternal.DetailsColumns && this.fullRowSelect;
			// Otherwise the selection hugs the measured text plus half a padding, and never goes
			// past the label's right edge.
			bounds.BoundsSelection = fullRow ? outer : Rectangle.FromLTRB(left, outer.Top + 1, Math.Min(labelRight, x + item.labelSize.Width + Padding / 2), outer.Bottom - 1);
			return bounds;
		}

		private void UpdateVisibleRanges()
		{
			Rectangle itemArea = this.ItemArea;
			// Columns count by their horizontal extent: their cells show even when HeaderStyle None hides the headers.
			this.columnRange = FindRange(this.visibleColumns, column => new Rectangle(column.bounds.BoundsOuter.Left, 0, column.Width, 1), new Rectangle(0, 0, this.viewSize.Width, 1));
			this.groupRange = FindRange(this.visibleGroups, group => group.bounds.BoundsOuter, itemArea);
			this.itemRange = FindRange(this.visibleItems, item => item.bounds.BoundsOuter, itemArea);
		}

		private static BetterListViewRange FindRange<T>(List<T> elements, Func<T, Rectangle> bounds, Rectangle area)
		{
			// The range runs from the first to the last intersecting element, so elements between
			// them are included as well.
			int start = elements.FindIndex(element => bounds(element).IntersectsWith(area));
			if (start < 0) return BetterListViewRange.Empty;
			return new BetterListViewRange(start, elements.FindLastIndex(element => bounds(element).IntersectsWith(area)));
		}

		/// <summary>Scrolls so the item is in view.</summary>
		internal void EnsureVisible(BetterListViewItem item)
		{
			// Acts only on items that are currently visible and arranged.
			if (item == null || item.bounds == null || !this.visibleItems.Contains(item)) return;
			Rectangle bounds = item.bounds.BoundsOuter;
			Rectangle area = this.ItemArea;
			// An item above the area scrolls up by the gap. An item below scrolls down just enough
			// to show its bottom, but never so far that its top leaves the area. For example, an
			// area from 20 to 220 and an item from 200 to 240 give dy = min(20, 180) = 20.
			int dy = bounds.Top < area.Top ? bounds.Top - area.Top : (bounds.Bottom > area.Bottom ? Math.Min(bounds.Bottom - area.Bottom, bounds.Top - area.Top) : 0);
			// Details never scrolls horizontally here.
			int dx = this.view == BetterListViewView.Details ? 0 : (bounds.Left < area.Left ? bounds.Left - area.Left : (bounds.Right > area.Right ? Math.Min(bounds.Right - area.Right, bounds.Left - area.Left) : 0));
			if (dx == 0 && dy == 0) return;
			ScrollBy(dx, dy);
		}

		/// <summary>Scrolls the content by the given number of pixels, within the scroll ranges.</summary>
		internal void ScrollBy(int dx, int dy)
		{
			// Clamped to 0 through content-view, the same range SetScrollBar allows.
			this.hScrollBar.Value = Math.Max(0, Math.Min(this.hScrollBar.Value + dx, this.contentSize.Width - this.viewSize.Width));
			this.vScrollBar.Value = Math.Max(0, Math.Min(this.vScrollBar.Value + dy, this.contentSize.Height - this.viewSize.Height));
		}

		/// <summary>Gets what lies under a client point.</summary>
		internal BetterListViewHitTestInfo HitTest(Point point)
		{
			if (this.HeaderArea.Contains(point))
			{
				// Every column's border strip is tested before any outer rectangle, so a border
				// overlapping the next column wins.
				foreach (BetterListViewColumnHeader column in this.visibleColumns)
				{
					if (column.bounds.BoundsBorder.Contains(point)) return new BetterListViewHitTestInfo(BetterListViewHitTestLocations.ColumnHeader | BetterListViewHitTestLocations.ColumnHeaderBorder, null, null, column, null);
				}

				foreach (BetterListViewColumnHeader column in this.visibleColumns)
				{
					if (column.bounds.BoundsOuter.Contains(point)) return new BetterListViewHitTestInfo(BetterListViewHitTestLocations.ColumnHeader, null, null, column, null);
				}

				return BetterListViewHitTestInfo.Empty;
			}

			if (!this.ItemArea.Contains(point)) return BetterListViewHitTestInfo.Empty;
			for (int index = this.groupRange.Start; index <= this.groupRange.End; index++)
			{
				BetterListViewGroup group = this.visibleGroups[index];
				if (!group.bounds.BoundsHeader.Contains(point)) continue;
				BetterListViewHitTestLocations locations = BetterListViewHitTestLocations.GroupHeader;
				if (group.bounds.BoundsExpandButton.Contains(point)) locations |= BetterListViewHitTestLocations.GroupExpandButton;
				return new BetterListViewHitTestInfo(locations, null, null, null, group);
			}

			for (int index = this.itemRange.Start; index <= this.itemRange.End; index++)
			{
				BetterListViewItem item = this.visibleItems[index];
				BetterListViewItemBounds bounds = item.bounds;
				if (!bounds.BoundsOuter.Contains(point)) continue;
				BetterListViewHitTestLocations locations = BetterListViewHitTestLocations.None;
				if (bounds.BoundsCheckBox.Contains(point)) locations |= BetterListViewHitTestLocations.CheckBox;
				if (bounds.BoundsImage.Contains(point)) locations |= BetterListViewHitTestLocations.Image;
				if (bounds.BoundsSelection.Contains(point)) locations |= BetterListViewHitTestLocations.Item;
				BetterListViewSubItem subItem = null;
				// Also bounded by the array length; if cells overlap, the last match wins.
				for (int subItemIndex = 0; subItemIndex < item.SubItems.Count && subItemIndex < bounds.SubItemBounds.Length; subItemIndex++)
				{
					// Sub-item 0 is hit through the label area rather than its full cell.
					Rectangle cell = subItemIndex == 0 ? bounds.BoundsLabel : bounds.SubItemBounds[subItemIndex];
					if (!cell.Contains(point)) continue;
					subItem = item.SubItems[subItemIndex];
					locations |= subItemIndex == 0 ? BetterListViewHitTestLocations.Label : BetterListViewHitTestLocations.SubItem;
				}

				// A point inside the item's outer bounds that misses every part reports no item,
				// only the group.
				if (locations == BetterListViewHitTestLocations.None) return new BetterListViewHitTestInfo(locations, null, null, null, ViewGroupAt(point));
				// Any part that is hit also counts as a hit on the item itself.
				return new BetterListViewHitTestInfo(locations | BetterListViewHitTestLocations.Item, item, subItem, null, ViewGroupAt(point));
			}

			return new BetterListViewHitTestInfo(BetterListViewHitTestLocations.None, null, null, null, ViewGroupAt(point));
		}

		private BetterListViewGroup ViewGroupAt(Point point)
		{
			for (int index = this.groupRange.Start; index <= this.groupRange.End; index++)
			{
				if (this.visibleGroups[index].bounds.BoundsOuter.Contains(point)) return this.visibleGroups[index];
			}

			return null;
		}
	}
}
