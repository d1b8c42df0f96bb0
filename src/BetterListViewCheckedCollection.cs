using System.Collections;
using System.Collections.Generic;

namespace ComponentOwl.BetterListView
{
	/// <summary>Read-only live view of the checked items of a control.</summary>
	public abstract class BetterListViewCheckedCollection<T> : IReadOnlyList<T>
	{
		private readonly BetterListView ownerControl;

		internal BetterListViewCheckedCollection(BetterListView ownerControl)
		{
			this.ownerControl = ownerControl;
		}

		/// <summary>Gets the number of checked items.</summary>
		public int Count
		{
			get { return Snapshot().Count; }
		}

		/// <summary>Gets the element for the checked item at the given position.</summary>
		public T this[int index]
		{
			get { return Snapshot()[index]; }
		}

		/// <summary>Enumerates the view.</summary>
		public IEnumerator<T> GetEnumerator()
		{
			return Snapshot().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>Maps a checked item to the element of the view.</summary>
		internal abstract T Select(BetterListViewItem item);

		private List<T> Snapshot()
		{
			var result = new List<T>();
			foreach (BetterListViewItem item in this.ownerControl.Items)
			{
				if (item.Checked) result.Add(Select(item));
			}

			return result;
		}
	}
}
