namespace ComponentOwl.BetterListView
{
	/// <summary>Read-only live view of the checked items.</summary>
	public class BetterListViewCheckedItemCollection : BetterListViewCheckedCollection<BetterListViewItem>
	{
		internal BetterListViewCheckedItemCollection(BetterListView ownerControl) : base(ownerControl)
		{
		}

		internal override BetterListViewItem Select(BetterListViewItem item)
		{
			return item;
		}
	}
}
