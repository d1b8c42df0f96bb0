namespace ComponentOwl.BetterListView
{
	/// <summary>What lies under a point of the control.</summary>
	public class BetterListViewHitTestInfo
	{
		/// <summary>Nothing hit.</summary>
		public static readonly BetterListViewHitTestInfo Empty = new BetterListViewHitTestInfo(BetterListViewHitTestLocations.None, null, null, null, null);

		/// <summary>Creates the hit test info.</summary>
		public BetterListViewHitTestInfo(BetterListViewHitTestLocations locations, BetterListViewItem item, BetterListViewSubItem subItem, BetterListViewColumnHeader columnHeader, BetterListViewGroup group)
		{
			this.Locations = locations;
			this.Item = item;
			this.SubItem = subItem;
			this.ColumnHeader = columnHeader;
			this.Group = group;
		}

		/// <summary>Gets the parts hit.</summary>
		public BetterListViewHitTestLocations Locations { get; }

		/// <summary>Gets the item hit, or null.</summary>
		public BetterListViewItem Item { get; }

		/// <summary>Gets the sub-item hit, or null.</summary>
		public BetterListViewSubItem SubItem { get; }

		/// <summary>Gets the column header hit, or null.</summary>
		public BetterListViewColumnHeader ColumnHeader { get; }

		/// <summary>Gets the group hit, or null.</summary>
		public BetterListViewGroup Group { get; }

		/// <summary>Gets whether both hit the same parts of the same elements.</summary>
		public bool IsSameAs(BetterListViewHitTestInfo other)
		{
			return other != null && this.Locations == other.Locations && ReferenceEquals(this.Item, other.Item) && ReferenceEquals(this.SubItem, other.SubItem)
				&& ReferenceEquals(this.ColumnHeader, other.ColumnHeader) && ReferenceEquals(this.Group, other.Group);
		}
	}
}
