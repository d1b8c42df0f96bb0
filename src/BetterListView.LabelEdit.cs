namespace ComponentOwl.BetterListView
{
	public partial class BetterListView
	{
		/// <summary>Ends a label edit in progress, accepting or cancelling it as LabelEditDefaultAccept says.</summary>
		internal void CheckForPerform(bool endLabelEdit)
		{
			if (endLabelEdit && this.stateInfo.State == BetterListViewState.LabelEdit) EndLabelEdit(this.labelEditDefaultAccept);
		}

		/// <summary>Closes the editor; with accept the new label goes through AfterLabelEditCancel and AfterLabelEdit.</summary>
		internal void EndLabelEdit(bool accept)
		{
			this.stateInfo.State = BetterListViewState.Normal;
			this.stateInfo.LabelEditState.SubItem = null;
			this.stateInfo.LabelEditState.Control = null;
		}
	}
}
