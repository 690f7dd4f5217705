// Tree helpers of the XamGrid assembly (the pivot grid's assembly has its own internal copy of GetRootVisual).
using System.Windows;
using System.Windows.Media;

namespace Infragistics.Controls.Grids
{
	internal static class PlatformProxy
	{
		public static UIElement GetRootVisual(DependencyObject dependencyObject)
		{
			UIElement rv = Window.GetWindow(dependencyObject);

			if (rv == null)
			{
				DependencyObject parent = VisualTreeHelper.GetParent(dependencyObject);
				while (parent != null)
				{
					rv = parent as UIElement;

					parent = VisualTreeHelper.GetParent(parent);
				}
			}

			return rv;
		}

		/// <summary>
		/// The visual parent, or the logical parent for an element outside the visual tree (a popup's content, say).
		/// </summary>
		public static DependencyObject GetParent(DependencyObject dependencyObject)
		{
			DependencyObject parent = dependencyObject is Visual ? VisualTreeHelper.GetParent(dependencyObject) : null;

			return parent ?? LogicalTreeHelper.GetParent(dependencyObject);
		}
	}
}
