using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentOwl.BetterListView
{
	public partial class BetterListView
	{
		/// <summary>Gets or sets the alignment of the background image (BackgroundImageLayout None).</summary>
		[Category("Appearance"), Description("Alignment of the background image")]
		public ContentAlignment BackgroundImageAlignment
		{
			get { return this.backgroundImageAlignment; }
			set { SetDrawn(ref this.backgroundImageAlignment, value); }
		}

		/// <summary>Gets or sets the opacity of the background image, 0 to 255.</summary>
		[Category("Appearance"), Description("Opacity of the background image")]
		public byte BackgroundImageOpacity
		{
			get { return this.backgroundImageOpacity; }
			set { SetDrawn(ref this.backgroundImageOpacity, value); }
		}

		/// <summary>Gets or sets whether check boxes are shown beside items.</summary>
		[Category("Appearance"), Description("Display check boxes beside items")]
		public BetterListViewCheckBoxes CheckBoxes
		{
			get { return this.checkBoxes; }
			set
			{
				if (this.checkBoxes == value) return;
				this.checkBoxes = value;
				Invalidate(BetterListViewInvalidationLevel.MeasureElements, BetterListViewInvalidationFlags.Position | BetterListViewInvalidationFlags.Draw);
				RefreshView();
			}
		}

		/// <summary>Gets or sets the colour of the line shown while a column is resized.</summary>
		[Category("Appearance"), Description("Color of the column resize line")]
		public Color ColorColumnResizeLine
		{
			get { return this.colorColumnResizeLine; }
			set { SetDrawn(ref this.colorColumnResizeLine, value); }
		}

		/// <summary>Gets or sets the colour of grid lines.</summary>
		[Category("Appearance"), Description("Color of grid lines")]
		public Color ColorGridLines
		{
			get { return this.colorGridLines; }
			set { SetDrawn(ref this.colorGridLines, value); }
		}

		/// <summary>Gets or sets the colour of the insertion mark.</summary>
		[Category("Appearance"), Description("Color of the insertion mark")]
		public Color ColorInsertionMark
		{
			get { return this.colorInsertionMark; }
			set { SetDrawn(ref this.colorInsertionMark, value); }
		}

		/// <summary>Gets or sets the fill colour of search highlight.</summary>
		[Category("Appearance"), Description("Color of the search highlight rectangle")]
		public Color ColorSearchHighlight
		{
			get { return this.colorSearchHighlight; }
			set { SetDrawn(ref this.colorSearchHighlight, value); }
		}

		/// <summary>Gets or sets the border colour of search highlight.</summary>
		[Category("Appearance"), Description("Color of the search highlight rectangle border")]
		public Color ColorSearchHighlightBorder
		{
			get { return this.colorSearchHighlightBorder; }
			set { SetDrawn(ref this.colorSearchHighlightBorder, value); }
		}

		/// <summary>Gets or sets whether item images are kept in memory once read from the image list.</summary>
		[Category("Behavior"), Description("Cache images of items"), DefaultValue(false)]
		public bool CacheImages
		{
			get { return this.cacheImages; }
			set { SetDrawn(ref this.cacheImages, value); }
		}

		/// <summary>Gets or sets the list whose elements become the items.</summary>
		[Category("Data"), Description("List whose elements are shown as items"), DefaultValue(null), AttributeProvider(typeof(IListSource))]
		public object DataSource
		{
			get { return this.dataSource; }
			set
			{
				if (ReferenceEquals(this.dataSource, value)) return;
				this.dataSource = value;
				BindData();
				OnDataSourceChanged(EventArgs.Empty);
			}
		}

		/// <summary>Gets or sets the property of the data source elements shown as item text.</summary>
		[Category("Data"), Description("Property of data source elements shown as item text"), DefaultValue("")]
		public string DisplayMember
		{
			get { return this.displayMember; }
			set
			{
				value = value ?? string.Empty;
				if (this.displayMember == value) return;
				this.displayMember = value;
				if (this.dataSource != null) BindData();
				OnDisplayMemberChanged(EventArgs.Empty);
			}
		}

		/// <summary>Gets or sets the selected items.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IList<BetterListViewItem> SelectedItems
		{
			get { return this.selectedItems; }
			set
			{
				SelectionSet(value ?? new BetterListViewItem[0], BetterListViewSelectionChangeMode.UserCode);
				RefreshView();
			}
		}

		/// <summary>Gets the view as laid out.</summary>
		internal BetterListViewViewInternal ViewInternal
		{
			get
			{
				switch (this.view)
				{
					case BetterListViewView.SmallIcon: return BetterListViewViewInternal.SmallIcon;
					case BetterListViewView.LargeIcon: return BetterListViewViewInternal.LargeIcon;
					case BetterListViewView.Tile: return BetterListViewViewInternal.Tile;
					default: return ColumnsVisible ? BetterListViewViewInternal.DetailsColumns : BetterListViewViewInternal.Details;
				}
			}
		}

		/// <summary>Gets the column layout settings.</summary>
		internal BetterListViewLayoutColumns LayoutColumns
		{
			get { return this.layoutColumns; }
		}

		/// <summary>Gets the group layout settings.</summary>
		internal BetterListViewLayoutGroups LayoutGroups
		{
			get { return this.layoutGroups; }
		}

		/// <summary>Gets the item layout settings of the current view.</summary>
		internal BetterListViewLayoutItems LayoutItems
		{
			get { return this.viewsLayout[ViewInternal]; }
		}

		/// <summary>Gets the image list of the current view.</summary>
		internal ImageList ImageListCurrent
		{
			get
			{
				ImageList imageList;
				return this.imageListsForViewsDictionary.TryGetValue(this.view, out imageList) ? imageList : null;
			}
		}

		/// <summary>Gets the focus address.</summary>
		internal BetterListViewItemCollection2 LogicalFocusedIndex
		{
			get { return this.focusedIndex; }
		}

		/// <summary>Enumerates the items.</summary>
		public IEnumerator<BetterListViewItem> GetEnumerator()
		{
			return this.itemCollection.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>Binds an image list to one view.</summary>
		public void SetImageListItems(BetterListViewView view, ImageList imageList)
		{
			this.imageListsForViewsDictionary[view] = imageList;
			foreach (BetterListViewItem item in this) ((IBetterListViewStateElement)item).ChangeState(ElementState.Invalidated);
			Invalidate(BetterListViewInvalidationLevel.MeasureElements, BetterListViewInvalidationFlags.Position | BetterListViewInvalidationFlags.Draw);
			RefreshView();
		}

		private void SetDrawn<T>(ref T field, T value)
		{
			if (EqualityComparer<T>.Default.Equals(field, value)) return;
			field = value;
			Redraw();
		}

		private void BindData()
		{
			IEnumerable list = this.dataSource is IListSource listSource ? listSource.GetList() : this.dataSource as IEnumerable;
			BeginUpdate();
			try
			{
				this.itemCollection.Clear();
				if (list == null) return;
				foreach (object element in list)
				{
					object text = element;
					if (this.displayMember.Length != 0 && element != null)
					{
						PropertyDescriptor property = TypeDescriptor.GetProperties(element)[this.displayMember];
						if (property != null) text = property.GetValue(element);
					}

					this.itemCollection.Add(Convert.ToString(text, System.Globalization.CultureInfo.CurrentCulture));
				}
			}
			finally
			{
				EndUpdate();
			}
		}
	}
}
