namespace ComponentOwl.BetterListView
{
	/// <summary>State of a group header as drawn.</summary>
	public struct BetterListViewGroupStateInfo
	{
		/// <summary>Creates the state info.</summary>
		public BetterListViewGroupStateInfo(bool isHot, bool isFocused)
		{
			this.IsHot = isHot;
			this.IsFocused = isFocused;
		}

		/// <summary>Gets whether the mouse is over the header.</summary>
		public bool IsHot { get; }

		/// <summary>Gets whether the header has focus.</summary>
		public bool IsFocused { get; }
	}
}
