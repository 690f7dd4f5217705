/*
 * Exposes a cancellable core edit-mode-entering argument object to public handlers, with the
 * target cell wrapped as a public struct. Cancel lives both in the base CancellableEventArgs and
 * in the core object. The copy methods move the flag between them, one direction each. Core change
 * notifications pass a name filter that SetInnerProperty sets, and then reach an overridable hook.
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

	#region SpreadsheetEditModeEnteringEventArgs
	/// <summary>
	/// Represents the class that is used for a <see cref="SpreadsheetEditModeEnteringEventHandler"/> event raised by a <see cref="XamSpreadsheet"/>.
	/// </summary>
	public class SpreadsheetEditModeEnteringEventArgs : CancellableEventArgs, IWidgetExternalObject
	{
		#region Members
		internal readonly Core.SpreadsheetEditModeEnteringEventArgs _implementation;

		private string _innerPropertyBeingSet;
		#endregion // Members

		#region IWidgetExternalObject Members

		object IWidgetExternalObject.InternalObject { get { return this.Implementation; } }

		#endregion

		#region Internal Constructor

		[SuppressMessage( "Microsoft.Performance", "CA1807:AvoidUnnecessaryStringCreation", MessageId = "Infragistics.Controls.Grids.SpreadsheetEditModeEnteringEventArgs" )]
		internal SpreadsheetEditModeEnteringEventArgs( Core.SpreadsheetEditModeEnteringEventArgs impl )
		{
			// impl must not be null, because the next statement dereferences it.
			_implementation = impl;

			impl.ExternalObject = this;

			var inpc = _implementation as INotifyPropertyChanged;
			if ( inpc != null )
				inpc.PropertyChanged += this.OnImplementation_PropertyChangedImpl;
		}

		#endregion // Internal Constructor

		#region Public members

		#region Cell

		/// <summary>
		/// Gets the cell that is about to enter edit mode.
		/// </summary>
		public SpreadsheetCell Cell
		{
			get
			{
				// A new wrapper struct around the core cell is built on every read.
				return new SpreadsheetCell(this.Implementation.Cell);
			}
		}
		#endregion // Cell

		internal Core.SpreadsheetEditModeEnteringEventArgs Implementation
		{
			get
			{
				return _implementation;
			}
		}

		#endregion // Public members

		#region CopyFromInternalBaseClassInfo
		internal void CopyFromInternalBaseClassInfo(Core.SpreadsheetEditModeEnteringEventArgs other)
		{
			// Loads the core Cancel value into the base class so handlers start from the core
			// object's state.
			base.Cancel = other.Cancel;
		} 
		#endregion // CopyFromInternalBaseClassInfo

		#region CopyToInternalBaseClassInfo
		internal void CopyToInternalBaseClassInfo(Core.SpreadsheetEditModeEnteringEventArgs other)
		{
			// Copies the handler's Cancel decision back to the core object. If this is skipped,
			// setting Cancel on the wrapper has no effect on the core object.
			other.Cancel = base.Cancel;
		} 
		#endregion // CopyToInternalBaseClassInfo

		#region Private members

		#region OnImplementation_PropertyChangedImpl
		private void OnImplementation_PropertyChangedImpl(object sender, PropertyChangedEventArgs e)
		{
			// Notifications for the name being set by SetInnerProperty are swallowed, and so is a
			// null name when no set is running.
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
			where T : SpreadsheetEditModeEnteringEventArgs
		{
			var oldValue = d._innerPropertyBeingSet;
			d._innerPropertyBeingSet = propertyName;

			try
			{
				setter( d, newValue );
			}
			finally
			{
				// Putting the restore in finally keeps a throwing setter from leaving this
				// property's notifications muted.
				d._innerPropertyBeingSet = oldValue;
			}
		}
		#endregion // SetInnerProperty
	}
	#endregion // SpreadsheetEditModeEnteringEventArgs
}
