/*
 * Exposes a cancellable core edit-mode-exiting argument object to public handlers. AcceptChanges
 * writes through to the core object as soon as it is set. Cancel is held in the base
 * CancellableEventArgs and reaches the core object only through CopyToInternalBaseClassInfo.
 * CopyFromInternalBaseClassInfo loads it the other way. Core change notifications pass a name
 * filter set by SetInnerProperty before reaching an overridable hook.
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

	#region SpreadsheetEditModeExitingEventArgs
	/// <summary>
	/// Represents the class that is used for a <see cref="SpreadsheetEditModeExitingEventHandler"/> event raised by a <see cref="XamSpreadsheet"/>.
	/// </summary>
	public class SpreadsheetEditModeExitingEventArgs : CancellableEventArgs, IWidgetExternalObject
	{
		#region Members
		internal readonly Core.SpreadsheetEditModeExitingEventArgs _implementation;

		private string _innerPropertyBeingSet;
		#endregion // Members

		#region IWidgetExternalObject Members

		object IWidgetExternalObject.InternalObject { get { return this.Implementation; } }

		#endregion

		#region Internal Constructor

		[SuppressMessage( "Microsoft.Performance", "CA1807:AvoidUnnecessaryStringCreation", MessageId = "Infragistics.Controls.Grids.SpreadsheetEditModeExitingEventArgs" )]
		internal SpreadsheetEditModeExitingEventArgs( Core.SpreadsheetEditModeExitingEventArgs impl )
		{
			_implementation = impl;

			impl.ExternalObject = this;

			var inpc = _implementation as INotifyPropertyChanged;
			if ( inpc != null )
				inpc.PropertyChanged += this.OnImplementation_PropertyChangedImpl;
		}

		#endregion // Internal Constructor

		#region Public members

		#region AcceptChanges

		/// <summary>
		/// Gets/sets a value indicating whether the current value of the edited cell should be retained as the final value.
		/// </summary>
		public bool AcceptChanges
		{
			get
			{
				return this.Implementation.AcceptChanges;
			}
			set
			{
				// Written straight to the core object, unlike Cancel, which needs the copy step
				// below.
				this.Implementation.AcceptChanges = value;
			}
		}
		#endregion // AcceptChanges

		#region CanCancel

		/// <summary>
		/// Gets a value indicating whether the 'changed' content in the current cell can be cancelled.
		/// </summary>
		public bool CanCancel
		{
			get
			{
				// Read-only and taken from the core object on every access. This getter does not
				// check it against Cancel.
				return this.Implementation.CanCancel;
			}
		}
		#endregion // CanCancel

		#region Cell

		/// <summary>
		/// Gets the cell that is exiting edit mode.
		/// </summary>
		public SpreadsheetCell Cell
		{
			get
			{
				// Wraps the core cell in a new struct on every read.
				return new SpreadsheetCell(this.Implementation.Cell);
			}
		}
		#endregion // Cell

		internal Core.SpreadsheetEditModeExitingEventArgs Implementation
		{
			get
			{
				return _implementation;
			}
		}

		#endregion // Public members

		#region CopyFromInternalBaseClassInfo
		internal void CopyFromInternalBaseClassInfo(Core.SpreadsheetEditModeExitingEventArgs other)
		{
			// Seeds the base Cancel from the core object so handlers see its current value.
			base.Cancel = other.Cancel;
		} 
		#endregion // CopyFromInternalBaseClassInfo

		#region CopyToInternalBaseClassInfo
		internal void CopyToInternalBaseClassInfo(Core.SpreadsheetEditModeExitingEventArgs other)
		{
			// Returns the handler's Cancel choice to the core object. Until this runs, the core
			// object keeps its old value.
			other.Cancel = base.Cancel;
		} 
		#endregion // CopyToInternalBaseClassInfo

		#region Private members

		#region OnImplementation_PropertyChangedImpl
		private void OnImplementation_PropertyChangedImpl(object sender, PropertyChangedEventArgs e)
		{
			// Suppresses the echo of a SetInnerProperty set, and a null name when no set is
			// running.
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
			where T : SpreadsheetEditModeExitingEventArgs
		{
			var oldValue = d._innerPropertyBeingSet;
			d._innerPropertyBeingSet = propertyName;

			try
			{
				// While the setter runs, notifications carrying propertyName are dropped by the
				// filter.
				setter( d, newValue );
			}
			finally
			{
				// Runs even if the setter throws, so the marker is always restored.
				d._innerPropertyBeingSet = oldValue;
			}
		}
		#endregion // SetInnerProperty
	}
	#endregion // SpreadsheetEditModeExitingEventArgs
}
