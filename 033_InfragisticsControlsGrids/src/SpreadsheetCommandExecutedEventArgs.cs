/*
 * Exposes a core command-executed argument object to public handlers as public types, reading
 * every value from the core object on each access. The constructor pairs the two objects and
 * subscribes to the core object's change notifications. Each notification passes a filter before
 * reaching an overridable hook. The filter drops the notification for any property name that
 * SetInnerProperty has marked as being set from this side.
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

	#region SpreadsheetCommandExecutedEventArgs
	/// <summary>
	/// Represents the class that is used for a <see cref="SpreadsheetCommandExecutedEventHandler"/> event raised by a <see cref="XamSpreadsheet"/>.
	/// </summary>
	public class SpreadsheetCommandExecutedEventArgs : EventArgs, IWidgetExternalObject
	{
		#region Members
		internal readonly Core.SpreadsheetCommandExecutedEventArgs _implementation;

		private string _innerPropertyBeingSet;
		#endregion // Members

		#region IWidgetExternalObject Members

		object IWidgetExternalObject.InternalObject { get { return this.Implementation; } }

		#endregion

		#region Internal Constructor

		[SuppressMessage( "Microsoft.Performance", "CA1807:AvoidUnnecessaryStringCreation", MessageId = "Infragistics.Controls.Grids.SpreadsheetCommandExecutedEventArgs" )]
		internal SpreadsheetCommandExecutedEventArgs( Core.SpreadsheetCommandExecutedEventArgs impl )
		{
			_implementation = impl;

			impl.ExternalObject = this;

			// The subscription happens only when the core object raises change notifications.
			// Because the core event then holds this handler, the wrapper stays reachable as long
			// as the core object is.
			var inpc = _implementation as INotifyPropertyChanged;
			if ( inpc != null )
				inpc.PropertyChanged += this.OnImplementation_PropertyChangedImpl;
		}

		#endregion // Internal Constructor

		#region Public members

		#region Command

		/// <summary>
		/// Gets the <see cref="SpreadsheetCommandType"/> that was executed.
		/// </summary>
		public SpreadsheetCommandType Command
		{
			get
			{
				return (SpreadsheetCommandType)this.Implementation.Command;
			}
		}
		#endregion // Command

		#region CommandParameter

		/// <summary>
		/// Gets the parameter that was executed with the command.
		/// </summary>
		public object CommandParameter
		{
			get
			{
				return this.Implementation.CommandParameter;
			}
		}
		#endregion // CommandParameter

		internal Core.SpreadsheetCommandExecutedEventArgs Implementation
		{
			get
			{
				return _implementation;
			}
		}

		#region SourceElement

		/// <summary>
		/// Gets the source element for the command execution.
		/// </summary>
		public FrameworkElement SourceElement
		{
			get
			{
				// This is a reference cast, so a null source comes back as null. A source that is
				// not a FrameworkElement makes this getter throw InvalidCastException.
				return (FrameworkElement)this.Implementation.SourceElement;
			}
		}
		#endregion // SourceElement

		#endregion // Public members

		#region Private members

		#region OnImplementation_PropertyChangedImpl
		private void OnImplementation_PropertyChangedImpl(object sender, PropertyChangedEventArgs e)
		{
			// Drops the echo of a set made through SetInnerProperty. When no set is running, the
			// marker is null, so a notification whose PropertyName is null also matches and is
			// dropped.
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
			where T : SpreadsheetCommandExecutedEventArgs
		{
			// Saving the previous marker lets nested calls unwind. If an outer call marks "A" and
			// its setter starts an inner call marking "B", the marker is back to "A" when the
			// inner call ends.
			var oldValue = d._innerPropertyBeingSet;
			d._innerPropertyBeingSet = propertyName;

			try
			{
				setter( d, newValue );
			}
			finally
			{
				// Restoring in finally means a throwing setter cannot leave the marker set, which
				// would silence later notifications for that name.
				d._innerPropertyBeingSet = oldValue;
			}
		}
		#endregion // SetInnerProperty
	}
	#endregion // SpreadsheetCommandExecutedEventArgs
}
