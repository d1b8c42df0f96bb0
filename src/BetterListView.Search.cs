/*
 * Finds items by typing. Each printable key extends a search string, which restarts after a pause
 * longer than searchTimeoutDelay milliseconds. It looks for the next visible item, starting at the
 * focused one, whose text starts with the string, or contains it in Substring mode. The item's
 * matching range is stored for drawing, and the item is focused, optionally selected and scrolled
 * into view. A timer, created on the first key, clears the highlight after the same delay, and
 * searchMatchItem records the one item whose match fields are set.
 */
using System;
using System.Windows.Forms;

namespace ComponentOwl.BetterListView
{
	public partial class BetterListView
	{
		/// <summary>Text typed since the last pause longer than SearchTimeoutDelay.</summary>
		private string searchText = string.Empty;

		/// <summary>Environment.TickCount of the last typed character.</summary>
		private int searchTick;

		/// <summary>Item whose matching part is highlighted, or null.</summary>
		private BetterListViewItem searchMatchItem;

		/// <summary>Clears the highlight when the typing pause passes.</summary>
		private Timer searchTimer;

		partial void SearchOnKeyPress(KeyPressEventArgs e)
		{
			if (this.readOnly || char.IsControl(e.KeyChar)) return;
			e.Handled = true;
			// The unchecked subtraction keeps the elapsed time right when TickCount wraps. For
			// example, with a delay of 1000, a last tick of 5000 and now 6500, 1500 exceeds 1000,
			// so the search restarts with only this character.
			if (unchecked(Environment.TickCount - this.searchTick) > this.searchTimeoutDelay) this.searchText = string.Empty;
			this.searchTick = Environment.TickCount;
			this.searchText += e.KeyChar;
			BetterListViewSearchOptions options = this.searchSettings.Options;
			StringComparison comparison = (options & BetterListViewSearchOptions.CaseSensitive) != 0 ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
			int count = this.visibleItems.Count;
			// IndexOf gives -1 when there is no focused item or it is not visible, which clamps to
			// 0. The focused item itself is tried first, so typing more letters keeps it while it
			// still matches.
			int start = Math.Max(0, this.visibleItems.IndexOf(this.FocusedItem));
			BetterListViewItem found = null;
			int matchStart = -1;
			// The modulo wraps the scan, e.g. with count 5 and start 3 the order is 3, 4, 0, 1, 2;
			// the scan stops at the first match.
			for (int offset = 0; offset < count && found == null; offset++)
			{
				BetterListViewItem item = this.visibleItems[(start + offset) % count];
				matchStart = item.Text.IndexOf(this.searchText, comparison);
				// IndexOf reports only the first occurrence, so Prefix mode accepts a match only
				// at position 0, while Substring mode accepts any position.
				if (matchStart == 0 || (matchStart > 0 && this.searchSettings.Mode == BetterListViewSearchMode.Substring)) found = item;
			}

			// When nothing was found, this clears the previous highlight; the leftover matchStart
			// is ignored for a null item.
			SetSearchMatch(found, matchStart, this.searchText.Length);
			if (found != null)
			{
				SetFocusIndex(new BetterListViewItemCollection2(found, 0), BetterListViewSelectionChangeMode.Keyboard);
				if ((options & BetterListViewSearchOptions.SelectFound) != 0) SelectionSet(new[] { found }, BetterListViewSelectionChangeMode.Keyboard);
				EnsureVisible(found);
			}

			RefreshView();
			if (this.searchTimer == null)
			{
				this.searchTimer = new Timer();
				this.searchTimer.Tick += (sender, eventArgs) =>
				{
					this.searchTimer.Stop();
					SetSearchMatch(null, -1, 0);
					RefreshView();
				};
				Disposed += (sender, eventArgs) => this.searchTimer.Dispose();
			}

			// Stopping and then starting restarts the countdown, so the highlight lasts a full
			// delay after the latest key. Max(1, …) keeps Interval positive.
			this.searchTimer.Stop();
			this.searchTimer.Interval = Math.Max(1, this.searchTimeoutDelay);
			this.searchTimer.Start();
			// ItemSearch is raised even when no item matched, with null as the found item.
			OnItemSearch(new BetterListViewItemSearchEventArgs(this.searchText, found));
		}

		/// <summary>Moves the search highlight to the item's matching part; null clears it.</summary>
		private void SetSearchMatch(BetterListViewItem item, int start, int length)
		{
			// The previous item's fields are reset first, so a moved highlight no longer draws on
			// the old item.
			if (this.searchMatchItem != null)
			{
				this.searchMatchItem.searchMatchStart = -1;
				this.searchMatchItem.searchMatchLength = 0;
			}

			this.searchMatchItem = item;
			if (item != null)
			{
				item.searchMatchStart = start;
				item.searchMatchLength = length;
			}

			Invalidate(BetterListViewInvalidationLevel.None, BetterListViewInvalidationFlags.Draw);
		}
	}
}
