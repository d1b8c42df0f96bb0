using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ComponentOwl.BetterListView
{
	/// <summary>Collection of elements of a control; each change sets owners and indices and refreshes the control.</summary>
	public abstract class BetterListViewElementCollection<TElement> : Collection<TElement>, IBetterListViewOwned where TElement : BetterListViewElement
	{
		private readonly BetterListView ownerControl;

		internal BetterListViewElementCollection(BetterListView ownerControl)
		{
			this.ownerControl = ownerControl;
		}

		/// <summary>Gets the control that holds the collection.</summary>
		public BetterListView OwnerControl
		{
			get { return this.ownerControl; }
		}

		/// <summary>Adds a new element with the given text.</summary>
		public TElement Add(string text)
		{
			TElement element = CreateElement(text);
			Add(element);
			return element;
		}

		/// <summary>Creates an element with the given text.</summary>
		internal abstract TElement CreateElement(string text);

		/// <summary>Inserts an element.</summary>
		protected override void InsertItem(int index, TElement item)
		{
			base.InsertItem(index, item);
			item.ownerCollection = this;
			Changed(null);
		}

		/// <summary>Replaces an element.</summary>
		protected override void SetItem(int index, TElement item)
		{
			TElement old = this[index];
			base.SetItem(index, item);
			item.ownerCollection = this;
			Detach(old);
			Changed(new[] { old });
		}

		/// <summary>Removes an element.</summary>
		protected override void RemoveItem(int index)
		{
			TElement old = this[index];
			base.RemoveItem(index);
			Detach(old);
			Changed(new[] { old });
		}

		/// <summary>Removes all elements.</summary>
		protected override void ClearItems()
		{
			var old = new List<TElement>(this);
			base.ClearItems();
			foreach (TElement element in old) Detach(element);
			Changed(old);
		}

		/// <summary>Puts the elements in a new order without other changes.</summary>
		internal void Reorder(IList<TElement> ordered)
		{
			Items.Clear();
			foreach (TElement element in ordered) Items.Add(element);
			Changed(null);
		}

		private static void Detach(TElement element)
		{
			element.ownerCollection = null;
			element.index = -1;
		}

		private void Changed(ICollection<TElement> removed)
		{
			for (int index = 0; index < Count; index++)
			{
				this[index].index = index;
			}

			if (this.ownerControl != null) this.ownerControl.OnElementsChanged(removed);
		}
	}
}
