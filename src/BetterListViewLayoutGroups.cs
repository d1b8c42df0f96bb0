namespace ComponentOwl.BetterListView
{
	/// <summary>Group header layout settings.</summary>
	internal class BetterListViewLayoutGroups
	{
		/// <summary>Gets the alignment of header texts.</summary>
		public TextAlignmentHorizontal DefaultTextAlignmentHorizontal
		{
			get { return TextAlignmentHorizontal.Left; }
		}

		/// <summary>Gets the alignment of header images.</summary>
		public TextAlignmentHorizontal DefaultImageAlignmentHorizontal
		{
			get { return TextAlignmentHorizontal.Left; }
		}
	}
}
