// Stands in for the control library's KnownBoxes (core assembly): shared boxed values of common property types, used by the editors and the DataPresenter.
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.Helpers
{
	/// <summary>
	/// Boxed values that are handed out again and again, so setting a property does not allocate a new box each time.
	/// </summary>
	public static class KnownBoxes
	{
		public static readonly object TrueBox = true;
		public static readonly object FalseBox = false;

		public static readonly object VisibilityVisibleBox = Visibility.Visible;
		public static readonly object VisibilityCollapsedBox = Visibility.Collapsed;

		public static readonly object HorizontalAlignmentCenterBox = HorizontalAlignment.Center;
		public static readonly object VerticalAlignmentCenterBox = VerticalAlignment.Center;

		public static readonly object ScrollBarVisibilityAutoBox = ScrollBarVisibility.Auto;
		public static readonly object ScrollBarVisibilityDisabledBox = ScrollBarVisibility.Disabled;
		public static readonly object ScrollBarVisibilityHiddenBox = ScrollBarVisibility.Hidden;
		public static readonly object ScrollBarVisibilityVisibleBox = ScrollBarVisibility.Visible;

		public static object FromValue(ScrollBarVisibility value)
		{
			switch (value)
			{
				case ScrollBarVisibility.Auto:
					return ScrollBarVisibilityAutoBox;
				case ScrollBarVisibility.Disabled:
					return ScrollBarVisibilityDisabledBox;
				case ScrollBarVisibility.Hidden:
					return ScrollBarVisibilityHiddenBox;
				default:
					return ScrollBarVisibilityVisibleBox;
			}
		}
	}
}
