using System;
using System.Drawing;

namespace ComponentOwl.BetterListView
{
	/// <summary>Position and colour of the drag-and-drop insertion mark.</summary>
	public struct BetterListViewInsertionMark : IEquatable<BetterListViewInsertionMark>
	{
		/// <summary>No insertion mark, with the default insertion mark colour.</summary>
		public static readonly BetterListViewInsertionMark Empty = new BetterListViewInsertionMark(-1, Color.Black);

		private readonly int index;

		private readonly Color color;

		/// <summary>Insertion index among visible items; -1 means none.</summary>
		public int Index => this.index;

		/// <summary>Colour of the mark.</summary>
		public Color Color => this.color;

		/// <summary>Whether no insertion position is set.</summary>
		public bool IsEmpty => this.index < 0;

		/// <summary>Creates an insertion mark at the given visible-item index.</summary>
		public BetterListViewInsertionMark(int index, Color color)
		{
			this.index = index;
			this.color = color;
		}

		/// <summary>Tests two marks for equality.</summary>
		public static bool operator ==(BetterListViewInsertionMark left, BetterListViewInsertionMark right) => left.Equals(right);

		/// <summary>Tests two marks for inequality.</summary>
		public static bool operator !=(BetterListViewInsertionMark left, BetterListViewInsertionMark right) => !left.Equals(right);

		/// <summary>Whether this mark has the same index and colour as the other.</summary>
		public bool Equals(BetterListViewInsertionMark other) => this.index == other.index && this.color == other.color;

		/// <summary>Whether the object is an equal insertion mark.</summary>
		public override bool Equals(object obj) => obj is BetterListViewInsertionMark other && this.Equals(other);

		/// <summary>Returns a hash code for this mark.</summary>
		public override int GetHashCode() => (this.index * 397) ^ this.color.GetHashCode();
	}
}
