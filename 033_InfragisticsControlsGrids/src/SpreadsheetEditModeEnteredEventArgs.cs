/*
 * Exposes a core edit-mode-entered argument object to public handlers. The Cell getter wraps the
 * core cell in a new public struct on each read. The constructor pairs the two objects and routes
 * core change notifications through a name filter to an overridable hook. SetInnerProperty sets
 * that filter while it runs a setter.
 */
namespace Infragistics.Controls.Grids {
	using System;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using System.Windows;
	using System.Windows.Automation.Peers;
	using System.Windows.Controls;
	using System.Windows.Media.Animation;
	using System.Diagnostics.CodeAnalysis;

	#region SpreadsheetEditModeEnteredEventArgs
	/// <summary>
	/// Represents the class that is used for a <see cref="SpreadsheetEditModeEnteredEventHandler"/> event raised by a <see cref="XamSpreadsheet"/>.
	/// </summary>
	public class SpreadsheetEditModeEnteredEventArgs : EventArgs, IWidgetExternalObject
	{
		#region Members
		internal readonly Core.SpreadsheetEditModeEnteredEventArgs _implementation;

		private string _innerPropertyBeingSet;
		#endregion // Members

		#region IWidgetExternalObject Members

		object IWidgetExternalObject.InternalObject { get { return this.Implementation; } }

		#endregion

		#region Internal Constructor

		[SuppressMessage( "Microsoft.Performance", "CA1807:AvoidUnnecessaryStringCreation", MessageId = "Infragistics.Controls.Grids.SpreadsheetEditModeEnteredEventArgs" )]
		internal SpreadsheetEditModeEnteredEventArgs( Core.SpreadsheetEditModeEnteredEventArgs impl )
		{
			_implementation = impl;

			impl.ExternalObject = this;

			// Without change notifications from the core object, no handler is attached and the
			// filter below never runs.
			var inpc = _implementation as INotifyPropertyChanged;
			if ( inpc != null )
				inpc.PropertyChanged += this.OnImplementation_PropertyChangedImpl;
		}

		#endregion // Internal Constructor

		#region Public members

		#region Cell

		/// <summary>
		/// Gets the cell that changed to edit mode.
		/// </summary>
		public SpreadsheetCell Cell
		{
			get
			{
				// Each read builds a new SpreadsheetCell around the current core cell. Comparing
				// two reads uses that struct's equality, which defers to the core cell.
				return new SpreadsheetCell(this.Implementation.Cell);
			}
		}
		#endregion // Cell

		internal Core.SpreadsheetEditModeEnteredEventArgs Implementation
		{
			get
			{
				return _implementation;
			}
		}

		#endregion // Public members

		#region Private members

		#region OnImplementation_PropertyChangedImpl
		private void OnImplementation_PropertyChangedImpl(object sender, PropertyChangedEventArgs e)
		{
			// Skips the notification for the name SetInnerProperty is setting; a null name also
			// matches while no set is running.
			if ( e.PropertyName == _innerPropertyBeingSet )
				return;

			this.OnImplementation_PropertyChanged( e.PropertyName );
		}
		#endregion // OnImplementation_PropertyChangedImpl

		#region OnImplementation_PropertyChanged
		/// <summary>
		/// No action in this class; overrides receive only the names that passed the filter.
		/// </summary>
		internal virtual void OnImplementation_PropertyChanged( string propertyName )
		{
			
		}
		#endregion // OnImplementation_PropertyChanged

		#endregion // Private members

		#region SetInnerProperty
		internal static void SetInnerProperty<T>( T d, object newValue, Action<T, object> setter, string propertyName )
			where T : SpreadsheetEditModeEnteredEventArgs
		{
			var oldValue = d._innerPropertyBeingSet;
			d._innerPropertyBeingSet = propertyName;

			try
			{
				setter( d, newValue );
			}
			finally
			{
				// Restores the outer marker even if the setter throws, so later notifications are
				// not silenced.
				d._innerPropertyBeingSet = oldValue;
			}
		}
		#endregion // SetInnerProperty
	}
	#endregion // SpreadsheetEditModeEnteredEventArgs
}
