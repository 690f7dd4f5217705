/*
 * Exposes a core edit-mode-exited argument object to public handlers, wrapping its cell in the
 * public struct on each read. The constructor gives the core object a reference back to this
 * wrapper and subscribes to its change notifications. Those notifications pass a filter driven by
 * SetInnerProperty before reaching an overridable hook.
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

	#region SpreadsheetEditModeExitedEventArgs
	/// <summary>
	/// Represents the class that is used for a <see cref="SpreadsheetEditModeExitedEventHandler"/> event raised by a <see cref="XamSpreadsheet"/>.
	/// </summary>
	public class SpreadsheetEditModeExitedEventArgs : EventArgs, IWidgetExternalObject
	{
		#region Members
		internal readonly Core.SpreadsheetEditModeExitedEventArgs _implementation;

		private string _innerPropertyBeingSet;
		#endregion // Members

		#region IWidgetExternalObject Members

		object IWidgetExternalObject.InternalObject { get { return this.Implementation; } }

		#endregion

		#region Internal Constructor

		[SuppressMessage( "Microsoft.Performance", "CA1807:AvoidUnnecessaryStringCreation", MessageId = "Infragistics.Controls.Grids.SpreadsheetEditModeExitedEventArgs" )]
		internal SpreadsheetEditModeExitedEventArgs( Core.SpreadsheetEditModeExitedEventArgs impl )
		{
			_implementation = impl;

			// Gives the core object a reference back to this wrapper, pairing the two.
			impl.ExternalObject = this;

			var inpc = _implementation as INotifyPropertyChanged;
			if ( inpc != null )
				inpc.PropertyChanged += this.OnImplementation_PropertyChangedImpl;
		}

		#endregion // Internal Constructor

		#region Public members

		#region Cell

		/// <summary>
		/// Gets the cell that is exiting edit mode.
		/// </summary>
		public SpreadsheetCell Cell
		{
			get
			{
				// Nothing is cached: every read wraps whatever cell the core object holds at that
				// moment.
				return new SpreadsheetCell(this.Implementation.Cell);
			}
		}
		#endregion // Cell

		internal Core.SpreadsheetEditModeExitedEventArgs Implementation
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
			// Ignores the notification echoed by a SetInnerProperty call for the same name. A null
			// PropertyName matches too when no set is running.
			if ( e.PropertyName == _innerPropertyBeingSet )
				return;

			this.OnImplementation_PropertyChanged( e.PropertyName );
		}
		#endregion // OnImplementation_PropertyChangedImpl

		#region OnImplementation_PropertyChanged
		/// <summary>
		/// A no-op here, left for derived classes to override.
		/// </summary>
		internal virtual void OnImplementation_PropertyChanged( string propertyName )
		{
			
		}
		#endregion // OnImplementation_PropertyChanged

		#endregion // Private members

		#region SetInnerProperty
		internal static void SetInnerProperty<T>( T d, object newValue, Action<T, object> setter, string propertyName )
			where T : SpreadsheetEditModeExitedEventArgs
		{
			// Keeps the outer marker so a nested call can hand it back. For example, an outer "A"
			// is restored after an inner "B".
			var oldValue = d._innerPropertyBeingSet;
			d._innerPropertyBeingSet = propertyName;

			try
			{
				setter( d, newValue );
			}
			finally
			{
				d._innerPropertyBeingSet = oldValue;
			}
		}
		#endregion // SetInnerProperty
	}
	#endregion // SpreadsheetEditModeExitedEventArgs
}
