using System;

namespace ComponentOwl.BetterListView
{
	/// <summary>How typed text is matched against item text.</summary>
	public enum BetterListViewSearchMode
	{
		/// <summary>Item text starts with the typed text.</summary>
		Prefix,

		/// <summary>Item text contains the typed text.</summary>
		Substring
	}

	/// <summary>Options for keyboard searching.</summary>
	[Flags]
	public enum BetterListViewSearchOptions
	{
		/// <summary>No options.</summary>
		None = 0,

		/// <summary>Matching respects letter case.</summary>
		CaseSensitive = 1,

		/// <summary>The found item is selected.</summary>
		SelectFound = 2
	}
}
