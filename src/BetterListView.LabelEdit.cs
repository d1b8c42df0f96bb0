/*
 * Edits item and sub-item labels in place with a hosted editor control. A click or F2 first checks
 * the edit mode for that column. BeginLabelEdit then raises BeforeLabelEdit and asks
 * OnRequestEmbeddedControl for an editor. It stores the sub-item and the editor in stateInfo and
 * places the editor over the cell. The editor's RequestAccept and RequestCancel events lead to
 * EndLabelEdit, and so does CheckForPerform before a new edit starts. EndLabelEdit clears the
 * state first and removes the editor. On accept, AfterLabelEditCancel may veto the new text before
 * it is written.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentOwl.BetterListView
{
	public partial class BetterListView
	{
		/// <summary>Ends a label edit in progress, accepting or cancelling it as LabelEditDefaultAccept says.</summary>
		internal void CheckForPerform(bool endLabelEdit)
		{
			if (endLabelEdit && this.stateInfo.State == BetterListViewState.LabelEdit) EndLabelEdit(this.labelEditDefaultAccept);
		}

		partial void LabelEditOnClick(BetterListViewHitTestInfo hitTest, bool wasFocusedAndSelected, ref bool handled)
		{
			BetterListViewSubItem subItem = hitTest.SubItem;
			// Only Details view gives sub-items past the first their own cells, so elsewhere only
			// index 0 can be edited. A click off every cell gives a null sub-item.
			if (subItem == null || (subItem.Index != 0 && this.view != BetterListViewView.Details) || !CanEditLabel(subItem.Index)) return;
			// Unless activation is SingleClick, the click must land on an item that was already
			// focused and selected, so a first click on a new item only selects it.
			if (this.labelEditActivation == BetterListViewLabelEditActivation.SingleClick || wasFocusedAndSelected) handled = BeginLabelEdit(subItem);
		}

		partial void LabelEditOnKeyDown(KeyEventArgs e)
		{
			BetterListViewItem item = this.LogicalFocusedIndex.Element as BetterListViewItem;
			if (e.KeyData != Keys.F2 || item == null) return;
			// A negative focused sub-item index, for example -1, maps to 0, the item's own label.
			int index = Math.Max(0, this.LogicalFocusedIndex.SubItemIndex);
			if (index < item.SubItems.Count && CanEditLabel(index)) e.Handled = BeginLabelEdit(item.SubItems[index]);
		}

		private bool CanEditLabel(int subItemIndex)
		{
			// Index 0 is the item label and uses labelEditModeItems; every other index shares
			// labelEditModeSubItems.
			return (subItemIndex == 0 ? this.labelEditModeItems : this.labelEditModeSubItems) != BetterListViewLabelEditMode.None;
		}

		/// <summary>Opens the editor over the sub-item; returns whether the edit started.</summary>
		internal bool BeginLabelEdit(BetterListViewSubItem subItem)
		{
			// Ends any open edit first, accepting or cancelling it as labelEditDefaultAccept says,
			// so at most one editor is hosted at a time.
			CheckForPerform(true);
			var beforeEventArgs = new BetterListViewLabelEditCancelEventArgs(subItem, subItem.Text);
			OnBeforeLabelEdit(beforeEventArgs);
			if (beforeEventArgs.Cancel) return false;
			BetterListViewItem item = subItem.Item;
			EnsureVisible(item);
			int index = subItem.Index;
			Rectangle cell = item.bounds.SubItemBounds[index];
			// The first sub-item's editor covers the label area and the others cover their whole
			// cell; the full cell is passed as the second rectangle in both cases.
			var placement = new BetterListViewEmbeddedControlPlacement(index == 0 ? item.bounds.BoundsLabel : cell, cell, false, ContentAlignment.MiddleLeft);
			var eventArgs = new BetterListViewRequestEmbeddedControlEventArgs(subItem, placement);
			IBetterListViewEmbeddedControl embeddedControl = OnRequestEmbeddedControl(eventArgs);
			Control control = embeddedControl as Control;
			// If the handler supplies nothing, or something that is not a WinForms Control, the
			// edit does not start, although BeforeLabelEdit has already been raised.
			if (control == null) return false;
			if (control is BetterListViewTextBoxEmbeddedControl textBox) textBox.AcceptOnLeave = this.labelEditDefaultAccept;
			// The editor loads the sub-item's value, then takes its size from
			// eventArgs.ControlPlacement as it stands after the event.
			embeddedControl.GetData(subItem);
			embeddedControl.SetSize(subItem, eventArgs.ControlPlacement);
			// The state is recorded before the control is added and focused, so that
			// CheckForPerform and EndLabelEdit can find this edit.
			this.stateInfo.State = BetterListViewState.LabelEdit;
			this.stateInfo.LabelEditState.SubItem = subItem;
			this.stateInfo.LabelEditState.Control = embeddedControl;
			Controls.Add(control);
			control.BringToFront();
			// EndLabelEdit detaches these handlers again before the control is removed.
			embeddedControl.RequestAccept += OnEmbeddedControlRequestAccept;
			embeddedControl.RequestCancel += OnEmbeddedControlRequestCancel;
			control.Focus();
			Redraw();
			return true;
		}

		/// <summary>Closes the editor; with accept the new label goes through AfterLabelEditCancel and AfterLabelEdit.</summary>
		internal void EndLabelEdit(bool accept)
		{
			if (this.stateInfo.State != BetterListViewState.LabelEdit) return;
			BetterListViewSubItem subItem = this.stateInfo.LabelEditState.SubItem;
			IBetterListViewEmbeddedControl embeddedControl = this.stateInfo.LabelEditState.Control;
			// The state is cleared before the control is removed, so any nested EndLabelEdit
			// during removal returns at the first check.
			this.stateInfo.State = BetterListViewState.Normal;
			this.stateInfo.LabelEditState.SubItem = null;
			this.stateInfo.LabelEditState.Control = null;
			embeddedControl.RequestAccept -= OnEmbeddedControlRequestAccept;
			embeddedControl.RequestCancel -= OnEmbeddedControlRequestCancel;
			Control control = (Control)embeddedControl;
			// Focus is read before removal: if the editor held it, focus goes back to the list
			// instead of being lost.
			bool hadFocus = control.ContainsFocus;
			Controls.Remove(control);
			if (hadFocus) Focus();
			if (accept)
			{
				string label = embeddedControl.LabelText;
				var cancelEventArgs = new BetterListViewLabelEditCancelEventArgs(subItem, label);
				OnAfterLabelEditCancel(cancelEventArgs);
				// A handler that sets Cancel keeps the old text, and AfterLabelEdit is not raised.
				if (!cancelEventArgs.Cancel)
				{
					subItem.Text = label;
					OnAfterLabelEdit(new BetterListViewLabelEditEventArgs(subItem, label));
					// Text box editors get only AfterLabelEdit; any other editor also gets
					// AfterLabelEditEmbeddedControl, which carries the control itself.
					if (!(control is BetterListViewTextBoxEmbeddedControl)) OnAfterLabelEditEmbeddedControl(new BetterListViewAfterLabelEditEmbeddedControlEventArgs(subItem, embeddedControl));
				}
			}

			// Disposed last, so handlers above can still read the control.
			control.Dispose();
			Redraw();
		}

		private void OnEmbeddedControlRequestAccept(object sender, EventArgs e)
		{
			EndLabelEdit(true);
		}

		private void OnEmbeddedControlRequestCancel(object sender, EventArgs e)
		{
			EndLabelEdit(false);
		}
	}
}
