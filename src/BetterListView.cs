/*
 * Exposes the list view's events through custom accessors that store subscribers in private
 * handler fields, and raises them through protected virtual On* methods that call a handler only
 * when one is registered. Collapsing or expanding a group also tells accessibility clients that
 * state changed, after any handler has run. OnRequestEmbeddedControl picks the editor for a label
 * edit. It asks the RequestEmbeddedControl subscriber when the edit mode is CustomControl, returns
 * a text box aligned like the sub-item when the mode is Text, and returns null for any other mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentOwl.BetterListView
{
    public partial class BetterListView : BetterListViewBase, IEnumerable<BetterListViewItem>, IEnumerable
    {
        /// <summary>
        /// Each event keeps its own handler field. Subscribing combines delegates into that field,
        /// and unsubscribing removes one, so the On* methods below see every current subscriber
        /// through that single field.
        /// </summary>
        [Description("Occurs when HitTest result has changed")]
        [Category("Action")]
        public event BetterListViewHitTestChangedEventHandler HitTestChanged
        {
            // Adding to a null field yields just the new delegate. Removing the last subscriber
            // sets the field back to null, which is the case the On* methods test for.
            add { this.hitTestChangedHandler += value; }
            remove { this.hitTestChangedHandler -= value; }
        }

        [Description("Occurs when an item has been activated")]
        [Category("Action")]
        public event BetterListViewItemActivateEventHandler ItemActivate
        {
            add { this.itemActivateHandler += value; }
            remove { this.itemActivateHandler -= value; }
        }

        /// <summary>
        /// ItemCheck and ItemChecked use separate fields, so a subscriber to one is never called
        /// for the other.
        /// </summary>
        [Description("Occurs before items are checked")]
        [Category("Action")]
        public event BetterListViewItemCheckEventHandler ItemCheck
        {
            add { this.itemCheckHandler += value; }
            remove { this.itemCheckHandler -= value; }
        }

        [Category("Action")]
        [Description("Occurs when an item check state has changed")]
        public event BetterListViewItemCheckedEventHandler ItemChecked
        {
            add { this.itemCheckedHandler += value; }
            remove { this.itemCheckedHandler -= value; }
        }

        [Description("Occurs when item searching has been performed")]
        [Category("Action")]
        public event BetterListViewItemSearchEventHandler ItemSearch
        {
            add { this.itemSearchHandler += value; }
            remove { this.itemSearchHandler -= value; }
        }

        /// <summary>
        /// Only OnRequestEmbeddedControl reads this handler, and only its return value is used.
        /// With several subscribers, a delegate call returns the last one's result.
        /// </summary>
        [Category("Action")]
        [Description("Occurs when a custom editing control is requested")]
        public event BetterListViewRequestEmbeddedControlEventHandler RequestEmbeddedControl
        {
            add { this.requestEmbeddedControlHandler += value; }
            remove { this.requestEmbeddedControlHandler -= value; }
        }

        [Description("Occurs when background is drawn")]
        [Category("Appearance")]
        public event BetterListViewDrawBackgroundEventHandler DrawBackground
        {
            add { this.drawBackgroundHandler += value; }
            remove { this.drawBackgroundHandler -= value; }
        }

        [Description("Occurs when column header is drawn")]
        [Category("Appearance")]
        public event BetterListViewDrawColumnHeaderEventHandler DrawColumnHeader
        {
            add { this.drawColumnHeaderHandler += value; }
            remove { this.drawColumnHeaderHandler -= value; }
        }

        [Category("Appearance")]
        [Description("Occurs when column header background is drawn")]
        public event BetterListViewDrawColumnHeaderBackgroundEventHandler DrawColumnHeaderBackground
        {
            add { this.drawColumnHeaderBackgroundHandler += value; }
            remove { this.drawColumnHeaderBackgroundHandler -= value; }
        }

        [Description("Occurs when drag selection is drawn")]
        [Category("Appearance")]
        public event BetterListViewDrawDragSelectionEventHandler DrawDragSelection
        {
            add { this.drawDragSelectionHandler += value; }
            remove { this.drawDragSelectionHandler -= value; }
        }

        [Category("Appearance")]
        [Description("Occurs when group is drawn")]
        public event BetterListViewDrawGroupEventHandler DrawGroup
        {
            add { this.drawGroupHandler += value; }
            remove { this.drawGroupHandler -= value; }
        }

        [Category("Appearance")]
        [Description("Occurs when group background is drawn")]
        public event BetterListViewDrawGroupBackgroundEventHandler DrawGroupBackground
        {
            add { this.drawGroupBackgroundHandler += value; }
            remove { this.drawGroupBackgroundHandler -= value; }
        }

        [Category("Appearance")]
        [Description("Occurs when insertion mark is drawn")]
        public event BetterListViewDrawInsertionMarkEventHandler DrawInsertionMark
        {
            add { this.drawInsertionMarkHandler += value; }
            remove { this.drawInsertionMarkHandler -= value; }
        }

        /// <summary>
        /// When no handler is registered, the call does nothing. Derived classes can override these
        /// methods to react to the event without subscribing.
        /// </summary>
        protected virtual void OnColumnClick(BetterListViewColumnClickEventArgs eventArgs)
        {
            if (this.columnClickHandler != null)
            {
                this.columnClickHandler(this, eventArgs);
            }
        }

        protected virtual void OnColumnClicked(BetterListViewColumnClickedEventArgs eventArgs)
        {
            if (this.columnClickedHandler != null)
            {
                this.columnClickedHandler(this, eventArgs);
            }
        }

        protected virtual void OnColumnReorder(BetterListViewColumnReorderEventArgs eventArgs)
        {
            if (this.columnReorderHandler != null)
            {
                this.columnReorderHandler(this, eventArgs);
            }
        }

        protected virtual void OnColumnReordered(BetterListViewColumnReorderedEventArgs eventArgs)
        {
            if (this.columnReorderedHandler != null)
            {
                this.columnReorderedHandler(this, eventArgs);
            }
        }

        protected virtual void OnGroupCollapse(BetterListViewGroupCollapseEventArgs eventArgs)
        {
            // When no handler is registered, the handler call is skipped, but the accessibility
            // notification below still happens.
            BetterListViewGroupCollapseEventHandler handler = this.groupCollapseHandler;
            if (handler != null)
            {
                this.groupCollapseHandler(this, eventArgs);
            }

            // Runs whether or not anyone subscribed, so screen readers learn that the group's
            // expanded state changed. Child id 0 is passed.
            base.AccessibilityNotifyClients(AccessibleEvents.StateChange, 0);
        }

        protected virtual void OnGroupExpand(BetterListViewGroupExpandEventArgs eventArgs)
        {
            // Same pattern as OnGroupCollapse: handler first, then the accessibility state-change
            // notice.
            BetterListViewGroupExpandEventHandler handler = this.groupExpandHandler;
            if (handler != null)
            {
                this.groupExpandHandler(this, eventArgs);
            }

            base.AccessibilityNotifyClients(AccessibleEvents.StateChange, 0);
        }

        protected virtual void OnHitTestChanged(BetterListViewHitTestChangedEventArgs eventArgs)
        {
            if (this.hitTestChangedHandler != null)
            {
                this.hitTestChangedHandler(this, eventArgs);
            }
        }

        protected virtual void OnItemActivate(BetterListViewItemActivateEventArgs eventArgs)
        {
            if (this.itemActivateHandler != null)
            {
                this.itemActivateHandler(this, eventArgs);
            }
        }

        protected virtual void OnItemCheck(BetterListViewItemCheckEventArgs eventArgs)
        {
            if (this.itemCheckHandler != null)
            {
                this.itemCheckHandler(this, eventArgs);
            }
        }

        protected virtual void OnItemChecked(BetterListViewItemCheckedEventArgs eventArgs)
        {
            if (this.itemCheckedHandler != null)
            {
                this.itemCheckedHandler(this, eventArgs);
            }
        }

        protected virtual void OnItemSearch(BetterListViewItemSearchEventArgs eventArgs)
        {
            if (this.itemSearchHandler != null)
            {
                this.itemSearchHandler(this, eventArgs);
            }
        }

        /// <summary>
        /// Returns the control used to edit a label, or null when no editing control is produced.
        /// The result depends on whether the edited cell is the item's own label (index 0) or a
        /// sub-item, and on the edit mode set for that kind of cell.
        /// </summary>
        protected virtual IBetterListViewEmbeddedControl OnRequestEmbeddedControl(BetterListViewRequestEmbeddedControlEventArgs eventArgs)
        {
            // Index stays 0 when the arguments or their SubItem are null, so such a request is
            // judged by LabelEditModeItems.
            int index = 0;
            if ((eventArgs != null ? eventArgs.SubItem : null) != null)
            {
                index = eventArgs.SubItem.Index;
            }
            // Example: editing sub-item 2 with LabelEditModeSubItems set to CustomControl asks the
            // subscriber. With no subscriber, it returns null and no editor appears.
            if ((index == 0 && this.LabelEditModeItems == BetterListViewLabelEditMode.CustomControl) || (index != 0 && this.LabelEditModeSubItems == BetterListViewLabelEditMode.CustomControl))
            {
                if (this.requestEmbeddedControlHandler == null)
                {
                    return null;
                }
                return this.requestEmbeddedControlHandler(this, eventArgs);
            }
            // True when the relevant mode is neither CustomControl (handled above) nor Text, for
            // instance index 0 with LabelEditModeItems set to another mode. In that case no
            // control is returned.
            if ((index != 0 || this.LabelEditModeItems != BetterListViewLabelEditMode.Text) && (index == 0 || this.LabelEditModeSubItems != BetterListViewLabelEditMode.Text))
            {
                return null;
            }
            // Used unchanged when no SubItem is present.
            ContentAlignment controlAlignment = ContentAlignment.MiddleLeft;
            if (eventArgs.SubItem != null)
            {
                // A sub-item set to Default takes the library-wide default horizontal alignment,
                // so the editor lines up with how the text is drawn.
                TextAlignmentHorizontal textAlignmentHorizontal = (eventArgs.SubItem.AlignHorizontal != TextAlignmentHorizontal.Default) ? eventArgs.SubItem.AlignHorizontal : BetterListViewDefaults.DefaultTextAlignmentHorizontal;
                // Right maps to MiddleRight and Center to MiddleCenter. Every other horizontal
                // alignment leaves the text box on MiddleLeft.
                controlAlignment = (textAlignmentHorizontal != TextAlignmentHorizontal.Center) ? ((textAlignmentHorizontal != TextAlignmentHorizontal.Right) ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleRight) : ContentAlignment.MiddleCenter;
            }
            // Keeps the text and cell bounds from the incoming placement, passes false as the
            // third argument, and applies the computed alignment. Handlers that run later see this
            // replaced placement object.
            eventArgs.ControlPlacement = new BetterListViewEmbeddedControlPlacement(eventArgs.ControlPlacement.BoundsText, eventArgs.ControlPlacement.BoundsCell, false, controlAlignment);
            // A new text box control is created on every Text-mode request, not reused.
            return new BetterListViewTextBoxEmbeddedControl();
        }
    }
}
