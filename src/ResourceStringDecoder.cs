// This is a stand-in. The control's original message strings are hidden behind numeric ids
// and are not decoded here; GetString returns the id as text.

using System.Globalization;

namespace ComponentOwl.BetterListView
{
	/// <summary>Maps a message id to its text; here the text is the id itself.</summary>
	internal static class ResourceStringDecoder
	{
		/// <summary>Returns the message id as invariant-culture text.</summary>
		public static string GetString(int id) => id.ToString(CultureInfo.InvariantCulture);
	}
}
