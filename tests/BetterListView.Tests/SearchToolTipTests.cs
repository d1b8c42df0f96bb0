/*
 * Checks incremental search and tooltips on a TestListView. Typed characters build a query that
 * focuses, selects and marks the matching item until the search timeout starts a new query, and a
 * case-sensitive substring search skips text of the wrong case. Hovering shows item, column or
 * truncated-label tooltips only after ShowToolTips and ShowToolTipsColumns are set.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using ComponentOwl.BetterListView;
using Xunit;

namespace BetterListView.Tests
{
	public class SearchToolTipTests
	{
		[Fact]
		public void TypingFindsSelectsAndHighlightsTheItemUntilThePauseRestartsTheText()
		{
			using (var listView = new TestListView())
			{
				var searches = new List<string>();
				listView.ItemSearch += (sender, eventArgs) => searches.Add(eventArgs.QueryString + ":" + eventArgs.Item?.Text);
				listView.Items[3].Text = "Zeta";
				listView.Items[4].Text = "Eta";
				listView.KeyPressOf('z');
				// "zE" matches "Zeta" case-insensitively under the default settings, so
				// searchMatchLength becomes 2.
				listView.KeyPressOf('E');
				Assert.Same(listView.Items[3], listView.FocusedItem);
				Assert.Equal(new[] { listView.Items[3] }, listView.SelectedItems);
				Assert.Equal(2, listView.Items[3].searchMatchLength);
				// "zEx" matches nothing, so the event reports no item and the selection stays on
				// item 3.
				listView.KeyPressOf('x');
				Assert.Equal(new[] { "z:Zeta", "zE:Zeta", "zEx:" }, searches);
				Assert.Equal(new[] { listView.Items[3] }, listView.SelectedItems);
				listView.SearchTimeoutDelay = 50;
				// Sleeping past the 50 ms timeout makes 'e' start a new query, which matches "Eta"
				// and clears item 3's match mark.
				Thread.Sleep(100);
				listView.KeyPressOf('e');
				Assert.Equal("e:Eta", searches[3]);
				Assert.Equal(new[] { listView.Items[4] }, listView.SelectedItems);
				Assert.Equal(0, listView.Items[3].searchMatchLength);
			}
		}

		[Fact]
		public void SubstringCaseSensitiveSearchSkipsOtherCase()
		{
			using (var listView = new TestListView())
			{
				listView.SearchSettings = new BetterListViewSearchSettings(BetterListViewSearchMode.Substring, BetterListViewSearchOptions.CaseSensitive);
				listView.Items[1].Text = "ZED";
				listView.Items[2].Text = "a Zed";
				listView.KeyPressOf('Z');
				// "ZED" holds "ZE", not "Ze", so the case-sensitive query "Ze" lands on "a Zed" at
				// index 2; with these settings the item is focused but not selected.
				listView.KeyPressOf('e');
				Assert.Same(listView.Items[2], listView.FocusedItem);
				Assert.Equal(2, listView.Items[2].searchMatchStart);
				Assert.Empty(listView.SelectedItems);
			}
		}

		[Fact]
		public void HoveringShowsTheToolTipOfTheItemCutLabelOrColumnOnlyWhenAllowed()
		{
			using (var listView = new TestListView())
			{
				listView.Items[0].ToolTipText = "item tip";
				// Sixty W characters overflow the 150-pixel column, so the tooltip carries the
				// full label.
				listView.Items[1].Text = new string('W', 60);
				listView.Columns[1].ToolTipText = "column tip";
				Point header = listView.Columns[1].bounds.BoundsOuter.Location + new Size(5, 5);
				listView.MouseMoveTo(listView.LabelPoint(listView.Items[0]));
				Assert.True(listView.toolTipShown.IsEmpty);
				listView.MouseMoveTo(header);
				Assert.True(listView.toolTipShown.IsEmpty);
				listView.ShowToolTips = true;
				listView.ShowToolTipsColumns = true;
				listView.MouseMoveTo(listView.LabelPoint(listView.Items[0]));
				Assert.Equal("item tip", listView.toolTipShown.Text);
				listView.MouseMoveTo(header);
				Assert.Equal("column tip", listView.toolTipShown.Text);
				listView.MouseMoveTo(listView.LabelPoint(listView.Items[1]));
				Assert.Equal(listView.Items[1].Text, listView.toolTipShown.Text);
			}
		}
	}
}
