namespace ComponentOwl.BetterListView
{
	/// <summary>Column header layout settings.</summary>
	internal class BetterListViewLayoutColumns
	{
		/// <summary>Gets the number of text lines a header shows.</summary>
		public int MaximumTextLines
		{
			get { return 1; }
		}
	}
}
