// Stands in for MahApps.Metro's TreeHelper (MahApps.Metro.Controls): FindChildren, as 060 calls it.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace MahApps.Metro.Controls
{
	public static class TreeHelper
	{
		/// <summary>
		/// All descendants of the given type, depth first in tree order: the logical tree for framework
		/// elements and content elements, else (or when forced) the visual tree.
		/// </summary>
		public static IEnumerable<T> FindChildren<T>(this DependencyObject source, bool forceUsingTheVisualTreeHelper = false) where T : DependencyObject
		{
			if (source == null)
				yield break;

			foreach (DependencyObject child in GetChildObjects(source, forceUsingTheVisualTreeHelper))
			{
				T match = child as T;
				if (match != null)
					yield return match;

				foreach (T descendant in FindChildren<T>(child, forceUsingTheVisualTreeHelper))
					yield return descendant;
			}
		}

		private static IEnumerable<DependencyObject> GetChildObjects(DependencyObject parent, bool forceUsingTheVisualTreeHelper)
		{
			if (!forceUsingTheVisualTreeHelper && (parent is ContentElement || parent is FrameworkElement))
			{
				foreach (object child in LogicalTreeHelper.GetChildren(parent))
				{
					DependencyObject d = child as DependencyObject;
					if (d != null)
						yield return d;
				}
			}
			else if (parent is Visual || parent is System.Windows.Media.Media3D.Visual3D)
			{
				int count = VisualTreeHelper.GetChildrenCount(parent);
				for (int i = 0; i < count; i++)
					yield return VisualTreeHelper.GetChild(parent, i);
			}
		}
	}
}
