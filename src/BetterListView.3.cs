using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

#pragma warning disable 1591 // Compiler warning (level 2) CS1591: Missing XML comment for publicly visible type or member

namespace ComponentOwl.BetterListView
{
    public partial class BetterListView : BetterListViewBase,
                                          IEnumerable<BetterListViewItem>
    {
        #region Appearance

        /// <summary>
        /// Gets or sets color of the label text within highlight rectangle.
        /// </summary>
        [Category("Appearance")]
        [Description("Color of the label text within highlight rectangle.")]
        public Color ColorSearchHighlightText
        {
            get { return colorSearchHighlightText; }

            set
            {
                if (colorSearchHighlightText == value)
                    return;

                // An empty colour is never stored: it falls back to the default, so the getter
                // never returns Color.Empty. Assigning Empty always passes the equality check
                // above, so it rewrites the default and redraws.
                colorSearchHighlightText = value.IsEmpty ? defaultValue_ColorSearchHighlightText : value;

                // Only the colour changes, not any geometry, so a draw-only invalidation is enough
                // and no measurement is repeated.
                Invalidate(BetterListViewInvalidationLevel.None, BetterListViewInvalidationFlags.Draw);

                RefreshView();
            }
        }

        /// <summary>
        /// Gets or sets color of the sorted column background.
        /// </summary>
        [Category("Appearance")]
        [Description("Color of the sorted column background")]
        public Color ColorSortedColumn
        {
            get { return colorSortedColumn; }
            set
            {
                if (colorSortedColumn == value)
                    return;

                // As with the search highlight text colour, Color.Empty resets the value to the
                // default instead of being stored.
                colorSortedColumn = value.IsEmpty ? defaultValue_ColorSortedColumn : value;

                Invalidate(BetterListViewInvalidationLevel.None, BetterListViewInvalidationFlags.Draw);

                RefreshView();
            }
        }

        /// <summary>
        /// Gets or sets column headers display mode.
        /// </summary>
        /// <remarks>This property is reserved for private use.</remarks>
        internal BetterListViewColumnHeaderDisplayMode ColumnHeaderDisplayMode
        {
            get { return columnHeaderDisplayMode; }

            set
            {
                if (columnHeaderDisplayMode == value)
                    return;

                // The display mode of column headers affects how items are laid out, so every item
                // is marked invalid below. A Setup-level invalidation is used instead of a
                // draw-only one.
                columnHeaderDisplayMode = value;

                // Each item has to be invalidated on its own; the control-level Invalidate below
                // does not reset item state.
                foreach (var item in this)
                    ((IBetterListViewStateElement)item).ChangeState(ElementState.Invalidated);

                Invalidate(BetterListViewInvalidationLevel.Setup, BetterListViewInvalidationFlags.Position | BetterListViewInvalidationFlags.Draw);

                RefreshView();
            }
        }

        /// <summary>
        /// Gets or sets font of column headers texts.
        /// </summary>
        [Category("Appearance")]
        [Description("Font of column headers texts")]
        public Font FontColumns
        {
            get
            {
                // A null field means "inherit": the getter then returns the control Font, so this
                // property never returns null.
                if (fontColumns != null)
                    return fontColumns;

                return Font;
            }

            set
            {
                // The comparison is by reference, so assigning a different Font instance with
                // identical attributes still counts as a change. Assigning null reverts to the
                // inherited Font.
                if (object.ReferenceEquals(fontColumns, value))
                    return;

                fontColumns = value;

                // FontChanged is raised even though the control Font itself did not change, so
                // that handlers of that event pick up the new column font.
                OnFontChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets font of group texts.
        /// </summary>
        [Category("Appearance")]
        [Description("Font of group texts")]
        public Font FontGroups
        {
            get
            {
                if (fontGroups != null)
                    return fontGroups;

                // Without an explicit group font, the shared default from BetterListViewGroup is
                // returned, never null.
                return BetterListViewGroup.FontDefault;
            }

            set
            {
                if (object.ReferenceEquals(fontGroups, value))
                    return;

                // The rules are the same as for FontColumns: reference comparison, and null
                // reverts to the default.
                fontGroups = value;

                OnFontChanged(EventArgs.Empty);
            }
        }

        [Category("Appearance")]
        [Description("Font of item texts")]
        public override Font FontItems
        {
            get
            {
                // The value and its fallback are held by the base class. This override only adds
                // the subitem update in the setter.
                return base.FontItems;
            }

            set
            {
                // The base setter runs first, so the subitems release their font definitions only
                // after the new item font is in place.
                base.FontItems = value;

                // Update fonts of subitems
                foreach (var item in this)
                    foreach (var subItem in item.SubItems)
                        subItem.ReleaseFontDefinitions();
            }
        }

        /// <summary>
        /// Gets or sets foreground color of column headers texts.
        /// </summary>
        [Category("Appearance")]
        [Description("Foreground color of column headers texts")]
        public Color ForeColorColumns
        {
            get
            {
                // Color.Empty means "inherit": the control ForeColor is returned, so Empty is
                // never returned here.
                if (!foreColorColumns.IsEmpty)
                    return foreColorColumns;

                return ForeColor;
            }

            set
            {
                if (foreColorColumns == value)
                    return;

                // Unlike ColorSortedColumn, Color.Empty is stored as is and acts as the marker for
                // inheriting ForeColor.
                foreColorColumns = value;

                OnForeColorChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets foreground color of group texts.
        /// </summary>
        [Category("Appearance")]
        [Description("Foreground color of group texts")]
        public Color ForeColorGroups
        {
            get
            {
                if (!foreColorGroups.IsEmpty)
                    return foreColorGroups;

                // Without an explicit colour, the shared group default is returned.
                return BetterListViewGroup.ForeColorDefault;
            }

            set
            {
                if (foreColorGroups == value)
                    return;

                foreColorGroups = value;

                // ForeColorChanged is raised for the control even though only the group colour
                // changed.
                OnForeColorChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets value whether selection can cover all columns (Details view) or only first.
        /// </summary>
        [Category("Appearance")]
        [Description("Allow selection across all columns (Details view)")]
        [DefaultValue(true)]
        public bool FullRowSelect
        {
            get { return fullRowSelect; }

            set
            {
                if (fullRowSelect == value)
                    return;

                fullRowSelect = value;

                // A layout is only needed when full-row selection can show, that is in Details
                // view with visible columns. In other cases the new value is just stored and takes
                // effect at the next layout, with no refresh now.
                if ((View == BetterListViewView.Details) && (ColumnsVisible == true))
                {
                    // We have to re-layout items.
                    foreach (var item in this)
                        ((IBetterListViewStateElement)item).ChangeState(ElementState.Invalidated);

                    // Items are re-measured because the extent of the selection is part of their
                    // measured layout.
                    Invalidate(BetterListViewInvalidationLevel.MeasureElements, BetterListViewInvalidationFlags.Position | BetterListViewInvalidationFlags.Draw);

                    RefreshView();
                }
            }
        }

        /// <summary>
        /// Gets or sets grid lines display style.
        /// </summary>
        [Category("Appearance")]
        [Description("Show grid lines (Details view)")]
        public BetterListViewGridLines GridLines
        {
            get { return gridLines; }

            set
            {
                if (gridLines == value)
                    return;

                gridLines = value;

                // Grid lines only affect drawing, so nothing is re-measured.
                Invalidate(BetterListViewInvalidationLevel.None, BetterListViewInvalidationFlags.Draw);

                RefreshView();
            }
        }

        /// <summary>
        /// Gets or sets display mode of horizontal scroll bar.
        /// </summary>
        [Category("Appearance")]
        [Description("Display of the horizontal scroll bar")]
        public BetterListViewScrollBarDisplayMode HScrollBarDisplayMode
        {
            get { return hScrollBarDisplayMode; }

            set
            {
                if (hScrollBarDisplayMode == value)
                    return;

                // The field is stored before invalidating, so the next measurement sees the new
                // mode.
                hScrollBarDisplayMode = value;

                // NOTE: In Details view, scroll bar appearance affects column width when set to Auto;
                // thus we have to make sure that content is measured only when really needed.
                if ((View == BetterListViewView.Details) && (columnsWidthAutoAdjustment == true))
                {
                    foreach (var item in this)
                        ((IBetterListViewStateElement)item).ChangeState(ElementState.Invalidated);

                    // Item invalidation plus element-level measurement happens only when column
                    // widths depend on the scroll bar. Otherwise re-measuring the content alone is
                    // cheaper.
                    Invalidate(BetterListViewInvalidationLevel.MeasureElements, BetterListViewInvalidationFlags.Position | BetterListViewInvalidationFlags.Draw);
                }
                else
                {
                    Invalidate(BetterListViewInvalidationLevel.MeasureContent, BetterListViewInvalidationFlags.Position | BetterListViewInvalidationFlags.Draw);
                }

                RefreshView();
            }
        }

        /// <summary>
        /// Gets or sets height of the horizontal scroll bar.
        /// </summary>
        [Category("Appearance")]
        [Description("Horizontal scroll bar height.")]
        public int HScrollBarHeight
        {
            get { return hScrollBarHeight; }

            set
            {
                // The height has to be positive; zero or a negative value fails the assertion
                // before anything is stored.
                Guard.Assert(value > 0, ResourceStringDecoder.GetString(38707));

                if (hScrollBarHeight == value)
                    return;

                hScrollBarHeight = value;

                // The scroll bar height changes the client area that is left for content, so
                // content is measured again.
                Invalidate(BetterListViewInvalidationLevel.MeasureContent, BetterListViewInvalidationFlags.Position | BetterListViewInvalidationFlags.Draw);

                RefreshView();
            }
        }

        /// <summary>
        /// Gets or sets item indentation.
        /// </summary>
        /// <remarks>This property is reserved for private use.</remarks>
        internal int ItemIndent
        {
            get { return itemIndent; }

            set
            {
                // The value -1 is accepted alongside all non-negative values. Anything below -1
                // fails the assertion.
                Guard.Assert(value >= -1, ResourceStringDecoder.GetString(49408));

                if (itemIndent == value)
                    return;

                itemIndent = value;

                // The indent is only laid out in Details view. In other views the value is stored
                // without a refresh.
                if (View == BetterListViewView.Details)
                {
                    foreach (var item in this)
                        ((IBetterListViewStateElement)item).ChangeState(ElementState.Invalidated);

                    Invalidate(BetterListViewInvalidationLevel.MeasureElements, BetterListViewInvalidationFlags.Position | BetterListViewInvalidationFlags.Draw);

                    RefreshView();
                }
            }
        }

        /// <summary>
        /// Gets or sets display mode of sorted column highlighting.
        /// </summary>
        [Category("Appearance")]
        [Description("Display mode of a sorted column; highlight color is specified by ColorSortedColumn property")]
        public BetterListViewSortedColumnsRowsHighlight SortedColumnsRowsHighlight
        {
            get { return sortedColumnsRowsHighlight; }

            set
            {
                if (sortedColumnsRowsHighlight == value)
                    return;

                sortedColumnsRowsHighlight = value;

                Invalidate(BetterListViewInvalidationLevel.None, BetterListViewInvalidationFlags.Draw);

                RefreshView();
            }
        }

        /// <summary>
        /// Gets or sets size of the tiles shown in Tile view.
        /// </summary>
        [Category("Appearance")]
        [Description("Size of the tiles shown in Tile view")]
        public Size TileSize
        {
            get
            {
                // The tile size has no field of its own: it lives in the layout properties of the
                // Tile view, and both getter and setter go through them.
                var viewProperties = viewsLayout[BetterListViewViewInternal.Tile];
                return new Size(viewProperties.ItemWidth, viewProperties.ItemHeight);
            }

            set
            {
                var viewProperties = viewsLayout[BetterListViewViewInternal.Tile];
                // If both dimensions are already equal, nothing happens, so no update cycle is
                // opened.
                if ((viewProperties.ItemWidth == value.Width) && (viewProperties.ItemHeight == value.Height))
                    return;

                // Force BeginUpdate to avoid intermediate refreshing between the two changes.
                try
                {
                    BeginUpdate();

                    // Each of these assignments could cause a refresh of its own. Inside the
                    // update block only one refresh happens, when EndUpdate runs, whatever the
                    // order of the two assignments.
                    viewProperties.ItemWidth = value.Width;
                    viewProperties.ItemHeight = value.Height;
                }
                finally
                {
                    EndUpdate();
                }
            }
        }

        /// <summary>
        /// Gets empty ToolTip info.
        /// </summary>
        /// <remarks>This property is reserved for private use.</remarks>
        internal BetterListViewToolTipInfo ToolTipInfo
        {
            // This always returns the shared empty info; no tooltip data is computed here.
            get { return BetterListViewToolTipInfo.Empty; }
        }

        /// <summary>
        /// Gets or sets visual representation of BetterListViewItems.
        /// </summary>
        [Category("Appearance")]
        [Description("Way of displaying BetterListView items")]
        public BetterListViewView View
        {
            get { return view; }

            set
            {
                if (view == value)
                    return;

                // The previous view is kept so the ViewChanged event can report both the old and
                // the new value.
                var oldView = view;

                view = value;

                // Items internal dictionaries contain items based on their visibility in particular view.
                foreach (var item in this)
                    item.UpdateVisibility();

                // Items change layout visuals, so make sure that they require re-layout.
                foreach (var column in this.Columns)
                    ((IBetterListViewStateElement)column).ChangeState(ElementState.Invalidated);

                foreach (var item in this)
                    ((IBetterListViewStateElement)item).ChangeState(ElementState.Invalidated);

                // Default group layout is dependent on view.
                ((IBetterListViewStateElement)this.defaultGroup).ChangeState(ElementState.Invalidated);

                // Groups layout is redefined in each view.
                foreach (var group in this.Groups)
                    ((IBetterListViewStateElement)group).ChangeState(ElementState.Invalidated);

                // Setup is the deepest invalidation used in this part, because changing the view
                // redefines the layout of columns, items and groups.
                Invalidate(BetterListViewInvalidationLevel.Setup, BetterListViewInvalidationFlags.Position | BetterListViewInvalidationFlags.Draw);

                // The current selection is reapplied to itself, so selection rules that depend on
                // the view are evaluated again.
                var currentSelection = this.selection;

                // We have to adjust selection of items due to possible shortcuts that might be now enabled for different modifier keys.
                this.selection_reflectModifierKeys = false;

                SelectionSet(currentSelection, BetterListViewSelectionChangeMode.UserCode);

                RefreshView();

                // The event is raised last, after the layout refresh, so handlers see the control
                // already in the new view.
                OnViewChanged(new BetterListViewViewChangedEventArgs(oldView, value));
            }
        }

        /// <summary>
        /// Gets or sets display of the vertical scroll bar.
        /// </summary>
        [Category("Appearance")]
        [Description("Display of the vertical scroll bar")]
        public BetterListViewScrollBarDisplayMode VScrollBarDisplayMode
        {
            get { return vScrollBarDisplayMode; }

            set
            {
                if (vScrollBarDisplayMode == value)
                    return;

                vScrollBarDisplayMode = value;

                // NOTE: In Details view, scroll bar appearance affects column width when set to Auto;
                // thus we have to make sure that content is measured only when really needed.
                if ((View == BetterListViewView.Details) && (columnsWidthAutoAdjustment == true))
                {
                    // This mirrors HScrollBarDisplayMode: a full re-measure of items happens only
                    // when column widths adjust automatically in Details view.
                    foreach (var item in this)
                        ((IBetterListViewStateElement)item).ChangeState(ElementState.Invalidated);

                    Invalidate(BetterListViewInvalidationLevel.MeasureElements, BetterListViewInvalidationFlags.Position | BetterListViewInvalidationFlags.Draw);
                }
                else
                {
                    Invalidate(BetterListViewInvalidationLevel.MeasureContent, BetterListViewInvalidationFlags.Position | BetterListViewInvalidationFlags.Draw);
                }

                RefreshView();
            }
        }

        /// <summary>
        /// Gets or sets width of a vertical scroll bar element.
        /// </summary>
        [Category("Appearance")]
        [Description("Vertical scroll bar width.")]
        public int VScrollBarWidth
        {
            get { return vScrollBarWidth; }

            set
            {
                // The width has to be positive, with the same rule and message as
                // HScrollBarHeight.
                Guard.Assert(value > 0, ResourceStringDecoder.GetString(38707));

                if (vScrollBarWidth == value)
                    return;

                vScrollBarWidth = value;

                // The scroll bar width reduces the space left for content, so content is measured
                // again.
                Invalidate(BetterListViewInvalidationLevel.MeasureContent, BetterListViewInvalidationFlags.Position | BetterListViewInvalidationFlags.Draw);

                RefreshView();
            }
        }

        #endregion

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="BackgroundImageAlignment"/> should be serialized.</remarks>
        private void ResetBackgroundImageAlignment()
        {
            // BottomRight is the default alignment and has to match the value checked in
            // ShouldSerializeBackgroundImageAlignment.
            this.BackgroundImageAlignment = ContentAlignment.BottomRight;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="CheckBoxes"/> should NOT be serialized.</remarks>
        private void ResetCheckBoxes()
        {
            this.CheckBoxes = BetterListViewCheckBoxes.Hide;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="ColorColumnResizeLine"/> should NOT be serialized.</remarks>
        private void ResetColorColumnResizeLine()
        {
            this.ColorColumnResizeLine = defaultValue_ColorColumnResizeLine;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="ColorGridLines"/> should NOT be serialized.</remarks>
        private void ResetColorGridLines()
        {
            ColorGridLines = defaultValue_ColorGridLines;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="ColorInsertionMark"/> should NOT be serialized.</remarks>
        private void ResetColorInsertionMark()
        {
            this.ColorInsertionMark = BetterListViewInsertionMark.Empty.Color;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="ColorSearchHighlight"/> should NOT be serialized.</remarks>
        private void ResetColorSearchHighlight()
        {
            this.ColorSearchHighlight = defaultValue_ColorSearchHighlight;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="ColorSearchHighlightBorder"/> should NOT be serialized.</remarks>
        private void ResetColorSearchHighlightBorder()
        {
            this.ColorSearchHighlightBorder = defaultValue_ColorSearchHighlightBorder;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="ColorSearchHighlightText"/> should NOT be serialized.</remarks>
        private void ResetColorSearchHighlightText()
        {
            this.ColorSearchHighlightText = defaultValue_ColorSearchHighlightText;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="ColorSortedColumn"/> should NOT be serialized.</remarks>
        private void ResetColorSortedColumn()
        {
            this.ColorSortedColumn = defaultValue_ColorSortedColumn;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="FontColumns"/> should NOT be serialized.</remarks>
        private void ResetFontColumns()
        {
            // The field is cleared directly instead of through the setter, so no FontChanged event
            // is raised; the getter then falls back to Font.
            this.fontColumns = null;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="FontGroups"/> should NOT be serialized.</remarks>
        private void ResetFontGroups()
        {
            // The field is cleared directly, so the getter returns BetterListViewGroup.FontDefault
            // and no event is raised.
            this.fontGroups = null;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="FontItems"/> should NOT be serialized.</remarks>
        private void ResetFontItems()
        {
            // NOTE: The member is public by means of reflection only
            var field = typeof(BetterListViewBase)
                        .GetField("fontItems", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

            // A null base field makes the base getter use its own fallback. The FontItems setter
            // is bypassed, so subitem fonts are not released here.
            field.SetValue(this, null);
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="ForeColorColumns"/> should NOT be serialized.</remarks>
        private void ResetForeColorColumns()
        {
            // Color.Empty brings back inheritance from ForeColor, and no ForeColorChanged event is
            // raised.
            this.foreColorColumns = Color.Empty;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="ForeColorGroups"/> should NOT be serialized.</remarks>
        private void ResetForeColorGroups()
        {
            // Color.Empty brings back the group default colour, and no event is raised.
            this.foreColorGroups = Color.Empty;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="GridLines"/> should NOT be serialized.</remarks>
        private void ResetGridLines()
        {
            this.GridLines = BetterListViewGridLines.Vertical;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="HScrollBarDisplayMode"/> should NOT be serialized.</remarks>
        private void ResetHScrollBarDisplayMode()
        {
            this.HScrollBarDisplayMode = BetterListViewScrollBarDisplayMode.ShowIfNeeded;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="HScrollBarHeight"/> should NOT be serialized.</remarks>
        private void ResetHScrollBarHeight()
        {
            // The default is the system metric read at the moment of the reset, not a constant.
            this.HScrollBarHeight = SystemInformation.HorizontalScrollBarHeight;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="SortedColumnsRowsHighlight"/> should NOT be serialized.</remarks>
        private void ResetSortedColumnsRowsHighlight()
        {
            this.SortedColumnsRowsHighlight = BetterListViewSortedColumnsRowsHighlight.ShowMultiColumnOnly;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="TileSize"/> should NOT be serialized.</remarks>
        private void ResetTileSize()
        {
            // 216 x 48 is the tile default; it has to stay equal to the size compared in
            // ShouldSerializeTileSize, or the designer will save a value it considers the default.
            this.TileSize = new Size(216, 48);
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="View"/> should NOT be serialized.</remarks>
        private void ResetView()
        {
            // Details is the default view and has to match the value in ShouldSerializeView.
            this.View = BetterListViewView.Details;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="VScrollBarDisplayMode"/> should NOT be serialized.</remarks>
        private void ResetVScrollBarDisplayMode()
        {
            this.VScrollBarDisplayMode = BetterListViewScrollBarDisplayMode.ShowIfNeeded;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="VScrollBarWidth"/> should NOT be serialized.</remarks>
        private void ResetVScrollBarWidth()
        {
            this.VScrollBarWidth = SystemInformation.VerticalScrollBarWidth;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="backgroundImageAlignment"/> should be serialized.</remarks>
        private bool ShouldSerializeBackgroundImageAlignment()
        {
            // Only an alignment other than BottomRight is written to the designer code.
            return this.BackgroundImageAlignment != ContentAlignment.BottomRight;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="backgroundImageOpacity"/> should NOT be serialized.</remarks>
        private bool ShouldSerializeBackgroundImageOpacity()
        {
            // An opacity of 255 is treated as the default and is not written.
            return this.BackgroundImageOpacity != 255;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="CheckBoxes"/> should NOT be serialized.</remarks>
        private bool ShouldSerializeCheckBoxes()
        {
            return this.CheckBoxes != BetterListViewCheckBoxes.Hide;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="colorColumnResizeLine"/> should NOT be serialized.</remarks>
        private bool ShouldSerializeColorColumnResizeLine()
        {
            return this.ColorColumnResizeLine != defaultValue_ColorColumnResizeLine;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="colorGridLines"/> should NOT be serialized.</remarks>
        private bool ShouldSerializeColorGridLines()
        {
            return this.ColorGridLines != defaultValue_ColorGridLines;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="colorInsertionMark"/> should NOT be serialized.</remarks>
        private bool ShouldSerializeColorInsertionMark()
        {
            return this.ColorInsertionMark != BetterListViewInsertionMark.Empty.Color;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="colorSearchHighlight"/> should NOT be serialized.</remarks>
        private bool ShouldSerializeColorSearchHighlight()
        {
            return this.ColorSearchHighlight != defaultValue_ColorSearchHighlight;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="colorSearchHighlightBorder"/> should NOT be serialized.</remarks>
        private bool ShouldSerializeColorSearchHighlightBorder()
        {
            return this.ColorSearchHighlightBorder != defaultValue_ColorSearchHighlightBorder;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="colorSearchHighlightText"/> should NOT be serialized.</remarks>
        private bool ShouldSerializeColorSearchHighlightText()
        {
            return this.ColorSearchHighlightText != defaultValue_ColorSearchHighlightText;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="colorSortedColumn"/> should NOT be serialized.</remarks>
        private bool ShouldSerializeColorSortedColumn()
        {
            return this.ColorSortedColumn != defaultValue_ColorSortedColumn;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="fontColumns"/> should be serialized.</remarks>
        private bool ShouldSerializeFontColumns()
        {
            // Only an explicitly set column font is saved. An inherited one is null here and is
            // skipped.
            return this.fontColumns != null;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="fontGroups"/> should be serialized.</remarks>
        private bool ShouldSerializeFontGroups()
        {
            // A group font equal to the shared default by value is not saved, even when it was set
            // explicitly. Equals compares Font values, not references.
            return (this.fontGroups != null) && (Equals(this.fontGroups, BetterListViewGroup.FontDefault) == false);
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="fontItems"/> should be serialized.</remarks>
        private bool ShouldSerializeFontItems()
        {
            // NOTE: The member is public by means of reflection only
            var field = typeof(BetterListViewBase)
                        .GetField("fontItems", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

            // This reads the same private base field as ResetFontItems and fails in the same way
            // if the field is not found.
            return field.GetValue(this) != null;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="foreColorColumns"/> should be serialized.</remarks>
        private bool ShouldSerializeForeColorColumns()
        {
            return foreColorColumns.IsEmpty == false;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="foreColorGroups"/> should be serialized.</remarks>
        private bool ShouldSerializeForeColorGroups()
        {
            // A group colour is saved only when it is set and differs from the group default
            // colour.
            return (this.foreColorGroups.IsEmpty == false) && (this.foreColorGroups != BetterListViewGroup.ForeColorDefault);
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="gridLines"/> should be serialized.</remarks>
        private bool ShouldSerializeGridLines()
        {
            return this.GridLines != BetterListViewGridLines.Vertical;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="hScrollBarDisplayMode"/> should NOT be serialized.</remarks>
        private bool ShouldSerializeHScrollBarDisplayMode()
        {
            return this.HScrollBarDisplayMode != BetterListViewScrollBarDisplayMode.ShowIfNeeded;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="hScrollBarHeight"/> should be serialized.</remarks>
        private bool ShouldSerializeHScrollBarHeight()
        {
            // The comparison is with the current system metric. A height that equals the metric on
            // one machine may therefore be saved on a machine where the metric differs.
            return this.HScrollBarHeight != SystemInformation.HorizontalScrollBarHeight;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="SortedColumnsRowsHighlight"/> should NOT be serialized.</remarks>
        private bool ShouldSerializeSortedColumnsRowsHighlight()
        {
            return this.SortedColumnsRowsHighlight != BetterListViewSortedColumnsRowsHighlight.ShowMultiColumnOnly;
        }

        /// <summary>
        /// Gets value indicating whether <paramref name="TileSize"/> should be serialized.
        /// </summary>
        /// <returns></returns>
        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="TileSize"/> should be serialized.</remarks>
        private bool ShouldSerializeTileSize()
        {
            // This has to compare against the same 216 x 48 used in ResetTileSize.
            return this.TileSize != new Size(216, 48);
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="View"/> should NOT be serialized.</remarks>
        private bool ShouldSerializeView()
        {
            return this.View != BetterListViewView.Details;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="vScrollBarDisplayMode"/> should NOT be serialized.</remarks>
        private bool ShouldSerializeVScrollBarDisplayMode()
        {
            return this.VScrollBarDisplayMode != BetterListViewScrollBarDisplayMode.ShowIfNeeded;
        }

        /// <remarks>This method is an Extender Provider method for serialization engine to indicate that <paramref name="vScrollBarWidth"/> should be serialized.</remarks>
        private bool ShouldSerializeVScrollBarWidth()
        {
            // As with the scroll bar height, the value is compared with the system metric at
            // design time.
            return this.VScrollBarWidth != SystemInformation.VerticalScrollBarWidth;
        }

        #region Behavior

        [Category("Behavior")]
        [Description("Item activation mode")]
        public ItemActivation Activation
        {
            get { return activation; }
            // Plain stored flags like this one are read when the matching action happens, so
            // setting them causes no invalidation or refresh.
            set { activation = value; }
        }

        [Category("Behavior")]
        [Description("Allow automatic scrolling of content when mouse is outside client area on some actions")]
        [DefaultValue(true)]
        public bool AllowAutoScroll
        {
            get { return allowAutoScroll; }
            set { allowAutoScroll = value; }
        }

        [Category("Behavior")]
        [Description("Allow automatic ToolTips to be displayed on items")]
        [DefaultValue(true)]
        public bool AllowAutoToolTips
        {
            get { return allowAutoToolTips; }
            set { allowAutoToolTips = value; }
        }

        /// <summary>
        /// Gets value indicating whether automatic arrangement is disabled.
        /// </summary>
        /// <remarks>This property is reserved for private use.</remarks>
        internal bool IsAutoArrangeDisabled
        {
            // This is constant false, so any code that checks it always takes the path where
            // arrangement is enabled.
            get { return false; }
        }

        /// <summary>
        /// Gets value indicating whether group spacing is disabled.
        /// </summary>
        /// <remarks>This property is reserved for private use.</remarks>
        internal bool IsGroupSpacingDisabled
        {
            get { return false; }
        }

        /// <summary>
        /// Gets value indicating whether item snapping is disabled.
        /// </summary>
        /// <remarks>This property is reserved for private use.</remarks>
        internal bool IsItemSnapDisabled
        {
            get { return false; }
        }

        [Category("Behavior")]
        [Description("Allowed effects for Drag and Drop operations")]
        [Editor(typeof(LabelEditActivationEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public DragDropEffects AllowedDragEffects
        {
            get { return allowedDragEffects; }
            set { allowedDragEffects = value; }
        }

        [Category("Behavior")]
        [Description("Allow Drag and Drop operation to be initiated")]
        [DefaultValue(false)]
        public bool AllowDrag
        {
            get { return allowDrag; }
            set { allowDrag = value; }
        }

        /// <summary>
        /// Gets or sets value indicating whether the control can accept data that the user drags onto it.
        /// </summary>
        [Category("Behavior")]
        [Description("Allow dropping data on the control with Drag and Drop mechanism")]
        [DefaultValue(false)]
        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            set
            {
                // The comparison uses the requested value, not base.AllowDrop. The effective base
                // value is left to RefreshAllowDrop, which may differ from the request.
                if (allowDropRequested == value)
                    return;

                allowDropRequested = value;

                RefreshAllowDrop();
            }
        }

        /// <summary>
        /// Gets value indicating whether tile wrapping is disabled.
        /// </summary>
        /// <remarks>This property is reserved for private use.</remarks>
        internal bool IsTileWrapDisabled
        {
            get { return false; }
        }

        [Category("Behavior")]
        [Description("Time period (in milliseconds) before group or item is expanded when dragging data over it")]
        [DefaultValue(1000)]
        public int AutoExpandDelay
        {
            get { return autoExpandDelay; }

            set
            {
                // Zero is accepted; only negative delays fail the assertion. The value is stored
                // without a refresh.
                Guard.Assert(value >= 0, ResourceStringDecoder.GetString(38696));

                autoExpandDelay = value;
            }
        }

        [Category("Behavior")]
        [Description("Allow jumping to item on another side of the list by moving selection")]
        [DefaultValue(false)]
        public bool CircularSelection
        {
            get { return circularSelection; }
            set { circularSelection = value; }
        }

        /// <summary>
        /// Gets unselection behavior.
        /// </summary>
        /// <remarks>This property is reserved for private use.</remarks>
        internal BetterListViewUnselectionBehavior UnselectionBehavior
        {
            // This is read-only here; the field is not assigned in this part.
            get { return unselectionBehavior; }
        }

        [Category("Behavior")]
        [Description("Column reordering mode")]
        public BetterListViewColumnReorderMode ColumnReorderMode
        {
            get { return columnReorderMode; }
            set { columnReorderMode = value; }
        }

        [Description("Collection of column headers")]
        [Category("Behavior")]
        [Localizable(true)]
        [MergableProperty(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BetterListViewColumnHeaderCollection Columns
        {
            get
            {
                return columns;
            }
        }

        [Category("Behavior")]
        [Description("Common ContextMenuStrip")]
        [DefaultValue(null)]
        public override ContextMenuStrip ContextMenuStrip
        {
            // The menu is kept in this control's own field, and the base ContextMenuStrip is not
            // assigned by this setter.
            get { return contextMenuStrip; }

            set
            {
                contextMenuStrip = value;
            }
        }

        /// <summary>
        /// Gets behavior of context menu displayed on keyboard command.
        /// </summary>
        /// <remarks>This property is reserved for private use.</remarks>
        internal BetterListViewContextMenuPlacement ContextMenuPlacement
        {
            get { return this.contextMenuPlacement; }
        }

        /// <summary>
        /// Gets context menu for column headers.
        /// </summary>
        /// <remarks>This property is reserved for private use.</remarks>
        internal ContextMenuStrip ContextMenuStripHeader
        {
            // This always returns null, like the group and item menus below, so callers have to
            // handle a missing menu.
            get { return null; }
        }

        /// <summary>
        /// Gets context menu for groups.
        /// </summary>
        /// <remarks>This property is reserved for private use.</remarks>
        internal ContextMenuStrip ContextMenuStripGroup
        {
            get { return null; }
        }

        /// <summary>
        /// Gets context menu for items.
        /// </summary>
        /// <remarks>This property is reserved for private use.</remarks>
        internal ContextMenuStrip ContextMenuStripItem
        {
            get { return null; }
        }

        [Category("Behavior")]
        [Description("Allow item selection inversion by holding Control key while drag selecting items")]
        [DefaultValue(false)]
        public bool DragSelectionInversion
        {
            get { return dragSelectionInversion; }
            set { dragSelectionInversion = value; }
        }

        [Category("Behavior")]
        [Description("Extra behavior of group headers when interacting with keyboard and mouse")]
        [Editor(typeof(LabelEditActivationEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue(BetterListViewGroupHeaderBehavior.All)]
        public BetterListViewGroupHeaderBehavior GroupHeaderBehavior
        {
            get { return groupHeaderBehavior; }
            set { groupHeaderBehavior = value; }
        }

        [Category("Behavior")]
        [Description("Check all selected items when a single selected item is checked")]
        [DefaultValue(true)]
        public bool GroupItemCheck
        {
            get { return groupItemCheck; }
            set { groupItemCheck = value; }
        }

        [Description("Collection of BetterListView groups")]
        [Category("Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Localizable(true)]
        [MergableProperty(false)]
        public BetterListViewGroupCollection Groups
        {
            get
            {
                return groups;
            }
        }

        [Category("Behavior")]
        [Description("Gets or sets appearance and behavor of column headers")]
        [DefaultValue(BetterListViewHeaderStyle.Clickable)]
        public BetterListViewHeaderStyle HeaderStyle
        {
            get { return headerStyle; }

            set
            {
                if (headerStyle == value)
                    return;

                // Leaving None (headers appear) or entering None (headers disappear) changes the
                // space taken by the header row, so both cases use a Setup invalidation. Switching
                // between two visible styles only needs element measurement.
                if (headerStyle == BetterListViewHeaderStyle.None)
                {
                    headerStyle = value;

                    // The setter has already returned when the value equals the old one, so value
                    // cannot be None here. This check always passes.
                    if (value != BetterListViewHeaderStyle.None)
                        Invalidate(BetterListViewInvalidationLevel.Setup, BetterListViewInvalidationFlags.Position | BetterListViewInvalidationFlags.Draw);
                }
                else if (value == BetterListViewHeaderStyle.None)
                {
                    headerStyle = value;

                    Invalidate(BetterListViewInvalidationLevel.Setup, BetterListViewInvalidationFlags.Position | BetterListViewInvalidationFlags.Draw);
                }
                else
                {
                    headerStyle = value;

                    Invalidate(BetterListViewInvalidationLevel.MeasureElements, BetterListViewInvalidationFlags.Position | BetterListViewInvalidationFlags.Draw);
                }

                RefreshView();
            }
        }

        [Category("Behavior")]
        [Description("Hide selection when the control loses focus")]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HideSelection
        {
            // Only Hide mode reads as true. Every other mode reads as false, so this property is a
            // lossy view of HideSelectionMode.
            get { return (this.selection_hideMode == BetterListViewHideSelectionMode.Hide); }

            set
            {
                if (HideSelection == value)
                    return;

                // False maps to GrayedOut specifically. Since this property is hidden from
                // serialization, HideSelectionMode is the one the designer keeps.
                this.selection_hideMode = value ? BetterListViewHideSelectionMode.Hide : BetterListViewHideSelectionMode.GrayedOut;

                // NOTE: HideSelection property change should not be invalidating
                Invalidate(BetterListViewInvalidationLevel.None, BetterListViewInvalidationFlags.Draw);

                RefreshView();
            }
        }

        [Category("Behavior")]
        [Description("The item selection display mode when control loses focus")]
        public BetterListViewHideSelectionMode HideSelectionMode
        {
            get { return this.selection_hideMode; }
            set
            {
                if (this.selection_hideMode == value)
                    return;

                this.selection_hideMode = value;

                // NOTE: HideSelection property change should not be invalidating
                Invalidate(BetterListViewInvalidationLevel.None, BetterListViewInvalidationFlags.Draw);

                RefreshView();
            }
        }

        [Description("Images to be displayed on items (common for all views)")]
        [Category("Behavior")]
        [DefaultValue(null)]
        public ImageList ImageList
        {
            get
            {
                // NOTE: Two different lists can be bound to Large and Small image sizes
                ImageList result = null;

                // This returns the single list shared by all views. It returns null when no lists
                // are bound or when any two views use different instances.
                foreach (var imageList in imageListsForViewsDictionary.Values)
                {
                    if (result == null)
                    {
                        result = imageList;
                    }
                    else
                    {
                        // We have a difference; no common ImageList is present
                        if (ReferenceEquals(result, imageList) == false)
                            return null;
                    }
                }

                return result;
            }

            set
            {
                // The same list, null included, is assigned to every value of BetterListViewView.
                // After this the getter returns it again, as long as each view has an entry.
                foreach (BetterListViewView view in Enum.GetValues(typeof(BetterListViewView)))
                    SetImageListItems(view, value);
            }
        }

        #endregion        
    }
}
