/*
 * Element collection of items, bound to one owning control.
 */
namespace ComponentOwl.BetterListView
{
	/// <summary>Items of a BetterListView.</summary>
	public class BetterListViewItemCollection : BetterListViewElementCollection<BetterListViewItem>
	{
		internal BetterListViewItemCollection(BetterListView ownerControl) : base(ownerControl)
		{
		}

		internal override BetterListViewItem CreateElement(string text)
		{
			// The new item gets a single sub-item, its label, holding the text; a null text
			// becomes empty.
			return new BetterListViewItem(text);
		}
	}
}
