using System;

namespace ComponentOwl.BetterListView
{
	/// <summary>Way of displaying items.</summary>
	public enum BetterListViewView { Details, SmallIcon, LargeIcon, Tile }

	/// <summary>View as laid out: Details splits by whether columns are shown.</summary>
	internal enum BetterListViewViewInternal { Details, DetailsColumns, SmallIcon, LargeIcon, Tile }

	/// <summary>When column headers are shown.</summary>
	internal enum BetterListViewColumnHeaderDisplayMode { ShowDetails, HideAll }

	/// <summary>Whether the user can reorder columns.</summary>
	public enum BetterListViewColumnReorderMode { Disabled, Enabled }

	/// <summary>Where a context menu opened from the keyboard is placed.</summary>
	internal enum BetterListViewContextMenuPlacement { FocusedElement }

	/// <summary>How a drop target is shown.</summary>
	public enum BetterListViewDragDropDisplay { Default, Highlight, InsertionMark }

	/// <summary>Grid lines in Details view.</summary>
	public enum BetterListViewGridLines { None, Vertical, Horizontal, Grid }

	/// <summary>Extra behaviour of group headers.</summary>
	[Flags]
	public enum BetterListViewGroupHeaderBehavior { None = 0, KeyboardFocus = 1, MouseSelect = 2, MouseHighlight = 4, All = KeyboardFocus | MouseSelect | MouseHighlight }

	/// <summary>Appearance and behaviour of column headers.</summary>
	public enum BetterListViewHeaderStyle { None, Nonclickable, Clickable, Sortable }

	/// <summary>Drawing style of a single column header.</summary>
	public enum BetterListViewColumnHeaderStyle { None, Nonclickable, Clickable, Sortable }

	/// <summary>How selection is shown when the control has no focus.</summary>
	public enum BetterListViewHideSelectionMode { Hide, GrayedOut }

	/// <summary>Item reordering mode.</summary>
	internal enum BetterListViewItemReorderMode { Disabled }

	/// <summary>Item reordering options.</summary>
	[Flags]
	internal enum BetterListViewItemReorderOptions { None = 0 }

	/// <summary>How label editing starts.</summary>
	[Flags]
	public enum BetterListViewLabelEditActivation { Default = 0, SingleClick = 1 }

	/// <summary>Label editing mode.</summary>
	public enum BetterListViewLabelEditMode { None, Text, CustomControl }

	/// <summary>Scroll bar display mode.</summary>
	public enum BetterListViewScrollBarDisplayMode { Hide, ShowIfNeeded, ShowAlways }

	/// <summary>When the sorted column is highlighted.</summary>
	public enum BetterListViewSortedColumnsRowsHighlight { Hide, ShowMultiColumnOnly, ShowAlways }

	/// <summary>Which sub-items can take focus.</summary>
	public enum BetterListViewSubItemFocusBehavior { None, Auto, All }

	/// <summary>How selection is removed by the mouse.</summary>
	internal enum BetterListViewUnselectionBehavior { ClickEmptySpace }

	/// <summary>Check box display.</summary>
	public enum BetterListViewCheckBoxes { Hide, TwoState }

	/// <summary>Sort order.</summary>
	public enum BetterListViewSortOrder { None, Ascending, Descending }

	/// <summary>Tool-tip options.</summary>
	[Flags]
	public enum BetterListViewToolTipOptions { Default = 0 }

	/// <summary>Depth of layout invalidation, deepest last.</summary>
	public enum BetterListViewInvalidationLevel { None, MeasureContent, MeasureElements, Setup }

	/// <summary>What must be refreshed beside measurement.</summary>
	[Flags]
	public enum BetterListViewInvalidationFlags { None = 0, Position = 1, Draw = 2 }

	/// <summary>Layout state of an element.</summary>
	internal enum ElementState { Invalidated, Measured }

	/// <summary>Interaction state of the control.</summary>
	internal enum BetterListViewState { Normal, LabelEdit, ColumnResize, ColumnReorder, DragSelection, ItemDrag }

	/// <summary>What caused a selection change.</summary>
	public enum BetterListViewSelectionChangeMode { UserCode, PropertyChanged, Mouse, Keyboard }

	/// <summary>State of an item as drawn.</summary>
	[Flags]
	public enum BetterListViewItemState { Normal = 0, Selected = 1, Focused = 2, Hot = 4, DropHighlight = 8 }

	/// <summary>Parts of the control hit by a point.</summary>
	[Flags]
	public enum BetterListViewHitTestLocations { None = 0, Item = 1, SubItem = 2, CheckBox = 4, Image = 8, Label = 16, ColumnHeader = 32, ColumnHeaderBorder = 64, GroupHeader = 128, GroupExpandButton = 256 }

	/// <summary>Horizontal text alignment.</summary>
	public enum TextAlignmentHorizontal { Default, Left, Center, Right }

	/// <summary>Vertical text alignment.</summary>
	public enum TextAlignmentVertical { Default, Top, Middle, Bottom }

	/// <summary>Border around item images.</summary>
	public enum ImageBorderType { None }

	/// <summary>Look of a column header.</summary>
	internal enum KeyCode { Normal, Hot, Pressed, Sorted }

	/// <summary>Look of a group header.</summary>
	internal enum StageCode { Normal, Hot, Focused }

	/// <summary>Look of a group expand button.</summary>
	internal enum LevelCode { Collapsed, Expanded, None }

	/// <summary>Selection look of an item.</summary>
	internal enum ItemPaintStage { None, Selected, SelectedInactive, Hot, SelectedHot }

	/// <summary>Passes of item drawing.</summary>
	internal enum ItemPaintPass { Content }

	/// <summary>Options of item selection drawing.</summary>
	[Flags]
	internal enum ItemPaintFlags { Default = 0, Rounded = 1, HasHotBorder = 2 }
}
