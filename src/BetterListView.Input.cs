/*
 * Turns mouse and keyboard input into selection, focus, check toggles, column resize and reorder,
 * group expansion, sorting, activation and drag selection. OnMouseDown records the hit test,
 * modifier keys and prior selection state, then acts on the pressed part. OnMouseMove switches
 * stateInfo.State once the pointer leaves the drag threshold. OnMouseUp finishes that state by
 * committing a width, moving a column or completing a click through ClickAt, then resets it to
 * Normal unless a label edit runs. Keyboard navigation builds the focusable items and group
 * headers in visible order and moves focus through them. Drag, label-edit, search and tool-tip
 * hooks run at fixed points and may mark input handled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Locations = ComponentOwl.BetterListView.BetterListViewHitTestLocations;
using Mode = ComponentOwl.BetterListView.BetterListViewSelectionChangeMode;
using State = ComponentOwl.BetterListView.BetterListViewState;

namespace ComponentOwl.BetterListView
{
	public partial class BetterListView
	{
		/// <summary>
		/// Captured at the press and reused by SelectItem, drag selection and ClickAt, so releasing
		/// a key during a drag doesn't change the outcome.
		/// </summary>
		private Keys mouseDownModifiers;
		/// <summary>
		/// TwoClick activation in ClickAt requires the item to have been selected before the press.
		/// </summary>
		private bool wasSelected;
		private bool wasFocusedAndSelected;

		/// <summary>Select only the pressed item on mouse up, so several can be dragged.</summary>
		private bool selectOnMouseUp;
		/// <summary>
		/// Set by a press in empty space when multiSelect is on. It turns into a drag selection
		/// only after the pointer moves past the drag threshold.
		/// </summary>
		private bool dragSelectionPending;
		/// <summary>
		/// The selection kept from before the drag (only when Control or Shift was held). It is
		/// recombined with the covered items on every update.
		/// </summary>
		private List<BetterListViewItem> dragSelectionBase;
		private Timer autoScrollTimer;
		private Timer hoverTimer;
		/// <summary>
		/// The pending width during a resize. The column itself changes only on mouse up.
		/// </summary>
		private int columnResizeWidth;
		/// <summary>
		/// The fixed end of Shift ranges. A plain or Control click sets it, as does a plain
		/// keyboard move; Shift ranges leave it alone.
		/// </summary>
		private BetterListViewItem selectionAnchor;

		/// <summary>Acts on the pressed part.</summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			CheckForPerform(true);
			Focus();
			// Reset so a pending drag selection from an earlier press cannot start from this one.
			this.dragSelectionPending = false;
			if (this.readOnly) return;
			this.mouseDownModifiers = this.selection_reflectModifierKeys ? ModifierKeys : Keys.None;
			this.selection_reflectModifierKeys = true;
			BetterListViewHitTestInfo hit = HitTest(e.Location);
			BetterListViewItem item = hit.Item;
			this.mouseDownLocation = e.Location;
			this.mouseDownHitTest = hit;
			this.wasSelected = item != null && this.selection.Contains(item);
			// Passed to LabelEditOnClick, so a click can tell a second click on the focused,
			// selected item from a first one.
			this.wasFocusedAndSelected = this.wasSelected && ReferenceEquals(this.focusedIndex.Element, item);
			this.selectOnMouseUp = false;
			// A right press on an unselected item selects it alone, so the context menu shown on
			// release applies to it; a selected item keeps the current selection. Other non-left
			// buttons return here without a redraw.
			if (e.Button == MouseButtons.Right && item != null && !this.wasSelected) SelectItem(hit, Keys.None);
			else if (e.Button != MouseButtons.Left) return;
			else if ((hit.Locations & Locations.ColumnHeaderBorder) != 0)
			{
				// Resizing starts from the column's current width, with the line drawn at its
				// right edge.
				this.stateInfo.State = State.ColumnResize;
				this.columnResizeWidth = hit.ColumnHeader.Width;
				this.columnResizeLineX = hit.ColumnHeader.bounds.BoundsOuter.Right;
			}
			else if (hit.ColumnHeader != null) this.pressedColumnHeader = hit.ColumnHeader;
			else if ((hit.Locations & Locations.GroupExpandButton) != 0) SetGroupExpanded(hit.Group, !hit.Group.IsExpanded);
			else if ((hit.Locations & Locations.GroupHeader) != 0)
			{
				SetFocusIndex(new BetterListViewItemCollection2(hit.Group), Mode.Mouse);
				// A header press focuses the group, and with MouseSelect the group's items replace
				// the selection.
				if ((this.groupHeaderBehavior & BetterListViewGroupHeaderBehavior.MouseSelect) != 0) SelectionSet(GetGroupItems(hit.Group), Mode.Mouse);
			}
			else if ((hit.Locations & Locations.CheckBox) != 0) ToggleCheck(item);
			else if (item != null) SelectItem(hit, this.mouseDownModifiers);
			else
			{
				// Without Control or Shift, a press in empty space clears the selection; with
				// them, the selection survives as the drag base.
				if ((this.mouseDownModifiers & (Keys.Control | Keys.Shift)) == 0) SelectionSet(new BetterListViewItem[0], Mode.Mouse);
				this.dragSelectionPending = this.multiSelect;
				// A press at y 50 with vertical scroll 200 stores 250.
				this.dragSelectionStartPoint = new Point(e.X + this.hScrollBar.Value, e.Y + this.vScrollBar.Value);
			}

			Redraw();
		}

		private void SelectItem(BetterListViewHitTestInfo hit, Keys modifiers)
		{
			BetterListViewItem item = hit.Item;
			// Control and Shift count only when multiSelect is on; otherwise every click selects a
			// single item.
			bool control = this.multiSelect && (modifiers & Keys.Control) != 0;
			if (this.multiSelect && (modifiers & Keys.Shift) != 0) SelectRange(item, control, Mode.Mouse);
			else
			{
				this.selectionAnchor = item;
				// Control toggles the item in or out of the selection. A plain press on an already
				// selected item defers the change to mouse up, so several selected items can still
				// be dragged.
				if (control) SelectionSet(this.selection.Contains(item) ? this.selection.Where(other => other != item) : this.selection.Concat(new[] { item }), Mode.Mouse);
				else if (this.selection.Contains(item)) this.selectOnMouseUp = true;
				else SelectionSet(new[] { item }, Mode.Mouse);
			}

			// Focus lands on the pressed sub-item when sub-item focus is allowed, and otherwise on
			// column 0.
			SetFocusIndex(new BetterListViewItemCollection2(item, hit.SubItem != null && SubItemFocusAllowed(item) ? hit.SubItem.Index : 0), Mode.Mouse);
		}

		/// <summary>Selects visible items from the anchor to the item.</summary>
		private void SelectRange(BetterListViewItem item, bool add, Mode mode)
		{
			int end = this.visibleItems.IndexOf(item);
			// The range starts at the anchor, then the focused item, then the item itself. If that
			// start is not visible, the range collapses to the item; for example, anchor 5 and
			// click 2 gives GetRange(2, 4), which covers 2 to 5.
			int start = this.visibleItems.IndexOf(this.selectionAnchor ?? this.focusedIndex.Element as BetterListViewItem ?? item);
			if (start < 0) start = end;
			List<BetterListViewItem> range = this.visibleItems.GetRange(Math.Min(start, end), Math.Abs(end - start) + 1);
			SelectionSet(add ? this.selection.Concat(range) : range, mode);
		}

		private bool SubItemFocusAllowed(BetterListViewItem item)
		{
			// Only DetailsColumns allows it. An item with AllowSubItemFocus allows it unless the
			// behaviour is None; other items only under All.
			return ViewInternal == BetterListViewViewInternal.DetailsColumns && (item.AllowSubItemFocus ? this.subItemFocusBehavior != BetterListViewSubItemFocusBehavior.None : this.subItemFocusBehavior == BetterListViewSubItemFocusBehavior.All);
		}

		/// <summary>Toggles the check (GroupItemCheck: of all selected items).</summary>
		private void ToggleCheck(BetterListViewItem item)
		{
			// The new value comes from the clicked item and is applied to every target, so a mixed
			// selection ends up uniform. The array is a snapshot taken before any change.
			bool value = !item.Checked;
			foreach (BetterListViewItem target in this.groupItemCheck && this.selection.Contains(item) ? this.selection.ToArray() : new[] { item }) SetItemChecked(target, value);
		}

		private void SetGroupExpanded(BetterListViewGroup group, bool expanded)
		{
			// Returning early means no expand or collapse event fires for a group already in that
			// state.
			if (group.IsExpanded == expanded) return;
			group.IsExpanded = expanded;
			if (expanded) OnGroupExpand(new BetterListViewGroupExpandEventArgs(group));
			else OnGroupCollapse(new BetterListViewGroupCollapseEventArgs(group));
		}

		/// <summary>Tracks the hit part and left-button drags.</summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			SetMouseState(HitTest(e.Location));
			// The split cursor shows over a header border or during a resize, but never in
			// read-only mode.
			bool resize = (this.mouseState.Locations & Locations.ColumnHeaderBorder) != 0 || this.stateInfo.State == State.ColumnResize;
			base.Cursor = resize && !this.readOnly ? Cursors.VSplit : this.currentCursor;
			if (e.Button != MouseButtons.Left) return;
			Size dragSize = SystemInformation.DragSize;
			// The checks run in this order: an ongoing resize, an ongoing drag selection, small
			// moves ignored (with a 4×4 drag size, up to 2 pixels each way), column reorder,
			// pending drag selection, and finally an item drag through the hook. A press on a
			// check box never starts a drag.
			if (this.stateInfo.State == State.ColumnResize) ResizeColumnTo(e.X);
			else if (this.stateInfo.State == State.DragSelection) UpdateDragSelection(e.Location);
			else if (Math.Abs(e.X - this.mouseDownLocation.X) <= dragSize.Width / 2 && Math.Abs(e.Y - this.mouseDownLocation.Y) <= dragSize.Height / 2) return;
			else if (this.mouseDownHitTest.ColumnHeader != null && this.columnReorderMode == BetterListViewColumnReorderMode.Enabled) this.stateInfo.State = State.ColumnReorder;
			else if (this.dragSelectionPending) StartDragSelection(e.Location);
			else if (this.mouseDownHitTest.Item != null && (this.mouseDownHitTest.Locations & Locations.CheckBox) == 0)
			{
				bool handled = false;
				DragOnMouseMove(e, ref handled);
				if (!handled) return;
				// Once the hook starts a drag, clearing the press and the deferred selection stops
				// the later mouse up from completing a click or reselecting.
				this.mouseDownHitTest = BetterListViewHitTestInfo.Empty;
				this.selectOnMouseUp = false;
			}
		}

		/// <summary>Sets the hit part under the mouse.</summary>
		private void SetMouseState(BetterListViewHitTestInfo hit)
		{
			BetterListViewHitTestInfo old = this.mouseState;
			// Returning early stops a move within the same part from re-raising events, restarting
			// the hover timer or redrawing.
			if (hit.IsSameAs(old)) return;
			this.mouseState = hit;
			OnHitTestChanged(new BetterListViewHitTestChangedEventArgs(old, hit));
			ToolTipOnHitTestChanged(hit);
			// The hover timer is created on first use. Restarting it on every change means
			// ItemMouseHover fires once after the pointer rests on one item for the system hover
			// time.
			if (this.hoverTimer == null) (this.hoverTimer = new Timer { Interval = SystemInformation.MouseHoverTime }).Tick += OnHoverTimerTick;
			this.hoverTimer.Stop();
			if (hit.Item != null) this.hoverTimer.Start();
			Redraw();
		}

		/// <summary>Raises ItemMouseHover on a rest; Mono cannot re-arm Control's hover per item.</summary>
		private void OnHoverTimerTick(object sender, EventArgs e)
		{
			this.hoverTimer.Stop();
			if (this.mouseState.Item != null && !IsDisposed) OnItemMouseHover(new BetterListViewItemMouseHoverEventArgs(this.mouseState.Item, this.mouseState.SubItem));
		}

		/// <summary>Moves the resize line unless cancelled.</summary>
		private void ResizeColumnTo(int x)
		{
			BetterListViewColumnHeader column = this.mouseDownHitTest.ColumnHeader;
			// The column's Width changes only on mouse up, so this measures from the original
			// width. For example, width 100, press at x 300 and pointer at 260 gives 60. The
			// result is clamped at 0.
			int width = Math.Max(0, column.Width + x - this.mouseDownLocation.X);
			// If the change is cancelled, the line stays at its last accepted position.
			if (!RaiseColumnWidthChanging(column, width)) return;
			this.columnResizeWidth = width;
			this.columnResizeLineX = column.bounds.BoundsOuter.Left + width;
			Invalidate();
		}

		private bool RaiseColumnWidthChanging(BetterListViewColumnHeader column, int width)
		{
			var eventArgs = new BetterListViewColumnWidthChangingEventArgs(column, width);
			OnColumnWidthChanging(eventArgs);
			return !eventArgs.Cancel;
		}

		private void SetColumnWidth(BetterListViewColumnHeader column, int width)
		{
			// Returning early means no changed event fires when the width is the same.
			if (column.Width == width) return;
			column.Width = width;
			OnColumnWidthChanged(new BetterListViewColumnWidthChangedEventArgs(column, width));
		}

		private void StartDragSelection(Point point)
		{
			// Cleared first so that a cancelled BeforeDragSelection is not retried on every later
			// move.
			this.dragSelectionPending = false;
			var eventArgs = new CancelEventArgs();
			OnBeforeDragSelection(eventArgs);
			if (eventArgs.Cancel) return;
			this.stateInfo.State = State.DragSelection;
			this.hotTrackingState.Suppressed = true;
			this.dragSelectionBase = (this.mouseDownModifiers & (Keys.Control | Keys.Shift)) != 0 ? this.selection.ToList() : new List<BetterListViewItem>();
			// Created once with a 50 ms tick and started only when auto-scroll is allowed.
			// OnMouseUp stops it.
			if (this.autoScrollTimer == null) (this.autoScrollTimer = new Timer { Interval = 50 }).Tick += OnAutoScrollTimerTick;
			if (this.allowAutoScroll) this.autoScrollTimer.Start();

			UpdateDragSelection(point);
		}

		/// <summary>Selects the items the drag rectangle covers.</summary>
		private void UpdateDragSelection(Point point)
		{
			Rectangle rectangle = DragSelectionRectangle(point);
			// Coverage is tested against each item's selection bounds, not its outer bounds.
			List<BetterListViewItem> covered = this.visibleItems.Where(item => item.bounds.BoundsSelection.IntersectsWith(rectangle)).ToList();
			bool invert = this.dragSelectionInversion && (this.mouseDownModifiers & Keys.Control) != 0;
			// With inversion, base {A, B} and covered {B, C} gives {A, C}; otherwise the result is
			// the base followed by the covered items.
			SelectionSet(invert ? this.dragSelectionBase.Except(covered).Concat(covered.Except(this.dragSelectionBase)) : this.dragSelectionBase.Concat(covered), Mode.Mouse);
			Redraw();
		}

		/// <summary>Scrolls towards the mouse outside the item area.</summary>
		private void OnAutoScrollTimerTick(object sender, EventArgs e)
		{
			Point point = PointToClient(MousePosition);
			Rectangle area = this.ItemArea;
			int step = RowHeight();
			// Each tick moves one row height per axis toward the pointer. Inside the item area
			// nothing scrolls.
			int dx = point.X < area.Left ? -step : (point.X > area.Right ? step : 0);
			int dy = point.Y < area.Top ? -step : (point.Y > area.Bottom ? step : 0);
			if (dx == 0 && dy == 0) return;
			ScrollBy(dx, dy);
			// Recomputed because the content moved under a pointer that stayed still.
			UpdateDragSelection(point);
		}

		/// <summary>Ends a drag or completes a click.</summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			BetterListViewHitTestInfo down = this.mouseDownHitTest;
			// The state is read before the reset below. A running label edit survives the mouse
			// up.
			State state = this.stateInfo.State;
			this.mouseDownHitTest = BetterListViewHitTestInfo.Empty;
			this.pressedColumnHeader = null;
			this.hotTrackingState.Suppressed = false;
			this.autoScrollTimer?.Stop();
			if (state != State.LabelEdit) this.stateInfo.State = State.Normal;
			// The right button shows the context menu on release; otherwise the saved state
			// decides between committing a resize, reordering a column and completing a left
			// click.
			if (e.Button == MouseButtons.Right) this.contextMenuStrip?.Show(this, e.Location);
			else if (state == State.ColumnResize) SetColumnWidth(down.ColumnHeader, this.columnResizeWidth);
			else if (state == State.ColumnReorder) ReorderColumn(down.ColumnHeader, e.X);
			else if (state == State.Normal && e.Button == MouseButtons.Left) ClickAt(down, HitTest(e.Location), e.Clicks);
			Redraw();
		}

		private void ClickAt(BetterListViewHitTestInfo down, BetterListViewHitTestInfo up, int clicks)
		{
			// A header click needs the press and the release on the same header.
			if (down.ColumnHeader != null && ReferenceEquals(down.ColumnHeader, up.ColumnHeader)) ClickColumnHeader(down.ColumnHeader);
			BetterListViewItem item = down.Item;
			// An item click needs the press and the release on the same item, away from its check
			// box.
			if (item == null || !ReferenceEquals(item, up.Item) || (down.Locations & Locations.CheckBox) != 0) return;
			// Applies the single selection deferred by the press on an already selected item.
			if (this.selectOnMouseUp) SelectionSet(new[] { item }, Mode.Mouse);
			// Clicks with Control or Shift only change the selection; they never start a label
			// edit or activate.
			if ((this.mouseDownModifiers & (Keys.Control | Keys.Shift)) != 0) return;
			// Multi-clicks skip label editing and single-click activation; OnMouseDoubleClick
			// handles double clicks.
			bool handled = clicks > 1;
			if (!handled) LabelEditOnClick(up, this.wasFocusedAndSelected, ref handled);
			// OneClick activates on any click, and TwoClick only when the item was selected before
			// the press.
			if (!handled && (this.activation == ItemActivation.OneClick || (this.activation == ItemActivation.TwoClick && this.wasSelected))) OnItemActivate(new BetterListViewItemActivateEventArgs(item));
		}

		/// <summary>Clicks a header; Sortable sorts ascending, then descending.</summary>
		private void ClickColumnHeader(BetterListViewColumnHeader column)
		{
			BetterListViewColumnHeaderStyle style = column.CalculateDrawingStyle(this);
			// This relies on the style enum order: any style below Clickable ignores clicks.
			if (style < BetterListViewColumnHeaderStyle.Clickable) return;
			OnColumnClick(new BetterListViewColumnClickEventArgs(column));
			if (style == BetterListViewColumnHeaderStyle.Sortable)
			{
				// Any order other than Ascending, unsorted included, sorts ascending next.
				bool ascending = GetSortOrder(column) == BetterListViewSortOrder.Ascending;
				var previous = this.sortList.ToList();
				this.sortList.Clear();
				this.sortList.Add(new KeyValuePair<int, BetterListViewSortOrder>(column.Index, ascending ? BetterListViewSortOrder.Descending : BetterListViewSortOrder.Ascending));
				// If sorting fails, the previous sort list is restored, so the column keeps its
				// old state.
				if (!TrySortAndUpdateView(true, false))
				{
					this.sortList.Clear();
					this.sortList.AddRange(previous);
				}
			}

			OnColumnClicked(new BetterListViewColumnClickedEventArgs(column));
		}

		/// <summary>Moves the column to the position under x.</summary>
		private void ReorderColumn(BetterListViewColumnHeader column, int x)
		{
			// The new index counts the other columns whose midpoint lies left of x. With columns
			// spanning 0–100, 100–200 and 200–300, dragging the first one to x 260 passes
			// midpoints 150 and 250, giving 2.
			int newIndex = this.columnOrder.Count(other => !ReferenceEquals(other, column) && other.bounds.BoundsOuter.Left + other.Width / 2 < x);
			if (newIndex == this.columnOrder.IndexOf(column)) return;
			var eventArgs = new BetterListViewColumnReorderEventArgs(column, newIndex);
			OnColumnReorder(eventArgs);
			if (eventArgs.Cancel) return;
			this.columnOrder.Remove(column);
			this.columnOrder.Insert(newIndex, column);
			// The layout is refreshed after the order changes and before ColumnReordered fires.
			OnElementsChanged(null);
			OnColumnReordered(new BetterListViewColumnReorderedEventArgs(column, newIndex));
		}

		/// <summary>Auto-sizes a column, activates an item or toggles a group.</summary>
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			if (this.readOnly || e.Button != MouseButtons.Left) return;
			BetterListViewHitTestInfo hit = HitTest(e.Location);
			if ((hit.Locations & Locations.ColumnHeaderBorder) != 0) AutoSizeColumn(hit.ColumnHeader);
			else if (hit.Item != null && (hit.Locations & Locations.CheckBox) == 0 && this.activation == ItemActivation.Standard) OnItemActivate(new BetterListViewItemActivateEventArgs(hit.Item));
			else if ((hit.Locations & (Locations.GroupHeader | Locations.GroupExpandButton)) == Locations.GroupHeader) SetGroupExpanded(hit.Group, !hit.Group.IsExpanded);
		}

		/// <summary>Sizes the column to its widest text.</summary>
		private void AutoSizeColumn(BetterListViewColumnHeader column)
		{
			// The header needs its text width plus the text's offset inside the header plus
			// Padding.
			int width = TextRenderer.MeasureText(column.Text, FontColumns).Width + column.bounds.BoundsText.Left - column.bounds.BoundsOuter.Left + Padding;
			// Only the first column adds room for the indent, the check box and the item image.
			int indent = column.Index == 0 ? this.itemIndent + CheckBoxWidth() + (ImageSize().IsEmpty ? 0 : ImageSize().Width + Padding) : 0;
			foreach (BetterListViewItem item in this.itemCollection)
			{
				// Items without a sub-item for this column are skipped.
				if (column.Index >= item.SubItems.Count) continue;
				BetterListViewSubItem subItem = item.SubItems[column.Index];
				width = Math.Max(width, TextRenderer.MeasureText(subItem.Text, subItem.Font ?? FontItems).Width + 2 * Padding + indent);
			}

			width = Math.Min(width, this.maximumAutoSizeWidth);
			if (RaiseColumnWidthChanging(column, width)) SetColumnWidth(column, width);

			// The mouse up that ends this resize keeps the width.
			this.columnResizeWidth = column.Width;
		}

		/// <summary>Clears the hit part.</summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			SetMouseState(BetterListViewHitTestInfo.Empty);
			base.Cursor = this.currentCursor;
		}

		/// <summary>Scrolls MouseWheelScrollExtent rows a detent.</summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			// One detent reports a delta of 120; with extent 2 and a 20-pixel row, scrolling up
			// gives −1 × 2 × 20 = −40 pixels.
			ScrollBy(0, (int)Math.Round(-e.Delta / 120f * this.mouseWheelScrollExtent * RowHeight()));
			// Refreshed because the content moved under the pointer.
			SetMouseState(HitTest(e.Location));
		}

		/// <summary>Navigation keys, Space, Enter and Apps are input keys.</summary>
		protected override bool IsInputKey(Keys keyData)
		{
			Keys key = keyData & Keys.KeyCode;
			// The range Space..Down covers Space, PageUp, PageDown, End, Home and the four arrows.
			return (key >= Keys.Space && key <= Keys.Down) || key == Keys.Enter || key == Keys.Apps || base.IsInputKey(keyData);
		}

		/// <summary>Handles navigation and command keys.</summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled) return;
			// Label editing sees the key first and may consume it.
			LabelEditOnKeyDown(e);
			if (e.Handled) return;
			Keys key = e.KeyCode;
			BetterListViewElement focused = this.focusedIndex.Element;
			BetterListViewItem item = focused as BetterListViewItem;
			// The context menu keys work even in read-only mode.
			if (key == Keys.Apps || e.KeyData == (Keys.Shift | Keys.F10)) ShowContextMenuAtFocus();
			else if (this.readOnly) return;
			else if (key == Keys.A && e.Control && this.multiSelect) SelectionSet(this.itemCollection.ToList(), Mode.Keyboard);
			else if (key == Keys.Space && item != null && CheckBoxesVisible) ToggleCheck(item);
			else if (key == Keys.Enter && item != null) OnItemActivate(new BetterListViewItemActivateEventArgs(item));
			else if ((key == Keys.Left || key == Keys.Right) && focused is BetterListViewGroup group) SetGroupExpanded(group, key == Keys.Right);
			else if ((key == Keys.Left || key == Keys.Right) && this.view == BetterListViewView.Details) MoveSubItemFocus(item, key == Keys.Left ? -1 : 1);
			else if (key >= Keys.PageUp && key <= Keys.Down) MoveFocus(key, e.Modifiers);
			else return;
			// Only the keys handled above reach this point and get marked handled.
			e.Handled = true;
			Redraw();
		}

		/// <summary>Moves focus between sub-items.</summary>
		private void MoveSubItemFocus(BetterListViewItem item, int delta)
		{
			if (item == null || !SubItemFocusAllowed(item)) return;
			// If the focused sub-item's column is not visible, FindIndex gives −1, so Right moves
			// to the first visible column.
			int position = this.visibleColumns.FindIndex(column => column.Index == this.focusedIndex.SubItemIndex) + delta;
			if (position >= 0 && position < this.visibleColumns.Count) SetFocusIndex(new BetterListViewItemCollection2(item, this.visibleColumns[position].Index), Mode.Keyboard);
		}

		private void MoveFocus(Keys key, Keys modifiers)
		{
			List<BetterListViewElement> elements = FocusableElements();
			if (elements.Count == 0) return;
			// Focus that is not in the list, for example inside a collapsed group, falls back to
			// the first element.
			BetterListViewElement target = elements.Contains(this.focusedIndex.Element) ? this.focusedIndex.Element : null;
			int delta = key == Keys.Up || key == Keys.PageUp || key == Keys.Left ? -1 : 1;
			// A page is the number of rows that fit, minus one, and at least 1. A 200-pixel area
			// with 20-pixel rows gives 9.
			int steps = key == Keys.PageUp || key == Keys.PageDown ? Math.Max(1, this.ItemArea.Height / RowHeight() - 1) : 1;
			if (key == Keys.End) target = elements[elements.Count - 1];
			else if (key == Keys.Home || target == null) target = elements[0];
			else
			{
				for (int step = 0; step < steps; step++)
				{
					BetterListViewElement next = Neighbour(elements, target, delta, key != Keys.Left && key != Keys.Right);
					// Circular selection wraps only on single steps.
					if (next == null && steps == 1 && this.circularSelection) next = elements[delta > 0 ? 0 : elements.Count - 1];
					if (next == null) break;
					target = next;
				}
			}

			FocusElement(target, modifiers);
		}

		/// <summary>Items and focusable group headers in visible order.</summary>
		private List<BetterListViewElement> FocusableElements()
		{
			var elements = new List<BetterListViewElement>();
			foreach (BetterListViewGroup group in this.visibleGroups)
			{
				bool header = GroupHeaderShown(group);
				if (header && (this.groupHeaderBehavior & BetterListViewGroupHeaderBehavior.KeyboardFocus) != 0) elements.Add(group);
				// Items of a collapsed group are skipped unless its header is hidden, since
				// nothing could then expand it.
				if (group.IsExpanded || !header) elements.AddRange(this.groupItems[group]);
			}

			return elements;
		}

		/// <summary>Next element, or in grids the nearest one above or below.</summary>
		private BetterListViewElement Neighbour(List<BetterListViewElement> elements, BetterListViewElement current, int delta, bool vertical)
		{
			// In Details view, or for Left and Right, the neighbour is the adjacent element in
			// list order. Grid views pick the nearest row in that direction, then the closest left
			// edge.
			if (!vertical || this.view == BetterListViewView.Details)
			{
				int index = elements.IndexOf(current) + delta;
				return index >= 0 && index < elements.Count ? elements[index] : null;
			}

			Rectangle from = BoundsOf(current);
			return elements.Where(other => (BoundsOf(other).Top - from.Top) * delta > 0)
				.OrderBy(other => (BoundsOf(other).Top - from.Top) * delta).ThenBy(other => Math.Abs(BoundsOf(other).Left - from.Left)).FirstOrDefault();
		}

		private static Rectangle BoundsOf(BetterListViewElement element)
		{
			return element is BetterListViewItem item ? item.bounds.BoundsOuter : ((BetterListViewGroup)element).bounds.BoundsHeader;
		}

		/// <summary>Focuses and selects an element, and scrolls to it.</summary>
		private void FocusElement(BetterListViewElement element, Keys modifiers)
		{
			bool control = (modifiers & Keys.Control) != 0;
			if (element is BetterListViewItem item)
			{
				// Shift selects a range; Control alone moves focus without changing the selection.
				if (this.multiSelect && (modifiers & Keys.Shift) != 0) SelectRange(item, control, Mode.Keyboard);
				else if (!control)
				{
					this.selectionAnchor = item;
					SelectionSet(new[] { item }, Mode.Keyboard);
				}

				// Keeps the current sub-item column when the item allows sub-item focus.
				SetFocusIndex(new BetterListViewItemCollection2(item, SubItemFocusAllowed(item) ? Math.Max(0, this.focusedIndex.SubItemIndex) : 0), Mode.Keyboard);
				EnsureVisible(item);
				return;
			}

			SetFocusIndex(new BetterListViewItemCollection2((BetterListViewGroup)element), Mode.Keyboard);
			Rectangle header = BoundsOf(element);
			Rectangle area = this.ItemArea;
			// Scrolls just enough to bring the whole header into view.
			ScrollBy(0, header.Top < area.Top ? header.Top - area.Top : Math.Max(0, header.Bottom - area.Bottom));
		}

		/// <summary>Shows ContextMenuStrip at the focused element or the centre.</summary>
		private void ShowContextMenuAtFocus()
		{
			Rectangle bounds = FocusableElements().Contains(this.focusedIndex.Element) ? BoundsOf(this.focusedIndex.Element) : Rectangle.Empty;
			// The menu opens below the focused element if that element overlaps the item area, and
			// otherwise at the client centre.
			this.contextMenuStrip?.Show(this, bounds.IntersectsWith(this.ItemArea) ? new Point(bounds.Left, bounds.Bottom) : new Point(ClientSize.Width / 2, ClientSize.Height / 2));
		}

		/// <summary>Typed characters search.</summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			// Search runs only if no KeyPress handler consumed the character.
			if (!e.Handled && !this.readOnly) SearchOnKeyPress(e);
		}
	}
}
