// Helpers of the control library's core that the spreadsheet uses and the core assembly does not hold
// (property-change notifier and listener, cancellable event args, dependency-property registration,
// presentation helpers, boxed values, pixel snapping, ranges, sparse two-dimensional lists), written for
// real from their use in the spreadsheet.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace Infragistics
{
	/// <summary>
	/// Base of objects that report property changes, to event handlers and to registered listeners.
	/// </summary>
	public abstract class PropertyChangeNotifierExtended : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	/// <summary>
	/// Event arguments whose handler may cancel the action.
	/// </summary>
	public class CancellableEventArgs : EventArgs
	{
		public bool Cancel { get; set; }
	}

	/// <summary>
	/// Shared boxed values.
	/// </summary>
	internal static class KnownBoxes
	{
		public static readonly object TrueBox = true;
	}

	internal static class DependencyPropertyUtilities
	{
		public static PropertyMetadata CreateMetadata(object defaultValue, PropertyChangedCallback changed)
		{
			return new PropertyMetadata(defaultValue, changed);
		}

		public static DependencyProperty Register(string name, Type propertyType, Type ownerType, object defaultValue, PropertyChangedCallback changed)
		{
			return DependencyProperty.Register(name, propertyType, ownerType, new PropertyMetadata(defaultValue, changed));
		}

		public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata metadata)
		{
			return DependencyProperty.Register(name, propertyType, ownerType, metadata);
		}

		public static DependencyPropertyKey RegisterReadOnly(string name, Type propertyType, Type ownerType, object defaultValue, PropertyChangedCallback changed)
		{
			return DependencyProperty.RegisterReadOnly(name, propertyType, ownerType, new PropertyMetadata(defaultValue, changed));
		}
	}

	internal static class PresentationUtilities
	{
		/// <summary>
		/// The key pressed, looking through the system key (Alt combinations) and the IME's processed key.
		/// </summary>
		public static Key GetKey(KeyEventArgs e)
		{
			if (e.Key == Key.System)
				return e.SystemKey;
			if (e.Key == Key.ImeProcessed)
				return e.ImeProcessedKey;
			return e.Key;
		}

		/// <summary>
		/// Whether all of the required modifiers are pressed and none other than those and the allowed ones.
		/// </summary>
		public static bool IsModifierPressed(ModifierKeys required, ModifierKeys allowed)
		{
			ModifierKeys modifiers = Keyboard.Modifiers;
			return (modifiers & required) == required && (modifiers & ~(required | allowed)) == 0;
		}

		public static bool HasFocus(UIElement element)
		{
			return element.IsKeyboardFocusWithin;
		}

		public static IInputElement GetElementWithKeyboardFocus()
		{
			return Keyboard.FocusedElement;
		}
	}
}

namespace Infragistics
{
	/// <summary>
	/// A listener that passes each change to a handler of its owner.
	/// </summary>
	internal class PropertyChangeListener<TOwner> : IPropertyChangeListener
		where TOwner : class
	{
		private readonly Action<object, string, object> _handler;

		public PropertyChangeListener(TOwner owner, Action<object, string, object> handler, bool useWeakReference = true)
		{
			this.Owner = owner;
			_handler = handler;
		}

		public TOwner Owner { get; private set; }

		public void OnPropertyValueChanged(object sender, string property, object extraInfo)
		{
			_handler(sender, property, extraInfo);
		}
	}

	/// <summary>
	/// Converts between logical and device pixels, snapping to the device-pixel grid.
	/// </summary>
	internal partial class PixelConverter
	{
		/// <summary>
		/// The value rounded to the nearest device pixel.
		/// </summary>
		public double Snap(double value)
		{
			double factor = this.LogicalToDevicePixelFactor;
			return Math.Round(value / factor) * factor;
		}

		/// <summary>
		/// The value rounded to the nearest device pixel, halves rounding up.
		/// </summary>
		public double SnapUp(double value)
		{
			double factor = this.LogicalToDevicePixelFactor;
			return Math.Floor(value / factor + 0.5) * factor;
		}
	}

	/// <summary>
	/// A range of values; the header layers only test a sender for a list of ranges.
	/// </summary>
	internal struct Range<T>
	{
	}
}

namespace Infragistics.Collections
{
	/// <summary>
	/// A sparse two-dimensional list: items by row and column.
	/// </summary>
	internal class MDList<T>
	{
		private readonly System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, T>> _rows = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, T>>();

		public bool HasRow(int row)
		{
			return _rows.ContainsKey(row);
		}

		public T this[int row, int column]
		{
			get
			{
				System.Collections.Generic.Dictionary<int, T> items;
				T item;
				return _rows.TryGetValue(row, out items) && items.TryGetValue(column, out item) ? item : default(T);
			}
			set
			{
				System.Collections.Generic.Dictionary<int, T> items;
				if (!_rows.TryGetValue(row, out items))
					_rows[row] = items = new System.Collections.Generic.Dictionary<int, T>();
				items[column] = value;
			}
		}
	}

	/// <summary>
	/// A sparse two-dimensional set of flags by row and column.
	/// </summary>
	internal class MDBitArray
	{
		private readonly MDList<bool> _bits = new MDList<bool>();

		public bool HasRow(int row)
		{
			return _bits.HasRow(row);
		}

		public bool this[int row, int column]
		{
			get { return _bits[row, column]; }
			set { _bits[row, column] = value; }
		}
	}
}
