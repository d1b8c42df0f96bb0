using System.Drawing;

namespace ComponentOwl.BetterListView
{
	/// <summary>Where and how an embedded label-edit control is placed.</summary>
	public class BetterListViewEmbeddedControlPlacement
	{
		private readonly Rectangle boundsText;

		private readonly Rectangle boundsCell;

		private readonly bool useCellBounds;

		private readonly ContentAlignment alignment;

		/// <summary>Bounds of the label text.</summary>
		public Rectangle BoundsText => this.boundsText;

		/// <summary>Bounds of the whole cell.</summary>
		public Rectangle BoundsCell => this.boundsCell;

		/// <summary>Whether the control should fill the cell rather than the text bounds.</summary>
		public bool UseCellBounds => this.useCellBounds;

		/// <summary>Alignment of the control's content.</summary>
		public ContentAlignment Alignment => this.alignment;

		/// <summary>Creates a placement.</summary>
		public BetterListViewEmbeddedControlPlacement(Rectangle boundsText, Rectangle boundsCell, bool useCellBounds, ContentAlignment alignment)
		{
			this.boundsText = boundsText;
			this.boundsCell = boundsCell;
			this.useCellBounds = useCellBounds;
			this.alignment = alignment;
		}
	}
}
