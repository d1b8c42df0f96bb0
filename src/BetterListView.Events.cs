/*
 * Exposes several of the list view's events through explicit add and remove accessors that combine
 * handlers into private delegate fields. It also gives protected virtual raisers for the
 * column-width-changing, column-width-changed and view-changed notifications. Each raiser invokes
 * its field's delegate with this control as sender, and only when at least one handler is
 * attached. Derived classes can override a raiser to intercept or extend the notification.
 */
using System.ComponentModel;

namespace ComponentOwl.BetterListView
{
    public partial class BetterListView
    {
        /// <summary>Occurs when a column header is clicked.</summary>
        [Description("Occurs when a column header is clicked")]
        [Category("Action")]
        public event BetterListViewColumnClickEventHandler ColumnClick
        {
            // Delegate combination keeps subscription order, so handlers run in the order they
            // were added. Removing a handler that was never added leaves the field unchanged.
            add { this.columnClickHandler += value; }
            remove { this.columnClickHandler -= value; }
        }

        /// <summary>Occurs after a column header click has been processed.</summary>
        [Description("Occurs after a column header click has been processed")]
        [Category("Action")]
        public event BetterListViewColumnClickedEventHandler ColumnClicked
        {
            add { this.columnClickedHandler += value; }
            remove { this.columnClickedHandler -= value; }
        }

        /// <summary>Occurs when a column is being reordered.</summary>
        [Description("Occurs when a column is being reordered")]
        [Category("Action")]
        public event BetterListViewColumnReorderEventHandler ColumnReorder
        {
            add { this.columnReorderHandler += value; }
            remove { this.columnReorderHandler -= value; }
        }

        /// <summary>Occurs when a column has been reordered.</summary>
        [Description("Occurs when a column has been reordered")]
        [Category("Action")]
        public event BetterListViewColumnReorderedEventHandler ColumnReordered
        {
            add { this.columnReorderedHandler += value; }
            remove { this.columnReorderedHandler -= value; }
        }

        /// <summary>Occurs when a group has been collapsed.</summary>
        [Description("Occurs when a group has been collapsed")]
        [Category("Action")]
        public event BetterListViewGroupCollapseEventHandler GroupCollapse
        {
            add { this.groupCollapseHandler += value; }
            remove { this.groupCollapseHandler -= value; }
        }

        /// <summary>Occurs when a group has been expanded.</summary>
        [Description("Occurs when a group has been expanded")]
        [Category("Action")]
        public event BetterListViewGroupExpandEventHandler GroupExpand
        {
            add { this.groupExpandHandler += value; }
            remove { this.groupExpandHandler -= value; }
        }

        /// <summary>Occurs when the View property has been changed.</summary>
        [Description("Occurs when the View property has been changed")]
        [Category("Property Changed")]
        public event BetterListViewViewChangedEventHandler ViewChanged
        {
            add { this.viewChangedHandler += value; }
            remove { this.viewChangedHandler -= value; }
        }

        /// <summary>Raises the ColumnWidthChanging event.</summary>
        protected virtual void OnColumnWidthChanging(BetterListViewColumnWidthChangingEventArgs eventArgs)
        {
            // A null field means nobody subscribed, and raising is skipped.
            if (this.columnWidthChangingHandler != null)
            {
                // All handlers share one args object, so a Cancel set by one handler is seen by
                // later handlers and by RaiseColumnWidthChanging, which reads it after this
                // returns.
                this.columnWidthChangingHandler(this, eventArgs);
            }
        }

        /// <summary>Raises the ColumnWidthChanged event.</summary>
        protected virtual void OnColumnWidthChanged(BetterListViewColumnWidthChangedEventArgs eventArgs)
        {
            if (this.columnWidthChangedHandler != null)
            {
                // SetColumnWidth in the input code calls this only after the width has actually
                // changed.
                this.columnWidthChangedHandler(this, eventArgs);
            }
        }

        /// <summary>Raises the ViewChanged event.</summary>
        protected virtual void OnViewChanged(BetterListViewViewChangedEventArgs eventArgs)
        {
            if (this.viewChangedHandler != null)
            {
                this.viewChangedHandler(this, eventArgs);
            }
        }
    }
}
