using System.ComponentModel;
using System.Drawing;

namespace ComponentOwl.BetterListView
{
	/// <summary>A group of items, shown under its header when the control's ShowGroups is on.</summary>
	public class BetterListViewGroup : BetterListViewElement
	{
		/// <summary>Font of group headers when the control sets none.</summary>
		public static readonly Font FontDefault = new Font(SystemFonts.DefaultFont, FontStyle.Bold);

		/// <summary>Colour of group header texts when the control sets none.</summary>
		public static readonly Color ForeColorDefault = Color.FromArgb(30, 57, 145);

		private string header = string.Empty;
		private bool isExpanded = true;
		internal BetterListViewGroupBounds bounds;

		/// <summary>Creates a group with no header.</summary>
		public BetterListViewGroup()
		{
		}

		/// <summary>Creates a group with the given header.</summary>
		public BetterListViewGroup(string header)
		{
			this.header = header ?? string.Empty;
		}

		/// <summary>Gets the collection that holds the group.</summary>
		[Browsable(false)]
		public BetterListViewGroupCollection OwnerCollection
		{
			get { return this.ownerCollection as BetterListViewGroupCollection; }
		}

		/// <summary>Gets or sets the header text.</summary>
		[Category("Appearance"), Description("Header text of the group"), DefaultValue("")]
		public string Header
		{
			get { return this.header; }
			set
			{
				this.header = value ?? string.Empty;
				RefreshOwner(BetterListViewInvalidationLevel.MeasureElements);
			}
		}

		/// <summary>Gets or sets whether the items of the group are shown.</summary>
		[Category("Behavior"), Description("Whether the group shows its items"), DefaultValue(true)]
		public bool IsExpanded
		{
			get { return this.isExpanded; }
			set
			{
				if (this.isExpanded == value) return;
				this.isExpanded = value;
				RefreshOwner(BetterListViewInvalidationLevel.Setup);
			}
		}

		/// <summary>Returns the header text.</summary>
		public override string ToString()
		{
			return this.header;
		}
	}
}
