using System.ComponentModel;

namespace ComponentOwl.BetterListView
{
	/// <summary>A column of the Details view; column n shows sub-item n of each item.</summary>
	public class BetterListViewColumnHeader : BetterListViewElement
	{
		private string text = string.Empty;
		private int width = 100;
		internal BetterListViewColumnHeaderBounds bounds;

		/// <summary>Creates a column with no text.</summary>
		public BetterListViewColumnHeader()
		{
		}

		/// <summary>Creates a column with the given text and width.</summary>
		public BetterListViewColumnHeader(string text, int width)
		{
			this.text = text ?? string.Empty;
			this.width = width;
		}

		/// <summary>Gets or sets the header text.</summary>
		[Category("Appearance"), Description("Header text"), DefaultValue("")]
		public string Text
		{
			get { return this.text; }
			set
			{
				this.text = value ?? string.Empty;
				RefreshOwner(BetterListViewInvalidationLevel.MeasureElements);
			}
		}

		/// <summary>Gets or sets the width of the column in pixels.</summary>
		[Category("Appearance"), Description("Width of the column"), DefaultValue(100)]
		public int Width
		{
			get { return this.width; }
			set
			{
				Guard.CheckArgument(value >= 0, ResourceStringDecoder.GetString(38696));
				if (this.width == value) return;
				this.width = value;
				RefreshOwner(BetterListViewInvalidationLevel.MeasureElements);
			}
		}

		/// <summary>Gets the drawing style of the header: the control's HeaderStyle.</summary>
		public BetterListViewColumnHeaderStyle CalculateDrawingStyle(BetterListView listView)
		{
			return (BetterListViewColumnHeaderStyle)listView.HeaderStyle;
		}

		/// <summary>Returns the header text.</summary>
		public override string ToString()
		{
			return this.text;
		}
	}
}
