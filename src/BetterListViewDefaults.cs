namespace ComponentOwl.BetterListView
{
	/// <summary>Control-wide default values.</summary>
	internal static class BetterListViewDefaults
	{
		/// <summary>Horizontal text alignment used where a sub-item's alignment is Default.</summary>
		public static readonly TextAlignmentHorizontal DefaultTextAlignmentHorizontal = TextAlignmentHorizontal.Left;
	}
}
