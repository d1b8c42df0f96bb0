using System.Windows.Forms.VisualStyles;

namespace ComponentOwl.BetterListView
{
	/// <summary>State of an item as drawn.</summary>
	public struct BetterListViewItemStateInfo
	{
		/// <summary>Creates the state info.</summary>
		public BetterListViewItemStateInfo(BetterListViewItemState itemState, CheckBoxState checkBoxStates)
		{
			this.ItemState = itemState;
			this.CheckBoxStates = checkBoxStates;
		}

		/// <summary>Gets the selection, focus, hot and drop states.</summary>
		public BetterListViewItemState ItemState { get; }

		/// <summary>Gets the look of the check box.</summary>
		public CheckBoxState CheckBoxStates { get; }
	}
}
