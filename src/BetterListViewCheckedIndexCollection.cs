namespace ComponentOwl.BetterListView
{
	/// <summary>Read-only live view of the indices of the checked items.</summary>
	public class BetterListViewCheckedIndexCollection : BetterListViewCheckedCollection<int>
	{
		internal BetterListViewCheckedIndexCollection(BetterListView ownerControl) : base(ownerControl)
		{
		}

		internal override int Select(BetterListViewItem item)
		{
			return item.Index;
		}
	}
}
