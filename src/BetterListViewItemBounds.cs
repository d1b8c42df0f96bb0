using System.Drawing;

namespace ComponentOwl.BetterListView
{
	/// <summary>Where the parts of an item stand, in client coordinates.</summary>
	public class BetterListViewItemBounds
	{
		/// <summary>Gets the whole area of the item.</summary>
		public Rectangle BoundsOuter { get; internal set; }

		/// <summary>Gets the area drawn as selected.</summary>
		public Rectangle BoundsSelection { get; internal set; }

		/// <summary>Gets the check box area, empty when none is shown.</summary>
		public Rectangle BoundsCheckBox { get; internal set; }

		/// <summary>Gets the image area, empty when none is shown.</summary>
		public Rectangle BoundsImage { get; internal set; }

		/// <summary>Gets the text area of the label.</summary>
		public Rectangle BoundsLabel { get; internal set; }

		/// <summary>Gets the cell of each sub-item by sub-item index; empty for a sub-item not shown.</summary>
		public Rectangle[] SubItemBounds { get; internal set; }
	}
}
