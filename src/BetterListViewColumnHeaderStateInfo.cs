namespace ComponentOwl.BetterListView
{
	/// <summary>State of a column header as drawn.</summary>
	public struct BetterListViewColumnHeaderStateInfo
	{
		/// <summary>Creates the state info.</summary>
		public BetterListViewColumnHeaderStateInfo(bool isHot, bool isPressed, BetterListViewSortOrder sortOrder)
		{
			this.IsHot = isHot;
			this.IsPressed = isPressed;
			this.SortOrder = sortOrder;
		}

		/// <summary>Gets whether the mouse is over the header.</summary>
		public bool IsHot { get; }

		/// <summary>Gets whether the header is pressed.</summary>
		public bool IsPressed { get; }

		/// <summary>Gets the sort order the column shows.</summary>
		public BetterListViewSortOrder SortOrder { get; }
	}
}
