// Stands in for the control library's FocusWithinManager (core assembly, Infragistics.Windows.Helpers): keeps an attached IsFocusWithin flag on the elements that hold keyboard focus inside them; the DataPresenter reacts to its changes.
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Infragistics.Windows.Helpers
{
	/// <summary>
	/// Maintains IsFocusWithin on the elements along the keyboard focus path.
	/// </summary>
	public static class FocusWithinManager
	{
		private static readonly DependencyPropertyKey IsFocusWithinPropertyKey = DependencyProperty.RegisterAttachedReadOnly("IsFocusWithin",
			typeof(bool), typeof(FocusWithinManager), new FrameworkPropertyMetadata(false));

		/// <summary>
		/// True while the element or one of its descendants has keyboard focus.
		/// </summary>
		public static readonly DependencyProperty IsFocusWithinProperty = IsFocusWithinPropertyKey.DependencyProperty;

		static FocusWithinManager()
		{
			// A class handler runs once for every element on the event's route, i.e. for the newly (or formerly)
			// focused element and each of its ancestors.
			EventManager.RegisterClassHandler(typeof(UIElement), Keyboard.GotKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(OnKeyboardFocusChanged), true);
			EventManager.RegisterClassHandler(typeof(UIElement), Keyboard.LostKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(OnKeyboardFocusChanged), true);
		}

		public static bool GetIsFocusWithin(DependencyObject d)
		{
			return (bool)d.GetValue(IsFocusWithinProperty);
		}

		private static void OnKeyboardFocusChanged(object sender, KeyboardFocusChangedEventArgs e)
		{
			UIElement element = sender as UIElement;
			if (element == null)
				return;

			DependencyObject newFocus = e.NewFocus as DependencyObject;
			bool isFocusWithin = newFocus != null && (element == newFocus || (newFocus is Visual && element.IsAncestorOf(newFocus)));

			if (GetIsFocusWithin(element) != isFocusWithin)
				element.SetValue(IsFocusWithinPropertyKey, isFocusWithin);
		}
	}
}
