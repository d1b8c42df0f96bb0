/*
 * Paints the list view with GDI+ and TextRenderer into rectangles the layout has already stored in
 * bounds objects. It draws the client background, the sorted column tint and an optional
 * translucent image, then column headers, group headers with their expand button and separator
 * line, item backgrounds, selection highlights, check boxes, images, sub-item texts and the search
 * match box. Each public method takes a Graphics and those bounds and draws its parts in a fixed
 * order, so later steps paint over earlier ones. Between calls only the static image cache used by
 * DrawItem keeps state. The private helpers share placement, alignment flags, colour mixing and
 * rounded paths.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using CheckBoxState = System.Windows.Forms.VisualStyles.CheckBoxState;
using ContentAlignment = System.Drawing.ContentAlignment;

namespace ComponentOwl.BetterListView
{
	/// <summary>Draws the parts of the control inside rectangles already computed by the layout.</summary>
	internal static class PaintHelpers
	{
		/// <summary>
		/// Shared by every DrawItem call of every control and keyed by image list and index. It is
		/// filled only when alwaysCacheImages is set, and this class only adds entries to it.
		/// </summary>
		private static readonly Dictionary<(ImageList, int), Image> cachedImages = new Dictionary<(ImageList, int), Image>();

		/// <summary>Fills the client background, the sorted column tint and the background image.</summary>
		public static void DrawBackground(BetterListViewDrawBackgroundEventArgs e, Image image, ContentAlignment alignment, ImageLayout layout, byte opacity, Color backColor, Color colorSortedColumn, bool enabled)
		{
			Graphics g = e.Graphics;
			Rectangle bounds = e.Bounds;
			// The whole area is filled first so that the tint and image below sit on a known
			// colour. A disabled control uses SystemColors.Control instead of backColor.
			using (var brush = new SolidBrush(enabled ? backColor : SystemColors.Control))
			{
				g.FillRectangle(brush, bounds);
			}
			// The tint is drawn only when the event asks for it and the layout produced a
			// non-empty column rectangle.
			if (e.DrawSortedColumn && !e.SortedColumnBounds.IsEmpty)
			{
				using (var brush = new SolidBrush(colorSortedColumn))
				{
					g.FillRectangle(brush, e.SortedColumnBounds);
				}
			}
			// From here on only the background image is left. A missing image, zero opacity or an
			// empty area ends the method after the fills.
			if (image == null || opacity == 0 || bounds.Width <= 0 || bounds.Height <= 0) return;
			Size size = image.Size;
			if (size.Width <= 0 || size.Height <= 0) return;
			ImageAttributes attributes = null;
			// A new ColorMatrix starts as the identity, so setting only Matrix33 scales alpha. For
			// example, opacity 128 gives 128 / 255 ≈ 0.502, about half. At 255 no attributes are
			// made and DrawImage uses the plain overload.
			if (opacity < 255)
			{
				attributes = new ImageAttributes();
				attributes.SetColorMatrix(new ColorMatrix { Matrix33 = opacity / 255f });
			}
			// A using block on a null value is allowed, so the attributes are disposed only when
			// they were created.
			using (attributes)
			{
				// The clip is narrowed to bounds so tiled or oversized images can't spill outside.
				// The saved state is restored afterwards so the caller's later painting is not
				// clipped.
				GraphicsState state = g.Save();
				g.SetClip(bounds, CombineMode.Intersect);
				switch (layout)
				{
					case ImageLayout.Tile:
						// Tiles start at the top-left of bounds and step by the image size, and
						// the clip cuts off the last row and column. Example: bounds 100 wide and
						// an image 30 wide give tiles at 0, 30, 60 and 90.
						for (int y = bounds.Top; y < bounds.Bottom; y += size.Height)
						{
							for (int x = bounds.Left; x < bounds.Right; x += size.Width)
							{
								DrawImage(g, image, new Rectangle(new Point(x, y), size), attributes);
							}
						}
						break;
					case ImageLayout.Center:
						DrawImage(g, image, AlignRectangle(bounds, size, ContentAlignment.MiddleCenter), attributes);
						break;
					case ImageLayout.Stretch:
						DrawImage(g, image, bounds, attributes);
						break;
					case ImageLayout.Zoom:
						// Zoom keeps the aspect ratio by taking the smaller ratio, then centres
						// the result. Example: bounds 200 x 100 and image 50 x 50 give scale
						// min(4, 2) = 2, so a 100 x 100 image is placed 50 px from the left. Each
						// side stays at least 1 px.
						float scale = Math.Min((float)bounds.Width / size.Width, (float)bounds.Height / size.Height);
						Size zoomed = new Size(Math.Max(1, (int)(size.Width * scale)), Math.Max(1, (int)(size.Height * scale)));
						DrawImage(g, image, AlignRectangle(bounds, zoomed, ContentAlignment.MiddleCenter), attributes);
						break;
					// ImageLayout.None and any other layout draw the image at its own size, placed
					// by the alignment argument.
					default:
						DrawImage(g, image, AlignRectangle(bounds, size, alignment), attributes);
						break;
				}
				g.Restore(state);
			}
		}

		/// <summary>Draws a flat column header background for the given look.</summary>
		public static void DrawColumnHeaderBackground(Graphics graphics, Rectangle boundsOuter, KeyCode state)
		{
			// An empty header rectangle draws nothing.
			if (boundsOuter.Width <= 0 || boundsOuter.Height <= 0) return;
			if (state == KeyCode.Normal)
			{
				// Normal gets a vertical gradient across the height of the bounds. Every other
				// state gets a flat fill.
				using (var brush = new LinearGradientBrush(boundsOuter, Color.White, Color.FromArgb(243, 243, 243), LinearGradientMode.Vertical))
				{
					// Avoids the stray first row GDI+ paints when the gradient wraps.
					brush.WrapMode = WrapMode.TileFlipXY;
					graphics.FillRectangle(brush, boundsOuter);
				}
			}
			else
			{
				// Hot and Pressed each have their own fill, and any other non-Normal state gets
				// the third colour.
				Color color = state == KeyCode.Hot ? Color.FromArgb(227, 240, 252) : state == KeyCode.Pressed ? Color.FromArgb(196, 222, 245) : Color.FromArgb(242, 246, 250);
				using (var brush = new SolidBrush(color))
				{
					graphics.FillRectangle(brush, boundsOuter);
				}
			}
			// Rectangle.Right and Bottom are exclusive, so both separators are drawn at Right - 1
			// and Bottom - 1 to stay inside the header.
			using (var pen = new Pen(Color.FromArgb(213, 213, 213)))
			{
				graphics.DrawLine(pen, boundsOuter.Right - 1, boundsOuter.Top, boundsOuter.Right - 1, boundsOuter.Bottom - 1);
				graphics.DrawLine(pen, boundsOuter.Left, boundsOuter.Bottom - 1, boundsOuter.Right - 1, boundsOuter.Bottom - 1);
			}
		}

		/// <summary>Draws the image, text and sort glyph of a column header.</summary>
		public static void DrawColumnHeader(BetterListViewDrawColumnHeaderEventArgs e, ImageList imageList, BetterListViewSortOrder sortOrder, bool enabled, int maximumTextLines)
		{
			Graphics g = e.Graphics;
			BetterListViewColumnHeader column = e.ColumnHeader;
			BetterListViewColumnHeaderBounds bounds = e.ColumnHeaderBounds;
			// The image is drawn only when its index lies inside the list. An out-of-range index
			// is skipped rather than passed to ImageList.Draw.
			if (imageList != null && !bounds.BoundsImage.IsEmpty && column.ImageIndex >= 0 && column.ImageIndex < imageList.Images.Count)
			{
				Rectangle imageRectangle = AlignRectangle(bounds.BoundsImage, imageList.ImageSize, ContentAlignment.MiddleCenter);
				imageList.Draw(g, imageRectangle.Location, column.ImageIndex);
			}
			if (!bounds.BoundsText.IsEmpty && !string.IsNullOrEmpty(column.Text))
			{
				BetterListView owner = column.OwnerControl;
				// A header with no owner control falls back to the default font and the system
				// text colour. A disabled control always gets GrayText.
				Font font = owner != null ? owner.FontColumns : Control.DefaultFont;
				Color color = !enabled ? SystemColors.GrayText : owner != null ? owner.ForeColorColumns : SystemColors.ControlText;
				TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix;
				// With more than one allowed line the text wraps inside BoundsText. Otherwise it
				// stays on one line, vertically centred and cut with an ellipsis.
				if (maximumTextLines > 1) flags |= TextFormatFlags.WordBreak;
				TextRenderer.DrawText(g, column.Text, font, bounds.BoundsText, color, flags);
			}
			// The sort glyph is a filled triangle 8 px wide and 4 px high, centred on the outer
			// bounds and 1 px below their top. Ascending points up and Descending points down.
			// Example: outer bounds at x 100 with width 80 put the apex at x 140.
			if (sortOrder != BetterListViewSortOrder.None && bounds.BoundsOuter.Width > 0)
			{
				int centerX = bounds.BoundsOuter.Left + bounds.BoundsOuter.Width / 2;
				int top = bounds.BoundsOuter.Top + 1;
				Point[] glyph = sortOrder == BetterListViewSortOrder.Ascending
					? new[] { new Point(centerX - 4, top + 4), new Point(centerX, top), new Point(centerX + 4, top + 4) }
					: new[] { new Point(centerX - 4, top), new Point(centerX, top + 4), new Point(centerX + 4, top) };
				using (var brush = new SolidBrush(Color.Gray))
				{
					g.FillPolygon(brush, glyph);
				}
			}
		}

		/// <summary>Draws the drag selection rectangle.</summary>
		public static void DrawDragSelection(Graphics graphics, Rectangle rectangle)
		{
			// An empty rectangle draws nothing.
			if (rectangle.Width <= 0 || rectangle.Height <= 0) return;
			// An alpha of 60 out of 255 lets the items show through. The outline uses Width - 1
			// and Height - 1 because DrawRectangle covers one pixel more than its size.
			using (var brush = new SolidBrush(Color.FromArgb(60, SystemColors.Highlight)))
			{
				graphics.FillRectangle(brush, rectangle);
			}
			using (var pen = new Pen(SystemColors.Highlight))
			{
				graphics.DrawRectangle(pen, rectangle.X, rectangle.Y, rectangle.Width - 1, rectangle.Height - 1);
			}
		}

		/// <summary>Fills the group header with a faint band of the group text colour.</summary>
		public static void DrawGroupBackground(Graphics graphics, BetterListViewGroup group, BetterListViewGroupBounds bounds)
		{
			// With no bounds or no header rectangle nothing is drawn. A group without an owner
			// control uses the default group colour.
			if (bounds == null || bounds.BoundsHeader.IsEmpty) return;
			BetterListView owner = group.OwnerControl;
			Color color = owner != null ? owner.ForeColorGroups : BetterListViewGroup.ForeColorDefault;
			// An alpha of 16 out of 255 keeps the band faint.
			using (var brush = new SolidBrush(Color.FromArgb(16, color)))
			{
				graphics.FillRectangle(brush, bounds.BoundsHeader);
			}
		}

		/// <summary>Draws the expand button, image, text and separator line of a group header.</summary>
		public static void DrawGroup(BetterListViewDrawGroupEventArgs e, ImageList imageListGroups, TextAlignmentHorizontal textAlignment, TextAlignmentHorizontal imageAlignment, StageCode stage, LevelCode level, Color backColor, bool enabled)
		{
			Graphics g = e.Graphics;
			BetterListViewGroup group = e.Group;
			BetterListViewGroupBounds bounds = e.GroupBounds;
			if (bounds == null || bounds.BoundsHeader.IsEmpty) return;
			BetterListView owner = group.OwnerControl;
			Font font = owner != null ? owner.FontGroups : BetterListViewGroup.FontDefault;
			Color foreColor = owner != null ? owner.ForeColorGroups : BetterListViewGroup.ForeColorDefault;
			Color textColor = enabled ? foreColor : SystemColors.GrayText;
			// Only Hot fills the header. Focused instead adds a focus rectangle at the very end,
			// so it sits on top of the text and the line.
			if (stage == StageCode.Hot)
			{
				using (var brush = new SolidBrush(Color.FromArgb(229, 243, 255)))
				{
					g.FillRectangle(brush, bounds.BoundsHeader);
				}
			}
			Rectangle button = bounds.BoundsExpandButton;
			// The button side is capped at 9 and fitted to the smaller of width and height. Below
			// 5, or with LevelCode.None, no button is drawn. Example: a 16 x 20 button area gives
			// side 9 and a box at (Left + 3, Top + 5).
			int buttonSize = Math.Min(9, Math.Min(button.Width, button.Height));
			if (level != LevelCode.None && buttonSize >= 5)
			{
				// The side is buttonSize - 1 because DrawRectangle paints one extra pixel, so the
				// outline covers exactly buttonSize pixels.
				var box = new Rectangle(button.Left + (button.Width - buttonSize) / 2, button.Top + (button.Height - buttonSize) / 2, buttonSize - 1, buttonSize - 1);
				int centerX = box.Left + box.Width / 2;
				int centerY = box.Top + box.Height / 2;
				using (var pen = new Pen(enabled ? SystemColors.ControlDark : SystemColors.GrayText))
				{
					g.DrawRectangle(pen, box);
				}
				using (var pen = new Pen(textColor))
				{
					// The horizontal stroke is always drawn, inset 2 px. Collapsed adds the
					// vertical stroke, making a plus, while other levels show a minus.
					g.DrawLine(pen, box.Left + 2, centerY, box.Right - 2, centerY);
					if (level == LevelCode.Collapsed) g.DrawLine(pen, centerX, box.Top + 2, centerX, box.Bottom - 2);
				}
			}
			if (imageListGroups != null && !bounds.BoundsImage.IsEmpty && group.ImageIndex >= 0 && group.ImageIndex < imageListGroups.Images.Count)
			{
				// The image alignment maps to the middle row of ContentAlignment. Left, Default
				// and any other value give MiddleLeft.
				ContentAlignment alignment = imageAlignment == TextAlignmentHorizontal.Center ? ContentAlignment.MiddleCenter : imageAlignment == TextAlignmentHorizontal.Right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
				imageListGroups.Draw(g, AlignRectangle(bounds.BoundsImage, imageListGroups.ImageSize, alignment).Location, group.ImageIndex);
			}
			Rectangle textBounds = bounds.BoundsText;
			// When no header text is drawn, the separator line starts at the left edge of the text
			// bounds.
			int lineStart = textBounds.Left;
			if (!textBounds.IsEmpty && !string.IsNullOrEmpty(group.Header))
			{
				TextFormatFlags flags = TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | GetHorizontalFlags(textAlignment);
				TextRenderer.DrawText(g, group.Header, font, textBounds, textColor, flags);
				// The single-line width is capped at the bounds width, so an ellipsised header
				// still ends the line at the text edge. The left edge follows the alignment, and
				// the line starts 2 px after the text. Example: bounds from 20 with width 200,
				// text 80 wide, Center: left edge 80, line starts at 162.
				int textWidth = Math.Min(textBounds.Width, TextRenderer.MeasureText(g, group.Header, font, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine).Width);
				int textLeft = textAlignment == TextAlignmentHorizontal.Center ? textBounds.Left + (textBounds.Width - textWidth) / 2 : textAlignment == TextAlignmentHorizontal.Right ? textBounds.Right - textWidth : textBounds.Left;
				lineStart = textLeft + textWidth + 2;
			}
			int lineEnd = bounds.BoundsHeader.Right - 1;
			// The line runs to the last pixel column of the header only when there is room. It
			// sits at the vertical middle of the text bounds, or of the header when there are no
			// text bounds.
			if (lineStart < lineEnd)
			{
				int lineY = (textBounds.IsEmpty ? bounds.BoundsHeader.Top + bounds.BoundsHeader.Height / 2 : textBounds.Top + textBounds.Height / 2);
				// A blend amount of 0.25 keeps a quarter of the text colour over backColor, giving
				// a lighter line.
				using (var pen = new Pen(Blend(textColor, backColor, 0.25f)))
				{
					g.DrawLine(pen, lineStart, lineY, lineEnd, lineY);
				}
			}
			if (stage == StageCode.Focused) ControlPaint.DrawFocusRectangle(g, bounds.BoundsHeader);
		}

		/// <summary>Fills the item's cells, or its whole area, with the item's own background colour.</summary>
		public static void DrawItemBackground(Graphics graphics, BetterListViewItem item, BetterListViewItemBounds bounds, int columnCount)
		{
			// An empty BackColor means the item has none of its own. Nothing is drawn and the
			// control background stays visible.
			if (item.BackColor.IsEmpty || bounds == null) return;
			using (var brush = new SolidBrush(item.BackColor))
			{
				// In column layouts each non-empty cell is filled, up to the smaller of
				// columnCount and the number of cell rectangles. Without columns the whole outer
				// bounds are filled.
				if (columnCount > 0)
				{
					Rectangle[] cells = bounds.SubItemBounds;
					int count = cells == null ? 0 : Math.Min(columnCount, cells.Length);
					for (int i = 0; i < count; i++)
					{
						if (!cells[i].IsEmpty) graphics.FillRectangle(brush, cells[i]);
					}
				}
				else if (!bounds.BoundsOuter.IsEmpty)
				{
					graphics.FillRectangle(brush, bounds.BoundsOuter);
				}
			}
		}

		/// <summary>Draws the selection or hot highlight of an item and its focus rectangle.</summary>
		public static void DrawItemSelection(Graphics graphics, BetterListViewItemBounds bounds, ItemPaintStage stage, Color backColor, ItemPaintFlags flags, int focusedSubItemIndex)
		{
			if (bounds == null) return;
			Rectangle rectangle = bounds.BoundsSelection;
			Color fill;
			Color border;
			// Each highlighted stage has a fill and a border. None and any other stage leave both
			// empty, so only the focus rectangle below can be drawn.
			switch (stage)
			{
				case ItemPaintStage.Selected: fill = Color.FromArgb(204, 232, 255); border = Color.FromArgb(153, 209, 255); break;
				case ItemPaintStage.SelectedInactive: fill = Color.FromArgb(217, 217, 217); border = Color.FromArgb(200, 200, 200); break;
				case ItemPaintStage.Hot: fill = Color.FromArgb(229, 243, 255); border = Color.FromArgb(204, 232, 255); break;
				case ItemPaintStage.SelectedHot: fill = Color.FromArgb(204, 232, 255); border = Color.FromArgb(102, 167, 232); break;
				default: fill = Color.Empty; border = Color.Empty; break;
			}
			// The rectangle must be more than 1 px each way because the outline is one pixel
			// smaller than it.
			if (!fill.IsEmpty && rectangle.Width > 1 && rectangle.Height > 1)
			{
				// Hot draws its border only with HasHotBorder. The selected stages always draw it.
				bool drawBorder = (flags & ItemPaintFlags.HasHotBorder) == ItemPaintFlags.HasHotBorder || stage != ItemPaintStage.Hot;
				var outline = new Rectangle(rectangle.X, rectangle.Y, rectangle.Width - 1, rectangle.Height - 1);
				using (var brush = new SolidBrush(fill))
				using (var pen = new Pen(border))
				{
					// Rounded highlights use radius 3 and are drawn anti-aliased. The previous
					// smoothing mode is restored so later drawing is not affected.
					if ((flags & ItemPaintFlags.Rounded) == ItemPaintFlags.Rounded)
					{
						SmoothingMode smoothingMode = graphics.SmoothingMode;
						graphics.SmoothingMode = SmoothingMode.AntiAlias;
						using (GraphicsPath path = CreateRoundedRectangle(outline, 3))
						{
							graphics.FillPath(brush, path);
							if (drawBorder) graphics.DrawPath(pen, path);
						}
						graphics.SmoothingMode = smoothingMode;
					}
					else
					{
						graphics.FillRectangle(brush, rectangle);
						if (drawBorder) graphics.DrawRectangle(pen, outline);
					}
				}
			}
			// A negative index draws no focus. Index 0, an index past the cells or an empty cell
			// falls back to the selection rectangle. A positive index in range draws around that
			// cell.
			if (focusedSubItemIndex >= 0)
			{
				Rectangle[] cells = bounds.SubItemBounds;
				Rectangle focus = focusedSubItemIndex > 0 && cells != null && focusedSubItemIndex < cells.Length && !cells[focusedSubItemIndex].IsEmpty ? cells[focusedSubItemIndex] : rectangle;
				if (!focus.IsEmpty) ControlPaint.DrawFocusRectangle(graphics, focus);
			}
		}

		/// <summary>Draws the check box, image, texts and search highlight of an item.</summary>
		public static void DrawItem(BetterListViewDrawItemEventArgs e, ImageList imageList, ImageBorderType imageBorderType, int imageBorderThickness, Color imageBorderColor, Color colorSearchHighlight, Color colorSearchHighlightBorder, Color colorSearchHighlightText, TextAlignmentHorizontal textAlignmentHorizontal, TextAlignmentVertical textAlignmentVertical, ItemPaintStage stage, ItemPaintPass pass, CheckBoxState checkBoxState, int visibleSubItemsCount, bool enabled, bool useFullRowSelect, int editedSubItemIndex, bool alwaysCacheImages)
		{
			Graphics g = e.Graphics;
			BetterListViewItem item = e.Item;
			BetterListViewItemBounds bounds = e.ItemBounds;
			// Without bounds nothing is drawn. The order below is focus, check box, image, then
			// texts.
			if (bounds == null) return;
			// The selection painter draws the focus of highlighted items only.
			if (stage == ItemPaintStage.None && e.DrawFocused && (e.ItemStateInfo.ItemState & BetterListViewItemState.Focused) != 0) ControlPaint.DrawFocusRectangle(g, bounds.BoundsSelection);
			// The glyph size comes from CheckBoxRenderer for the current state and is centred in
			// the check box area. With visual styles the renderer draws it; otherwise the flat
			// painter below does.
			if (!bounds.BoundsCheckBox.IsEmpty)
			{
				Size glyphSize = CheckBoxRenderer.GetGlyphSize(g, checkBoxState);
				Rectangle box = AlignRectangle(bounds.BoundsCheckBox, glyphSize, ContentAlignment.MiddleCenter);
				if (Application.RenderWithVisualStyles) CheckBoxRenderer.DrawCheckBox(g, box.Location, checkBoxState);
				else DrawFlatCheckBox(g, box, checkBoxState);
			}
			if (imageList != null && !bounds.BoundsImage.IsEmpty && item.ImageIndex >= 0 && item.ImageIndex < imageList.Images.Count)
			{
				Rectangle imageRectangle = AlignRectangle(bounds.BoundsImage, imageList.ImageSize, ContentAlignment.MiddleCenter);
				// With alwaysCacheImages, the image taken from the list is stored in the shared
				// cache on first use and drawn into the image-size rectangle. Otherwise the list
				// draws it itself on every call.
				if (alwaysCacheImages)
				{
					Image image;
					if (!cachedImages.TryGetValue((imageList, item.ImageIndex), out image))
					{
						image = imageList.Images[item.ImageIndex];
						cachedImages[(imageList, item.ImageIndex)] = image;
					}
					g.DrawImage(image, imageRectangle);
				}
				else
				{
					imageList.Draw(g, imageRectangle.Location, item.ImageIndex);
				}
			}
			Rectangle[] cells = bounds.SubItemBounds;
			// Texts are drawn for the smallest of the visible count, the sub-item count and the
			// cell count. Example: 3 visible, 5 sub-items and 4 cells give 3. Zero ends the method
			// after the check box and image.
			int count = cells == null ? 0 : Math.Min(visibleSubItemsCount, Math.Min(item.SubItems.Count, cells.Length));
			if (count == 0) return;
			BetterListView owner = item.OwnerControl;
			Font fontItems = owner != null ? owner.FontItems : Control.DefaultFont;
			// An item without an owner control is drawn as in Details view with the default font.
			BetterListViewView view = owner != null ? owner.View : BetterListViewView.Details;
			Color foreColor = !enabled ? SystemColors.GrayText : owner != null ? owner.ForeColor : SystemColors.ControlText;
			// Top and Bottom map to their own flags, and any other vertical alignment is centred.
			TextFormatFlags verticalFlags = textAlignmentVertical == TextAlignmentVertical.Top ? TextFormatFlags.Top : textAlignmentVertical == TextAlignmentVertical.Bottom ? TextFormatFlags.Bottom : TextFormatFlags.VerticalCenter;
			for (int i = 0; i < count; i++)
			{
				// The sub-item being edited is skipped, so its text is not drawn.
				if (i == editedSubItemIndex) continue;
				// Sub-item 0 is drawn in the label rectangle, not in cells[0].
				Rectangle rectangle = i == 0 ? bounds.BoundsLabel : cells[i];
				if (rectangle.IsEmpty) continue;
				BetterListViewSubItem subItem = item.SubItems[i];
				if (string.IsNullOrEmpty(subItem.Text)) continue;
				Font font = subItem.Font ?? fontItems;
				// Secondary lines of the non-Details views are grayed.
				Color color = i > 0 && view != BetterListViewView.Details ? SystemColors.GrayText : foreColor;
				// A sub-item with Default alignment takes the alignment passed in for the whole
				// item.
				TextAlignmentHorizontal alignment = subItem.AlignHorizontal != TextAlignmentHorizontal.Default ? subItem.AlignHorizontal : textAlignmentHorizontal;
				// Only the label in LargeIcon view wraps and is centred. All other texts stay on a
				// single line with their own alignment.
				bool wrapLabel = i == 0 && view == BetterListViewView.LargeIcon;
				TextFormatFlags flags = TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis | verticalFlags;
				flags |= wrapLabel ? TextFormatFlags.WordBreak | TextFormatFlags.HorizontalCenter : TextFormatFlags.SingleLine | GetHorizontalFlags(alignment);
				TextRenderer.DrawText(g, subItem.Text, font, rectangle, color, flags);
				// The match box is laid only over a single-line label aligned Left or Default,
				// because DrawSearchHighlight measures its offset from the left edge. It is drawn
				// after the label so it sits on top.
				if (i == 0 && !wrapLabel && item.searchMatchLength > 0 && (alignment == TextAlignmentHorizontal.Left || alignment == TextAlignmentHorizontal.Default))
				{
					DrawSearchHighlight(g, subItem.Text, item.searchMatchStart, item.searchMatchLength, font, rectangle, textAlignmentVertical, colorSearchHighlight, colorSearchHighlightBorder, colorSearchHighlightText);
				}
			}
		}

		/// <summary>Draws a flat check box with a dark border (the classic 3D one is faint under Mono).</summary>
		private static void DrawFlatCheckBox(Graphics g, Rectangle box, CheckBoxState state)
		{
			// Both disabled states get the Control fill and gray strokes.
			bool disabled = state == CheckBoxState.UncheckedDisabled || state == CheckBoxState.CheckedDisabled;
			g.FillRectangle(disabled ? SystemBrushes.Control : SystemBrushes.Window, box);
			// In CheckBoxState the four checked values run from CheckedNormal to CheckedDisabled,
			// so this range catches all of them. Mixed states get no mark.
			if (state >= CheckBoxState.CheckedNormal && state <= CheckBoxState.CheckedDisabled)
			{
				using (var pen = new Pen(disabled ? SystemColors.GrayText : SystemColors.WindowText))
				{
					// The mark is drawn three times, one pixel lower each time (y offsets 5, 6 and
					// 7), giving a 3 px thick stroke. It goes down from Left + 3 to Left + 5, then
					// up to Left + 9.
					for (int y = box.Top + 5; y < box.Top + 8; y++) g.DrawLines(pen, new[] { new Point(box.Left + 3, y), new Point(box.Left + 5, y + 2), new Point(box.Left + 9, y - 2) });
				}
			}

			// The border is drawn last, over the fill and the mark. Hot states use the highlight
			// colour.
			Color border = disabled ? SystemColors.GrayText : state == CheckBoxState.UncheckedHot || state == CheckBoxState.CheckedHot ? SystemColors.Highlight : SystemColors.ControlDarkDark;
			using (var pen = new Pen(border)) g.DrawRectangle(pen, box.X, box.Y, box.Width - 1, box.Height - 1);
		}

		/// <summary>Draws the matched part of a left-aligned single-line label over a highlight box.</summary>
		private static void DrawSearchHighlight(Graphics g, string text, int start, int length, Font font, Rectangle rectangle, TextAlignmentVertical textAlignmentVertical, Color fill, Color border, Color textColor)
		{
			// A start outside the text, or a match running past its end, draws nothing.
			if (start < 0 || start + length > text.Length) return;
			var proposed = new Size(int.MaxValue, int.MaxValue);
			const TextFormatFlags measureFlags = TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
			// The label was drawn with the default padding; half of the padded width difference is its left padding.
			int padding = (TextRenderer.MeasureText(g, text, font, proposed, TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine).Width - TextRenderer.MeasureText(g, text, font, proposed, measureFlags).Width) / 2;
			// The box starts after the left padding plus the unpadded width of the text before the
			// match. Example: a padded width of 60 and an unpadded width of 48 give padding 6, and
			// a 20 px prefix puts the box at Left + 26.
			int prefixWidth = start > 0 ? TextRenderer.MeasureText(g, text.Substring(0, start), font, proposed, measureFlags).Width : 0;
			string match = text.Substring(start, length);
			Size matchSize = TextRenderer.MeasureText(g, match, font, proposed, measureFlags);
			// The box is placed vertically to match the label's alignment, centred for any value
			// other than Top or Bottom.
			int top = textAlignmentVertical == TextAlignmentVertical.Top ? rectangle.Top : textAlignmentVertical == TextAlignmentVertical.Bottom ? rectangle.Bottom - matchSize.Height : rectangle.Top + (rectangle.Height - matchSize.Height) / 2;
			// The box is clipped to the label so it can't reach outside it. It is skipped at 1 px
			// or less, because the outline is one pixel smaller.
			Rectangle highlight = Rectangle.Intersect(new Rectangle(rectangle.Left + padding + prefixWidth, top, matchSize.Width, matchSize.Height), rectangle);
			if (highlight.Width <= 1 || highlight.Height <= 1) return;
			using (var brush = new SolidBrush(fill))
			{
				g.FillRectangle(brush, highlight);
			}
			using (var pen = new Pen(border))
			{
				g.DrawRectangle(pen, highlight.X, highlight.Y, highlight.Width - 1, highlight.Height - 1);
			}
			// The match is drawn again in textColor with NoPadding so its glyphs land on top of
			// the ones already drawn.
			TextRenderer.DrawText(g, match, font, highlight, textColor, measureFlags | TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
		}

		/// <summary>Draws an image into the destination rectangle, through the attributes when given.</summary>
		private static void DrawImage(Graphics g, Image image, Rectangle destination, ImageAttributes attributes)
		{
			// With attributes, the overload taking a source rectangle is used, covering the whole
			// image in pixels and scaling it to the destination.
			if (attributes == null) g.DrawImage(image, destination);
			else g.DrawImage(image, destination, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
		}

		/// <summary>Places a rectangle of the given size inside bounds by the alignment.</summary>
		private static Rectangle AlignRectangle(Rectangle bounds, Size size, ContentAlignment alignment)
		{
			// ContentAlignment holds one bit a cell of a 3 x 3 grid, four bits a row.
			int value = (int)alignment;
			// MiddleCenter is 0x020, which gives column 1 and row 1, and each factor takes 0, 1 or
			// 2 halves of the free space. Example: bounds 100 wide and size 16 in column 1 give
			// Left + 84 * 1 / 2 = Left + 42. When the size is larger than the bounds the free
			// space is negative and the rectangle overhangs.
			int column = (value & 0x222) != 0 ? 1 : ((value & 0x444) != 0 ? 2 : 0);
			int row = (value & 0x070) != 0 ? 1 : ((value & 0x700) != 0 ? 2 : 0);
			return new Rectangle(bounds.Left + (bounds.Width - size.Width) * column / 2, bounds.Top + (bounds.Height - size.Height) * row / 2, size.Width, size.Height);
		}

		/// <summary>Gets the TextRenderer flag of a horizontal alignment; Default is Left.</summary>
		private static TextFormatFlags GetHorizontalFlags(TextAlignmentHorizontal alignment)
		{
			return alignment == TextAlignmentHorizontal.Center ? TextFormatFlags.HorizontalCenter : alignment == TextAlignmentHorizontal.Right ? TextFormatFlags.Right : TextFormatFlags.Left;
		}

		/// <summary>Mixes the colour into the background by the given amount of the colour.</summary>
		private static Color Blend(Color color, Color background, float amount)
		{
			// Amount 0 gives the background and 1 gives the colour. Alpha is dropped, so the
			// result is opaque. Example: R 0 over background R 255 at 0.25 gives 255 - 63.75 =
			// 191.25, truncated to 191.
			return Color.FromArgb(
				(int)(background.R + (color.R - background.R) * amount),
				(int)(background.G + (color.G - background.G) * amount),
				(int)(background.B + (color.B - background.B) * amount));
		}

		/// <summary>Creates the path of a rectangle with rounded corners.</summary>
		private static GraphicsPath CreateRoundedRectangle(Rectangle rectangle, int radius)
		{
			var path = new GraphicsPath();
			// The diameter is capped so the arcs fit inside the rectangle. A diameter of zero or
			// less falls back to a plain rectangle.
			int diameter = Math.Min(radius * 2, Math.Min(rectangle.Width, rectangle.Height));
			if (diameter <= 0)
			{
				path.AddRectangle(rectangle);
				return path;
			}
			// The arcs run clockwise from the top-left corner at 180° through the top-right,
			// bottom-right and bottom-left corners. GraphicsPath links each arc to the previous
			// one with a straight edge, and CloseFigure adds the left edge.
			path.AddArc(rectangle.Left, rectangle.Top, diameter, diameter, 180, 90);
			path.AddArc(rectangle.Right - diameter, rectangle.Top, diameter, diameter, 270, 90);
			path.AddArc(rectangle.Right - diameter, rectangle.Bottom - diameter, diameter, diameter, 0, 90);
			path.AddArc(rectangle.Left, rectangle.Bottom - diameter, diameter, diameter, 90, 90);
			path.CloseFigure();
			return path;
		}
	}
}
