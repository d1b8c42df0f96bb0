/*
 * Builds a 560×380 window that a list view fills, with two-state check boxes and groups shown. It
 * draws two 16×16 circle icons into an image list, adds three columns and twelve items that
 * alternate between two groups, then runs the message loop on that form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentOwl.BetterListView;

namespace Example
{
	/// <summary>A form hosting a BetterListView: three columns, a dozen items in two groups, check boxes and images.</summary>
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			var form = new Form { Text = "BetterListView example", ClientSize = new Size(560, 380) };
			var listView = new BetterListView { Dock = DockStyle.Fill, CheckBoxes = BetterListViewCheckBoxes.TwoState, ShowGroups = true };
			var images = new ImageList { ImageSize = new Size(16, 16) };
			foreach (Color color in new[] { Color.SteelBlue, Color.SeaGreen })
			{
				var bitmap = new Bitmap(16, 16);
				// Each circle is inset 2 pixels in its bitmap. Image indices follow the array
				// order, so SteelBlue is image 0 and SeaGreen image 1.
				using (Graphics graphics = Graphics.FromImage(bitmap)) graphics.FillEllipse(new SolidBrush(color), 2, 2, 12, 12);
				images.Images.Add(bitmap);
			}

			listView.ImageList = images;
			listView.Columns.Add("Name", 200);
			listView.Columns.Add("Size", 100);
			listView.Columns.Add("Kind", 160);
			BetterListViewGroup documents = listView.Groups.Add("Documents");
			BetterListViewGroup pictures = listView.Groups.Add("Pictures");
			for (int index = 1; index <= 12; index++)
			{
				// Odd indices are documents with image 0, even ones pictures with image 1; index 3
				// gives "Report 3", "36 KB", "Document".
				bool isDocument = index % 2 == 1;
				var item = new BetterListViewItem(new[] { (isDocument ? "Report " : "Photo ") + index, index * 12 + " KB", isDocument ? "Document" : "Picture" })
				{
					ImageIndex = isDocument ? 0 : 1,
					Group = isDocument ? documents : pictures,
				};
				listView.Items.Add(item);
			}

			form.Controls.Add(listView);
			Application.Run(form);
		}
	}
}
