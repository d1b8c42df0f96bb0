using System.Drawing;

namespace ComponentOwl.BetterListView
{
	/// <summary>Item layout settings of one view.</summary>
	internal class BetterListViewLayoutItems
	{
		private readonly BetterListView owner;
		private int itemWidth;
		private int itemHeight;

		public BetterListViewLayoutItems(BetterListView owner, int itemWidth, int itemHeight, bool singleBoundary, TextAlignmentHorizontal textAlignmentHorizontal, TextAlignmentVertical textAlignmentVertical)
		{
			this.owner = owner;
			this.itemWidth = itemWidth;
			this.itemHeight = itemHeight;
			this.SingleBoundary = singleBoundary;
			this.EffectiveTextAlignmentHorizontal = textAlignmentHorizontal;
			this.EffectiveTextAlignmentVertical = textAlignmentVertical;
		}

		/// <summary>Gets or sets the width of an item cell; 0 measures it.</summary>
		public int ItemWidth
		{
			get { return this.itemWidth; }
			set
			{
				if (this.itemWidth == value) return;
				this.itemWidth = value;
				Refresh();
			}
		}

		/// <summary>Gets or sets the height of an item cell; 0 measures it.</summary>
		public int ItemHeight
		{
			get { return this.itemHeight; }
			set
			{
				if (this.itemHeight == value) return;
				this.itemHeight = value;
				Refresh();
			}
		}

		/// <summary>Gets whether an item is drawn as one boundary rather than a row of cells.</summary>
		public bool SingleBoundary { get; }

		/// <summary>Gets the border drawn around images.</summary>
		public ImageBorderType ImageBorderType
		{
			get { return ImageBorderType.None; }
		}

		/// <summary>Gets the thickness of the image border.</summary>
		public int ImageBorderThickness
		{
			get { return 0; }
		}

		/// <summary>Gets the colour of the image border.</summary>
		public Color ImageBorderColor
		{
			get { return Color.Empty; }
		}

		/// <summary>Gets the text alignment of sub-items that ask for Default.</summary>
		public TextAlignmentHorizontal EffectiveTextAlignmentHorizontal { get; }

		/// <summary>Gets the vertical text alignment.</summary>
		public TextAlignmentVertical EffectiveTextAlignmentVertical { get; }

		private void Refresh()
		{
			this.owner.Invalidate(BetterListViewInvalidationLevel.MeasureElements, BetterListViewInvalidationFlags.Position | BetterListViewInvalidationFlags.Draw);
			this.owner.RefreshView();
		}
	}
}
