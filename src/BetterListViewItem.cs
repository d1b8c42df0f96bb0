using System.ComponentModel;
using System.Drawing;

namespace ComponentOwl.BetterListView
{
	/// <summary>An item of the list: its label, sub-items, image, group and check state.</summary>
	public class BetterListViewItem : BetterListViewElement
	{
		private readonly BetterListViewSubItemCollection subItems;
		private BetterListViewGroup group;
		private Color backColor = Color.Empty;
		internal bool isChecked;
		internal BetterListViewItemBounds bounds;
		internal Size labelSize;
		internal int searchMatchStart = -1;
		internal int searchMatchLength;

		/// <summary>Creates an item with an empty label.</summary>
		public BetterListViewItem() : this(new[] { string.Empty })
		{
		}

		/// <summary>Creates an item with the given label.</summary>
		public BetterListViewItem(string text) : this(new[] { text })
		{
		}

		/// <summary>Creates an item with the given label and sub-item texts.</summary>
		public BetterListViewItem(string[] texts)
		{
			this.subItems = new BetterListViewSubItemCollection(this);
			foreach (string text in texts) this.subItems.Add(text);
			if (this.subItems.Count == 0) this.subItems.Add(string.Empty);
		}

		/// <summary>Gets the sub-items; sub-item 0 is the label.</summary>
		[Category("Behavior"), Description("Sub-items of the item"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BetterListViewSubItemCollection SubItems
		{
			get { return this.subItems; }
		}

		/// <summary>Gets or sets the label of the item.</summary>
		[Category("Appearance"), Description("Label of the item"), DefaultValue("")]
		public string Text
		{
			get { return this.subItems[0].Text; }
			set { this.subItems[0].Text = value; }
		}

		/// <summary>Gets the collection that holds the item.</summary>
		[Browsable(false)]
		public BetterListViewItemCollection OwnerCollection
		{
			get { return this.ownerCollection as BetterListViewItemCollection; }
		}

		/// <summary>Gets whether the item can take focus.</summary>
		[Browsable(false)]
		public bool IsFocusable
		{
			get { return this.OwnerControl != null; }
		}

		/// <summary>Gets or sets whether sub-items of this item can take focus (SubItemFocusBehavior Auto).</summary>
		[Category("Behavior"), Description("Allow focus on sub-items"), DefaultValue(true)]
		public bool AllowSubItemFocus { get; set; } = true;

		/// <summary>Gets the element whose selection this item draws: the item itself.</summary>
		[Browsable(false)]
		public BetterListViewItem SelectionOwner
		{
			get { return this; }
		}

		/// <summary>Gets or sets whether the item is checked; a change raises the check events of the control.</summary>
		[Category("Appearance"), Description("Check state of the item"), DefaultValue(false)]
		public bool Checked
		{
			get { return this.isChecked; }
			set
			{
				if (this.isChecked == value) return;
				BetterListView owner = this.OwnerControl;
				if (owner != null) owner.SetItemChecked(this, value);
				else this.isChecked = value;
			}
		}

		/// <summary>Gets or sets the group of the item; null puts it into the default group.</summary>
		[Category("Behavior"), Description("Group of the item"), DefaultValue(null)]
		public BetterListViewGroup Group
		{
			get { return this.group; }
			set
			{
				if (ReferenceEquals(this.group, value)) return;
				this.group = value;
				RefreshOwner(BetterListViewInvalidationLevel.Setup);
			}
		}

		/// <summary>Gets or sets the background colour of the item; Empty draws none.</summary>
		[Category("Appearance"), Description("Background color of the item")]
		public Color BackColor
		{
			get { return this.backColor; }
			set
			{
				this.backColor = value;
				RefreshOwner(BetterListViewInvalidationLevel.None);
			}
		}

		/// <summary>Clears what the item cached for the former view.</summary>
		public void UpdateVisibility()
		{
			this.bounds = null;
			this.state = ElementState.Invalidated;
		}

		/// <summary>Returns the label of the item.</summary>
		public override string ToString()
		{
			return this.Text;
		}
	}
}
