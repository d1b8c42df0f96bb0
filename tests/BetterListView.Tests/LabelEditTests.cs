/*
 * Exercises label editing on a TestListView whose item 1 starts focused. The tests cover how an
 * edit starts (second click, single click, F2, or refusal through BeforeLabelEdit), which editor
 * appears (a TextBox aligned to the cell, or a custom embedded control), and how it ends through
 * Enter, Escape, focus changes and property setters. Box reads the running editor from the list's
 * state and is null when no edit is open; Edit starts one with F2 and sends a key straight to that
 * TextBox.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentOwl.BetterListView;
using Xunit;
using static System.Reflection.BindingFlags;

namespace BetterListView.Tests
{
	public class LabelEditTests
	{
		/// <summary>
		/// Minimal embedded editor: GetData and SetSize do nothing, and Accept raises RequestAccept
		/// as a user's accept would.
		/// </summary>
		class Editor : Label, IBetterListViewEmbeddedControl
		{
			public string LabelText => "custom";
			public void GetData(BetterListViewSubItem s) { }
			public void SetSize(BetterListViewSubItem s, BetterListViewEmbeddedControlPlacement p) { }
			public event EventHandler RequestAccept, RequestCancel;
			public void Accept() => RequestAccept(this, null);
		}

		static TestListView List()
		{
			var list = new TestListView { LabelEdit = true };
			list.FocusedItem = list.Items[1];
			return list;
		}

		static TextBox Box(TestListView list) => (TextBox)list.stateInfo.LabelEditState.Control;

		static void Edit(TestListView list, string text, Keys key)
		{
			list.KeyDownOf(Keys.F2);
			Box(list).Text = text;
			// Keys.None neither accepts nor cancels, so that call leaves the edit open.
			typeof(Control).GetMethod("OnKeyDown", NonPublic | Instance).Invoke(Box(list), new object[] { new KeyEventArgs(key) });
		}

		[Fact]
		public void StartsAsActivationSaysUnlessCancelled()
		{
			using (var list = List())
			{
				var label = list.LabelPoint(list.Items[2]);
				list.Click(label);
				Assert.Null(Box(list));
				// A second click on the now focused item starts the edit under the default
				// activation.
				list.Click(label);
				Assert.NotNull(Box(list));
				list.LabelEditActivation = BetterListViewLabelEditActivation.SingleClick;
				list.Click(list.LabelPoint(list.Items[3]));
				Assert.Equal("Item 3", Box(list).Text);
				list.BeforeLabelEdit += (s, e) => e.Cancel = true;
				list.KeyDownOf(Keys.F2);
				Assert.Null(Box(list));
			}
		}

		[Fact]
		public void EditorIsAlignedTextBoxOrCustomControlThatAClickEnds()
		{
			using (var list = List())
			{
				Editor editor = null;
				list.LabelEditModeItems = BetterListViewLabelEditMode.CustomControl;
				list.RequestEmbeddedControl += (s, e) => editor = new Editor();
				list.AfterLabelEditEmbeddedControl += (s, e) => e.SubItem.Text += e.Control.LabelText;
				list.KeyDownOf(Keys.F2);
				Assert.Same(list, editor.Parent);
				editor.Accept();
				// The expected text is the editor's LabelText applied by the list plus the copy
				// the handler appends.
				Assert.Equal("customcustom", list.Items[1].Text);
				list.KeyDownOf(Keys.F2);
				list.Click(list.LabelPoint(list.Items[3]));
				Assert.Null(editor.Parent);
				list.LabelEditActivation = BetterListViewLabelEditActivation.SingleClick;
				list.LabelEditModeSubItems = BetterListViewLabelEditMode.Text;
				list.Items[0].SubItems[1].AlignHorizontal = TextAlignmentHorizontal.Right;
				var cell = list.Items[0].bounds.SubItemBounds[1];
				list.Click(cell.Location + new Size(5, 5));
				Assert.Equal(HorizontalAlignment.Right, Box(list).TextAlign);
				Assert.Equal(cell.Left, Box(list).Left);
			}
		}

		[Fact]
		public void EnterAcceptsUnlessRejected()
		{
			using (var list = List())
			{
				var events = "";
				// AfterLabelEditCancel sees each proposed label first; cancelling "No" suppresses
				// AfterLabelEdit and leaves the text at "New".
				list.AfterLabelEditCancel += (s, e) => { events += "?" + e.Label; e.Cancel = e.Label == "No"; };
				list.AfterLabelEdit += (s, e) => events += "!" + e.Label;
				Edit(list, "New", Keys.Enter);
				Edit(list, "No", Keys.Enter);
				Assert.Equal("?New!New?No", events);
				Assert.Equal("New", list.Items[1].Text);
			}
		}

		[Fact]
		public void EscapeCancelsSettersEndAsDefaultAcceptSays()
		{
			using (var list = List())
			{
				Edit(list, "Kept", Keys.None);
				// Moving the focus ends the open "Kept" edit, which the default accept setting
				// keeps.
				list.FocusedItem = list.Items[0];
				Edit(list, "Esc", Keys.Escape);
				list.LabelEditDefaultAccept = false;
				Edit(list, "Lost", Keys.None);
				// With default accept off, ending the "Lost" edit this way discards it, so item 0
				// keeps "Item 0".
				list.LabelEdit = false;
				list.LabelEditModeSubItems = BetterListViewLabelEditMode.Text;
				list.LabelEdit = false;
				Assert.False(list.LabelEdit);
				list.KeyDownOf(Keys.F2);
				Assert.Null(Box(list));
				Assert.Equal("Kept", list.Items[1].Text);
				Assert.Equal("Item 0", list.Items[0].Text);
			}
		}
	}
}
