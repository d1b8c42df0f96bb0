using System;
using System.ComponentModel;

namespace ComponentOwl.BetterListView
{
	/// <summary>Keyboard searching settings.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public struct BetterListViewSearchSettings : IEquatable<BetterListViewSearchSettings>
	{
		private readonly BetterListViewSearchMode mode;

		private readonly BetterListViewSearchOptions options;

		/// <summary>How typed text is matched.</summary>
		public BetterListViewSearchMode Mode => this.mode;

		/// <summary>Search options.</summary>
		public BetterListViewSearchOptions Options => this.options;

		/// <summary>Creates search settings.</summary>
		public BetterListViewSearchSettings(BetterListViewSearchMode mode, BetterListViewSearchOptions options)
		{
			this.mode = mode;
			this.options = options;
		}

		/// <summary>Tests two settings for equality.</summary>
		public static bool operator ==(BetterListViewSearchSettings left, BetterListViewSearchSettings right) => left.Equals(right);

		/// <summary>Tests two settings for inequality.</summary>
		public static bool operator !=(BetterListViewSearchSettings left, BetterListViewSearchSettings right) => !left.Equals(right);

		/// <summary>Whether these settings have the same mode and options as the other.</summary>
		public bool Equals(BetterListViewSearchSettings other) => this.mode == other.mode && this.options == other.options;

		/// <summary>Whether the object is equal search settings.</summary>
		public override bool Equals(object obj) => obj is BetterListViewSearchSettings other && this.Equals(other);

		/// <summary>Returns a hash code for these settings.</summary>
		public override int GetHashCode() => ((int)this.mode * 397) ^ (int)this.options;
	}
}
