using System.ComponentModel;

namespace ComponentOwl.BetterListView
{
	/// <summary>Base of items, columns and groups: owner collection, index and layout state.</summary>
	public abstract class BetterListViewElement : IBetterListViewStateElement
	{
		internal object ownerCollection;
		internal int index = -1;
		internal ElementState state = ElementState.Invalidated;

		/// <summary>Gets the index of the element in its collection, or -1.</summary>
		[Browsable(false)]
		public int Index
		{
			get { return this.index; }
		}

		/// <summary>Gets the control that holds the element, or null.</summary>
		internal BetterListView OwnerControl
		{
			get { return (this.ownerCollection as IBetterListViewOwned)?.OwnerControl; }
		}

		void IBetterListViewStateElement.ChangeState(ElementState newState)
		{
			this.state = newState;
		}

		/// <summary>Asks the owner control to lay out again and repaint.</summary>
		internal void RefreshOwner(BetterListViewInvalidationLevel level)
		{
			this.state = ElementState.Invalidated;
			BetterListView owner = this.OwnerControl;
			if (owner == null) return;
			owner.Invalidate(level, BetterListViewInvalidationFlags.Position | BetterListViewInvalidationFlags.Draw);
			owner.RefreshView();
		}
	}

	/// <summary>A collection that knows its control.</summary>
	internal interface IBetterListViewOwned
	{
		/// <summary>Gets the control that holds the collection.</summary>
		BetterListView OwnerControl { get; }
	}
}
