// Written for the rich-text document model's missing helpers Utilities and CoreUtilities, as far as 063 calls them.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Infragistics.Documents.RichText
{
	internal static class Utilities
	{
		/// <summary>
		/// The value when it is set, else the fallback.
		/// </summary>
		internal static T GetResolvedValue<T>(T? value, T resolvedValue) where T : struct
		{
			return value.HasValue ? value.Value : resolvedValue;
		}

		internal static double MidpointRoundingAwayFromZero(double value)
		{
			return Math.Round(value, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// True when both lists hold the same number of items and the items are equal pairwise in order.
		/// </summary>
		internal static bool AreCollectionEqual<T>(IList<T> x, IList<T> y, Func<T, T, bool> areEqual)
		{
			if (x == null || y == null)
				return x == y;

			if (x.Count != y.Count)
				return false;

			for (int i = 0; i < x.Count; i++)
			{
				if (!areEqual(x[i], y[i]))
					return false;
			}

			return true;
		}

		internal static int GetCollectionHashCode<T>(IEnumerable<T> items, Func<T, int> getHashCode)
		{
			int hash = 17;
			if (items != null)
			{
				foreach (T item in items)
					hash = hash * 31 + getHashCode(item);
			}

			return hash;
		}

		/// <summary>
		/// The style collection of the root node above n, or null when n is not under a root node.
		/// </summary>
		internal static RichTextStyleCollection GetStyleCollection(NodeBase n)
		{
			DocumentRootNode root = n == null ? null : n.RootNode;
			return root == null ? null : root.Styles;
		}

		/// <summary>
		/// Reports an inconsistency in the document that the caller recovers from.
		/// </summary>
		internal static void OnError(string format, params object[] args)
		{
			Debug.WriteLine(string.Format(format, args));
		}
	}

	internal static class CoreUtilities
	{
		internal static void ValidateNotNull(object value, string paramName)
		{
			if (value == null)
				throw new ArgumentNullException(paramName);
		}
	}
}
