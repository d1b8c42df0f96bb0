using System;

namespace ComponentOwl.BetterListView
{
	/// <summary>Handles an event with BetterListViewDrawBackgroundEventArgs.</summary>
	public delegate void BetterListViewDrawBackgroundEventHandler(object sender, BetterListViewDrawBackgroundEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewDrawColumnHeaderEventArgs.</summary>
	public delegate void BetterListViewDrawColumnHeaderEventHandler(object sender, BetterListViewDrawColumnHeaderEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewDrawColumnHeaderBackgroundEventArgs.</summary>
	public delegate void BetterListViewDrawColumnHeaderBackgroundEventHandler(object sender, BetterListViewDrawColumnHeaderBackgroundEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewDrawDragSelectionEventArgs.</summary>
	public delegate void BetterListViewDrawDragSelectionEventHandler(object sender, BetterListViewDrawDragSelectionEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewDrawGroupEventArgs.</summary>
	public delegate void BetterListViewDrawGroupEventHandler(object sender, BetterListViewDrawGroupEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewDrawGroupBackgroundEventArgs.</summary>
	public delegate void BetterListViewDrawGroupBackgroundEventHandler(object sender, BetterListViewDrawGroupBackgroundEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewDrawInsertionMarkEventArgs.</summary>
	public delegate void BetterListViewDrawInsertionMarkEventHandler(object sender, BetterListViewDrawInsertionMarkEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewDrawItemEventArgs.</summary>
	public delegate void BetterListViewDrawItemEventHandler(object sender, BetterListViewDrawItemEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewDrawItemBackgroundEventArgs.</summary>
	public delegate void BetterListViewDrawItemBackgroundEventHandler(object sender, BetterListViewDrawItemBackgroundEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewFocusedItemChangedEventArgs.</summary>
	public delegate void BetterListViewFocusedItemChangedEventHandler(object sender, BetterListViewFocusedItemChangedEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewItemSelectionChangedEventArgs.</summary>
	public delegate void BetterListViewItemSelectionChangedEventHandler(object sender, BetterListViewItemSelectionChangedEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewSelectedItemsChangedEventArgs.</summary>
	public delegate void BetterListViewSelectedItemsChangedEventHandler(object sender, BetterListViewSelectedItemsChangedEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewItemCheckEventArgs.</summary>
	public delegate void BetterListViewItemCheckEventHandler(object sender, BetterListViewItemCheckEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewItemCheckedEventArgs.</summary>
	public delegate void BetterListViewItemCheckedEventHandler(object sender, BetterListViewItemCheckedEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewCheckedItemsChangedEventArgs.</summary>
	public delegate void BetterListViewCheckedItemsChangedEventHandler(object sender, BetterListViewCheckedItemsChangedEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewBeforeItemSortEventArgs.</summary>
	public delegate void BetterListViewBeforeItemSortEventHandler(object sender, BetterListViewBeforeItemSortEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewAfterItemSortEventArgs.</summary>
	public delegate void BetterListViewAfterItemSortEventHandler(object sender, BetterListViewAfterItemSortEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewLabelEditCancelEventArgs.</summary>
	public delegate void BetterListViewLabelEditCancelEventHandler(object sender, BetterListViewLabelEditCancelEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewLabelEditEventArgs.</summary>
	public delegate void BetterListViewLabelEditEventHandler(object sender, BetterListViewLabelEditEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewAfterLabelEditEmbeddedControlEventArgs.</summary>
	public delegate void BetterListViewAfterLabelEditEmbeddedControlEventHandler(object sender, BetterListViewAfterLabelEditEmbeddedControlEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewRequestEmbeddedControlEventArgs.</summary>
	public delegate IBetterListViewEmbeddedControl BetterListViewRequestEmbeddedControlEventHandler(object sender, BetterListViewRequestEmbeddedControlEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewBeforeDragEventArgs.</summary>
	public delegate void BetterListViewBeforeDragEventHandler(object sender, BetterListViewBeforeDragEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewItemDragEventArgs.</summary>
	public delegate void BetterListViewItemDragEventHandler(object sender, BetterListViewItemDragEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewDragDropEffectSettingEventArgs.</summary>
	public delegate void BetterListViewDragDropEffectSettingEventHandler(object sender, BetterListViewDragDropEffectSettingEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewItemDropEventArgs.</summary>
	public delegate void BetterListViewItemDropEventHandler(object sender, BetterListViewItemDropEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewDragDropExceptionEventArgs.</summary>
	public delegate void BetterListViewDragDropExceptionEventHandler(object sender, BetterListViewDragDropExceptionEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewHitTestChangedEventArgs.</summary>
	public delegate void BetterListViewHitTestChangedEventHandler(object sender, BetterListViewHitTestChangedEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewItemMouseHoverEventArgs.</summary>
	public delegate void BetterListViewItemMouseHoverEventHandler(object sender, BetterListViewItemMouseHoverEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewItemActivateEventArgs.</summary>
	public delegate void BetterListViewItemActivateEventHandler(object sender, BetterListViewItemActivateEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewColumnClickEventArgs.</summary>
	public delegate void BetterListViewColumnClickEventHandler(object sender, BetterListViewColumnClickEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewColumnClickedEventArgs.</summary>
	public delegate void BetterListViewColumnClickedEventHandler(object sender, BetterListViewColumnClickedEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewColumnReorderEventArgs.</summary>
	public delegate void BetterListViewColumnReorderEventHandler(object sender, BetterListViewColumnReorderEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewColumnReorderedEventArgs.</summary>
	public delegate void BetterListViewColumnReorderedEventHandler(object sender, BetterListViewColumnReorderedEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewColumnWidthChangingEventArgs.</summary>
	public delegate void BetterListViewColumnWidthChangingEventHandler(object sender, BetterListViewColumnWidthChangingEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewColumnWidthChangedEventArgs.</summary>
	public delegate void BetterListViewColumnWidthChangedEventHandler(object sender, BetterListViewColumnWidthChangedEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewGroupCollapseEventArgs.</summary>
	public delegate void BetterListViewGroupCollapseEventHandler(object sender, BetterListViewGroupCollapseEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewGroupExpandEventArgs.</summary>
	public delegate void BetterListViewGroupExpandEventHandler(object sender, BetterListViewGroupExpandEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewViewChangedEventArgs.</summary>
	public delegate void BetterListViewViewChangedEventHandler(object sender, BetterListViewViewChangedEventArgs eventArgs);

	/// <summary>Handles an event with BetterListViewItemSearchEventArgs.</summary>
	public delegate void BetterListViewItemSearchEventHandler(object sender, BetterListViewItemSearchEventArgs eventArgs);
}
