using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentOwl.BetterListView
{
	/// <summary>Provides data for the DrawBackground event.</summary>
	public class BetterListViewDrawBackgroundEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewDrawBackgroundEventArgs(Graphics graphics, Rectangle bounds, bool drawSortedColumn, Rectangle sortedColumnBounds)
		{
			this.Graphics = graphics;
			this.Bounds = bounds;
			this.DrawSortedColumn = drawSortedColumn;
			this.SortedColumnBounds = sortedColumnBounds;
		}

		/// <summary>Gets the graphics object used for drawing.</summary>
		public Graphics Graphics { get; }

		/// <summary>Gets the bounds of the area to draw.</summary>
		public Rectangle Bounds { get; }

		/// <summary>Gets or sets a value indicating whether the sorted column highlight should be drawn.</summary>
		public bool DrawSortedColumn { get; set; }

		/// <summary>Gets the bounds of the sorted column highlight.</summary>
		public Rectangle SortedColumnBounds { get; }
	}

	/// <summary>Provides data for the DrawColumnHeader event.</summary>
	public class BetterListViewDrawColumnHeaderEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewDrawColumnHeaderEventArgs(Graphics graphics, BetterListViewColumnHeader columnHeader, BetterListViewColumnHeaderBounds columnHeaderBounds, BetterListViewColumnHeaderStateInfo columnHeaderStateInfo)
		{
			this.Graphics = graphics;
			this.ColumnHeader = columnHeader;
			this.ColumnHeaderBounds = columnHeaderBounds;
			this.ColumnHeaderStateInfo = columnHeaderStateInfo;
		}

		/// <summary>Gets the graphics object used for drawing.</summary>
		public Graphics Graphics { get; }

		/// <summary>Gets the column header to draw.</summary>
		public BetterListViewColumnHeader ColumnHeader { get; }

		/// <summary>Gets the bounds of the column header.</summary>
		public BetterListViewColumnHeaderBounds ColumnHeaderBounds { get; }

		/// <summary>Gets the state information of the column header.</summary>
		public BetterListViewColumnHeaderStateInfo ColumnHeaderStateInfo { get; }
	}

	/// <summary>Provides data for the DrawColumnHeaderBackground event.</summary>
	public class BetterListViewDrawColumnHeaderBackgroundEventArgs : BetterListViewDrawColumnHeaderEventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewDrawColumnHeaderBackgroundEventArgs(Graphics graphics, BetterListViewColumnHeader columnHeader, BetterListViewColumnHeaderBounds columnHeaderBounds, BetterListViewColumnHeaderStateInfo columnHeaderStateInfo) : base(graphics, columnHeader, columnHeaderBounds, columnHeaderStateInfo)
		{
		}
	}

	/// <summary>Provides data for the DrawDragSelection event.</summary>
	public class BetterListViewDrawDragSelectionEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewDrawDragSelectionEventArgs(Graphics graphics, Rectangle selectionRectangle)
		{
			this.Graphics = graphics;
			this.SelectionRectangle = selectionRectangle;
		}

		/// <summary>Gets the graphics object used for drawing.</summary>
		public Graphics Graphics { get; }

		/// <summary>Gets the drag selection rectangle.</summary>
		public Rectangle SelectionRectangle { get; }
	}

	/// <summary>Provides data for the DrawGroup event.</summary>
	public class BetterListViewDrawGroupEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewDrawGroupEventArgs(Graphics graphics, BetterListViewGroup group, BetterListViewGroupBounds groupBounds, BetterListViewGroupStateInfo groupStateInfo)
		{
			this.Graphics = graphics;
			this.Group = group;
			this.GroupBounds = groupBounds;
			this.GroupStateInfo = groupStateInfo;
		}

		/// <summary>Gets the graphics object used for drawing.</summary>
		public Graphics Graphics { get; }

		/// <summary>Gets the group to draw.</summary>
		public BetterListViewGroup Group { get; }

		/// <summary>Gets the bounds of the group.</summary>
		public BetterListViewGroupBounds GroupBounds { get; }

		/// <summary>Gets the state information of the group.</summary>
		public BetterListViewGroupStateInfo GroupStateInfo { get; }
	}

	/// <summary>Provides data for the DrawGroupBackground event.</summary>
	public class BetterListViewDrawGroupBackgroundEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewDrawGroupBackgroundEventArgs(Graphics graphics, BetterListViewGroup group, BetterListViewGroupBounds groupBounds)
		{
			this.Graphics = graphics;
			this.Group = group;
			this.GroupBounds = groupBounds;
		}

		/// <summary>Gets the graphics object used for drawing.</summary>
		public Graphics Graphics { get; }

		/// <summary>Gets the group to draw.</summary>
		public BetterListViewGroup Group { get; }

		/// <summary>Gets the bounds of the group.</summary>
		public BetterListViewGroupBounds GroupBounds { get; }
	}

	/// <summary>Provides data for the DrawInsertionMark event.</summary>
	public class BetterListViewDrawInsertionMarkEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewDrawInsertionMarkEventArgs(Graphics graphics, Point location, int length, bool isHorizontal, Color color, bool isEnabled)
		{
			this.Graphics = graphics;
			this.Location = location;
			this.Length = length;
			this.IsHorizontal = isHorizontal;
			this.Color = color;
			this.IsEnabled = isEnabled;
		}

		/// <summary>Gets the graphics object used for drawing.</summary>
		public Graphics Graphics { get; }

		/// <summary>Gets the starting location of the insertion mark.</summary>
		public Point Location { get; }

		/// <summary>Gets the length of the insertion mark in pixels.</summary>
		public int Length { get; }

		/// <summary>Gets a value indicating whether the insertion mark is horizontal.</summary>
		public bool IsHorizontal { get; }

		/// <summary>Gets the color of the insertion mark.</summary>
		public Color Color { get; }

		/// <summary>Gets a value indicating whether the insertion mark is enabled.</summary>
		public bool IsEnabled { get; }
	}

	/// <summary>Provides data for the DrawItem event.</summary>
	public class BetterListViewDrawItemEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewDrawItemEventArgs(Graphics graphics, BetterListViewItem item, BetterListViewItemBounds itemBounds, BetterListViewItemStateInfo itemStateInfo, bool drawEnabled, bool drawFocused, bool drawSelection)
		{
			this.Graphics = graphics;
			this.Item = item;
			this.ItemBounds = itemBounds;
			this.ItemStateInfo = itemStateInfo;
			this.DrawEnabled = drawEnabled;
			this.DrawFocused = drawFocused;
			this.DrawSelection = drawSelection;
		}

		/// <summary>Gets the graphics object used for drawing.</summary>
		public Graphics Graphics { get; }

		/// <summary>Gets the item to draw.</summary>
		public BetterListViewItem Item { get; }

		/// <summary>Gets the bounds of the item.</summary>
		public BetterListViewItemBounds ItemBounds { get; }

		/// <summary>Gets the state information of the item.</summary>
		public BetterListViewItemStateInfo ItemStateInfo { get; }

		/// <summary>Gets a value indicating whether the item is drawn as enabled.</summary>
		public bool DrawEnabled { get; }

		/// <summary>Gets a value indicating whether the item focus is drawn.</summary>
		public bool DrawFocused { get; }

		/// <summary>Gets a value indicating whether the item selection is drawn.</summary>
		public bool DrawSelection { get; }
	}

	/// <summary>Provides data for the DrawItemBackground event.</summary>
	public class BetterListViewDrawItemBackgroundEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewDrawItemBackgroundEventArgs(Graphics graphics, BetterListViewItem item, BetterListViewItemBounds itemBounds)
		{
			this.Graphics = graphics;
			this.Item = item;
			this.ItemBounds = itemBounds;
		}

		/// <summary>Gets the graphics object used for drawing.</summary>
		public Graphics Graphics { get; }

		/// <summary>Gets the item to draw.</summary>
		public BetterListViewItem Item { get; }

		/// <summary>Gets the bounds of the item.</summary>
		public BetterListViewItemBounds ItemBounds { get; }
	}

	/// <summary>Provides data for the FocusedItemChanged event.</summary>
	public class BetterListViewFocusedItemChangedEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewFocusedItemChangedEventArgs(BetterListViewItem oldFocusedItem, BetterListViewItem newFocusedItem, BetterListViewGroup oldFocusedGroup, BetterListViewGroup newFocusedGroup)
		{
			this.OldFocusedItem = oldFocusedItem;
			this.NewFocusedItem = newFocusedItem;
			this.OldFocusedGroup = oldFocusedGroup;
			this.NewFocusedGroup = newFocusedGroup;
		}

		/// <summary>Gets the previously focused item.</summary>
		public BetterListViewItem OldFocusedItem { get; }

		/// <summary>Gets the newly focused item.</summary>
		public BetterListViewItem NewFocusedItem { get; }

		/// <summary>Gets the previously focused group.</summary>
		public BetterListViewGroup OldFocusedGroup { get; }

		/// <summary>Gets the newly focused group.</summary>
		public BetterListViewGroup NewFocusedGroup { get; }
	}

	/// <summary>Provides data for the ItemSelectionChanged event.</summary>
	public class BetterListViewItemSelectionChangedEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewItemSelectionChangedEventArgs(BetterListViewItem item, bool isSelected, BetterListViewSelectionChangeMode changeMode)
		{
			this.Item = item;
			this.IsSelected = isSelected;
			this.ChangeMode = changeMode;
		}

		/// <summary>Gets the item whose selection state changed.</summary>
		public BetterListViewItem Item { get; }

		/// <summary>Gets a value indicating whether the item is selected.</summary>
		public bool IsSelected { get; }

		/// <summary>Gets the way the selection was changed.</summary>
		public BetterListViewSelectionChangeMode ChangeMode { get; }
	}

	/// <summary>Provides data for the SelectedItemsChanged event.</summary>
	public class BetterListViewSelectedItemsChangedEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewSelectedItemsChangedEventArgs(BetterListViewSelectionChangeMode changeMode)
		{
			this.ChangeMode = changeMode;
		}

		/// <summary>Gets the way the selection was changed.</summary>
		public BetterListViewSelectionChangeMode ChangeMode { get; }
	}

	/// <summary>Provides data for the ItemCheck event.</summary>
	public class BetterListViewItemCheckEventArgs : CancelEventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewItemCheckEventArgs(BetterListViewItem item, CheckState newValue, CheckState currentValue)
		{
			this.Item = item;
			this.NewValue = newValue;
			this.CurrentValue = currentValue;
		}

		/// <summary>Gets the item whose check state is changing.</summary>
		public BetterListViewItem Item { get; }

		/// <summary>Gets the new check state of the item.</summary>
		public CheckState NewValue { get; }

		/// <summary>Gets the current check state of the item.</summary>
		public CheckState CurrentValue { get; }
	}

	/// <summary>Provides data for the ItemChecked event.</summary>
	public class BetterListViewItemCheckedEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewItemCheckedEventArgs(BetterListViewItem item)
		{
			this.Item = item;
		}

		/// <summary>Gets the item whose check state changed.</summary>
		public BetterListViewItem Item { get; }
	}

	/// <summary>Provides data for the CheckedItemsChanged event.</summary>
	public class BetterListViewCheckedItemsChangedEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewCheckedItemsChangedEventArgs(IList<BetterListViewItem> checkedItems)
		{
			this.CheckedItems = checkedItems;
		}

		/// <summary>Gets the items that are currently checked.</summary>
		public IList<BetterListViewItem> CheckedItems { get; }
	}

	/// <summary>Provides data for the BeforeItemSort event.</summary>
	public class BetterListViewBeforeItemSortEventArgs : CancelEventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewBeforeItemSortEventArgs(IList<KeyValuePair<int, BetterListViewSortOrder>> sortList)
		{
			this.SortList = sortList;
		}

		/// <summary>Gets the sort list of column indices and sort orders.</summary>
		public IList<KeyValuePair<int, BetterListViewSortOrder>> SortList { get; }
	}

	/// <summary>Provides data for the AfterItemSort event.</summary>
	public class BetterListViewAfterItemSortEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewAfterItemSortEventArgs(bool columnClicked)
		{
			this.ColumnClicked = columnClicked;
		}

		/// <summary>Gets a value indicating whether sorting was initiated by a column click.</summary>
		public bool ColumnClicked { get; }
	}

	/// <summary>Provides data for cancelable label editing events.</summary>
	public class BetterListViewLabelEditCancelEventArgs : CancelEventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewLabelEditCancelEventArgs(BetterListViewSubItem subItem, string label)
		{
			this.SubItem = subItem;
			this.Label = label;
		}

		/// <summary>Gets the sub-item being edited.</summary>
		public BetterListViewSubItem SubItem { get; }

		/// <summary>Gets the new label text.</summary>
		public string Label { get; }
	}

	/// <summary>Provides data for label editing events.</summary>
	public class BetterListViewLabelEditEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewLabelEditEventArgs(BetterListViewSubItem subItem, string label)
		{
			this.SubItem = subItem;
			this.Label = label;
		}

		/// <summary>Gets the sub-item being edited.</summary>
		public BetterListViewSubItem SubItem { get; }

		/// <summary>Gets the new label text.</summary>
		public string Label { get; }
	}

	/// <summary>Provides data for the AfterLabelEditEmbeddedControl event.</summary>
	public class BetterListViewAfterLabelEditEmbeddedControlEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewAfterLabelEditEmbeddedControlEventArgs(BetterListViewSubItem subItem, IBetterListViewEmbeddedControl control)
		{
			this.SubItem = subItem;
			this.Control = control;
		}

		/// <summary>Gets the sub-item being edited.</summary>
		public BetterListViewSubItem SubItem { get; }

		/// <summary>Gets the embedded control used for editing.</summary>
		public IBetterListViewEmbeddedControl Control { get; }
	}

	/// <summary>Provides data for the RequestEmbeddedControl event.</summary>
	public class BetterListViewRequestEmbeddedControlEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewRequestEmbeddedControlEventArgs(BetterListViewSubItem subItem, BetterListViewEmbeddedControlPlacement controlPlacement)
		{
			this.SubItem = subItem;
			this.ControlPlacement = controlPlacement;
		}

		/// <summary>Gets the sub-item being edited.</summary>
		public BetterListViewSubItem SubItem { get; }

		/// <summary>Gets or sets the placement of the embedded control.</summary>
		public BetterListViewEmbeddedControlPlacement ControlPlacement { get; set; }
	}

	/// <summary>Provides data for the BeforeDrag event.</summary>
	public class BetterListViewBeforeDragEventArgs : CancelEventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewBeforeDragEventArgs(IList<BetterListViewItem> items)
		{
			this.Items = items;
		}

		/// <summary>Gets the items to be dragged.</summary>
		public IList<BetterListViewItem> Items { get; }
	}

	/// <summary>Provides data for the ItemDrag event.</summary>
	public class BetterListViewItemDragEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewItemDragEventArgs(IList<BetterListViewItem> items)
		{
			this.Items = items;
		}

		/// <summary>Gets the items being dragged.</summary>
		public IList<BetterListViewItem> Items { get; }
	}

	/// <summary>Provides data for the DragDropEffectSetting event.</summary>
	public class BetterListViewDragDropEffectSettingEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewDragDropEffectSettingEventArgs(IDataObject data, DragDropEffects allowedEffect, DragDropEffects effect, bool isItemReorder)
		{
			this.Data = data;
			this.AllowedEffect = allowedEffect;
			this.Effect = effect;
			this.IsItemReorder = isItemReorder;
		}

		/// <summary>Gets the data being dragged.</summary>
		public IDataObject Data { get; }

		/// <summary>Gets the drag-and-drop effects allowed by the drag source.</summary>
		public DragDropEffects AllowedEffect { get; }

		/// <summary>Gets or sets the drag-and-drop effect to use.</summary>
		public DragDropEffects Effect { get; set; }

		/// <summary>Gets a value indicating whether the operation reorders items.</summary>
		public bool IsItemReorder { get; }
	}

	/// <summary>Provides data for the ItemDrop event.</summary>
	public class BetterListViewItemDropEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewItemDropEventArgs(IDataObject data, BetterListViewItem targetItem, int insertionIndex, DragDropEffects effect)
		{
			this.Data = data;
			this.TargetItem = targetItem;
			this.InsertionIndex = insertionIndex;
			this.Effect = effect;
		}

		/// <summary>Gets the dropped data.</summary>
		public IDataObject Data { get; }

		/// <summary>Gets the item on which the data was dropped.</summary>
		public BetterListViewItem TargetItem { get; }

		/// <summary>Gets the index at which the data is inserted.</summary>
		public int InsertionIndex { get; }

		/// <summary>Gets the drag-and-drop effect of the drop.</summary>
		public DragDropEffects Effect { get; }
	}

	/// <summary>Provides data for the DragDropException event.</summary>
	public class BetterListViewDragDropExceptionEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewDragDropExceptionEventArgs(Exception exception)
		{
			this.Exception = exception;
		}

		/// <summary>Gets the exception thrown during drag and drop.</summary>
		public Exception Exception { get; }
	}

	/// <summary>Provides data for the HitTestChanged event.</summary>
	public class BetterListViewHitTestChangedEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewHitTestChangedEventArgs(BetterListViewHitTestInfo hitTestInfoOld, BetterListViewHitTestInfo hitTestInfoNew)
		{
			this.HitTestInfoOld = hitTestInfoOld;
			this.HitTestInfoNew = hitTestInfoNew;
		}

		/// <summary>Gets the previous hit test information.</summary>
		public BetterListViewHitTestInfo HitTestInfoOld { get; }

		/// <summary>Gets the current hit test information.</summary>
		public BetterListViewHitTestInfo HitTestInfoNew { get; }
	}

	/// <summary>Provides data for the ItemMouseHover event.</summary>
	public class BetterListViewItemMouseHoverEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewItemMouseHoverEventArgs(BetterListViewItem item, BetterListViewSubItem subItem)
		{
			this.Item = item;
			this.SubItem = subItem;
		}

		/// <summary>Gets the item under the mouse cursor.</summary>
		public BetterListViewItem Item { get; }

		/// <summary>Gets the sub-item under the mouse cursor.</summary>
		public BetterListViewSubItem SubItem { get; }
	}

	/// <summary>Provides data for the ItemActivate event.</summary>
	public class BetterListViewItemActivateEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewItemActivateEventArgs(BetterListViewItem item)
		{
			this.Item = item;
		}

		/// <summary>Gets the activated item.</summary>
		public BetterListViewItem Item { get; }
	}

	/// <summary>Provides data for the ColumnClick event.</summary>
	public class BetterListViewColumnClickEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewColumnClickEventArgs(BetterListViewColumnHeader columnHeader)
		{
			this.ColumnHeader = columnHeader;
		}

		/// <summary>Gets the column header.</summary>
		public BetterListViewColumnHeader ColumnHeader { get; }
	}

	/// <summary>Provides data for the ColumnClicked event.</summary>
	public class BetterListViewColumnClickedEventArgs : BetterListViewColumnClickEventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewColumnClickedEventArgs(BetterListViewColumnHeader columnHeader) : base(columnHeader)
		{
		}
	}

	/// <summary>Provides data for the ColumnReorder event.</summary>
	public class BetterListViewColumnReorderEventArgs : CancelEventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewColumnReorderEventArgs(BetterListViewColumnHeader columnHeader, int newIndex)
		{
			this.ColumnHeader = columnHeader;
			this.NewIndex = newIndex;
		}

		/// <summary>Gets the column header.</summary>
		public BetterListViewColumnHeader ColumnHeader { get; }

		/// <summary>Gets the new display index of the column.</summary>
		public int NewIndex { get; }
	}

	/// <summary>Provides data for the ColumnReordered event.</summary>
	public class BetterListViewColumnReorderedEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewColumnReorderedEventArgs(BetterListViewColumnHeader columnHeader, int newIndex)
		{
			this.ColumnHeader = columnHeader;
			this.NewIndex = newIndex;
		}

		/// <summary>Gets the column header.</summary>
		public BetterListViewColumnHeader ColumnHeader { get; }

		/// <summary>Gets the new display index of the column.</summary>
		public int NewIndex { get; }
	}

	/// <summary>Provides data for the ColumnWidthChanging event.</summary>
	public class BetterListViewColumnWidthChangingEventArgs : CancelEventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewColumnWidthChangingEventArgs(BetterListViewColumnHeader columnHeader, int newWidth)
		{
			this.ColumnHeader = columnHeader;
			this.NewWidth = newWidth;
		}

		/// <summary>Gets the column header.</summary>
		public BetterListViewColumnHeader ColumnHeader { get; }

		/// <summary>Gets the new width of the column.</summary>
		public int NewWidth { get; }
	}

	/// <summary>Provides data for the ColumnWidthChanged event.</summary>
	public class BetterListViewColumnWidthChangedEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewColumnWidthChangedEventArgs(BetterListViewColumnHeader columnHeader, int newWidth)
		{
			this.ColumnHeader = columnHeader;
			this.NewWidth = newWidth;
		}

		/// <summary>Gets the column header.</summary>
		public BetterListViewColumnHeader ColumnHeader { get; }

		/// <summary>Gets the new width of the column.</summary>
		public int NewWidth { get; }
	}

	/// <summary>Provides data for the GroupCollapse event.</summary>
	public class BetterListViewGroupCollapseEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewGroupCollapseEventArgs(BetterListViewGroup group)
		{
			this.Group = group;
		}

		/// <summary>Gets the group being collapsed.</summary>
		public BetterListViewGroup Group { get; }
	}

	/// <summary>Provides data for the GroupExpand event.</summary>
	public class BetterListViewGroupExpandEventArgs : BetterListViewGroupCollapseEventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewGroupExpandEventArgs(BetterListViewGroup group) : base(group)
		{
		}
	}

	/// <summary>Provides data for the ViewChanged event.</summary>
	public class BetterListViewViewChangedEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewViewChangedEventArgs(BetterListViewView oldView, BetterListViewView newView)
		{
			this.OldView = oldView;
			this.NewView = newView;
		}

		/// <summary>Gets the previous view.</summary>
		public BetterListViewView OldView { get; }

		/// <summary>Gets the new view.</summary>
		public BetterListViewView NewView { get; }
	}

	/// <summary>Provides data for the ItemSearch event.</summary>
	public class BetterListViewItemSearchEventArgs : EventArgs
	{
		/// <summary>Creates the event data.</summary>
		public BetterListViewItemSearchEventArgs(string queryString, BetterListViewItem item)
		{
			this.QueryString = queryString;
			this.Item = item;
		}

		/// <summary>Gets the search query string.</summary>
		public string QueryString { get; }

		/// <summary>Gets the found item, or null when nothing was found.</summary>
		public BetterListViewItem Item { get; }
	}
}
