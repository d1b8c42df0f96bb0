using System.ComponentModel;
using System.Drawing;

namespace ComponentOwl.BetterListView
{
	/// <summary>A cell of an item; sub-item 0 is the item's own label.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class BetterListViewSubItem
	{
		private string text = string.Empty;
		private Font font;
		private TextAlignmentHorizontal alignHorizontal = TextAlignmentHorizontal.Default;
		internal BetterListViewItem item;
		internal int index = -1;

		/// <summary>Creates an empty sub-item.</summary>
		public BetterListViewSubItem()
		{
		}

		/// <summary>Creates a sub-item with the given text.</summary>
		public BetterListViewSubItem(string text)
		{
			this.text = text ?? string.Empty;
		}

		/// <summary>Gets the index of the sub-item in its item, or -1.</summary>
		[Browsable(false)]
		public int Index
		{
			get { return this.index; }
		}

		/// <summary>Gets the item that holds the sub-item.</summary>
		[Browsable(false)]
		public BetterListViewItem Item
		{
			get { return this.item; }
		}

		/// <summary>Gets or sets the text of the sub-item.</summary>
		[Category("Appearance"), Description("Text of the sub-item"), DefaultValue("")]
		public string Text
		{
			get { return this.text; }
			set
			{
				value = value ?? string.Empty;
				if (this.text == value) return;
				this.text = value;
				this.item?.RefreshOwner(BetterListViewInvalidationLevel.MeasureElements);
			}
		}

		/// <summary>Gets or sets horizontal text alignment; Default uses the view's alignment.</summary>
		[Category("Appearance"), Description("Horizontal text alignment"), DefaultValue(TextAlignmentHorizontal.Default)]
		public TextAlignmentHorizontal AlignHorizontal
		{
			get { return this.alignHorizontal; }
			set
			{
				this.alignHorizontal = value;
				this.item?.RefreshOwner(BetterListViewInvalidationLevel.None);
			}
		}

		/// <summary>Gets or sets the font of the sub-item; null inherits the control's FontItems.</summary>
		[Category("Appearance"), Description("Font of the sub-item"), DefaultValue(null)]
		public Font Font
		{
			get { return this.font; }
			set
			{
				this.font = value;
				this.item?.RefreshOwner(BetterListViewInvalidationLevel.MeasureElements);
			}
		}

		/// <summary>Gets or sets the tool-tip text of the sub-item.</summary>
		[Category("Behavior"), Description("ToolTip text of the sub-item"), DefaultValue(null)]
		public string ToolTipText { get; set; }

		/// <summary>Drops the sub-item's own font so it inherits the control's FontItems again.</summary>
		public void ReleaseFontDefinitions()
		{
			this.font = null;
		}

		/// <summary>Returns the text of the sub-item.</summary>
		public override string ToString()
		{
			return this.text;
		}
	}
}
