using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentOwl.BetterListView
{
	/// <summary>Built-in text box for editing item and sub-item labels.</summary>
	[ToolboxItem(false)]
	public class BetterListViewTextBoxEmbeddedControl : TextBox, IBetterListViewEmbeddedControl
	{
		private const int MinimumWidth = 64;

		// Set once a request is raised; later ones are ignored (removing the control fires Leave again).
		private bool requestRaised;

		/// <summary>Raised when the edit should be accepted.</summary>
		public event EventHandler RequestAccept;

		/// <summary>Raised when the edit should be cancelled.</summary>
		public event EventHandler RequestCancel;

		/// <summary>Whether leaving the text box accepts the edit (otherwise cancels it).</summary>
		[DefaultValue(true)]
		public bool AcceptOnLeave { get; set; } = true;

		/// <summary>Edited text.</summary>
		[Browsable(false)]
		public string LabelText => this.Text;

		/// <summary>Creates the text box.</summary>
		public BetterListViewTextBoxEmbeddedControl()
		{
			this.BorderStyle = BorderStyle.FixedSingle;
		}

		/// <summary>Takes the sub-item's text and font and selects all text.</summary>
		public void GetData(BetterListViewSubItem subItem)
		{
			this.requestRaised = false;

			if (subItem != null)
			{
				this.Text = subItem.Text;

				if (subItem.Font != null)
				{
					this.Font = subItem.Font;
				}
			}

			this.SelectAll();
		}

		/// <summary>Positions the text box over the label and aligns its text.</summary>
		public void SetSize(BetterListViewSubItem subItem, BetterListViewEmbeddedControlPlacement placement)
		{
			if (placement == null)
			{
				return;
			}

			Rectangle target = placement.UseCellBounds ? placement.BoundsCell : placement.BoundsText;
			int width = Math.Max(target.Width, MinimumWidth);
			int height = this.PreferredHeight;
			int top = target.Top + (target.Height - height) / 2;

			this.Bounds = new Rectangle(target.Left, top, width, height);

			switch (placement.Alignment)
			{
				case ContentAlignment.MiddleRight:
					this.TextAlign = HorizontalAlignment.Right;
					break;
				case ContentAlignment.MiddleCenter:
					this.TextAlign = HorizontalAlignment.Center;
					break;
				default:
					this.TextAlign = HorizontalAlignment.Left;
					break;
			}
		}

		/// <summary>Treats Enter and Escape as input keys so they reach OnKeyDown.</summary>
		protected override bool IsInputKey(Keys keyData)
		{
			if (keyData == Keys.Enter || keyData == Keys.Escape)
			{
				return true;
			}

			return base.IsInputKey(keyData);
		}

		/// <summary>Accepts on Enter, cancels on Escape.</summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyData == Keys.Enter)
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				this.RaiseRequest(true);
				return;
			}

			if (e.KeyData == Keys.Escape)
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				this.RaiseRequest(false);
				return;
			}

			base.OnKeyDown(e);
		}

		/// <summary>Accepts or cancels the edit when focus leaves, as AcceptOnLeave says.</summary>
		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			this.RaiseRequest(this.AcceptOnLeave);
		}

		private void RaiseRequest(bool accept)
		{
			if (this.requestRaised)
			{
				return;
			}

			this.requestRaised = true;

			EventHandler handler = accept ? this.RequestAccept : this.RequestCancel;
			handler?.Invoke(this, EventArgs.Empty);
		}
	}
}
