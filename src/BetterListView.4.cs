using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Windows.Forms;

namespace ComponentOwl.BetterListView
{
	public partial class BetterListView : BetterListViewBase, IEnumerable<BetterListViewItem>
	{
		#region Public Props

		private void ResetActivation()
		{
			this.Activation = ItemActivation.Standard;
		}

		private bool ShouldSerializeActivation()
		{
			return ( this.Activation != ItemActivation.Standard );
		}

		void ResetAllowedDragEffects()
		{
			// The default allows Move and Scroll only. Copy and Link are left out.
			this.AllowedDragEffects = DragDropEffects.Scroll | DragDropEffects.Move;
		}

		bool ShouldSerializeAllowedDragEffects()
		{
			return ( this.AllowedDragEffects != ( DragDropEffects.Scroll | DragDropEffects.Move ) );
		}

		internal void ResetAllowDrop()
		{
			this.AllowDrop = false;
		}

		/// <summary>
		/// This serializes the user's request, not base.AllowDrop, so a drop target switched on
		/// only by reordering is not written into the designer code.
		/// </summary>
		internal bool ShouldSerializeAllowDrop()
		{
			return this.allowDropRequested;
		}

		/// <summary>
		/// AllowDrop on the base control is on whenever the user asked for it or item reordering is
		/// enabled, because reordering needs drop events even when AllowDrop was never requested.
		/// allowDropRequested keeps the user's own choice separate from this derived value.
		/// </summary>
		void RefreshAllowDrop()
		{
			base.AllowDrop = this.allowDropRequested || this.ReorderMode != BetterListViewItemReorderMode.Disabled;
		}

		void ResetColumnReorderMode()
		{
			this.ColumnReorderMode = BetterListViewColumnReorderMode.Disabled;
		}

		bool ShouldSerializeColumnReorderMode()
		{
			return ( this.ColumnReorderMode != BetterListViewColumnReorderMode.Disabled );
		}

		/// <summary>
		/// Gets the column which is located on the bottom of the control's view area
		/// (i.e. displayed partially or with its bottom sticking to the bottom of the view area).
		/// Returns null if no columns are visible.
		/// </summary>
		[ Browsable(false),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public BetterListViewColumnHeader BottomColumn
		{
			get
			{
				// An empty range means nothing is shown.
				if ( this.columnRange.IsEmpty ) return null;
				return this.visibleColumns[ this.columnRange.End ];
			}
		}

		/// <summary>
		/// Gets the index of the column which is located on the bottom of the control's view area
		/// (i.e. displayed partially or with its bottom sticking to the bottom of the view area).
		/// Returns -1 if no columns are visible.
		/// </summary>
		[ Browsable(false),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public int BottomColumnIndex
		{
			get
			{
				return this.BottomColumn?.Index ?? -1;
			}
		}

		/// <summary>
		/// <para>Gets the group which is located on the bottom of the control's view area
		/// (i.e. displayed partially or with its bottom sticking to the bottom of the view area).</para>
		/// <para>Returns null if no groups are visible.</para>
		/// </summary>
		[ Browsable(false),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public BetterListViewGroup BottomGroup
		{
			get
			{
				if ( this.groupRange.IsEmpty ) return null;
				var group = this.visibleGroups[ this.groupRange.End ];
				// The default group holds items that belong to no other group. It is not a public
				// group, so it maps to null and BottomGroupIndex gives -1.
				if ( ReferenceEquals( group, this.defaultGroup ) ) return null;
				return group;
			}
		}

		/// <summary>
		/// <para>Gets the index of the group which is located on the bottom of the control's view area
		/// (i.e. displayed partially or with its bottom sticking to the bottom of the view area).</para>
		/// <para>Returns -1 if no groups are visible.</para>
		/// </summary>
		[ Browsable(false),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public int BottomGroupIndex
		{
			get
			{
				return this.BottomGroup?.Index ?? -1;
			}
		}

		/// <summary>
		/// Gets the item which is located on the bottom of the control's view area
		/// (i.e. displayed partially or with its bottom sticking to the bottom of the view area).
		/// Returns null if no items are visible.
		/// </summary>
		[ Browsable(false),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public BetterListViewItem BottomItem
		{
			get
			{
				if ( this.itemRange.IsEmpty ) return null;
				return this.visibleItems[ this.itemRange.End ];
			}
		}

		/// <summary>
		/// Gets the index of the item which is located on the bottom of the control's view area
		/// (i.e. displayed partially or with its bottom sticking to the bottom of the view area).
		/// Returns -1 if no items are visible.
		/// </summary>
		[ Browsable(false),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public int BottomItemIndex
		{
			get
			{
				return this.BottomItem?.Index ?? -1;
			}
		}

		/// <summary>
		/// Gets whether check boxes are displayed next to the items.
		/// </summary>
		[ Browsable(false),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool CheckBoxesVisible
		{
			get { return ( this.CheckBoxes != BetterListViewCheckBoxes.Hide ); }
		}

		/// <summary>
		/// Gets the indices of the checked items.
		/// </summary>
		[ Browsable(false),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public BetterListViewCheckedIndexCollection CheckedIndices
		{
			get
			{
				return this.checkedIndexCollection;
			}
		}

		/// <summary>
		/// Gets the checked items.
		/// </summary>
		[ Browsable(false),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public BetterListViewCheckedItemCollection CheckedItems
		{
			get
			{
				return this.checkedItemCollection;
			}
		}

		/// <summary>
		/// Gets or sets whether the columns are visible.
		/// </summary>
		[ Browsable(false),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool ColumnsVisible
		{
			get
			{
				// ShowDetails shows headers only in Details view. HideAll always hides them. Any
				// other mode falls through, so headers show whenever at least one column exists.
				switch ( this.ColumnHeaderDisplayMode )
				{
					case BetterListViewColumnHeaderDisplayMode.HideAll: return false;

					case BetterListViewColumnHeaderDisplayMode.ShowDetails:

						if ( this.View != BetterListViewView.Details ) return false;
						break;
				}

				if ( this.Columns.Count == 0 ) return false;

				return true;
			}

			set
			{
				// The setter maps false to HideAll and true to ShowDetails. Because of that,
				// reading the value back can still return false, for example outside Details view
				// or with no columns.
				this.ColumnHeaderDisplayMode = ( value ? BetterListViewColumnHeaderDisplayMode.ShowDetails
					: BetterListViewColumnHeaderDisplayMode.HideAll );
			}
		}

		void ResetColumns()
		{
			this.Columns.Clear();
		}

		bool ShouldSerializeColumns()
		{
			return ( this.Columns.Count != 0 );
		}

		/// <summary>
		/// Gets or sets the cursor that is displayed when the mouse pointer is over the control.
		/// </summary>
		[ Browsable(false),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public override Cursor Cursor
		{
			get { return base.Cursor; }
			// The value is kept in currentCursor as well, so the cursor set here can be restored
			// after the control switches to a temporary cursor.
			set { this.currentCursor = value; base.Cursor = value; }
		}

		/// <summary>
		/// Gets the focused group.
		/// </summary>
		[ Browsable(false),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public BetterListViewGroup FocusedGroup
		{
			get
			{
				var focus = this.LogicalFocusedIndex;

				return ( focus.IsEmpty ? null : focus.Element as BetterListViewGroup );
			}

			set
			{
				// CheckForPerform(true) runs before any focus change, as in the other setters that
				// change editing or focus state.
				CheckForPerform( true );

				// Setting the group that already has focus returns early and raises no focus
				// change.
				if ( object.ReferenceEquals( this.FocusedGroup, value ) ) return;

				BetterListViewItemCollection2 focus;

				if ( value != null )
				{
					// A group owned by another control, or by no control, is treated like null and
					// clears focus instead of throwing.
					if ( ( value.OwnerCollection != null ) && ( value.OwnerCollection.OwnerControl != null ) && ReferenceEquals( value.OwnerCollection.OwnerControl, this ) )
					{
						focus = new BetterListViewItemCollection2( value );
					}
					else
					{
						focus = BetterListViewItemCollection2.Empty;
					}
				}
				else
				{
					focus = BetterListViewItemCollection2.Empty;
				}

				this.SetFocusIndex( focus, BetterListViewSelectionChangeMode.UserCode );

				this.RefreshView();
			}
		}

		/// <summary>
		/// Gets the focused item.
		/// </summary>
		[ Browsable(false),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public BetterListViewItem FocusedItem
		{
			get
			{
				var focus = this.LogicalFocusedIndex;

				return ( focus.IsEmpty ? null : focus.Element as BetterListViewItem );
			}

			set
			{
				CheckForPerform( true );

				if ( object.ReferenceEquals( this.FocusedItem, value ) ) return;

				BetterListViewItemCollection2 focus;

				if ( value != null )
				{
					// Items that are not focusable or are owned by another control also clear
					// focus. Index 0 puts focus on the item itself, not on a sub-item.
					if ( ( value.OwnerCollection != null ) && ( value.OwnerCollection.OwnerControl != null ) && value.IsFocusable && ReferenceEquals( value.OwnerCollection.OwnerControl, this ) )
					{
						focus = new BetterListViewItemCollection2( value, 0 );
					}
					else
					{
						focus = BetterListViewItemCollection2.Empty;
					}
				}
				else
				{
					focus = BetterListViewItemCollection2.Empty;
				}

				this.SetFocusIndex( focus, BetterListViewSelectionChangeMode.UserCode );
				this.RefreshView();
			}
		}

		void ResetGroupHeaderBehavior()
		{
			this.GroupHeaderBehavior = BetterListViewGroupHeaderBehavior.All;
		}

		bool ShouldSerializeGroupHeaderBehavior()
		{
			return ( this.GroupHeaderBehavior != BetterListViewGroupHeaderBehavior.All );
		}

		void ResetGroups()
		{
			this.Groups.Clear();
		}

		bool ShouldSerializeGroups()
		{
			return ( this.Groups.Count != 0 );
		}

		void ResetHideSelectionMode()
		{
			this.HideSelectionMode = BetterListViewHideSelectionMode.Hide;
		}

		bool ShouldSerializeHideSelectionMode()
		{
			return ( this.HideSelectionMode != BetterListViewHideSelectionMode.Hide );
		}

		/// <summary>
		/// Gets or sets images to be displayed on column headers.
		/// </summary>
		[ DefaultValue(null),
		  Category("Behavior"),
		  Description("Images to be displayed on column headers") ]
		public ImageList ImageListColumns
		{
			get
			{
				return this.columnImageList;
			}

			set
			{
				if ( object.ReferenceEquals( this.columnImageList, value ) ) return;

				this.columnImageList = value;

				// The redraw is skipped while painting is not yet possible. The new list is then
				// picked up when painting becomes possible.
				if ( this.canPaint )
				{
					this.Invalidate( BetterListViewInvalidationLevel.None, BetterListViewInvalidationFlags.Draw );
					this.RefreshView();
				}
			}
		}

		/// <summary>
		/// Gets or sets images to be displayed on groups.
		/// </summary>
		[ DefaultValue(null),
		  Category("Behavior"),
		  Description("Images to be displayed on groups") ]
		public ImageList ImageListGroups
		{
			get
			{
				return this.groupImageList;
			}

			set
			{
				if ( object.ReferenceEquals( this.groupImageList, value ) ) return;

				this.groupImageList = value;

				// This is guarded by canInvalidateGroups rather than canPaint, because group
				// images only affect group layout.
				if ( this.canInvalidateGroups )
				{
					this.Invalidate( BetterListViewInvalidationLevel.None, BetterListViewInvalidationFlags.Draw );
					this.RefreshView();
				}
			}
		}

		/// <summary>
		/// Gets or sets the item drag and drop display mode when dragging external data (i.e. data dragged in another control).
		/// </summary>
		[ Category("Behavior"),
		  Description("Item Drag and Drop display mode when dragging data from another control") ]
		public BetterListViewDragDropDisplay ItemDropDisplayExternal
		{
			get
			{
				return this.externalDropDisplay;
			}

			set
			{
				if ( value == this.externalDropDisplay ) return;

				// Default is not stored. It is turned into the concrete mode, Highlight here, so
				// the ShouldSerialize check below compares against a real value.
				this.externalDropDisplay = ( value != BetterListViewDragDropDisplay.Default ? value
					: BetterListViewDragDropDisplay.Highlight );

				// A pending insertion mark can belong to the old display mode, so it is dropped
				// before redrawing.
				this.insertionMark = BetterListViewInsertionMark.Empty;
				this.Invalidate( BetterListViewInvalidationLevel.None, BetterListViewInvalidationFlags.Draw );
				this.RefreshView();
			}
		}

		void ResetItemDropDisplayExternal()
		{
			this.ItemDropDisplayExternal = BetterListViewDragDropDisplay.Highlight;
		}

		bool ShouldSerializeItemDropDisplayExternal()
		{
			return ( this.externalDropDisplay != BetterListViewDragDropDisplay.Highlight );
		}

		/// <summary>
		/// Gets or sets the item drag and drop display mode when dragging internal data (i.e. data dragged within this control).
		/// </summary>
		[ Category("Behavior"),
		  Description("Item Drag and Drop display mode when dragging data within control") ]
		public BetterListViewDragDropDisplay ItemDropDisplayInternal
		{
			get
			{
				return this.internalDropDisplay;
			}

			set
			{
				if ( value == this.internalDropDisplay ) return;

				// For internal drags, Default becomes InsertionMark.
				this.internalDropDisplay = ( value != BetterListViewDragDropDisplay.Default ? value
					: BetterListViewDragDropDisplay.InsertionMark );

				this.insertionMark = BetterListViewInsertionMark.Empty;
				this.Invalidate( BetterListViewInvalidationLevel.None, BetterListViewInvalidationFlags.Draw );
				this.RefreshView();
			}
		}

		void ResetItemDropDisplayInternal()
		{
			this.ItemDropDisplayInternal = BetterListViewDragDropDisplay.InsertionMark;
		}

		bool ShouldSerializeItemDropDisplayInternal()
		{
			return ( this.internalDropDisplay != BetterListViewDragDropDisplay.InsertionMark );
		}

		/// <summary>
		/// Gets the behavior used to modify item orders in this control.
		/// </summary>
		internal BetterListViewItemReorderMode ReorderMode
		{
			get { return this.reorderMode; }
		}

		/// <summary>
		/// Gets behavior options when user modifies item orders in this control using mouse drag and drop.
		/// </summary>
		internal BetterListViewItemReorderOptions ReorderOptions
		{
			get
			{
				return this.reorderOptions;
			}
		}

		/// <summary>
		/// Gets a collection of BetterListViewItems currently stored in this control.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		  Category("Behavior"),
		  Localizable(true),
		  MergableProperty(false),
		  Description("Collection of BetterListView items") ]
		public BetterListViewItemCollection Items
		{
			get { return this.itemCollection; }
		}

		private void ResetItems()
		{
			this.Items.Clear();
		}

		private bool ShouldSerializeItems()
		{
			return ( this.Items.Count != 0 );
		}

		/// <summary>
		/// Gets or sets whether item label editing is allowed using mouse action.
		/// </summary>
		[ Category("Behavior"),
		  DefaultValue(false),
		  RefreshProperties(RefreshProperties.All),
		  Description("Enable in-place item label editing"),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool LabelEdit
		{
			get
			{
				return ( this.labelEditModeItems != BetterListViewLabelEditMode.None ) || ( this.labelEditModeSubItems != BetterListViewLabelEditMode.None );
			}
			set
			{
				CheckForPerform( true );

				// Turning LabelEdit on sets only item editing, to Text. Turning it off clears
				// sub-item editing too, so the getter then returns false.
				BetterListViewLabelEditMode mode = ( value ? BetterListViewLabelEditMode.Text : BetterListViewLabelEditMode.None );

				// Nothing changes when item mode already matches and the getter already reads the value.
				if ( this.labelEditModeItems == mode && this.LabelEdit == value ) return;

				this.labelEditModeItems = mode;

				if ( !value )
				{
					this.labelEditModeSubItems = BetterListViewLabelEditMode.None;
				}

				this.AccessibilityNotifyClients( AccessibleEvents.StateChange, 0 );
			}
		}

		/// <summary>
		/// Gets or sets label editing activation method.
		/// </summary>
		[ Category("Behavior"),
		  Editor( typeof( LabelEditActivationEditor ), typeof( UITypeEditor ) ),
		  Description("Label editing activation method") ]
		public BetterListViewLabelEditActivation LabelEditActivation
		{
			get
			{
				return this.labelEditActivation;
			}

			set
			{
				CheckForPerform( true );
				this.labelEditActivation = value;
			}
		}

		void ResetLabelEditActivation()
		{
			this.LabelEditActivation = BetterListViewLabelEditActivation.Default;
		}

		bool ShouldSerializeLabelEditActivation()
		{
			return ( this.LabelEditActivation != BetterListViewLabelEditActivation.Default );
		}

		/// <summary>
		/// Gets or sets default label editing action when label editing is ended by the control.
		/// </summary>
		[ DefaultValue(true),
		  Category("Behavior"),
		  Description("Gets or sets default label editing action when label editing is ended by the control") ]
		public bool LabelEditDefaultAccept
		{
			get { return this.labelEditDefaultAccept; }
			set { this.labelEditDefaultAccept = value; }
		}

		/// <summary>
		/// Gets or sets label editing mode for items.
		/// </summary>
		[ Category("Behavior"),
		  Description("Label editing mode for items"),
		  RefreshProperties(RefreshProperties.All) ]
		public BetterListViewLabelEditMode LabelEditModeItems
		{
			get
			{
				return this.labelEditModeItems;
			}

			set
			{
				CheckForPerform( true );
				this.labelEditModeItems = value;
				this.AccessibilityNotifyClients( AccessibleEvents.StateChange, 0 );
			}
		}

		void ResetLabelEditModeItems()
		{
			this.LabelEditModeItems = BetterListViewLabelEditMode.None;
		}

		bool ShouldSerializeLabelEditModeItems()
		{
			return ( this.LabelEditModeItems != BetterListViewLabelEditMode.None );
		}

		/// <summary>
		/// Gets or sets label editing mode for sub-items.
		/// </summary>
		[ Category("Behavior"),
		  Description("Label editing mode for sub-items") ]
		public BetterListViewLabelEditMode LabelEditModeSubItems
		{
			get
			{
				return this.labelEditModeSubItems;
			}

			set
			{
				CheckForPerform( true );
				this.labelEditModeSubItems = value;
				this.AccessibilityNotifyClients( AccessibleEvents.StateChange, 0 );
			}
		}

		void ResetLabelEditModeSubItems()
		{
			this.LabelEditModeSubItems = BetterListViewLabelEditMode.None;
		}

		bool ShouldSerializeLabelEditModeSubItems()
		{
			return ( this.LabelEditModeSubItems != BetterListViewLabelEditMode.None );
		}

		/// <summary>
		/// Gets or sets maximum allowed automatic size of the column.
		/// </summary>
		[ Category("Behavior"),
		  DefaultValue(1024),
		  Description("Maximum allowed automatic size of the column") ]
		public int MaximumAutoSizeWidth
		{
			get
			{
				return this.maximumAutoSizeWidth;
			}

			set
			{
				// Zero is accepted here, and negative widths are rejected.
				Guard.CheckArgument( value >= 0, ResourceStringDecoder.GetString( 38696 ) );
				this.maximumAutoSizeWidth = value;
			}
		}

		/// <summary>
		/// Gets or sets the relative number of items to scroll for a single detent of mouse wheel.
		/// </summary>
		[ Category("Behavior"),
		  DefaultValue(2.0f),
		  Description("Relative number of items to scroll for a single mouse wheel detent") ]
		public float MouseWheelScrollExtent
		{
			get
			{
				return this.mouseWheelScrollExtent;
			}

			set
			{
				// The first check guards the float value itself. The second rejects zero and
				// negatives, since a wheel detent must scroll by a positive amount of items.
				Guard.CheckFloat( value, ResourceStringDecoder.GetString( 35470 ) );
				Guard.CheckArgument( value > 0f, ResourceStringDecoder.GetString( 49453 ) );
				this.mouseWheelScrollExtent = value;
			}
		}

		/// <summary>
		/// Gets or sets option to allow multiple items to be selected.
		/// </summary>
		[ Category("Behavior"),
		  DefaultValue(true),
		  Description("Allow multiple items to be selected") ]
		public bool MultiSelect
		{
			get
			{
				return this.multiSelect;
			}

			set
			{
				if ( this.multiSelect == value ) return;

				this.multiSelect = value;

				// Leaving multi-select mode keeps only the first selected item, so the selection
				// never holds more than one item while MultiSelect is false.
				if ( ( !value ) && ( this.SelectedItems.Count > 1 ) )
				{
					this.SelectedItems = new BetterListViewItem[] { this.selectedItems[ 0 ] };
				}
			}
		}

		/// <summary>
		/// Gets or sets option to turn the entire control in read-only mode.
		/// </summary>
		[ Category("Behavior"),
		  DefaultValue(false),
		  Description("The control does not accept keyboard and mouse input") ]
		public bool ReadOnly
		{
			get
			{
				return this.readOnly;
			}

			set
			{
				if ( this.readOnly == value ) return;

				this.readOnly = value;
				this.Invalidate( BetterListViewInvalidationLevel.None, BetterListViewInvalidationFlags.Draw );
				this.RefreshView();
			}
		}

		/// <summary>
		/// Gets or sets keyboard searching options.
		/// </summary>
		[ Category("Behavior"),
		  Description("Keyboard searching options") ]
		public BetterListViewSearchSettings SearchSettings
		{
			get
			{
				return this.searchSettings;
			}

			set
			{
				this.searchSettings = value;
			}
		}

		void ResetSearchSettings()
		{
			this.SearchSettings = defaultSearchSettings;
		}

		bool ShouldSerializeSearchSettings()
		{
			// The comparison uses the != operator of the settings type against the shared default
			// instance.
			return ( this.SearchSettings != defaultSearchSettings );
		}

		/// <summary>
		/// Gets or sets period between searches (if user stopped typing) in milliseconds.
		/// </summary>
		[ Category("Behavior"),
		  DefaultValue(1000),
		  Description("Period between searches after the user stopped typing (in milliseconds)") ]
		public int SearchTimeoutDelay
		{
			get
			{
				return this.searchTimeoutDelay;
			}

			set
			{
				// Zero is accepted as a delay. Negative values are rejected.
				Guard.CheckArgument( value >= 0, ResourceStringDecoder.GetString( 38696 ) );
				this.searchTimeoutDelay = value;
			}
		}

		/// <summary>
		/// Gets or sets whether group header of a default group is visible in groups mode.
		/// </summary>
		[ Category("Behavior"),
		  DefaultValue(true),
		  Description("Show header of a default group") ]
		public bool ShowDefaultGroupHeader
		{
			get
			{
				return this.showDefaultGroupHeader;
			}

			set
			{
				if ( this.showDefaultGroupHeader == value ) return;

				this.showDefaultGroupHeader = value;

				if ( !value )
				{
					// Hiding the default group header leaves nothing visible to hold focus, so
					// focus on that header is cleared before it disappears.
					if( ReferenceEquals( this.LogicalFocusedIndex.Element, this.defaultGroup ) )
					{
						this.SetFocusIndex( BetterListViewItemCollection2.Empty, BetterListViewSelectionChangeMode.UserCode );
					}
				}

				( (IBetterListViewStateElement)this.defaultGroup ).ChangeState( ElementState.Invalidated );

				foreach ( var group in this.Groups )
				{
					( (IBetterListViewStateElement)group ).ChangeState( ElementState.Invalidated );
				}

				// Changing the header visibility changes the default group's measured height. Its
				// state is therefore invalidated together with the state of every other group, and
				// elements are measured again.
				this.Invalidate( BetterListViewInvalidationLevel.MeasureElements, BetterListViewInvalidationFlags.Position | BetterListViewInvalidationFlags.Draw );
				this.RefreshView();
			}
		}

		/// <summary>
		/// Gets or sets whether an empty group header (i.e. header of a group without items) is displayed in the groups mode.
		/// </summary>
		[ Category("Behavior"),
		  DefaultValue(false),
		  Description("Show all groups (including the groups without items)") ]
		public bool ShowEmptyGroups
		{
			get
			{
				return this.showEmptyGroups;
			}

			set
			{
				if ( this.showEmptyGroups == value ) return;

				this.showEmptyGroups = value;

				// Showing or hiding empty groups changes which groups take part in layout, so the
				// setup level is invalidated, not just measurement.
				this.Invalidate( BetterListViewInvalidationLevel.Setup, BetterListViewInvalidationFlags.Position
					| BetterListViewInvalidationFlags.Draw );

				this.RefreshView();
			}
		}

		/// <summary>
		/// Gets or sets whether groups should display an expand "+/-" button.
		/// </summary>
		[ Category("Behavior"),
		  DefaultValue(true),
		  Description("Show expand buttons on groups") ]
		public bool ShowGroupExpandButtons
		{
			get
			{
				return this.showGroupExpandButtons;
			}

			set
			{
				if ( this.showGroupExpandButtons == value ) return;

				this.showGroupExpandButtons = value;
				this.Invalidate( BetterListViewInvalidationLevel.MeasureElements, BetterListViewInvalidationFlags.Position | BetterListViewInvalidationFlags.Draw );
				this.RefreshView();
			}
		}

		/// <summary>
		/// Gets or sets whether groups containing items are visible in the groups mode.
		/// </summary>
		[ Category("Behavior"),
		  DefaultValue(false),
		  Description("Show groups containing items") ]
		public bool ShowGroups
		{
			get
			{
				return this.showGroups;
			}

			set
			{
				if ( this.showGroups == value ) return;

				this.showGroups = value;

				// Each item's state is invalidated because grouping changes where every item is
				// placed.
				foreach ( var item in this )
				{
					( (IBetterListViewStateElement)item ).ChangeState( ElementState.Invalidated );
				}

				this.Invalidate( BetterListViewInvalidationLevel.Setup, BetterListViewInvalidationFlags.Position | BetterListViewInvalidationFlags.Draw );
				this.RefreshView();
			}
		}

		/// <summary>
		/// Gets whether separators are displayed between groups.
		/// </summary>
		internal bool ShowGroupSeparators
		{
			get
			{
				return this.showGroupSeparators;
			}
		}

		/// <summary>
		/// Gets or sets whether tool-tips for items are visible.
		/// </summary>
		[ Category("Behavior"),
		  DefaultValue(false),
		  Description("Show ToolTips on items") ]
		public bool ShowToolTips
		{
			get
			{
				return this.showToolTips;
			}

			set
			{
				this.showToolTips = value;
			}
		}

		/// <summary>
		/// Gets or sets whether tool-tips for column headers are visible.
		/// </summary>
		[ Category("Behavior"),
		  DefaultValue(false),
		  Description("Show ToolTips on column headers") ]
		public bool ShowToolTipsColumns
		{
			get
			{
				return this.showToolTipsColumns;
			}

			set
			{
				this.showToolTipsColumns = value;
			}
		}

		/// <summary>
		/// Gets or sets whether tool-tips for groups are visible.
		/// </summary>
		[ Category("Behavior"),
		  DefaultValue(false),
		  Description("Show ToolTips on groups") ]
		public bool ShowToolTipsGroups
		{
			get
			{
				return this.showToolTipsGroups;
			}

			set
			{
				this.showToolTipsGroups = value;
			}
		}

		/// <summary>
		/// Gets or sets whether tool-tips for sub-items are visible.
		/// </summary>
		[ Category("Behavior"),
		  DefaultValue(false),
		  Description("Show ToolTips on sub-items") ]
		public bool ShowToolTipsSubItems
		{
			get
			{
				return this.showToolTipsSubItems;
			}

			set
			{
				this.showToolTipsSubItems = value;
			}
		}

		/// <summary>
		/// Gets or sets whether control should show sorted state, but not physically sort items.
		/// </summary>
		[ Category("Behavior"),
		  DefaultValue(false),
		  Description("Show sorted state, but do not physically sort items") ]
		public bool SortVirtual
		{
			get
			{
				return this.sortVirtual;
			}

			set
			{
				if ( this.sortVirtual == value ) return;

				this.sortVirtual = value;
				// Items are physically re-sorted only when virtual sorting is turned off and a
				// sort order exists. Turning it on leaves the current order as it is.
				if ( ( this.sortList.Count != 0 ) && ( !value ) ) this.TrySortAndUpdateView( false, false );
			}
		}

		/// <summary>
		/// Gets or sets which sub-items display a focus rectangle when whole row is selected.
		/// </summary>
		[ Category("Behavior"),
		  Description("Sub-item focus rectangle behavior") ]
		public BetterListViewSubItemFocusBehavior SubItemFocusBehavior
		{
			get
			{
				return this.subItemFocusBehavior;
			}

			set
			{
				if ( this.subItemFocusBehavior == value ) return;

				this.subItemFocusBehavior = value;

				// Sub-item index 0 is the item itself. Focus on it, or an empty focus, is valid
				// under every behavior, so only focus on a sub-item past the first needs to be
				// checked again.
				if ( this.LogicalFocusedIndex.SubItemIndex <= 0 ) return;

				bool resetFocus;

				switch ( this.SubItemFocusBehavior )
				{
					// None never shows focus on sub-items. All always allows it. Auto leaves the
					// choice to each item's AllowSubItemFocus.
					case BetterListViewSubItemFocusBehavior.None:
						resetFocus = true;
						break;

					case BetterListViewSubItemFocusBehavior.All:
						resetFocus = false;
						break;

					case BetterListViewSubItemFocusBehavior.Auto:
						// The cast assumes that a focus with a sub-item index above zero always
						// belongs to an item, never a group.
						resetFocus = !( (BetterListViewItem)this.LogicalFocusedIndex.Element ).AllowSubItemFocus;
						break;

					default:
						throw new ApplicationException( string.Format( ResourceStringDecoder.GetString( 49082 ), this.SubItemFocusBehavior ) );
				}

				if ( !resetFocus ) return;

				// This moves focus back to the item itself, sub-item 0, rather than clearing it,
				// so keyboard focus stays on the same row.
				this.SetFocusIndex( new BetterListViewItemCollection2( (BetterListViewItem)this.LogicalFocusedIndex.Element, 0 ), BetterListViewSelectionChangeMode.PropertyChanged );
				this.RefreshView();
			}
		}

		void ResetSubItemFocusBehavior()
		{
			this.SubItemFocusBehavior = BetterListViewSubItemFocusBehavior.Auto;
		}

		bool ShouldSerializeSubItemFocusBehavior()
		{
			return ( this.SubItemFocusBehavior != BetterListViewSubItemFocusBehavior.Auto );
		}

		/// <summary>
		/// Gets or sets tool-tip appearance and behavior options.
		/// </summary>
		[ Category("Behavior"),
		  Description("ToolTip appearance and behavior options") ]
		public BetterListViewToolTipOptions ToolTipOptions
		{
			get
			{
				return this.toolTipOptions;
			}

			set
			{
				this.toolTipOptions = value;
			}
		}

		void ResetToolTipOptions()
		{
			this.ToolTipOptions = BetterListViewToolTipOptions.Default;
		}

		bool ShouldSerializeToolTipOptions()
		{
			return this.ToolTipOptions != BetterListViewToolTipOptions.Default;
		}

		#endregion
	}
}
