using System.Collections.ObjectModel;

namespace ComponentOwl.BetterListView
{
	/// <summary>Sub-items of an item; the first one is the item's label and always exists.</summary>
	public class BetterListViewSubItemCollection : Collection<BetterListViewSubItem>
	{
		private readonly BetterListViewItem ownerItem;

		internal BetterListViewSubItemCollection(BetterListViewItem ownerItem)
		{
			this.ownerItem = ownerItem;
		}

		/// <summary>Adds a sub-item with the given text.</summary>
		public BetterListViewSubItem Add(string text)
		{
			var subItem = new BetterListViewSubItem(text);
			Add(subItem);
			return subItem;
		}

		/// <summary>Inserts a sub-item.</summary>
		protected override void InsertItem(int index, BetterListViewSubItem item)
		{
			base.InsertItem(index, item);
			Changed();
		}

		/// <summary>Replaces a sub-item.</summary>
		protected override void SetItem(int index, BetterListViewSubItem item)
		{
			this[index].item = null;
			base.SetItem(index, item);
			Changed();
		}

		/// <summary>Removes a sub-item; the label sub-item is replaced by an empty one.</summary>
		protected override void RemoveItem(int index)
		{
			this[index].item = null;
			base.RemoveItem(index);
			if (Count == 0) base.InsertItem(0, new BetterListViewSubItem());
			Changed();
		}

		/// <summary>Removes all sub-items but an empty label.</summary>
		protected override void ClearItems()
		{
			foreach (BetterListViewSubItem subItem in this) subItem.item = null;
			base.ClearItems();
			base.InsertItem(0, new BetterListViewSubItem());
			Changed();
		}

		private void Changed()
		{
			for (int index = 0; index < Count; index++)
			{
				this[index].item = this.ownerItem;
				this[index].index = index;
			}

			this.ownerItem.RefreshOwner(BetterListViewInvalidationLevel.MeasureElements);
		}
	}
}
