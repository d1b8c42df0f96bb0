namespace ComponentOwl.BetterListView
{
	/// <summary>The focus address: a group header, or an item with the focused sub-item.</summary>
	internal struct BetterListViewItemCollection2
	{
		public static readonly BetterListViewItemCollection2 Empty = new BetterListViewItemCollection2();

		public BetterListViewItemCollection2(BetterListViewGroup group)
		{
			this.Element = group;
			this.SubItemIndex = -1;
		}

		public BetterListViewItemCollection2(BetterListViewItem item, int subItemIndex)
		{
			this.Element = item;
			this.SubItemIndex = subItemIndex;
		}

		/// <summary>Gets the focused item or group.</summary>
		public BetterListViewElement Element { get; }

		/// <summary>Gets the focused sub-item index, -1 for a group.</summary>
		public int SubItemIndex { get; }

		public bool IsEmpty
		{
			get { return this.Element == null; }
		}

		public bool IsSameAs(BetterListViewItemCollection2 other)
		{
			return ReferenceEquals(this.Element, other.Element) && this.SubItemIndex == other.SubItemIndex;
		}
	}

	/// <summary>Range of indices into a list of visible elements.</summary>
	internal struct BetterListViewRange
	{
		public static readonly BetterListViewRange Empty = new BetterListViewRange(0, -1);

		public BetterListViewRange(int start, int end)
		{
			this.Start = start;
			this.End = end;
		}

		public int Start { get; }

		public int End { get; }

		public bool IsEmpty
		{
			get { return this.End < this.Start; }
		}
	}

	/// <summary>Label edit in progress.</summary>
	internal class BetterListViewLabelEditState
	{
		public BetterListViewSubItem SubItem;
		public IBetterListViewEmbeddedControl Control;
	}

	/// <summary>Interaction state of the control.</summary>
	internal class BetterListViewStateInfo
	{
		public BetterListViewState State = BetterListViewState.Normal;
		public BetterListViewLabelEditState LabelEditState = new BetterListViewLabelEditState();
	}

	/// <summary>Which item shows the focus rectangle, and on which sub-item.</summary>
	internal class BetterListViewHotTrackingState
	{
		public BetterListViewItem Item;
		public int FocusedItemIndex = -1;
		public bool Suppressed;
	}
}
