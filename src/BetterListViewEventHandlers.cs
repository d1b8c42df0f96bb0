using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentOwl.BetterListView
{
	/// <summary>Represents the method that handles an event with <see cref="BetterListViewDrawBackgroundEventArgs"/> data.</summary>
	public delegate void BetterListViewDrawBackgroundEventHandler(object sender, BetterListViewDrawBackgroundEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewDrawColumnHeaderEventArgs"/> data.</summary>
	public delegate void BetterListViewDrawColumnHeaderEventHandler(object sender, BetterListViewDrawColumnHeaderEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewDrawColumnHeaderBackgroundEventArgs"/> data.</summary>
	public delegate void BetterListViewDrawColumnHeaderBackgroundEventHandler(object sender, BetterListViewDrawColumnHeaderBackgroundEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewDrawDragSelectionEventArgs"/> data.</summary>
	public delegate void BetterListViewDrawDragSelectionEventHandler(object sender, BetterListViewDrawDragSelectionEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewDrawGroupEventArgs"/> data.</summary>
	public delegate void BetterListViewDrawGroupEventHandler(object sender, BetterListViewDrawGroupEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewDrawGroupBackgroundEventArgs"/> data.</summary>
	public delegate void BetterListViewDrawGroupBackgroundEventHandler(object sender, BetterListViewDrawGroupBackgroundEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewDrawInsertionMarkEventArgs"/> data.</summary>
	public delegate void BetterListViewDrawInsertionMarkEventHandler(object sender, BetterListViewDrawInsertionMarkEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewDrawItemEventArgs"/> data.</summary>
	public delegate void BetterListViewDrawItemEventHandler(object sender, BetterListViewDrawItemEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewDrawItemBackgroundEventArgs"/> data.</summary>
	public delegate void BetterListViewDrawItemBackgroundEventHandler(object sender, BetterListViewDrawItemBackgroundEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewFocusedItemChangedEventArgs"/> data.</summary>
	public delegate void BetterListViewFocusedItemChangedEventHandler(object sender, BetterListViewFocusedItemChangedEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewItemSelectionChangedEventArgs"/> data.</summary>
	public delegate void BetterListViewItemSelectionChangedEventHandler(object sender, BetterListViewItemSelectionChangedEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewSelectedItemsChangedEventArgs"/> data.</summary>
	public delegate void BetterListViewSelectedItemsChangedEventHandler(object sender, BetterListViewSelectedItemsChangedEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewItemCheckEventArgs"/> data.</summary>
	public delegate void BetterListViewItemCheckEventHandler(object sender, BetterListViewItemCheckEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewItemCheckedEventArgs"/> data.</summary>
	public delegate void BetterListViewItemCheckedEventHandler(object sender, BetterListViewItemCheckedEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewCheckedItemsChangedEventArgs"/> data.</summary>
	public delegate void BetterListViewCheckedItemsChangedEventHandler(object sender, BetterListViewCheckedItemsChangedEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewBeforeItemSortEventArgs"/> data.</summary>
	public delegate void BetterListViewBeforeItemSortEventHandler(object sender, BetterListViewBeforeItemSortEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewAfterItemSortEventArgs"/> data.</summary>
	public delegate void BetterListViewAfterItemSortEventHandler(object sender, BetterListViewAfterItemSortEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewLabelEditCancelEventArgs"/> data.</summary>
	public delegate void BetterListViewLabelEditCancelEventHandler(object sender, BetterListViewLabelEditCancelEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewLabelEditEventArgs"/> data.</summary>
	public delegate void BetterListViewLabelEditEventHandler(object sender, BetterListViewLabelEditEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewAfterLabelEditEmbeddedControlEventArgs"/> data.</summary>
	public delegate void BetterListViewAfterLabelEditEmbeddedControlEventHandler(object sender, BetterListViewAfterLabelEditEmbeddedControlEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewRequestEmbeddedControlEventArgs"/> data.</summary>
	public delegate IBetterListViewEmbeddedControl BetterListViewRequestEmbeddedControlEventHandler(object sender, BetterListViewRequestEmbeddedControlEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewBeforeDragEventArgs"/> data.</summary>
	public delegate void BetterListViewBeforeDragEventHandler(object sender, BetterListViewBeforeDragEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewItemDragEventArgs"/> data.</summary>
	public delegate void BetterListViewItemDragEventHandler(object sender, BetterListViewItemDragEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewDragDropEffectSettingEventArgs"/> data.</summary>
	public delegate void BetterListViewDragDropEffectSettingEventHandler(object sender, BetterListViewDragDropEffectSettingEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewItemDropEventArgs"/> data.</summary>
	public delegate void BetterListViewItemDropEventHandler(object sender, BetterListViewItemDropEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewDragDropExceptionEventArgs"/> data.</summary>
	public delegate void BetterListViewDragDropExceptionEventHandler(object sender, BetterListViewDragDropExceptionEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewHitTestChangedEventArgs"/> data.</summary>
	public delegate void BetterListViewHitTestChangedEventHandler(object sender, BetterListViewHitTestChangedEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewItemMouseHoverEventArgs"/> data.</summary>
	public delegate void BetterListViewItemMouseHoverEventHandler(object sender, BetterListViewItemMouseHoverEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewItemActivateEventArgs"/> data.</summary>
	public delegate void BetterListViewItemActivateEventHandler(object sender, BetterListViewItemActivateEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewColumnClickEventArgs"/> data.</summary>
	public delegate void BetterListViewColumnClickEventHandler(object sender, BetterListViewColumnClickEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewColumnClickedEventArgs"/> data.</summary>
	public delegate void BetterListViewColumnClickedEventHandler(object sender, BetterListViewColumnClickedEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewColumnReorderEventArgs"/> data.</summary>
	public delegate void BetterListViewColumnReorderEventHandler(object sender, BetterListViewColumnReorderEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewColumnReorderedEventArgs"/> data.</summary>
	public delegate void BetterListViewColumnReorderedEventHandler(object sender, BetterListViewColumnReorderedEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewColumnWidthChangingEventArgs"/> data.</summary>
	public delegate void BetterListViewColumnWidthChangingEventHandler(object sender, BetterListViewColumnWidthChangingEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewColumnWidthChangedEventArgs"/> data.</summary>
	public delegate void BetterListViewColumnWidthChangedEventHandler(object sender, BetterListViewColumnWidthChangedEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewGroupCollapseEventArgs"/> data.</summary>
	public delegate void BetterListViewGroupCollapseEventHandler(object sender, BetterListViewGroupCollapseEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewGroupExpandEventArgs"/> data.</summary>
	public delegate void BetterListViewGroupExpandEventHandler(object sender, BetterListViewGroupExpandEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewViewChangedEventArgs"/> data.</summary>
	public delegate void BetterListViewViewChangedEventHandler(object sender, BetterListViewViewChangedEventArgs eventArgs);

	/// <summary>Represents the method that handles an event with <see cref="BetterListViewItemSearchEventArgs"/> data.</summary>
	public delegate void BetterListViewItemSearchEventHandler(object sender, BetterListViewItemSearchEventArgs eventArgs);
}
