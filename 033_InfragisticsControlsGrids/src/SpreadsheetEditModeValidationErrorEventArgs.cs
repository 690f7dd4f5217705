namespace Infragistics.Controls.Grids {
	using System;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using System.Windows;
	using System.Windows.Automation.Peers;
	using System.Windows.Controls;
	using System.Windows.Media.Animation;
	using Excel = Infragistics.Documents.Excel;
	using System.Diagnostics.CodeAnalysis;

	#region SpreadsheetEditModeValidationErrorEventArgs
	/// <summary>
	/// Represents the class that is used for a <see cref="SpreadsheetEditModeValidationErrorEventHandler"/> event raised by a <see cref="XamSpreadsheet"/>.
	/// </summary>
	public class SpreadsheetEditModeValidationErrorEventArgs : EventArgs, IWidgetExternalObject
	{
		#region Members
		/// <summary>
		/// Holds the core event data; Action is written through to it directly.
		/// </summary>
		internal readonly Core.SpreadsheetEditModeValidationErrorEventArgs _implementation;

		private string _innerPropertyBeingSet;
		#endregion // Members

		#region IWidgetExternalObject Members

		object IWidgetExternalObject.InternalObject { get { return this.Implementation; } }

		#endregion

		#region Internal Constructor

		[SuppressMessage( "Microsoft.Performance", "CA1807:AvoidUnnecessaryStringCreation", MessageId = "Infragistics.Controls.Grids.SpreadsheetEditModeValidationErrorEventArgs" )]
		internal SpreadsheetEditModeValidationErrorEventArgs( Core.SpreadsheetEditModeValidationErrorEventArgs impl )
		{
			_implementation = impl;

			// Back link from the core object to this wrapper.
			impl.ExternalObject = this;

			var inpc = _implementation as INotifyPropertyChanged;
			if ( inpc != null )
				inpc.PropertyChanged += this.OnImplementation_PropertyChangedImpl;
		}

		#endregion // Internal Constructor

		#region Public members

		#region Action

		/// <summary>
		/// Gets/sets a value indicating whether to recover and how to recover from the invalid input.
		/// </summary>
		public SpreadsheetEditModeValidationErrorAction Action
		{
			get
			{
				// Cast by value; the public and core action enumerations must keep the same
				// numbers both ways.
				return (SpreadsheetEditModeValidationErrorAction)this.Implementation.Action;
			}
			set
			{
				this.Implementation.Action = (Core.SpreadsheetEditModeValidationErrorAction)value;
			}
		}
		#endregion // Action

		#region CanStayInEditMode

		/// <summary>
		/// Gets a value indicating whether the error can be ignored and you can stay in edit mode.
		/// </summary>
		public bool CanStayInEditMode
		{
			get
			{
				return this.Implementation.CanStayInEditMode;
			}
		}
		#endregion // CanStayInEditMode

		#region Cell

		/// <summary>
		/// Gets the cell entered edit mode.
		/// </summary>
		public SpreadsheetCell Cell
		{
			get
			{
				// Each read returns a new cell value built from the core cell.
				return new SpreadsheetCell(this.Implementation.Cell);
			}
		}
		#endregion // Cell

		internal Core.SpreadsheetEditModeValidationErrorEventArgs Implementation
		{
			get
			{
				return _implementation;
			}
		}

		#region ValidationRule

		/// <summary>
		/// Gets the validation rule associated with the beginning of edit mode.
		/// </summary>
		public Excel.DataValidationRule ValidationRule
		{
			get
			{
				return this.Implementation.ValidationRule;
			}
		}
		#endregion // ValidationRule

		#endregion // Public members

		#region Private members

		#region OnImplementation_PropertyChangedImpl
		/// <summary>
		/// Drops the echo of a property being set through SetInnerProperty.
		/// </summary>
		private void OnImplementation_PropertyChangedImpl(object sender, PropertyChangedEventArgs e)
		{
			if ( e.PropertyName == _innerPropertyBeingSet )
				return;

			this.OnImplementation_PropertyChanged( e.PropertyName );
		}
		#endregion // OnImplementation_PropertyChangedImpl

		#region OnImplementation_PropertyChanged
		internal virtual void OnImplementation_PropertyChanged( string propertyName )
		{
			
		}
		#endregion // OnImplementation_PropertyChanged

		#endregion // Private members

		#region SetInnerProperty
		internal static void SetInnerProperty<T>( T d, object newValue, Action<T, object> setter, string propertyName )
			where T : SpreadsheetEditModeValidationErrorEventArgs
		{
			// Keeps the previous name for nested calls.
			var oldValue = d._innerPropertyBeingSet;
			d._innerPropertyBeingSet = propertyName;

			try
			{
				setter( d, newValue );
			}
			finally
			{
				// In finally so an exception still ends the mute.
				d._innerPropertyBeingSet = oldValue;
			}
		}
		#endregion // SetInnerProperty
	}
	#endregion // SpreadsheetEditModeValidationErrorEventArgs
}
