using System;

namespace ComponentOwl.BetterListView
{
	/// <summary>A control that edits an item or sub-item label in place.</summary>
	public interface IBetterListViewEmbeddedControl
	{
		/// <summary>Edited text to give back to the sub-item.</summary>
		string LabelText { get; }

		/// <summary>Takes the text (and other data) of the edited sub-item.</summary>
		void GetData(BetterListViewSubItem subItem);

		/// <summary>Places the control for editing the sub-item.</summary>
		void SetSize(BetterListViewSubItem subItem, BetterListViewEmbeddedControlPlacement placement);

		/// <summary>Raised when the control wants the edit accepted.</summary>
		event EventHandler RequestAccept;

		/// <summary>Raised when the control wants the edit cancelled.</summary>
		event EventHandler RequestCancel;
	}
}
