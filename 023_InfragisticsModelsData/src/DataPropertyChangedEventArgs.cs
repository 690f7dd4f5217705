using System;

namespace Infragistics.Models.Data
{
	/// <summary>
	/// Arguments for a <see cref="DataObject.PropertyChangedEvent"/>.
	/// </summary>
	public class DataPropertyChangedEventArgs : EventArgs
	{
		#region Private vars

		private readonly DataProperty _property;
		private readonly object _oldValue;
		private object _newValue;
		private Func<object> _newValueFunc;

		#endregion // Private vars

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="property">The property that changed.</param>
		/// <param name="oldValue">The previous value of the property.</param>
		/// <param name="newValue">The new value of the property.</param>
		public DataPropertyChangedEventArgs( DataProperty property, object oldValue, object newValue )
		{
			_property = property;
			_oldValue = oldValue;
			_newValue = newValue;
		}

		/// <summary>
		/// Lazy form used for calculated values: the function runs at most once, on the first read
		/// of NewValue.
		/// </summary>
		internal DataPropertyChangedEventArgs( DataProperty property, object oldValue, Func<object> newValueFunc )
		{
			_property = property;
			_oldValue = oldValue;
			_newValueFunc = newValueFunc;
		}
		#endregion // Constructor

		#region Public properties

		/// <summary>
		/// Gets the property that changed.
		/// </summary>
		public DataProperty Property { get { return _property; } }

		/// <summary>
		/// Gets the new value of the property.
		/// </summary>
		public object NewValue
		{
			get 
			{
				if ( _newValueFunc != null )
					LoadNewValue();

				return _newValue;
			}
		}

		/// <summary>
		/// Gets the previous value of the property.
		/// </summary>
		public object OldValue { get { return _oldValue; } }

		#endregion // Public properties

		#region Methods

		#region LoadNewValue

		private void LoadNewValue( )
		{
			_newValue = _newValueFunc();
			// The function is cleared after one call, so later reads return the cached value.
			_newValueFunc = null;
		}
		#endregion //LoadNewValue

		#endregion // Methods
	}
}
