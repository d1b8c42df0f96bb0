using System.Drawing;
using System.Windows.Forms;

namespace ComponentOwl.BetterListView
{
	public partial class BetterListView
	{
		/// <summary>Shows the tool tips; created on first use.</summary>
		private ToolTip toolTip;

		/// <summary>The tool tip shown now, or empty.</summary>
		internal BetterListViewToolTipInfo toolTipShown = BetterListViewToolTipInfo.Empty;

		partial void ToolTipOnHitTestChanged(BetterListViewHitTestInfo hitTest)
		{
			if (!this.toolTipShown.IsEmpty) this.toolTip.Hide(this);
			this.toolTipShown = ToolTipInfoAt(hitTest);
			if (this.toolTipShown.IsEmpty) return;
			if (this.toolTip == null)
			{
				this.toolTip = new ToolTip();
				Disposed += (sender, eventArgs) => this.toolTip.Dispose();
			}

			Rectangle bounds = this.toolTipShown.Bounds;
			this.toolTip.Show(this.toolTipShown.Text, this, bounds.Left, bounds.Bottom + 2);
		}

		/// <summary>Gets the tool tip of the hit part as the ShowToolTips* properties allow.</summary>
		private BetterListViewToolTipInfo ToolTipInfoAt(BetterListViewHitTestInfo hitTest)
		{
			BetterListViewHitTestLocations locations = hitTest.Locations;
			if ((locations & BetterListViewHitTestLocations.ColumnHeader) != 0)
			{
				return this.showToolTipsColumns ? new BetterListViewToolTipInfo(hitTest.ColumnHeader.bounds.BoundsOuter, hitTest.ColumnHeader.ToolTipText) : BetterListViewToolTipInfo.Empty;
			}

			if ((locations & BetterListViewHitTestLocations.GroupHeader) != 0)
			{
				return this.showToolTipsGroups ? new BetterListViewToolTipInfo(hitTest.Group.bounds.BoundsHeader, hitTest.Group.ToolTipText) : BetterListViewToolTipInfo.Empty;
			}

			BetterListViewItem item = hitTest.Item;
			if (item == null) return BetterListViewToolTipInfo.Empty;
			BetterListViewSubItem subItem = hitTest.SubItem;
			if (subItem != null && subItem.Index > 0 && this.showToolTipsSubItems && !string.IsNullOrEmpty(subItem.ToolTipText))
			{
				return new BetterListViewToolTipInfo(item.bounds.SubItemBounds[subItem.Index], subItem.ToolTipText);
			}

			Rectangle label = item.bounds.BoundsLabel;
			if (this.showToolTips && !string.IsNullOrEmpty(item.ToolTipText)) return new BetterListViewToolTipInfo(label, item.ToolTipText);
			return this.allowAutoToolTips && item.labelSize.Width > label.Width ? new BetterListViewToolTipInfo(label, item.Text) : BetterListViewToolTipInfo.Empty;
		}
	}
}
