/*
 * Returns the containing Window, or failing that the topmost visual ancestor found by walking
 * parents upward.
 */
using System.Windows;
using System.Windows.Media;
using Infragistics.Controls.Grids;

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
                    // Overwritten at each step, so rv ends as the root ancestor if it is a
                    // UIElement, else null.
                    rv = parent as UIElement;

                    parent = VisualTreeHelper.GetParent(parent);
                }
            }

            return rv;
        }
    }
}
