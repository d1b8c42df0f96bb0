/*
 * Renders a details view and checks that DrawColumnHeader fires for the three headers and DrawItem
 * for each item in order, and that drawing done in a DrawItem handler lands in the rendered bitmap
 * at the item's bounds.
 */
using System.Drawing;
using System.Linq;
using ComponentOwl.BetterListView;
using Xunit;

namespace BetterListView.Tests
{
	public class ShowListTests
	{
		[Fact]
		public void DetailsViewDrawsHeadersAndEveryVisibleItemThroughTheDrawEvents()
		{
			using (var listView = new TestListView())
			{
				int headers = 0;
				var drawn = new System.Collections.Generic.List<BetterListViewItem>();
				listView.DrawColumnHeader += (sender, eventArgs) => headers++;
				listView.DrawItem += (sender, eventArgs) => drawn.Add(eventArgs.Item);
				// Paints a 3×3 red square in the row's top right corner, which the pixel check
				// reads from inside.
				listView.DrawItem += (sender, eventArgs) => eventArgs.Graphics.FillRectangle(Brushes.Red, eventArgs.ItemBounds.BoundsOuter.Right - 3, eventArgs.ItemBounds.BoundsOuter.Top, 3, 3);
				using (Bitmap bitmap = listView.Render())
				{
					Assert.Equal(3, headers);
					Assert.Equal(listView.Items.ToList(), drawn);
					Rectangle row = listView.Items[0].bounds.BoundsOuter;
					Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(row.Right - 2, row.Top).ToArgb());
				}
			}
		}
	}
}
