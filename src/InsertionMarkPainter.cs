using System.Drawing;

namespace ComponentOwl.BetterListView
{
	/// <summary>Draws the insertion mark shown while items are dragged.</summary>
	internal static class InsertionMarkPainter
	{
		private const int ArrowSize = 4;

		/// <summary>Draws a 2px line from the location along the given length, with an inward-pointing triangle at each end.</summary>
		public static void DrawInsertionMark(Graphics graphics, Point location, int length, bool horizontal, Color color, bool enabled)
		{
			if (length <= 0) return;
			int x = location.X;
			int y = location.Y;
			using (var brush = new SolidBrush(enabled ? color : SystemColors.GrayText))
			{
				if (horizontal)
				{
					graphics.FillRectangle(brush, x, y - 1, length, 2);
					graphics.FillPolygon(brush, new[] { new Point(x, y - ArrowSize), new Point(x + ArrowSize, y), new Point(x, y + ArrowSize) });
					int end = x + length;
					graphics.FillPolygon(brush, new[] { new Point(end, y - ArrowSize), new Point(end - ArrowSize, y), new Point(end, y + ArrowSize) });
				}
				else
				{
					graphics.FillRectangle(brush, x - 1, y, 2, length);
					graphics.FillPolygon(brush, new[] { new Point(x - ArrowSize, y), new Point(x, y + ArrowSize), new Point(x + ArrowSize, y) });
					int end = y + length;
					graphics.FillPolygon(brush, new[] { new Point(x - ArrowSize, end), new Point(x, end - ArrowSize), new Point(x + ArrowSize, end) });
				}
			}
		}
	}
}
