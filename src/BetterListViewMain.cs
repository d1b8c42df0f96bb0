/*
 * Declares the list view's public events and the protected virtual methods that raise them. Each
 * event keeps its subscribers in a private delegate field that the rest of the partial class
 * shares. The add and remove accessors update that field with a lock-free compare-and-swap loop,
 * so concurrent subscriptions are not lost. Each On... method checks its field for null and then
 * invokes it, with this as the sender except in OnSelectedIndexChanged, which forwards the sender
 * it is given. OnDragDropEffectSetting first writes a default effect into the event data and then
 * calls the handlers, so they can keep or replace it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Text;
using System.Windows.Forms;
namespace ComponentOwl.BetterListView
{
	public partial class BetterListView : BetterListViewBase, IEnumerable<BetterListViewItem>, IEnumerable
	{
		#region Events

		/// <summary>Raises the AfterItemSort event.</summary>
		/// <param name="eventArgs">Event data.</param>
		protected virtual void OnAfterItemSort(BetterListViewAfterItemSortEventArgs eventArgs) { if (afterItemSortHandler != null) afterItemSortHandler(this, eventArgs); }

		/// <summary>Raises the AfterLabelEdit event.</summary>
		/// <param name="eventArgs">Event data.</param>
		protected virtual void OnAfterLabelEdit(BetterListViewLabelEditEventArgs eventArgs) { if (afterLabelEditHandler != null) afterLabelEditHandler(this, eventArgs); }

		/// <summary>Raises the AfterLabelEditCancel event.</summary>
		/// <param name="eventArgs">Event data.</param>
		protected virtual void OnAfterLabelEditCancel(BetterListViewLabelEditCancelEventArgs eventArgs) { if (afterLabelEditCancelHandler != null) afterLabelEditCancelHandler(this, eventArgs); }

		/// <summary>Raises the AfterLabelEditEmbeddedControl event.</summary>
		/// <param name="eventArgs">Event data.</param>
		protected virtual void OnAfterLabelEditEmbeddedControl(BetterListViewAfterLabelEditEmbeddedControlEventArgs eventArgs) { if (afterLabelEditEmbeddedControlHandler != null) afterLabelEditEmbeddedControlHandler(this, eventArgs); }

		/// <summary>Raises the BeforeDragSelection event.</summary>
		/// <param name="eventArgs">Event data.</param>
		protected virtual void OnBeforeDragSelection(CancelEventArgs eventArgs) { if (beforeDragSelectionHandler != null) beforeDragSelectionHandler(this, eventArgs); }

		/// <summary>Raises the BeforeItemSort event.</summary>
		/// <param name="eventArgs">Event data.</param>
		protected virtual void OnBeforeItemSort(BetterListViewBeforeItemSortEventArgs eventArgs) { if (beforeItemSortHandler != null) beforeItemSortHandler(this, eventArgs); }

		/// <summary>Raises the BeforeLabelEdit event.</summary>
		/// <param name="eventArgs">Event data.</param>
		protected virtual void OnBeforeLabelEdit(BetterListViewLabelEditCancelEventArgs eventArgs) { if (beforeLabelEditHandler != null) beforeLabelEditHandler(this, eventArgs); }

		/// <summary>Raises the CheckedItemsChanged event.</summary>
		/// <param name="eventArgs">Event data.</param>
		protected virtual void OnCheckedItemsChanged(BetterListViewCheckedItemsChangedEventArgs eventArgs) { if (checkedItemsChangedHandler != null) checkedItemsChangedHandler(this, eventArgs); }

		/// <summary>Raises the <see cref="FocusedItemChanged" /> event.</summary>
		/// <param name="eventArgs">Event data.</param>
		protected virtual void OnFocusedItemChanged(BetterListViewFocusedItemChangedEventArgs eventArgs) { if (focusedItemChangedHandler != null) focusedItemChangedHandler(this, eventArgs); }

		/// <summary>Raises the <see cref="ItemSelectionChanged" /> event.</summary>
		/// <param name="eventArgs">Event data.</param>
		protected virtual void OnItemSelectionChanged(BetterListViewItemSelectionChangedEventArgs eventArgs) { if (itemSelectionChangedHandler != null) itemSelectionChangedHandler(this, eventArgs); }

		/// <summary>Raises the <see cref="SelectedIndexChanged" /> event.</summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="eventArgs">Event data.</param>
		protected virtual void OnSelectedIndexChanged(object sender, EventArgs eventArgs) { if (selectedIndexChangedHandler != null) selectedIndexChangedHandler(sender, eventArgs); }

		/// <summary>Raises the <see cref="SelectedItemsChanged" /> event.</summary>
		/// <param name="eventArgs">Event data.</param>
		protected virtual void OnSelectedItemsChanged(BetterListViewSelectedItemsChangedEventArgs eventArgs) { if (selectedItemsChangedHandler != null) selectedItemsChangedHandler(this, eventArgs); }

		/// <summary>Occurs when ListView item's focused state has changed.</summary>
		[Category("Behavior"), Description("Occurs when selection focused element has been changed")]
		public event BetterListViewFocusedItemChangedEventHandler FocusedItemChanged
		{
			// Delegates are immutable, so subscribing builds a new combined delegate and swaps it
			// into the field. The loop reads the field into temp, combines it with value, and
			// CompareExchange stores the result only if the field still holds oldHandler. It
			// always returns what the field held before the call. If another thread changed the
			// field in between, temp differs from oldHandler and the loop retries with that newer
			// list. For example, if threads adding A and B both read null, one store wins and the
			// other retries and ends with A+B. When the field is null, Delegate.Combine returns
			// value itself.
			add { BetterListViewFocusedItemChangedEventHandler temp = focusedItemChangedHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<BetterListViewFocusedItemChangedEventHandler>(ref focusedItemChangedHandler, (BetterListViewFocusedItemChangedEventHandler)Delegate.Combine(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }

			// Unsubscribing uses the same retry loop with Delegate.Remove, which takes out the
			// last matching occurrence of value's invocation list. If value is not subscribed, the
			// same list comes back and the exchange leaves the field as it was. Removing the only
			// handler leaves null, so OnFocusedItemChanged then raises nothing. The casts to
			// object make the loop test reference identity and not delegate equality, which would
			// count two distinct but equal lists as the same.
			remove { BetterListViewFocusedItemChangedEventHandler temp = focusedItemChangedHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<BetterListViewFocusedItemChangedEventHandler>(ref focusedItemChangedHandler, (BetterListViewFocusedItemChangedEventHandler)Delegate.Remove(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }
		}

		/// <summary>Occurs when ListView item's selection state has changed.</summary>
		[Category("Behavior"), Description("Occurs when selection state of an item change")]
		public event BetterListViewItemSelectionChangedEventHandler ItemSelectionChanged
		{
			// Uses the same compare-and-swap pattern as FocusedItemChanged, applied to the
			// itemSelectionChangedHandler field. Adding the same handler twice registers it twice,
			// and it then runs twice each time OnItemSelectionChanged raises the event.
			add { BetterListViewItemSelectionChangedEventHandler temp = itemSelectionChangedHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<BetterListViewItemSelectionChangedEventHandler>(ref itemSelectionChangedHandler, (BetterListViewItemSelectionChangedEventHandler)Delegate.Combine(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }

			// One removal takes out one registration. A handler added twice needs two removals
			// before it stops receiving ItemSelectionChanged.
			remove { BetterListViewItemSelectionChangedEventHandler temp = itemSelectionChangedHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<BetterListViewItemSelectionChangedEventHandler>(ref itemSelectionChangedHandler, (BetterListViewItemSelectionChangedEventHandler)Delegate.Remove(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }
		}

		/// <summary>Occurs when ListView item's selection index has changed.</summary>
		[Category("Behavior"), Description("Occurs when selected item index has changed")]
		public event EventHandler SelectedIndexChanged
		{
			// Subscribers receive whatever sender OnSelectedIndexChanged is given, because that
			// method passes its sender parameter through instead of this. Handlers should
			// therefore not assume the sender is this list view.
			add { EventHandler temp = selectedIndexChangedHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<EventHandler>(ref selectedIndexChangedHandler, (EventHandler)Delegate.Combine(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }

			// Delegate.Remove with a null value returns the list unchanged, so removing null
			// leaves the field as it was after one pass of the loop.
			remove { EventHandler temp = selectedIndexChangedHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<EventHandler>(ref selectedIndexChangedHandler, (EventHandler)Delegate.Remove(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }
		}

		/// <summary>Occurs when the selected items collection has changed.</summary>
		[Category("Behavior"), Description("Occurs when Indices collection changes")]
		public event BetterListViewSelectedItemsChangedEventHandler SelectedItemsChanged
		{
			// Builds a new handler list for SelectedItemsChanged. The loop exits only once the
			// exchange has stored a list based on the value the field actually held.
			add { BetterListViewSelectedItemsChangedEventHandler temp = selectedItemsChangedHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<BetterListViewSelectedItemsChangedEventHandler>(ref selectedItemsChangedHandler, (BetterListViewSelectedItemsChangedEventHandler)Delegate.Combine(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }

			// If the field is already null, Delegate.Remove returns null, CompareExchange stores
			// null over null, and the loop ends at once.
			remove { BetterListViewSelectedItemsChangedEventHandler temp = selectedItemsChangedHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<BetterListViewSelectedItemsChangedEventHandler>(ref selectedItemsChangedHandler, (BetterListViewSelectedItemsChangedEventHandler)Delegate.Remove(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }
		}

		/// <summary>Occurs when DataSource property has been changed.</summary>
		[Category("Data"), Description("Occurs when DataSource property changes")]
		public event EventHandler DataSourceChanged
		{
			// Register event necessary event processors.
			add { EventHandler temp = dataSourceChangedHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<EventHandler>(ref dataSourceChangedHandler, (EventHandler)Delegate.Combine(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }

			// Remove existing event processors.
			remove { EventHandler temp = dataSourceChangedHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<EventHandler>(ref dataSourceChangedHandler, (EventHandler)Delegate.Remove(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }
		}

		/// <summary>Occurs when DisplayMember property has been changed.</summary>
		[Category("Data"), Description("Occurs when DisplayMember property changed")]
		public event EventHandler DisplayMemberChanged
		{
			// Register event necessary event processors.
			add { EventHandler temp = displayMemberChangedHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<EventHandler>(ref displayMemberChangedHandler, (EventHandler)Delegate.Combine(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }

			// Remove existing event processors.
			remove { EventHandler temp = displayMemberChangedHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<EventHandler>(ref displayMemberChangedHandler, (EventHandler)Delegate.Remove(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }
		}

		/// <summary>Raises the <see cref="DataSourceChanged" /> event.</summary>
		/// <param name="eventArgs">Event data.</param>
		protected virtual void OnDataSourceChanged(EventArgs eventArgs) { if (dataSourceChangedHandler != null) dataSourceChangedHandler(this, eventArgs); }

		/// <summary>Raises the <see cref="DisplayMemberChanged" /> event.</summary>
		/// <param name="eventArgs">Event data.</param>
		protected virtual void OnDisplayMemberChanged(EventArgs eventArgs) { if (displayMemberChangedHandler != null) displayMemberChangedHandler(this, eventArgs); }

		/// <summary>Occurs before Drag and Drop operation is initiated.</summary>
		[Category("Drag Drop"), Description("Occurs before Drag and Drop operation is initiated")]
		public event BetterListViewBeforeDragEventHandler BeforeDrag
		{
			// Stores BeforeDrag subscribers in beforeDragHandler. OnBeforeDrag reads this field,
			// so any handler added here runs on every later raise.
			add { BetterListViewBeforeDragEventHandler temp = beforeDragHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<BetterListViewBeforeDragEventHandler>(ref beforeDragHandler, (BetterListViewBeforeDragEventHandler)Delegate.Combine(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }

			// Removes a BeforeDrag subscriber with the same retry loop. Other subscriptions on the
			// field made at the same time are kept, because the loop retries against the latest
			// value.
			remove { BetterListViewBeforeDragEventHandler temp = beforeDragHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<BetterListViewBeforeDragEventHandler>(ref beforeDragHandler, (BetterListViewBeforeDragEventHandler)Delegate.Remove(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }
		}

		/// <summary>Occurs when Drag and Drop effect is being set.</summary>
		[Category("Drag Drop"), Description("Occurs when Drag and Drop effect is being set")]
		public event BetterListViewDragDropEffectSettingEventHandler DragDropEffectSetting
		{
			// Handlers added here run in OnDragDropEffectSetting only after the default effect has
			// been written. Each handler therefore starts from Move or None, or from the effect a
			// handler before it set.
			add { BetterListViewDragDropEffectSettingEventHandler temp = dragDropEffectSettingHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<BetterListViewDragDropEffectSettingEventHandler>(ref dragDropEffectSettingHandler, (BetterListViewDragDropEffectSettingEventHandler)Delegate.Combine(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }

			// After the last DragDropEffectSetting subscriber is removed, the field is null and
			// OnDragDropEffectSetting applies only its own default effect.
			remove { BetterListViewDragDropEffectSettingEventHandler temp = dragDropEffectSettingHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<BetterListViewDragDropEffectSettingEventHandler>(ref dragDropEffectSettingHandler, (BetterListViewDragDropEffectSettingEventHandler)Delegate.Remove(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }
		}

		/// <summary>Occurs when an exception is thrown during Drag and Drop operation.</summary>
		[Category("Drag Drop"), Description("Occurs when an exception is thrown during Drag and Drop operation")]
		public event BetterListViewDragDropExceptionEventHandler DragDropException
		{
			// Adds a DragDropException subscriber. OnDragDropException raises nothing while the
			// field is null, so the event data reaches no one until a handler is added.
			add { BetterListViewDragDropExceptionEventHandler temp = dragDropExceptionHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<BetterListViewDragDropExceptionEventHandler>(ref dragDropExceptionHandler, (BetterListViewDragDropExceptionEventHandler)Delegate.Combine(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }

			// Removes a DragDropException subscriber with the same compare-and-swap retry loop
			// used by every event in this file.
			remove { BetterListViewDragDropExceptionEventHandler temp = dragDropExceptionHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<BetterListViewDragDropExceptionEventHandler>(ref dragDropExceptionHandler, (BetterListViewDragDropExceptionEventHandler)Delegate.Remove(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }
		}

		/// <summary>Occurs when an item is being dragged.</summary>
		[Category("Drag Drop"), Description("Occurs when an item is being dragged")]
		public event BetterListViewItemDragEventHandler ItemDrag
		{
			// Adds an ItemDrag subscriber. Handlers run in the order they were combined, because
			// Delegate.Combine appends value after the existing list.
			add { BetterListViewItemDragEventHandler temp = itemDragHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<BetterListViewItemDragEventHandler>(ref itemDragHandler, (BetterListViewItemDragEventHandler)Delegate.Combine(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }

			// Removes an ItemDrag subscriber. If value is a combined delegate, Remove takes out a
			// matching run of its whole invocation list, not the handlers one by one.
			remove { BetterListViewItemDragEventHandler temp = itemDragHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<BetterListViewItemDragEventHandler>(ref itemDragHandler, (BetterListViewItemDragEventHandler)Delegate.Remove(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }
		}

		/// <summary>Occurs when an item is being dropped on the control.</summary>
		[Category("Drag Drop"), Description("Occurs when an item is dropped on the control")]
		public event BetterListViewItemDropEventHandler ItemDrop
		{
			// Adds an ItemDrop subscriber to itemDropHandler with the same retry loop, so
			// concurrent adds on this field are not lost.
			add { BetterListViewItemDropEventHandler temp = itemDropHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<BetterListViewItemDropEventHandler>(ref itemDropHandler, (BetterListViewItemDropEventHandler)Delegate.Combine(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }

			// Removes an ItemDrop subscriber. A handler that was never added leaves the list
			// unchanged, and no exception is raised.
			remove { BetterListViewItemDropEventHandler temp = itemDropHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<BetterListViewItemDropEventHandler>(ref itemDropHandler, (BetterListViewItemDropEventHandler)Delegate.Remove(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }
		}

		/// <summary>Raises the <see cref="BeforeDrag" /> event.</summary>
		/// <param name="eventArgs">Event data.</param>
		protected virtual void OnBeforeDrag(BetterListViewBeforeDragEventArgs eventArgs) { if (beforeDragHandler != null) beforeDragHandler(this, eventArgs); }

		/// <summary>Sets the default drag and drop effect and raises the <see cref="DragDropEffectSetting" /> event.</summary>
		/// <param name="eventArgs">Event data.</param>
		protected virtual void OnDragDropEffectSetting(BetterListViewDragDropEffectSettingEventArgs eventArgs) {
			// Allow moving items when reordering within the control.
			if (eventArgs.IsItemReorder && (eventArgs.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move) eventArgs.Effect = DragDropEffects.Move;
			// Disallow any other drag drop operation.
			else eventArgs.Effect = DragDropEffects.None;

			// This runs after the default has been set, so handlers see Move or None and may
			// overwrite it. They share one event data object, so the last handler to write the
			// effect wins. For example, a reorder whose AllowedEffect is Copy|Move gets Move,
			// while a reorder allowing only Copy, or any non-reorder drag, gets None. An override
			// that skips this base method loses both the default and the event.
			if (dragDropEffectSettingHandler != null) dragDropEffectSettingHandler(this, eventArgs);
		}

		/// <summary>Raises the <see cref="DragDropException" /> event.</summary>
		/// <param name="eventArgs">Event data.</param>
		protected virtual void OnDragDropException(BetterListViewDragDropExceptionEventArgs eventArgs) { if (dragDropExceptionHandler != null) dragDropExceptionHandler(this, eventArgs); }

		/// <summary>Raises the <see cref="ItemDrag" /> event.</summary>
		/// <param name="eventArgs">Event data.</param>
		protected virtual void OnItemDrag(BetterListViewItemDragEventArgs eventArgs) { if (itemDragHandler != null) itemDragHandler(this, eventArgs); }

		/// <summary>Raises the <see cref="ItemDrop" /> event.</summary>
		/// <param name="eventArgs">Event data.</param>
		protected virtual void OnItemDrop(BetterListViewItemDropEventArgs eventArgs) { if (itemDropHandler != null) itemDropHandler(this, eventArgs); }

		/// <summary>Occurs when mouse hovers over an item.</summary>
		[Category("Mouse"), Description("Occurs when mouse hovers over an item")]
		public event BetterListViewItemMouseHoverEventHandler ItemMouseHover
		{
			// Adds an ItemMouseHover subscriber. OnItemMouseHover invokes the combined list with
			// this as the sender.
			add { BetterListViewItemMouseHoverEventHandler temp = itemMouseHoverHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<BetterListViewItemMouseHoverEventHandler>(ref itemMouseHoverHandler, (BetterListViewItemMouseHoverEventHandler)Delegate.Combine(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }

			// Removes an ItemMouseHover subscriber. The loop repeats only while another thread
			// keeps replacing the field between the read and the exchange.
			remove { BetterListViewItemMouseHoverEventHandler temp = itemMouseHoverHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<BetterListViewItemMouseHoverEventHandler>(ref itemMouseHoverHandler, (BetterListViewItemMouseHoverEventHandler)Delegate.Remove(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }
		}

		/// <summary>Raises the <see cref="ItemMouseHover" /> event.</summary>
		/// <param name="eventArgs">Event data.</param>
		protected virtual void OnItemMouseHover(BetterListViewItemMouseHoverEventArgs eventArgs) { if (itemMouseHoverHandler != null) itemMouseHoverHandler(this, eventArgs); }

		/// <summary>Occurs after column header's width has been changed.</summary>
		[Category("Property Changed"), Description("Occurs when column header width has been changed")]
		public event BetterListViewColumnWidthChangedEventHandler ColumnWidthChanged
		{
			// Adds a ColumnWidthChanged subscriber. No raise method for this event appears in this
			// file, and the field is shared with the rest of the partial class.
			add { BetterListViewColumnWidthChangedEventHandler temp = columnWidthChangedHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<BetterListViewColumnWidthChangedEventHandler>(ref columnWidthChangedHandler, (BetterListViewColumnWidthChangedEventHandler)Delegate.Combine(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }

			// Removes a ColumnWidthChanged subscriber with the same compare-and-swap retry loop
			// used by every event in this file.
			remove { BetterListViewColumnWidthChangedEventHandler temp = columnWidthChangedHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<BetterListViewColumnWidthChangedEventHandler>(ref columnWidthChangedHandler, (BetterListViewColumnWidthChangedEventHandler)Delegate.Remove(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }
		}

		/// <summary>Occurs when column header's width is being changed.</summary>
		[Category("Property Changed"), Description("Occurs when column header width is being changed")]
		public event BetterListViewColumnWidthChangingEventHandler ColumnWidthChanging
		{
			// Adds a ColumnWidthChanging subscriber. It uses the same lock-free pattern, so adding
			// handlers needs no lock on the control.
			add { BetterListViewColumnWidthChangingEventHandler temp = columnWidthChangingHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<BetterListViewColumnWidthChangingEventHandler>(ref columnWidthChangingHandler, (BetterListViewColumnWidthChangingEventHandler)Delegate.Combine(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }

			// Removes a ColumnWidthChanging subscriber. When the last one is removed, the field
			// goes back to null.
			remove { BetterListViewColumnWidthChangingEventHandler temp = columnWidthChangingHandler, oldHandler; do { oldHandler = temp; temp = System.Threading.Interlocked.CompareExchange<BetterListViewColumnWidthChangingEventHandler>(ref columnWidthChangingHandler, (BetterListViewColumnWidthChangingEventHandler)Delegate.Remove(oldHandler, value), oldHandler); } while ((object)temp != (object)oldHandler); }
		}

		#endregion
	}
}
