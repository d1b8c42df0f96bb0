using System.Drawing;

namespace ComponentOwl.BetterListView
{
	/// <summary>Area and text of a tooltip.</summary>
	public struct BetterListViewToolTipInfo
	{
		/// <summary>No tooltip.</summary>
		public static readonly BetterListViewToolTipInfo Empty = new BetterListViewToolTipInfo(Rectangle.Empty, string.Empty);

		private readonly Rectangle bounds;

		private readonly string text;

		/// <summary>Area in which the tooltip applies.</summary>
		public Rectangle Bounds => this.bounds;

		/// <summary>Tooltip text.</summary>
		public string Text => this.text;

		/// <summary>Whether there is no tooltip text.</summary>
		public bool IsEmpty => string.IsNullOrEmpty(this.text);

		/// <summary>Creates tooltip information.</summary>
		public BetterListViewToolTipInfo(Rectangle bounds, string text)
		{
			this.bounds = bounds;
			this.text = text;
		}
	}
}
