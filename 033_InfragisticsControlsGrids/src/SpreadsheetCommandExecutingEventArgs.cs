/*
 * Exposes a cancellable core command-executing argument object to public handlers, converting its
 * values into public types on each read. Cancel lives in two places: the base CancellableEventArgs
 * and the core object. The two copy methods move it between them, one direction each. Core change
 * notifications go through a name filter that SetInnerProperty controls, and then reach an
 * overridable hook.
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

	#region SpreadsheetCommandExecutingEventArgs
	/// <summary>
	/// Represents the class that is used for a <see cref="SpreadsheetCommandExecutingEventHandler"/> event raised by a <see cref="XamSpreadsheet"/>.
	/// </summary>
	public class SpreadsheetCommandExecutingEventArgs : CancellableEventArgs, IWidgetExternalObject
	{
		#region Members
		internal readonly Core.SpreadsheetCommandExecutingEventArgs _implementation;

		private string _innerPropertyBeingSet;
		#endregion // Members

		#region IWidgetExternalObject Members

		object IWidgetExternalObject.InternalObject { get { return this.Implementation; } }

		#endregion

		#region Internal Constructor

		[SuppressMessage( "Microsoft.Performance", "CA1807:AvoidUnnecessaryStringCreation", MessageId = "Infragistics.Controls.Grids.SpreadsheetCommandExecutingEventArgs" )]
		internal SpreadsheetCommandExecutingEventArgs( Core.SpreadsheetCommandExecutingEventArgs impl )
		{
			_implementation = impl;

			impl.ExternalObject = this;

			var inpc = _implementation as INotifyPropertyChanged;
			if ( inpc != null )
				inpc.PropertyChanged += this.OnImplementation_PropertyChangedImpl;
		}

		#endregion // Internal Constructor

		#region Public members

		#region Command

		/// <summary>
		/// Gets the <see cref="SpreadsheetCommandType"/> that is about to be executed.
		/// </summary>
		public SpreadsheetCommandType Command
		{
			get
			{
				// The core value is turned into the public SpreadsheetCommandType by an explicit
				// cast on every read, with no check in this getter.
				return (SpreadsheetCommandType)this.Implementation.Command;
			}
		}
		#endregion // Command

		#region CommandParameter

		/// <summary>
		/// Gets the parameter that will be executed with the command.
		/// </summary>
		public object CommandParameter
		{
			get
			{
				return this.Implementation.CommandParameter;
			}
		}
		#endregion // CommandParameter

		internal Core.SpreadsheetCommandExecutingEventArgs Implementation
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
				return (FrameworkElement)this.Implementation.SourceElement;
			}
		}
		#endregion // SourceElement

		#endregion // Public members

		#region CopyFromInternalBaseClassInfo
		internal void CopyFromInternalBaseClassInfo(Core.SpreadsheetCommandExecutingEventArgs other)
		{
			// Pulls the core Cancel flag into the base class. Handlers reading Cancel see the core
			// object's state only after this has run.
			base.Cancel = other.Cancel;
		} 
		#endregion // CopyFromInternalBaseClassInfo

		#region CopyToInternalBaseClassInfo
		internal void CopyToInternalBaseClassInfo(Core.SpreadsheetCommandExecutingEventArgs other)
		{
			// Pushes the handler's Cancel choice back to the core object. Without this step, a
			// cancellation set on the wrapper never reaches the core object.
			other.Cancel = base.Cancel;
		} 
		#endregion // CopyToInternalBaseClassInfo

		#region Private members

		#region OnImplementation_PropertyChangedImpl
		private void OnImplementation_PropertyChangedImpl(object sender, PropertyChangedEventArgs e)
		{
			// A matching name means the change came from SetInnerProperty on this wrapper, so it
			// is not passed on.
			if ( e.PropertyName == _innerPropertyBeingSet )
				return;

			this.OnImplementation_PropertyChanged( e.PropertyName );
		}
		#endregion // OnImplementation_PropertyChangedImpl

		#region OnImplementation_PropertyChanged
		/// <summary>
		/// Empty here; derived classes may override it to react to core changes that passed the
		/// filter.
		/// </summary>
		internal virtual void OnImplementation_PropertyChanged( string propertyName )
		{
			
		}
		#endregion // OnImplementation_PropertyChanged

		#endregion // Private members

		#region SetInnerProperty
		internal static void SetInnerProperty<T>( T d, object newValue, Action<T, object> setter, string propertyName )
			where T : SpreadsheetCommandExecutingEventArgs
		{
			var oldValue = d._innerPropertyBeingSet;
			// Marks the property for the duration of the setter, saving any outer marker so nested
			// calls restore it.
			d._innerPropertyBeingSet = propertyName;

			try
			{
				setter( d, newValue );
			}
			finally
			{
				// The finally block restores the marker even when the setter throws.
				d._innerPropertyBeingSet = oldValue;
			}
		}
		#endregion // SetInnerProperty
	}
	#endregion // SpreadsheetCommandExecutingEventArgs
}
