namespace ComponentOwl.BetterListView
{
	/// <summary>Column headers of a BetterListView.</summary>
	public class BetterListViewColumnHeaderCollection : BetterListViewElementCollection<BetterListViewColumnHeader>
	{
		internal BetterListViewColumnHeaderCollection(BetterListView ownerControl) : base(ownerControl)
		{
		}

		internal override BetterListViewColumnHeader CreateElement(string text)
		{
			return new BetterListViewColumnHeader(text, 100);
		}

		/// <summary>Adds a new column with the given text and width.</summary>
		public BetterListViewColumnHeader Add(string text, int width)
		{
			var column = new BetterListViewColumnHeader(text, width);
			Add(column);
			return column;
		}
	}
}
