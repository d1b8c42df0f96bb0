using System.Drawing;

namespace ComponentOwl.BetterListView
{
	/// <summary>Where the parts of a group stand, in client coordinates.</summary>
	public class BetterListViewGroupBounds
	{
		/// <summary>Gets the area of the header and the items.</summary>
		public Rectangle BoundsOuter { get; internal set; }

		/// <summary>Gets the header area, empty when the header is hidden.</summary>
		public Rectangle BoundsHeader { get; internal set; }

		/// <summary>Gets the expand button area, empty when none is shown.</summary>
		public Rectangle BoundsExpandButton { get; internal set; }

		/// <summary>Gets the header image area, empty when none is shown.</summary>
		public Rectangle BoundsImage { get; internal set; }

		/// <summary>Gets the header text area.</summary>
		public Rectangle BoundsText { get; internal set; }
	}
}
