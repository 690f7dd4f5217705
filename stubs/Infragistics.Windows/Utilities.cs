// Stands in for the control library's Utilities (core assembly, Infragistics.Windows and Infragistics.Windows.Helpers): general WPF helpers called by the DataPresenter, the charts, the grids and the programs (tree walking, bindings, styles, message boxes, licence validation). The DataPresenter names the class under both namespaces, so Helpers.Utilities derives from it and shares its static members.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Infragistics.Windows
{
	public partial class Utilities
	{
		protected Utilities()
		{
		}

		#region Tree walking

		/// <summary>
		/// Returns the nearest visual (or logical) ancestor of the given type, or null. The search stops at stopAtElement.
		/// </summary>
		public static DependencyObject GetAncestorFromType(DependencyObject descendant, Type type, bool allowSubclass, DependencyObject stopAtElement)
		{
			DependencyObject current = descendant != null ? GetParent(descendant) : null;

			while (current != null && current != stopAtElement)
			{
				if (IsOfType(current, type, allowSubclass))
					return current;

				current = GetParent(current);
			}

			return null;
		}

		public static DependencyObject GetAncestorFromType(DependencyObject descendant, Type type, bool allowSubclass)
		{
			return GetAncestorFromType(descendant, type, allowSubclass, null);
		}

		/// <summary>
		/// Returns the first visual descendant of the given type (breadth first), or null.
		/// </summary>
		public static DependencyObject GetDescendantFromType(DependencyObject ancestor, Type type, bool allowSubclass)
		{
			return FindDescendant(ancestor, delegate(DependencyObject d) { return IsOfType(d, type, allowSubclass); });
		}

		/// <summary>
		/// Returns the first visual descendant of type T (breadth first) that filter accepts (any, when filter is null), or null.
		/// The subtrees of elements of the typesToIgnore are not searched.
		/// </summary>
		public static T GetDescendantFromType<T>(DependencyObject ancestor, bool allowSubclass, Predicate<T> filter, Type[] typesToIgnore) where T : DependencyObject
		{
			return (T)FindDescendant(ancestor, delegate(DependencyObject d)
			{
				return IsOfType(d, typeof(T), allowSubclass) && (filter == null || filter((T)d));
			}, typesToIgnore);
		}

		public static T GetDescendantFromType<T>(DependencyObject ancestor, bool allowSubclass, Predicate<T> filter) where T : DependencyObject
		{
			return GetDescendantFromType<T>(ancestor, allowSubclass, filter, null);
		}

		/// <summary>
		/// Returns the first visual descendant with the given name (breadth first), or null.
		/// </summary>
		public static FrameworkElement GetDescendantFromName(DependencyObject ancestor, string name)
		{
			return (FrameworkElement)FindDescendant(ancestor, delegate(DependencyObject d)
			{
				FrameworkElement fe = d as FrameworkElement;
				return fe != null && fe.Name == name;
			});
		}

		private static DependencyObject FindDescendant(DependencyObject ancestor, Predicate<DependencyObject> match)
		{
			return FindDescendant(ancestor, match, null);
		}

		private static DependencyObject FindDescendant(DependencyObject ancestor, Predicate<DependencyObject> match, Type[] typesToIgnore)
		{
			if (ancestor == null)
				return null;

			System.Collections.Generic.Queue<DependencyObject> queue = new System.Collections.Generic.Queue<DependencyObject>();
			queue.Enqueue(ancestor);

			while (queue.Count > 0)
			{
				DependencyObject current = queue.Dequeue();

				if (!(current is Visual) && !(current is System.Windows.Media.Media3D.Visual3D))
					continue;

				int count = VisualTreeHelper.GetChildrenCount(current);
				for (int i = 0; i < count; i++)
				{
					DependencyObject child = VisualTreeHelper.GetChild(current, i);
					if (match(child))
						return child;

					if (!IsOfAnyType(child, typesToIgnore))
						queue.Enqueue(child);
				}
			}

			return null;
		}

		private static DependencyObject GetParent(DependencyObject d)
		{
			if (d is Visual || d is System.Windows.Media.Media3D.Visual3D)
			{
				DependencyObject parent = VisualTreeHelper.GetParent(d);
				if (parent != null)
					return parent;
			}

			return LogicalTreeHelper.GetParent(d);
		}

		private static bool IsOfAnyType(DependencyObject d, Type[] types)
		{
			if (types == null)
				return false;

			foreach (Type type in types)
			{
				if (type.IsInstanceOfType(d))
					return true;
			}

			return false;
		}

		private static bool IsOfType(DependencyObject d, Type type, bool allowSubclass)
		{
			Type actual = d.GetType();
			return actual == type || (allowSubclass && type.IsAssignableFrom(actual));
		}

		#endregion // Tree walking

		#region Bindings and styles

		/// <summary>
		/// Creates a binding to the given path (a string or a DependencyProperty) of source.
		/// </summary>
		public static Binding CreateBindingObject(object path, BindingMode mode, object source)
		{
			Binding binding = new Binding();

			DependencyProperty property = path as DependencyProperty;
			if (property != null)
				binding.Path = new PropertyPath(property);
			else
				binding.Path = new PropertyPath((string)path);

			binding.Mode = mode;
			binding.Source = source;
			return binding;
		}

		/// <summary>
		/// Returns the value that the style (and, when searchBasedOn is true, the styles it is based on) sets for the property, or null.
		/// </summary>
		public static object GetPropertyValueFromStyle(Style style, DependencyProperty property, bool searchBasedOn)
		{
			while (style != null)
			{
				foreach (SetterBase setterBase in style.Setters)
				{
					Setter setter = setterBase as Setter;
					if (setter != null && setter.Property == property && setter.TargetName == null)
						return setter.Value;
				}

				if (!searchBasedOn)
					break;

				style = style.BasedOn;
			}

			return null;
		}

		/// <summary>
		/// True when the property has a local value on the object (so a serializer should write it).
		/// </summary>
		public static bool ShouldSerialize(DependencyProperty property, DependencyObject d)
		{
			return d.ReadLocalValue(property) != DependencyProperty.UnsetValue;
		}

		#endregion // Bindings and styles

		#region IsHiddenElementForMeasuring

		/// <summary>
		/// Marks an element that is only created to be measured, never shown.
		/// </summary>
		public static readonly DependencyProperty IsHiddenElementForMeasuringProperty = DependencyProperty.RegisterAttached("IsHiddenElementForMeasuring",
			typeof(bool), typeof(Utilities), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

		public static void SetIsHiddenElementForMeasuring(DependencyObject d, bool value)
		{
			d.SetValue(IsHiddenElementForMeasuringProperty, value);
		}

		#endregion // IsHiddenElementForMeasuring

		#region Misc

		/// <summary>
		/// Returns the matrix from logical units to device pixels (toDevice true) or back, for the visual's presentation source; identity when there is none.
		/// </summary>
		public static Matrix GetDeviceMatrix(bool toDevice, Visual visual)
		{
			PresentationSource source = visual != null ? PresentationSource.FromVisual(visual) : null;

			if (source == null || source.CompositionTarget == null)
				return Matrix.Identity;

			return toDevice ? source.CompositionTarget.TransformToDevice : source.CompositionTarget.TransformFromDevice;
		}

		/// <summary>
		/// Number of lines in the text (a "\r\n", "\n" or "\r" ends a line); 0 for null or empty text.
		/// </summary>
		public static int GetLineCount(string text)
		{
			if (string.IsNullOrEmpty(text))
				return 0;

			int count = 1;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c == '\r')
				{
					count++;
					if (i + 1 < text.Length && text[i + 1] == '\n')
						i++;
				}
				else if (c == '\n')
				{
					count++;
				}
			}

			return count;
		}

		/// <summary>
		/// True for the numeric primitive types and decimal (and their nullable forms).
		/// </summary>
		public static bool IsNumericType(Type type)
		{
			if (type == null)
				return false;

			type = Nullable.GetUnderlyingType(type) ?? type;

			if (type.IsEnum)
				return false;

			switch (Type.GetTypeCode(type))
			{
				case TypeCode.Byte:
				case TypeCode.SByte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return true;
			}

			return false;
		}

		/// <summary>
		/// Shows a message box owned by the window that holds owner (when it is an element in a window).
		/// </summary>
		public static MessageBoxResult ShowMessageBox(DependencyObject owner, string message, string title, MessageBoxButton buttons, MessageBoxImage image)
		{
			Window window = owner != null ? Window.GetWindow(owner) : null;

			if (window != null)
				return MessageBox.Show(window, message, title, buttons, image);

			return MessageBox.Show(message, title, buttons, image);
		}

		/// <summary>
		/// False where work posted to the dispatcher would not run: in a designer, or once the dispatcher is shutting down.
		/// </summary>
		public static bool AllowsAsyncOperations(DependencyObject d)
		{
			if (d == null)
				return false;

			if (DesignerProperties.GetIsInDesignMode(d))
				return false;

			return !d.Dispatcher.HasShutdownStarted;
		}

		/// <summary>
		/// Validates the licence of a control through the .NET licence manager (the type's LicenseProvider decides, or the library's
		/// UltraLicenseProvider for a type that names none); throws LicenseException when it refuses.
		/// </summary>
		public static void ValidateLicense(Type type, object instance)
		{
			License license = Attribute.IsDefined(type, typeof(LicenseProviderAttribute), true)
				? LicenseManager.Validate(type, instance)
				: new Licensing.UltraLicenseProvider().GetLicense(LicenseManager.CurrentContext, type, instance, true);

			if (license != null)
				license.Dispose();
		}

		#endregion // Misc
	}
}

namespace Infragistics.Windows.Helpers
{
	/// <summary>
	/// The same helpers under the Helpers namespace (static members of the base class).
	/// </summary>
	public class Utilities : Infragistics.Windows.Utilities
	{
		private Utilities()
		{
		}
	}
}
