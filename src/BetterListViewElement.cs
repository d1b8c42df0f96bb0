using System.ComponentModel;

namespace ComponentOwl.BetterListView
{
	/// <summary>Base of items, columns and groups: owner collection, index and layout state.</summary>
	public abstract class BetterListViewElement : IBetterListViewStateElement
	{
		internal object ownerCollection;
		internal int index = -1;
		internal ElementState state = ElementState.Invalidated;
		private int imageIndex = -1;

		/// <summary>Gets the index of the element in its collection, or -1.</summary>
		[Browsable(false)]
		public int Index
		{
			get { return this.index; }
		}

		/// <summary>Gets or sets the index of the element's image in the image list the control uses for it, or -1.</summary>
		[Category("Appearance"), Description("Image index of the element"), DefaultValue(-1)]
		public int ImageIndex
		{
			get { return this.imageIndex; }
			set
			{
				this.imageIndex = value;
				RefreshOwner(BetterListViewInvalidationLevel.MeasureElements);
			}
		}

		/// <summary>Gets or sets the tool-tip text of the element.</summary>
		[Category("Behavior"), Description("ToolTip text of the element"), DefaultValue(null)]
		public string ToolTipText { get; set; }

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
