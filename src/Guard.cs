using System;

namespace ComponentOwl.BetterListView
{
	/// <summary>Argument checks that throw before any state is changed.</summary>
	internal static class Guard
	{
		/// <summary>Throws ArgumentException with the given message when the condition is false.</summary>
		public static void Assert(bool condition, string message)
		{
			if (!condition)
			{
				throw new ArgumentException(message);
			}
		}

		/// <summary>Throws ArgumentException with the given message when the condition is false.</summary>
		public static void CheckArgument(bool condition, string message)
		{
			if (!condition)
			{
				throw new ArgumentException(message);
			}
		}

		/// <summary>Throws ArgumentException with the given message when the value is NaN or infinite.</summary>
		public static void CheckFloat(float value, string message)
		{
			if (float.IsNaN(value) || float.IsInfinity(value))
			{
				throw new ArgumentException(message);
			}
		}
	}
}
