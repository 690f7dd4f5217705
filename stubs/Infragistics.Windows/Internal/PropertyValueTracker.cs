// Stands in for the control library's PropertyValueTracker (core assembly, Infragistics.Windows.Internal): calls a handler when a property (by path or dependency property) of a source object changes; used by the DataPresenter's presenters and tree view panel.
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;

namespace Infragistics.Windows.Internal
{
	/// <summary>
	/// Follows one property of a source object through a binding and calls a handler when its value changes.
	/// </summary>
	public class PropertyValueTracker : DependencyObject
	{
		/// <summary>Called when the tracked value changes.</summary>
		public delegate void PropertyValueChangedHandler();

		private static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value",
			typeof(object), typeof(PropertyValueTracker), new PropertyMetadata(null, new PropertyChangedCallback(OnValueChanged)));

		private readonly PropertyValueChangedHandler _handler;
		private readonly bool _callAsynchronously;
		private bool _initialized;
		private DispatcherOperation _pendingCall;

		public PropertyValueTracker(object source, string propertyPath, PropertyValueChangedHandler handler, bool callAsynchronously)
			: this(source, new PropertyPath(propertyPath), handler, callAsynchronously)
		{
		}

		public PropertyValueTracker(object source, DependencyProperty property, PropertyValueChangedHandler handler, bool callAsynchronously)
			: this(source, new PropertyPath(property), handler, callAsynchronously)
		{
		}

		private PropertyValueTracker(object source, PropertyPath path, PropertyValueChangedHandler handler, bool callAsynchronously)
		{
			_handler = handler;
			_callAsynchronously = callAsynchronously;

			Binding binding = new Binding();
			binding.Source = source;
			binding.Path = path;
			binding.Mode = BindingMode.OneWay;
			BindingOperations.SetBinding(this, ValueProperty, binding);

			_initialized = true;
		}

		/// <summary>Any object the owner wants to keep with the tracker.</summary>
		public object Tag { get; set; }

		private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			PropertyValueTracker tracker = (PropertyValueTracker)d;

			// The first value comes from setting up the binding and is not a change.
			if (!tracker._initialized || tracker._handler == null)
				return;

			if (!tracker._callAsynchronously)
			{
				tracker._handler();
				return;
			}

			// Several changes before the dispatcher gets to the call are reported once.
			if (tracker._pendingCall == null)
			{
				tracker._pendingCall = tracker.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
				{
					tracker._pendingCall = null;
					tracker._handler();
				}));
			}
		}
	}
}
