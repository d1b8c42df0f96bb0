using System.Drawing;

namespace ComponentOwl.BetterListView
{
	/// <summary>Where the parts of a column header stand, in client coordinates.</summary>
	public class BetterListViewColumnHeaderBounds
	{
		/// <summary>Gets the whole header area.</summary>
		public Rectangle BoundsOuter { get; internal set; }

		/// <summary>Gets the resize grip at the right border.</summary>
		public Rectangle BoundsBorder { get; internal set; }

		/// <summary>Gets the image area, empty when none is shown.</summary>
		public Rectangle BoundsImage { get; internal set; }

		/// <summary>Gets the text area.</summary>
		public Rectangle BoundsText { get; internal set; }
	}
}
