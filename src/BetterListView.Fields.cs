/*
 * Holds the list view's state: default colours and settings for appearance and behaviour, the
 * item, column, group and checked collections, selection, focus and sort state, layout caches of
 * visible elements, interaction state and one delegate per event. The constructor creates the
 * owned collections with this control as owner, a default group, a read-only view over the
 * selection and a layout object per internal view, then applies the system window colours. Other
 * parts of the class read these fields directly. Input handlers use selection, focusedIndex,
 * visibleItems and mouseState, and drag-and-drop uses insertionMark and the drop display settings.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentOwl.BetterListView
{
	public partial class BetterListView : IBetterListViewOwned
	{
		private static readonly Color defaultValue_ColorColumnResizeLine = Color.Black;
		private static readonly Color defaultValue_ColorGridLines = Color.FromArgb(226, 226, 226);
		private static readonly Color defaultValue_ColorSearchHighlight = Color.FromArgb(255, 236, 140);
		private static readonly Color defaultValue_ColorSearchHighlightBorder = Color.FromArgb(230, 160, 0);
		private static readonly Color defaultValue_ColorSearchHighlightText = Color.Black;
		private static readonly Color defaultValue_ColorSortedColumn = Color.FromArgb(247, 247, 247);
		private static readonly BetterListViewSearchSettings defaultSearchSettings = new BetterListViewSearchSettings(BetterListViewSearchMode.Prefix, BetterListViewSearchOptions.SelectFound);

		// Appearance
		private Color colorColumnResizeLine = defaultValue_ColorColumnResizeLine;
		private Color colorGridLines = defaultValue_ColorGridLines;
		/// <summary>
		/// Starts from the empty mark's colour. UpdateDropTarget passes it into each new insertion
		/// mark it builds.
		/// </summary>
		private Color colorInsertionMark = BetterListViewInsertionMark.Empty.Color;
		private Color colorSearchHighlight = defaultValue_ColorSearchHighlight;
		private Color colorSearchHighlightBorder = defaultValue_ColorSearchHighlightBorder;
		private Color colorSearchHighlightText = defaultValue_ColorSearchHighlightText;
		private Color colorSortedColumn = defaultValue_ColorSortedColumn;
		private ContentAlignment backgroundImageAlignment = ContentAlignment.BottomRight;
		/// <summary>
		/// Byte range 0–255; the 255 default is fully opaque.
		/// </summary>
		private byte backgroundImageOpacity = 255;
		private BetterListViewCheckBoxes checkBoxes = BetterListViewCheckBoxes.Hide;
		private BetterListViewColumnHeaderDisplayMode columnHeaderDisplayMode = BetterListViewColumnHeaderDisplayMode.ShowDetails;
		private Font fontColumns;
		private Font fontGroups;
		private Color foreColorColumns = Color.Empty;
		private Color foreColorGroups = Color.Empty;
		private bool fullRowSelect = true;
		private BetterListViewGridLines gridLines = BetterListViewGridLines.Vertical;
		private BetterListViewScrollBarDisplayMode hScrollBarDisplayMode = BetterListViewScrollBarDisplayMode.ShowIfNeeded;
		/// <summary>
		/// Captured from system metrics when the control is created, so later system changes are
		/// not picked up by this field.
		/// </summary>
		private int hScrollBarHeight = SystemInformation.HorizontalScrollBarHeight;
		private BetterListViewScrollBarDisplayMode vScrollBarDisplayMode = BetterListViewScrollBarDisplayMode.ShowIfNeeded;
		private int vScrollBarWidth = SystemInformation.VerticalScrollBarWidth;
		private int itemIndent;
		private BetterListViewSortedColumnsRowsHighlight sortedColumnsRowsHighlight = BetterListViewSortedColumnsRowsHighlight.ShowMultiColumnOnly;
		private BetterListViewView view = BetterListViewView.Details;
		private bool cacheImages;
		private bool roundedSelection = true;
		private readonly bool columnsWidthAutoAdjustment = false;
		private readonly Dictionary<BetterListViewView, ImageList> imageListsForViewsDictionary = new Dictionary<BetterListViewView, ImageList>();
		private ImageList columnImageList;
		private ImageList groupImageList;
		private bool canPaint;
		private bool canInvalidateGroups;

		// Behavior
		private ItemActivation activation = ItemActivation.Standard;
		private bool allowAutoScroll = true;
		private bool allowAutoToolTips = true;
		/// <summary>
		/// Passed to DoDragDrop when DragOnMouseMove starts a drag of the selected items.
		/// </summary>
		private DragDropEffects allowedDragEffects = DragDropEffects.Scroll | DragDropEffects.Move;
		/// <summary>
		/// DragOnMouseMove returns immediately while this is false, so by default moving with the
		/// button held over an item never starts a drag.
		/// </summary>
		private bool allowDrag;
		private bool allowDropRequested;
		/// <summary>
		/// The delay, in milliseconds, before a collapsed group whose header is under a drag gets
		/// expanded. UpdateDropTarget clamps it to at least 1, because a Timer interval must be
		/// positive.
		/// </summary>
		private int autoExpandDelay = 1000;
		/// <summary>
		/// MoveFocus wraps to the other end only for single-step moves; paging never wraps.
		/// </summary>
		private bool circularSelection;
		private readonly BetterListViewUnselectionBehavior unselectionBehavior = BetterListViewUnselectionBehavior.ClickEmptySpace;
		private BetterListViewColumnReorderMode columnReorderMode = BetterListViewColumnReorderMode.Disabled;
		private ContextMenuStrip contextMenuStrip;
		private readonly BetterListViewContextMenuPlacement contextMenuPlacement = BetterListViewContextMenuPlacement.FocusedElement;
		private Cursor currentCursor = Cursors.Default;
		/// <summary>
		/// When this is set and Control was held at the press, covered items toggle against the
		/// starting selection instead of being added to it.
		/// </summary>
		private bool dragSelectionInversion;
		/// <summary>
		/// A flags value. The input code tests MouseSelect (a header click selects the group's
		/// items) and KeyboardFocus (headers take part in arrow navigation).
		/// </summary>
		private BetterListViewGroupHeaderBehavior groupHeaderBehavior = BetterListViewGroupHeaderBehavior.All;
		/// <summary>
		/// When the clicked item is part of the selection, ToggleCheck applies the new check state
		/// to every selected item.
		/// </summary>
		private bool groupItemCheck = true;
		private BetterListViewHeaderStyle headerStyle = BetterListViewHeaderStyle.Clickable;
		private BetterListViewHideSelectionMode selection_hideMode = BetterListViewHideSelectionMode.Hide;
		/// <summary>
		/// OnMouseDown reads the modifier keys only while this is true and then sets it back to
		/// true. A false value therefore affects just the next press.
		/// </summary>
		private bool selection_reflectModifierKeys = true;
		/// <summary>
		/// UpdateDropTarget uses internalDropDisplay when the dragged data are this control's own
		/// items, and externalDropDisplay otherwise.
		/// </summary>
		private BetterListViewDragDropDisplay externalDropDisplay = BetterListViewDragDropDisplay.Highlight;
		private BetterListViewDragDropDisplay internalDropDisplay = BetterListViewDragDropDisplay.InsertionMark;
		/// <summary>
		/// The current drop mark. SetDropTarget replaces it and redraws only when it or the
		/// highlighted item differs.
		/// </summary>
		private BetterListViewInsertionMark insertionMark = BetterListViewInsertionMark.Empty;
		private readonly BetterListViewItemReorderMode reorderMode = BetterListViewItemReorderMode.Disabled;
		private readonly BetterListViewItemReorderOptions reorderOptions = BetterListViewItemReorderOptions.None;
		private BetterListViewLabelEditActivation labelEditActivation = BetterListViewLabelEditActivation.Default;
		private bool labelEditDefaultAccept = true;
		private BetterListViewLabelEditMode labelEditModeItems = BetterListViewLabelEditMode.None;
		private BetterListViewLabelEditMode labelEditModeSubItems = BetterListViewLabelEditMode.None;
		/// <summary>
		/// AutoSizeColumn never sets a width above this.
		/// </summary>
		private int maximumAutoSizeWidth = 1024;
		/// <summary>
		/// Rows scrolled per wheel detent. It may be fractional, because the pixel amount is
		/// rounded after multiplying by the row height.
		/// </summary>
		private float mouseWheelScrollExtent = 2.0f;
		private bool multiSelect = true;
		/// <summary>
		/// While set, mouse-down, double-click, key and key-press handling return early. The
		/// context menu keys are the exception.
		/// </summary>
		private bool readOnly;
		private BetterListViewSearchSettings searchSettings = defaultSearchSettings;
		private int searchTimeoutDelay = 1000;
		private bool showDefaultGroupHeader = true;
		private bool showEmptyGroups;
		private bool showGroupExpandButtons = true;
		private readonly bool showGroupSeparators = true;
		private bool showGroups;
		private bool showToolTips;
		private bool showToolTipsColumns;
		private bool showToolTipsGroups;
		private bool showToolTipsSubItems;
		private bool sortVirtual;
		private BetterListViewSubItemFocusBehavior subItemFocusBehavior = BetterListViewSubItemFocusBehavior.Auto;
		private BetterListViewToolTipOptions toolTipOptions = BetterListViewToolTipOptions.Default;
		private object dataSource;
		/// <summary>
		/// An empty string, not null, by default.
		/// </summary>
		private string displayMember = string.Empty;

		// Elements
		private readonly BetterListViewItemCollection itemCollection;
		private readonly BetterListViewColumnHeaderCollection columns;
		private readonly BetterListViewGroupCollection groups;
		private readonly BetterListViewGroup defaultGroup;
		private readonly BetterListViewCheckedItemCollection checkedItemCollection;
		private readonly BetterListViewCheckedIndexCollection checkedIndexCollection;

		// Selection, focus and sorting
		internal List<BetterListViewItem> selection = new List<BetterListViewItem>();
		/// <summary>
		/// A read-only wrapper over the selection list, created once in the constructor, so it
		/// reflects later changes to the selection without being rebuilt.
		/// </summary>
		private IList<BetterListViewItem> selectedItems;
		/// <summary>
		/// Holds the focused element, which is an item or a group header, together with the focused
		/// sub-item index.
		/// </summary>
		private BetterListViewItemCollection2 focusedIndex = BetterListViewItemCollection2.Empty;
		/// <summary>
		/// Pairs of column index and sort order. A header click replaces the whole list with a
		/// single entry.
		/// </summary>
		internal readonly List<KeyValuePair<int, BetterListViewSortOrder>> sortList = new List<KeyValuePair<int, BetterListViewSortOrder>>();

		// Layout
		private readonly Dictionary<BetterListViewViewInternal, BetterListViewLayoutItems> viewsLayout;
		private readonly BetterListViewLayoutGroups layoutGroups = new BetterListViewLayoutGroups();
		private readonly BetterListViewLayoutColumns layoutColumns = new BetterListViewLayoutColumns();
		internal readonly List<BetterListViewColumnHeader> visibleColumns = new List<BetterListViewColumnHeader>();
		internal readonly List<BetterListViewGroup> visibleGroups = new List<BetterListViewGroup>();
		/// <summary>
		/// Items in display order. Range selection, drop indices, drag selection and keyboard
		/// navigation all index into this list.
		/// </summary>
		internal readonly List<BetterListViewItem> visibleItems = new List<BetterListViewItem>();
		internal BetterListViewRange columnRange = BetterListViewRange.Empty;
		internal BetterListViewRange groupRange = BetterListViewRange.Empty;
		internal BetterListViewRange itemRange = BetterListViewRange.Empty;

		// Interaction
		internal readonly BetterListViewStateInfo stateInfo = new BetterListViewStateInfo();
		/// <summary>
		/// Suppressed while a drag selection runs and released on mouse up.
		/// </summary>
		private readonly BetterListViewHotTrackingState hotTrackingState = new BetterListViewHotTrackingState();
		/// <summary>
		/// The last hit test under the pointer. SetMouseState compares against it so that change
		/// events fire only when the part really changes.
		/// </summary>
		internal BetterListViewHitTestInfo mouseState = BetterListViewHitTestInfo.Empty;
		/// <summary>
		/// Stored in content coordinates (client point plus scroll offsets), so the start stays on
		/// the same content while the view scrolls.
		/// </summary>
		private Point dragSelectionStartPoint;

		// Event handlers
		private BetterListViewAfterItemSortEventHandler afterItemSortHandler;
		/// <summary>
		/// Each delegate field backs one event. A null field means no subscribers, and the raisers
		/// skip it.
		/// </summary>
		private BetterListViewLabelEditEventHandler afterLabelEditHandler;
		private BetterListViewLabelEditCancelEventHandler afterLabelEditCancelHandler;
		private BetterListViewAfterLabelEditEmbeddedControlEventHandler afterLabelEditEmbeddedControlHandler;
		private BetterListViewBeforeDragEventHandler beforeDragHandler;
		private CancelEventHandler beforeDragSelectionHandler;
		private BetterListViewBeforeItemSortEventHandler beforeItemSortHandler;
		private BetterListViewLabelEditCancelEventHandler beforeLabelEditHandler;
		private BetterListViewCheckedItemsChangedEventHandler checkedItemsChangedHandler;
		private BetterListViewColumnClickEventHandler columnClickHandler;
		private BetterListViewColumnClickedEventHandler columnClickedHandler;
		private BetterListViewColumnReorderEventHandler columnReorderHandler;
		private BetterListViewColumnReorderedEventHandler columnReorderedHandler;
		private BetterListViewColumnWidthChangedEventHandler columnWidthChangedHandler;
		private BetterListViewColumnWidthChangingEventHandler columnWidthChangingHandler;
		private System.EventHandler dataSourceChangedHandler;
		private System.EventHandler displayMemberChangedHandler;
		private BetterListViewDragDropEffectSettingEventHandler dragDropEffectSettingHandler;
		private BetterListViewDragDropExceptionEventHandler dragDropExceptionHandler;
		private BetterListViewDrawBackgroundEventHandler drawBackgroundHandler;
		private BetterListViewDrawColumnHeaderBackgroundEventHandler drawColumnHeaderBackgroundHandler;
		private BetterListViewDrawColumnHeaderEventHandler drawColumnHeaderHandler;
		private BetterListViewDrawDragSelectionEventHandler drawDragSelectionHandler;
		private BetterListViewDrawGroupBackgroundEventHandler drawGroupBackgroundHandler;
		private BetterListViewDrawGroupEventHandler drawGroupHandler;
		private BetterListViewDrawInsertionMarkEventHandler drawInsertionMarkHandler;
		private BetterListViewDrawItemBackgroundEventHandler drawItemBackgroundHandler;
		private BetterListViewDrawItemEventHandler drawItemHandler;
		private BetterListViewFocusedItemChangedEventHandler focusedItemChangedHandler;
		private BetterListViewGroupCollapseEventHandler groupCollapseHandler;
		private BetterListViewGroupExpandEventHandler groupExpandHandler;
		private BetterListViewHitTestChangedEventHandler hitTestChangedHandler;
		private BetterListViewItemActivateEventHandler itemActivateHandler;
		private BetterListViewItemCheckEventHandler itemCheckHandler;
		private BetterListViewItemCheckedEventHandler itemCheckedHandler;
		private BetterListViewItemDragEventHandler itemDragHandler;
		private BetterListViewItemDropEventHandler itemDropHandler;
		private BetterListViewItemMouseHoverEventHandler itemMouseHoverHandler;
		private BetterListViewItemSearchEventHandler itemSearchHandler;
		private BetterListViewItemSelectionChangedEventHandler itemSelectionChangedHandler;
		private BetterListViewRequestEmbeddedControlEventHandler requestEmbeddedControlHandler;
		private System.EventHandler selectedIndexChangedHandler;
		private BetterListViewSelectedItemsChangedEventHandler selectedItemsChangedHandler;
		private BetterListViewViewChangedEventHandler viewChangedHandler;

		/// <summary>Gets this control: it owns the default group.</summary>
		BetterListView IBetterListViewOwned.OwnerControl
		{
			// An explicit implementation, reachable only through the interface. The constructor
			// sets the default group's owner collection to this control.
			get { return this; }
		}

		/// <summary>Creates an empty list in Details view.</summary>
		public BetterListView()
		{
			// Every collection receives this control as its owner.
			this.itemCollection = new BetterListViewItemCollection(this);
			this.columns = new BetterListViewColumnHeaderCollection(this);
			this.groups = new BetterListViewGroupCollection(this);
			// The default group gets this control as its owner collection. The constructor does
			// not add it to the groups collection.
			this.defaultGroup = new BetterListViewGroup("Default") { ownerCollection = this };
			this.checkedItemCollection = new BetterListViewCheckedItemCollection(this);
			this.checkedIndexCollection = new BetterListViewCheckedIndexCollection(this);
			// A live wrapper: it stays valid only while selection refers to this same list.
			this.selectedItems = this.selection.AsReadOnly();
			// One layout object per internal view. The two Details variants use identical
			// settings. The icon views and Tile pass true where Details passes false, and
			// LargeIcon centres text horizontally and aligns it to the top.
			this.viewsLayout = new Dictionary<BetterListViewViewInternal, BetterListViewLayoutItems>
			{
				{ BetterListViewViewInternal.Details, new BetterListViewLayoutItems(this, 0, 0, false, TextAlignmentHorizontal.Left, TextAlignmentVertical.Middle) },
				{ BetterListViewViewInternal.DetailsColumns, new BetterListViewLayoutItems(this, 0, 0, false, TextAlignmentHorizontal.Left, TextAlignmentVertical.Middle) },
				{ BetterListViewViewInternal.SmallIcon, new BetterListViewLayoutItems(this, 0, 0, true, TextAlignmentHorizontal.Left, TextAlignmentVertical.Middle) },
				{ BetterListViewViewInternal.LargeIcon, new BetterListViewLayoutItems(this, 96, 0, true, TextAlignmentHorizontal.Center, TextAlignmentVertical.Top) },
				{ BetterListViewViewInternal.Tile, new BetterListViewLayoutItems(this, 216, 48, true, TextAlignmentHorizontal.Left, TextAlignmentVertical.Top) },
			};
			BackColor = SystemColors.Window;
			ForeColor = SystemColors.WindowText;
			// Set at the end of the constructor, after all collections and layouts exist.
			this.canPaint = true;
			this.canInvalidateGroups = true;
		}
	}
}
