/*
 * Holds the state changes behind selection, focus, checking, sorting and element removal. The
 * change methods compare the new state with the current one and return false without raising
 * events when nothing differs. Otherwise they update the fields, invalidate drawing and raise the
 * matching events. The appearance helpers turn that state (hot, pressed, focused, sort order) into
 * the stage codes used by painting. Sorting compares subitem texts column by column in sortList
 * order, numerically when both texts parse as numbers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace ComponentOwl.BetterListView
{
	public partial class BetterListView
	{
		/// <summary>Sets the selection, raising the selection events only for what changed.</summary>
		internal bool SelectionSet(IEnumerable<BetterListViewItem> newSelection, BetterListViewSelectionChangeMode mode)
		{
			// Drops nulls and items owned by other controls, and removes duplicates while keeping
			// the order of first occurrence.
			List<BetterListViewItem> next = newSelection.Where(item => item != null && ReferenceEquals(item.OwnerControl, this)).Distinct().ToList();
			// In single-select mode, only the first remaining item is kept.
			if (!this.multiSelect && next.Count > 1) next.RemoveRange(1, next.Count - 1);
			// Set differences: an old selection of {A,B} and a new one of {B,C} give A removed and
			// C added.
			List<BetterListViewItem> removed = this.selection.Except(next).ToList();
			List<BetterListViewItem> added = next.Except(this.selection).ToList();
			if (removed.Count == 0 && added.Count == 0) return false;
			this.selection = next;
			// selectedItems is a read-only wrapper over the same new list.
			this.selectedItems = next.AsReadOnly();
			Invalidate(BetterListViewInvalidationLevel.None, BetterListViewInvalidationFlags.Draw);
			// Per-item events go removed first, then added, and the two aggregate events follow
			// once.
			foreach (BetterListViewItem item in removed) OnItemSelectionChanged(new BetterListViewItemSelectionChangedEventArgs(item, false, mode));
			foreach (BetterListViewItem item in added) OnItemSelectionChanged(new BetterListViewItemSelectionChangedEventArgs(item, true, mode));
			OnSelectedIndexChanged(this, EventArgs.Empty);
			OnSelectedItemsChanged(new BetterListViewSelectedItemsChangedEventArgs(mode));
			return true;
		}

		/// <summary>Moves the focus, raising FocusedItemChanged only when the focused element changed.</summary>
		internal bool SetFocusIndex(BetterListViewItemCollection2 focus, BetterListViewSelectionChangeMode mode)
		{
			if (focus.IsSameAs(this.focusedIndex)) return false;
			BetterListViewItemCollection2 old = this.focusedIndex;
			this.focusedIndex = focus;
			// Hot tracking follows the focus; when the focus is a group, Item becomes null.
			this.hotTrackingState.Item = focus.Element as BetterListViewItem;
			this.hotTrackingState.FocusedItemIndex = focus.SubItemIndex;
			Invalidate(BetterListViewInvalidationLevel.None, BetterListViewInvalidationFlags.Draw);
			// A move between subitems of the same element still returns true but raises no
			// FocusedItemChanged.
			if (!ReferenceEquals(old.Element, focus.Element))
			{
				OnFocusedItemChanged(new BetterListViewFocusedItemChangedEventArgs(old.Element as BetterListViewItem, focus.Element as BetterListViewItem, old.Element as BetterListViewGroup, focus.Element as BetterListViewGroup));
			}

			return true;
		}

		/// <summary>Checks or unchecks an item through ItemCheck, ItemChecked and CheckedItemsChanged.</summary>
		internal bool SetItemChecked(BetterListViewItem item, bool value)
		{
			if (item.isChecked == value) return false;
			CheckState current = item.isChecked ? CheckState.Checked : CheckState.Unchecked;
			var eventArgs = new BetterListViewItemCheckEventArgs(item, value ? CheckState.Checked : CheckState.Unchecked, current);
			OnItemCheck(eventArgs);
			// An ItemCheck handler can cancel, which leaves the item unchanged and raises nothing
			// more.
			if (eventArgs.Cancel) return false;
			item.isChecked = value;
			OnItemChecked(new BetterListViewItemCheckedEventArgs(item));
			// CheckedItemsChanged receives a snapshot list of the checked items.
			OnCheckedItemsChanged(new BetterListViewCheckedItemsChangedEventArgs(this.checkedItemCollection.ToList()));
			Redraw();
			return true;
		}

		/// <summary>Sorts the items by the sort list (unless SortVirtual) between BeforeItemSort and AfterItemSort, and refreshes.</summary>
		internal bool TrySortAndUpdateView(bool columnClicked, bool scrollToFocus)
		{
			var eventArgs = new BetterListViewBeforeItemSortEventArgs(this.sortList.AsReadOnly());
			OnBeforeItemSort(eventArgs);
			// A canceled sort neither reorders nor refreshes, and the method returns false.
			if (eventArgs.Cancel) return false;
			// With sortVirtual, the events fire and the view refreshes, but the item order is left
			// as it is.
			if (!this.sortVirtual && this.sortList.Count != 0)
			{
				// Ties fall back to the current Index, so items that compare equal keep their
				// order.
				List<BetterListViewItem> ordered = this.itemCollection.OrderBy(item => item, Comparer<BetterListViewItem>.Create(CompareItems)).ThenBy(item => item.Index).ToList();
				this.itemCollection.Reorder(ordered);
			}

			OnAfterItemSort(new BetterListViewAfterItemSortEventArgs(columnClicked));
			Invalidate(BetterListViewInvalidationLevel.Setup, BetterListViewInvalidationFlags.Position | BetterListViewInvalidationFlags.Draw);
			RefreshView();
			if (scrollToFocus && this.focusedIndex.Element is BetterListViewItem focusedItem) EnsureVisible(focusedItem);
			return true;
		}

		/// <summary>
		/// A subitem missing at the sort column counts as empty text. Numbers compare numerically
		/// only when both sides parse, e.g. "10" sorts after "9", while "10" against "abc" falls
		/// back to a case-insensitive text compare. Descending negates the result, and columns with
		/// None are skipped.
		/// </summary>
		private int CompareItems(BetterListViewItem left, BetterListViewItem right)
		{
			foreach (KeyValuePair<int, BetterListViewSortOrder> sortColumn in this.sortList)
			{
				if (sortColumn.Value == BetterListViewSortOrder.None) continue;
				string leftText = sortColumn.Key < left.SubItems.Count ? left.SubItems[sortColumn.Key].Text : string.Empty;
				string rightText = sortColumn.Key < right.SubItems.Count ? right.SubItems[sortColumn.Key].Text : string.Empty;
				double leftNumber, rightNumber;
				int result = double.TryParse(leftText, NumberStyles.Float, CultureInfo.CurrentCulture, out leftNumber) && double.TryParse(rightText, NumberStyles.Float, CultureInfo.CurrentCulture, out rightNumber)
					? leftNumber.CompareTo(rightNumber)
					: string.Compare(leftText, rightText, StringComparison.CurrentCultureIgnoreCase);
				if (result != 0) return sortColumn.Value == BetterListViewSortOrder.Descending ? -result : result;
			}

			return 0;
		}

		/// <summary>Gets the sort order a column shows.</summary>
		internal BetterListViewSortOrder GetSortOrder(BetterListViewColumnHeader column)
		{
			// The first sortList entry for the column wins.
			foreach (KeyValuePair<int, BetterListViewSortOrder> sortColumn in this.sortList)
			{
				if (sortColumn.Key == column.Index) return sortColumn.Value;
			}

			return BetterListViewSortOrder.None;
		}

		/// <summary>Gets the look of a column header; headers that cannot be clicked are never hot or pressed.</summary>
		internal void GetColumnHeaderAppearance(int index, BetterListViewColumnHeaderStateInfo stateInfo, out KeyCode state)
		{
			BetterListViewColumnHeaderStyle style = this.columns[index].CalculateDrawingStyle(this);
			// A pressed state beats hot, which beats sorted; a disabled control or a non-clickable
			// style never shows pressed or hot.
			bool clickable = Enabled && (style == BetterListViewColumnHeaderStyle.Clickable || style == BetterListViewColumnHeaderStyle.Sortable);
			if (clickable && stateInfo.IsPressed) state = KeyCode.Pressed;
			else if (clickable && stateInfo.IsHot) state = KeyCode.Hot;
			else if (stateInfo.SortOrder != BetterListViewSortOrder.None) state = KeyCode.Sorted;
			else state = KeyCode.Normal;
		}

		/// <summary>Gets the state of a group header from the hit parts under the mouse.</summary>
		internal BetterListViewGroupStateInfo GetGroupState(BetterListViewGroup group, BetterListViewHitTestLocations locations)
		{
			// A group header is hot only when the mouse is on its header or expand button and the
			// MouseHighlight behavior flag is set.
			bool hot = (locations & (BetterListViewHitTestLocations.GroupHeader | BetterListViewHitTestLocations.GroupExpandButton)) != 0
				&& (this.groupHeaderBehavior & BetterListViewGroupHeaderBehavior.MouseHighlight) != 0;
			// A group counts as focused only while the control itself has focus.
			return new BetterListViewGroupStateInfo(hot, ReferenceEquals(this.focusedIndex.Element, group) && Focused);
		}

		/// <summary>Gets the look of a group header and its expand button.</summary>
		internal void GetGroupAppearance(BetterListViewGroup group, BetterListViewGroupStateInfo stateInfo, out StageCode stage, out LevelCode level)
		{
			// Focused outranks hot, and hot is ignored while the control is disabled.
			stage = stateInfo.IsFocused ? StageCode.Focused : (stateInfo.IsHot && Enabled ? StageCode.Hot : StageCode.Normal);
			level = !this.showGroupExpandButtons ? LevelCode.None : (group.IsExpanded ? LevelCode.Expanded : LevelCode.Collapsed);
		}

		/// <summary>Gets how the selection of an item is drawn.</summary>
		internal void GetItemAppearance(bool enabled, bool focused, BetterListViewItem item, BetterListViewItemStateInfo stateInfo, out ItemPaintStage stage, out ItemPaintPass pass)
		{
			pass = ItemPaintPass.Content;
			BetterListViewItemState state = stateInfo.ItemState;
			bool selected = (state & (BetterListViewItemState.Selected | BetterListViewItemState.DropHighlight)) != 0;
			bool hot = (state & BetterListViewItemState.Hot) != 0 && enabled;
			// A drop highlight counts as selected and is always drawn as an active selection. A
			// plain selection in a disabled or unfocused control becomes SelectedInactive in
			// GrayedOut mode or when disabled, and None otherwise, which hides it.
			if (selected && (!enabled || !focused) && (state & BetterListViewItemState.DropHighlight) == 0)
			{
				stage = this.selection_hideMode == BetterListViewHideSelectionMode.GrayedOut || !enabled ? ItemPaintStage.SelectedInactive : ItemPaintStage.None;
			}
			else if (selected) stage = hot ? ItemPaintStage.SelectedHot : ItemPaintStage.Selected;
			else stage = hot ? ItemPaintStage.Hot : ItemPaintStage.None;
		}

		/// <summary>Gets the drag selection rectangle from its start to the given client point.</summary>
		internal Rectangle DragSelectionRectangle(Point location)
		{
			// Subtracting the scroll offsets turns the stored start into client coordinates, so
			// the rectangle stays anchored to the content while the list scrolls.
			Point start = new Point(this.dragSelectionStartPoint.X - this.hScrollBar.Value, this.dragSelectionStartPoint.Y - this.vScrollBar.Value);
			// The corners are normalized, e.g. a start at (100,50) and the mouse at (40,80) give
			// left 40, top 50, right 100, bottom 80.
			return Rectangle.FromLTRB(Math.Min(start.X, location.X), Math.Min(start.Y, location.Y), Math.Max(start.X, location.X), Math.Max(start.Y, location.Y));
		}

		/// <summary>Gets the items shown in a group; the default group holds those of no group of this control.</summary>
		internal List<BetterListViewItem> GetGroupItems(BetterListViewGroup group)
		{
			if (ReferenceEquals(group, this.defaultGroup))
			{
				// Items with no group, or with a group owned by another control, fall into the
				// default group.
				return this.itemCollection.Where(item => item.Group == null || !ReferenceEquals(item.Group.OwnerControl, this)).ToList();
			}

			return this.itemCollection.Where(item => ReferenceEquals(item.Group, group)).ToList();
		}

		/// <summary>Drops removed elements from selection and focus, then lays out again.</summary>
		internal void OnElementsChanged(IEnumerable removed)
		{
			if (removed != null)
			{
				// Re-applying the current selection lets SelectionSet's ownership filter drop
				// removed items and raise their deselection events.
				SelectionSet(this.selection, BetterListViewSelectionChangeMode.UserCode);
				if (this.focusedIndex.Element != null && this.focusedIndex.Element.OwnerControl != this)
				{
					SetFocusIndex(BetterListViewItemCollection2.Empty, BetterListViewSelectionChangeMode.UserCode);
				}
			}

			// Layout is redone even when nothing was removed.
			Invalidate(BetterListViewInvalidationLevel.Setup, BetterListViewInvalidationFlags.Position | BetterListViewInvalidationFlags.Draw);
			RefreshView();
		}
	}
}
