/*
 * Draws the list's background, column headers, groups, items, drag selection and insertion mark,
 * and declares the paint and behavior events callers use to hook into that drawing and into
 * sorting, label editing, drag selection and check changes. Every event uses explicit add/remove
 * accessors that combine the delegate into a private handler field, so the drawing methods read
 * that field directly. Each virtual OnDraw method gathers the control's current settings and
 * paints the default look through PaintHelpers or InsertionMarkPainter, when it paints at all. It
 * then invokes the matching handler with the same event args, so subscribers draw on top of the
 * default rendering.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Management;
using System.Windows.Forms;

namespace ComponentOwl.BetterListView
{
	public partial class BetterListView : BetterListViewBase, IEnumerable<BetterListViewItem>
	{
		[Category("Appearance")]
		[Description("Occurs when item is drawn")]
		public event BetterListViewDrawItemEventHandler DrawItem
		{
			// Subscribers end up in drawItemHandler, which OnDrawItem invokes only after the
			// default item, selection and sub-items have been painted.
			add { drawItemHandler += value; }
			remove { drawItemHandler -= value; }
		}
		[Description("Occurs when item background is drawn")]
		[Category("Appearance")]
		public event BetterListViewDrawItemBackgroundEventHandler DrawItemBackground
		{
			add { drawItemBackgroundHandler += value; }
			remove { drawItemBackgroundHandler -= value; }
		}
		protected virtual void OnDrawBackground(BetterListViewDrawBackgroundEventArgs eventArgs)
		{
			// Apply properties to event args.
			eventArgs.DrawSortedColumn = eventArgs.DrawSortedColumn && ViewInternal == BetterListViewViewInternal.DetailsColumns;
			PaintHelpers.DrawBackground(
				eventArgs,
				BackgroundImage,
				BackgroundImageAlignment,
				BackgroundImageLayout,
				BackgroundImageOpacity,
				BackColor,
				ColorSortedColumn,
				Enabled
				);
			// Raise the DrawBackground event.
			if (drawBackgroundHandler != null)
			{
				// The handler receives the same args object the default painter used, so it can
				// paint over the background already drawn.
				drawBackgroundHandler(this, eventArgs);
			}
		}
		protected virtual void OnDrawColumnHeader(BetterListViewDrawColumnHeaderEventArgs eventArgs)
		{
			// A style of None skips only the default header painting; the event below is still
			// raised, which lets a handler draw the whole header itself.
			BetterListViewColumnHeaderStyle drawingStyle = eventArgs.ColumnHeader.CalculateDrawingStyle(this);
			if (drawingStyle != BetterListViewColumnHeaderStyle.None)
			{
				// When the control is disabled the sort order is passed as None, so no sort
				// indicator is drawn even on a sorted column.
				PaintHelpers.DrawColumnHeader(eventArgs, ImageListColumns, Enabled ? eventArgs.ColumnHeaderStateInfo.SortOrder : BetterListViewSortOrder.None, Enabled, LayoutColumns.MaximumTextLines);
			}
			if (drawColumnHeaderHandler != null)
			{
				drawColumnHeaderHandler(this, eventArgs);
			}
		}
		protected virtual void OnDrawColumnHeaderBackground(BetterListViewDrawColumnHeaderBackgroundEventArgs eventArgs)
		{
			int index = eventArgs.ColumnHeader.Index;
			BetterListViewColumnHeaderStateInfo newState = eventArgs.ColumnHeaderStateInfo;
			KeyCode state;
			// The header's appearance state is resolved from its column index and current state
			// info, then applied to the outer bounds, which include the header's border area.
			GetColumnHeaderAppearance(index, newState, out state);
			PaintHelpers.DrawColumnHeaderBackground(eventArgs.Graphics, eventArgs.ColumnHeaderBounds.BoundsOuter, state);
			if (drawColumnHeaderBackgroundHandler != null)
			{
				drawColumnHeaderBackgroundHandler(this, eventArgs);
			}
		}
		protected virtual void OnDrawDragSelection(BetterListViewDrawDragSelectionEventArgs eventArgs)
		{
			Graphics dragGraphics = eventArgs.Graphics;
			// The rectangle is rebuilt from the live cursor position, converted to client
			// coordinates, rather than taken from the args, so it follows the mouse at the moment
			// of painting.
			Rectangle dragRectangle = DragSelectionRectangle(PointToClient(MousePosition));
			PaintHelpers.DrawDragSelection(dragGraphics, dragRectangle);
			if (drawDragSelectionHandler != null)
			{
				drawDragSelectionHandler(this, eventArgs);
			}
		}
		protected virtual void OnDrawGroup(BetterListViewDrawGroupEventArgs eventArgs)
		{
			BetterListViewGroup group = eventArgs.Group;
			BetterListViewGroupStateInfo groupState = eventArgs.GroupStateInfo;
			StageCode stage;
			LevelCode level;
			// Stage and level are derived from the group's current state and passed to DrawGroup
			// together with the group layout's default text and image alignments.
			GetGroupAppearance(group, groupState, out stage, out level);
			BetterListViewLayoutGroups layoutGroups = LayoutGroups;
			PaintHelpers.DrawGroup(
				eventArgs,
				ImageListGroups,
				layoutGroups.DefaultTextAlignmentHorizontal,
				layoutGroups.DefaultImageAlignmentHorizontal,
				stage,
				level,
				BackColor,
				Enabled
				);

			if (drawGroupHandler != null)
			{
				drawGroupHandler(this, eventArgs);
			}
		}
		protected virtual void OnDrawGroupBackground(BetterListViewDrawGroupBackgroundEventArgs eventArgs)
		{
			// Mouse hit-test locations count only when the mouse is over this very group
			// (reference comparison); for any other group None is used, so it is computed as not
			// hovered.
			BetterListViewGroupStateInfo groupState = GetGroupState(
				eventArgs.Group,
				object.ReferenceEquals(mouseState.Group, eventArgs.Group) ? mouseState.Locations : BetterListViewHitTestLocations.None);
			StageCode stage;
			LevelCode level;
			GetGroupAppearance(eventArgs.Group, groupState, out stage, out level);
			PaintHelpers.DrawGroupBackground(eventArgs.Graphics, eventArgs.Group, eventArgs.GroupBounds);
			if (drawGroupBackgroundHandler != null)
			{
				drawGroupBackgroundHandler(this, eventArgs);
			}
		}
		protected virtual void OnDrawInsertionMark(BetterListViewDrawInsertionMarkEventArgs eventArgs)
		{
			// Every drawing value is read from the args, so a caller or an override can change
			// color, length or orientation before the default mark is drawn.
			Graphics graphics = eventArgs.Graphics;
			Point location = eventArgs.Location;
			int length = eventArgs.Length;
			bool horizontal = eventArgs.IsHorizontal;
			Color color = eventArgs.Color;
			bool isEnabled = eventArgs.IsEnabled;
			// Draw the insertion mark.
			InsertionMarkPainter.DrawInsertionMark(graphics, location, length, horizontal, color, isEnabled);
			if (drawInsertionMarkHandler != null)
			{
				drawInsertionMarkHandler(this, eventArgs);
			}
		}
		protected virtual void OnDrawItem(BetterListViewDrawItemEventArgs eventArgs)
		{
			bool enabled = eventArgs.DrawEnabled;
			bool focused = eventArgs.DrawFocused;
			BetterListViewItem item = eventArgs.Item;
			BetterListViewItemStateInfo itemState = eventArgs.ItemStateInfo;
			ItemPaintStage paintStage;
			ItemPaintPass paintPass;
			// The paint stage and pass come from the args' enabled and focused flags, not from the
			// control's own Enabled and Focused properties.
			GetItemAppearance(enabled, focused, item, itemState, out paintStage, out paintPass);
			bool drawSelection = eventArgs.DrawSelection;
			// Selection is painted only when the args ask for it, the stage is not None, and the
			// item is its own SelectionOwner; items whose selection belongs to another item skip
			// this block.
			if (drawSelection && paintStage != ItemPaintStage.None && object.ReferenceEquals(eventArgs.Item, eventArgs.Item.SelectionOwner))
			{
				ItemPaintFlags itemBoundsDrawFlags = ItemPaintFlags.Default;
				if (roundedSelection)
				{
					itemBoundsDrawFlags |= ItemPaintFlags.Rounded;
				}
				// The hot border flag is added only for single-boundary item layouts, and never
				// while the item is drop-highlighted.
				if (LayoutItems.SingleBoundary)
				{
					if ((eventArgs.ItemStateInfo.ItemState & BetterListViewItemState.DropHighlight) != BetterListViewItemState.DropHighlight)
					{
						itemBoundsDrawFlags |= ItemPaintFlags.HasHotBorder;
					}
				}
				// The last argument is the hot-tracked focused index only when the control has
				// focus, hot tracking is not suppressed and the hot item is this item; otherwise
				// -1 is passed.
				PaintHelpers.DrawItemSelection(
					eventArgs.Graphics,
					eventArgs.ItemBounds,
					paintStage,
					BackColor,
					itemBoundsDrawFlags,
					Focused && !hotTrackingState.Suppressed && object.ReferenceEquals(hotTrackingState.Item, eventArgs.Item) ? hotTrackingState.FocusedItemIndex : -1);
			}
			BetterListViewLayoutItems layoutItemsActual = LayoutItems;
			ImageList currentImageList = ImageListCurrent;
			ImageBorderType imageBorderStyle = layoutItemsActual.ImageBorderType;
			int imageBorderThickness = layoutItemsActual.ImageBorderThickness;
			Color imageBorderColor = layoutItemsActual.ImageBorderColor;
			Color colorSearchHighlight = ColorSearchHighlight;
			Color colorSearchHighlightBorder = ColorSearchHighlightBorder;
			Color colorSearchHighlightText = ColorSearchHighlightText;
			TextAlignmentHorizontal textAlignmentHorizontal = layoutItemsActual.EffectiveTextAlignmentHorizontal;
			TextAlignmentVertical textAlignmentVertical = layoutItemsActual.EffectiveTextAlignmentVertical;
			var checkBoxStates = eventArgs.ItemStateInfo.CheckBoxStates;
			// In Details view the count is the column count when columns are visible, else 1; e.g.
			// three visible columns give 3, hidden columns give 1. Other views use the item's own
			// sub-item count.
			int visibleSubItemsCount = View == BetterListViewView.Details ? (ColumnsVisible ? Columns.Count : 1) : eventArgs.Item.SubItems.Count;
			bool enabled1 = Enabled;
			// Any view other than Details always draws as full row; Details follows FullRowSelect.
			bool useFullRowSelect = View != BetterListViewView.Details || FullRowSelect;
			// Yields the index of the sub-item under label edit when this item is being edited,
			// else -1, so the painter can treat that sub-item differently.
			int editedSubItemIndex = stateInfo.State == BetterListViewState.LabelEdit && object.ReferenceEquals(eventArgs.Item, stateInfo.LabelEditState.SubItem.Item) ? stateInfo.LabelEditState.SubItem.Index : -1;
			bool alwaysCacheImages = CacheImages;
			PaintHelpers.DrawItem(
				eventArgs, currentImageList, imageBorderStyle, imageBorderThickness, imageBorderColor, colorSearchHighlight, colorSearchHighlightBorder, colorSearchHighlightText, textAlignmentHorizontal, textAlignmentVertical, paintStage, paintPass, checkBoxStates, visibleSubItemsCount, enabled1, useFullRowSelect, editedSubItemIndex, alwaysCacheImages
				);
			if (drawItemHandler != null)
			{
				drawItemHandler(this, eventArgs);
			}
		}
		protected virtual void OnDrawItemBackground(BetterListViewDrawItemBackgroundEventArgs eventArgs)
		{
			// Draw background
			if (Enabled)
			{
				// A disabled control gets no default item background, yet the handler below is
				// still raised; hidden columns pass a column count of 0.
				PaintHelpers.DrawItemBackground(
					eventArgs.Graphics,
					eventArgs.Item,
					eventArgs.ItemBounds,
					ColumnsVisible ? Columns.Count : 0
					);
			}
			// Raise the DrawItemBackground event.
			if (drawItemBackgroundHandler != null)
			{
				drawItemBackgroundHandler(this, eventArgs);
			}
		}
		[Description("Occurs when items has been sorted")]
		[Category("Behavior")]
		public event BetterListViewAfterItemSortEventHandler AfterItemSort
		{
			add { afterItemSortHandler += value; }
			remove { afterItemSortHandler -= value; }
		}
		[Category("Behavior")]
		[Description("Occurs when the label for an item is edited by the user")]
		public event BetterListViewLabelEditEventHandler AfterLabelEdit
		{
			add { afterLabelEditHandler += value; }
			remove { afterLabelEditHandler -= value; }
		}
		[Category("Behavior")]
		[Description("Occurs when the label for an item is edited by the user; label edit still can be cancelled")]
		public event BetterListViewLabelEditCancelEventHandler AfterLabelEditCancel
		{
			add { afterLabelEditCancelHandler += value; }
			remove { afterLabelEditCancelHandler -= value; }
		}
		[Category("Behavior")]
		[Description("Occurs after item/sub-item label is edited by the user with embedded control")]
		public event BetterListViewAfterLabelEditEmbeddedControlEventHandler AfterLabelEditEmbeddedControl
		{
			add { afterLabelEditEmbeddedControlHandler += value; }
			remove { afterLabelEditEmbeddedControlHandler -= value; }
		}
		/// <summary>
		/// Uses the standard CancelEventHandler, so subscribers receive CancelEventArgs and can set
		/// Cancel to true.
		/// </summary>
		[Description("Occurs before items are being selected by the mouse")]
		[Category("Behavior")]
		public event CancelEventHandler BeforeDragSelection
		{
			add { beforeDragSelectionHandler += value; }
			remove { beforeDragSelectionHandler -= value; }
		}
		[Category("Behavior")]
		[Description("Occurs before items are sorted")]
		public event BetterListViewBeforeItemSortEventHandler BeforeItemSort
		{
			add { beforeItemSortHandler += value; }
			remove { beforeItemSortHandler -= value; }
		}
		[Description("Occurs when the user starts editing the label of an item")]
		[Category("Behavior")]
		public event BetterListViewLabelEditCancelEventHandler BeforeLabelEdit
		{
			add { beforeLabelEditHandler += value; }
			remove { beforeLabelEditHandler -= value; }
		}
		[Category("Behavior")]
		[Description("Occurs when the CheckedItems collection changes")]
		public event BetterListViewCheckedItemsChangedEventHandler CheckedItemsChanged
		{
			add { checkedItemsChangedHandler += value; }
			remove { checkedItemsChangedHandler -= value; }
		}
	}
}
