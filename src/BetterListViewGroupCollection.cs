/*
 * Specializes the element collection for groups, bound to one owning control.
 */
namespace ComponentOwl.BetterListView
{
	/// <summary>Groups of a BetterListView.</summary>
	public class BetterListViewGroupCollection : BetterListViewElementCollection<BetterListViewGroup>
	{
		internal BetterListViewGroupCollection(BetterListView ownerControl) : base(ownerControl)
		{
		}

		/// <summary>
		/// Builds the group that the base class creates from a text.
		/// </summary>
		internal override BetterListViewGroup CreateElement(string text)
		{
			return new BetterListViewGroup(text);
		}
	}
}
