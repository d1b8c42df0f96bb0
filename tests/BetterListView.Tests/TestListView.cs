using System.Drawing;
using System.Windows.Forms;
using ComponentOwl.BetterListView;

// WinForms under Mono is not thread-safe: the test classes run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BetterListView.Tests
{
	/// <summary>A list hosted by a shown form, with three columns and items, as the tests use it.</summary>
	internal sealed class TestListView : ComponentOwl.BetterListView.BetterListView
	{
		public readonly Form Form = new Form { ClientSize = new Size(400, 300), StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) };

		public TestListView(int itemCount = 5)
		{
			Dock = DockStyle.Fill;
			Columns.Add("Name", 150);
			Columns.Add("Size", 100);
			Columns.Add("Kind", 100);
			for (int index = 0; index < itemCount; index++) Items.Add(new BetterListViewItem(new[] { "Item " + index, index + " KB", "Kind " + (index % 2) }));
			this.Form.Controls.Add(this);
			this.Form.Show();
			Application.DoEvents();
		}

		/// <summary>Renders the control into a bitmap through its own paint loop.</summary>
		public Bitmap Render()
		{
			var bitmap = new Bitmap(Width, Height);
			using (Graphics graphics = Graphics.FromImage(bitmap)) OnPaint(new PaintEventArgs(graphics, ClientRectangle));
			return bitmap;
		}

		/// <summary>Gets the centre of the item's label in client coordinates.</summary>
		public Point LabelPoint(BetterListViewItem item)
		{
			Rectangle label = item.bounds.BoundsLabel;
			return new Point(label.Left + 5, label.Top + label.Height / 2);
		}

		public void MouseDownAt(Point point, MouseButtons button = MouseButtons.Left, int clicks = 1) => OnMouseDown(new MouseEventArgs(button, clicks, point.X, point.Y, 0));

		public void MouseUpAt(Point point, MouseButtons button = MouseButtons.Left) => OnMouseUp(new MouseEventArgs(button, 1, point.X, point.Y, 0));

		public void MouseMoveTo(Point point, MouseButtons button = MouseButtons.None) => OnMouseMove(new MouseEventArgs(button, 0, point.X, point.Y, 0));

		public void Click(Point point)
		{
			MouseDownAt(point);
			MouseUpAt(point);
		}

		public void KeyDownOf(Keys keyData) => OnKeyDown(new KeyEventArgs(keyData));

		public void KeyPressOf(char character) => OnKeyPress(new KeyPressEventArgs(character));

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing) this.Form.Dispose();
		}
	}
}
