using System;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentOwl.BetterListView
{
	public partial class BetterListView
	{
		/// <summary>Collapsed group whose header holds the dragged data, to be expanded when the timer ticks.</summary>
		private BetterListViewGroup dropExpandGroup;

		private Timer dropExpandTimer;

		partial void DragOnMouseMove(MouseEventArgs e, ref bool handled)
		{
			// The input code calls this only past the drag size from a press on an item.
			if (!this.allowDrag || !this.selection.Contains(this.mouseDownHitTest.Item)) return;
			handled = true;
			BetterListViewItem[] items = this.selection.ToArray();
			var beforeEventArgs = new BetterListViewBeforeDragEventArgs(items);
			OnBeforeDrag(beforeEventArgs);
			if (beforeEventArgs.Cancel) return;
			OnItemDrag(new BetterListViewItemDragEventArgs(items));
			DoDragDrop(new DataObject(items), this.allowedDragEffects);
		}

		/// <summary>Chooses the effect for the entering data and shows the drop target.</summary>
		protected override void OnDragEnter(DragEventArgs e)
		{
			base.OnDragEnter(e);
			if (base.AllowDrop) UpdateDropTarget(e, false);
		}

		/// <summary>Chooses the effect for the dragged data, shows the drop target and scrolls near the edges.</summary>
		protected override void OnDragOver(DragEventArgs e)
		{
			base.OnDragOver(e);
			if (base.AllowDrop) UpdateDropTarget(e, this.allowAutoScroll);
		}

		/// <summary>Hides the drop target.</summary>
		protected override void OnDragLeave(EventArgs e)
		{
			base.OnDragLeave(e);
			ClearDropTarget();
		}

		/// <summary>Raises ItemDrop for accepted data; an exception on the way is reported through DragDropException.</summary>
		protected override void OnDragDrop(DragEventArgs e)
		{
			try
			{
				base.OnDragDrop(e);
				if (!base.AllowDrop || !UpdateDropTarget(e, false)) return;
				int index = this.insertionMark.Index;
				BetterListViewItem target = this.dropHighlightItem ?? (index >= 0 && index < this.visibleItems.Count ? this.visibleItems[index] : null);
				OnItemDrop(new BetterListViewItemDropEventArgs(e.Data, target, index, e.Effect));
			}
			catch (Exception exception)
			{
				OnDragDropException(new BetterListViewDragDropExceptionEventArgs(exception));
			}
			finally
			{
				ClearDropTarget();
			}
		}

		/// <summary>Sets e.Effect through DragDropEffectSetting and, when accepted, shows the insertion mark or highlight under the point; returns whether accepted.</summary>
		private bool UpdateDropTarget(DragEventArgs e, bool scroll)
		{
			BetterListViewItem[] items = e.Data?.GetData(typeof(BetterListViewItem[])) as BetterListViewItem[];
			bool reorder = items != null && items.Length != 0 && ReferenceEquals(items[0].OwnerControl, this);
			var eventArgs = new BetterListViewDragDropEffectSettingEventArgs(e.Data, e.AllowedEffect, e.Effect, reorder);
			OnDragDropEffectSetting(eventArgs);
			e.Effect = eventArgs.Effect;
			if (e.Effect == DragDropEffects.None)
			{
				ClearDropTarget();
				return false;
			}

			Point point = PointToClient(new Point(e.X, e.Y));
			Rectangle area = this.ItemArea;
			int row = RowHeight();
			if (scroll) ScrollBy(0, point.Y < area.Top + row ? -row : (point.Y >= area.Bottom - row ? row : 0));
			BetterListViewHitTestInfo hitTest = HitTest(point);
			bool onHeader = (hitTest.Locations & BetterListViewHitTestLocations.GroupHeader) != 0;
			int index = area.Contains(point) ? this.visibleItems.FindIndex(item => item.bounds.BoundsOuter.Contains(point)) : -1;
			int insertionIndex = -1;
			if (index >= 0)
			{
				Rectangle bounds = this.visibleItems[index].bounds.BoundsOuter;
				bool after = this.view == BetterListViewView.Details ? point.Y >= bounds.Top + bounds.Height / 2 : point.X >= bounds.Left + bounds.Width / 2;
				insertionIndex = after ? index + 1 : index;
			}
			else if (area.Contains(point) && !onHeader && this.visibleItems.Count != 0 && point.Y >= this.visibleItems[this.visibleItems.Count - 1].bounds.BoundsOuter.Top)
			{
				// Below or beside the last item: insert at the end.
				insertionIndex = this.visibleItems.Count;
			}

			if ((reorder ? this.internalDropDisplay : this.externalDropDisplay) == BetterListViewDragDropDisplay.InsertionMark)
			{
				SetDropTarget(insertionIndex < 0 ? BetterListViewInsertionMark.Empty : new BetterListViewInsertionMark(insertionIndex, this.colorInsertionMark), null);
			}
			else
			{
				SetDropTarget(BetterListViewInsertionMark.Empty, index < 0 ? null : this.visibleItems[index]);
			}

			BetterListViewGroup group = onHeader && !hitTest.Group.IsExpanded ? hitTest.Group : null;
			if (ReferenceEquals(group, this.dropExpandGroup)) return true;
			if (this.dropExpandTimer == null)
			{
				this.dropExpandTimer = new Timer();
				this.dropExpandTimer.Tick += OnDropExpandTimerTick;
			}

			this.dropExpandTimer.Stop();
			this.dropExpandGroup = group;
			this.dropExpandTimer.Interval = Math.Max(1, this.autoExpandDelay);
			if (group != null) this.dropExpandTimer.Start();
			return true;
		}

		private void OnDropExpandTimerTick(object sender, EventArgs e)
		{
			this.dropExpandTimer.Stop();
			BetterListViewGroup group = this.dropExpandGroup;
			this.dropExpandGroup = null;
			if (group != null) SetGroupExpanded(group, true);
		}

		private void ClearDropTarget()
		{
			this.dropExpandTimer?.Stop();
			this.dropExpandGroup = null;
			SetDropTarget(BetterListViewInsertionMark.Empty, null);
		}

		private void SetDropTarget(BetterListViewInsertionMark mark, BetterListViewItem item)
		{
			if (mark == this.insertionMark && ReferenceEquals(item, this.dropHighlightItem)) return;
			this.insertionMark = mark;
			this.dropHighlightItem = item;
			Redraw();
		}
	}
}
