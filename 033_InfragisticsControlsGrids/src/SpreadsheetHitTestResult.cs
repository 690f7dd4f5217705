/*
 * Pairs a core hit-test result with a public wrapper that has no public members of its own. Other
 * code reaches the core object through Implementation or the IWidgetExternalObject interface. The
 * constructor links the two objects and subscribes to core change notifications. Those
 * notifications are filtered by the name SetInnerProperty marks, then passed to an overridable
 * hook.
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

	#region SpreadsheetHitTestResult
	/// <summary>
	/// Represents the class used to provide information about a position in the spreadsheet UI.
	/// </summary>
	public class SpreadsheetHitTestResult : IWidgetExternalObject
	{
		#region Members
		internal readonly Core.SpreadsheetHitTestResult _implementation;

		private string _innerPropertyBeingSet;
		#endregion // Members

		#region IWidgetExternalObject Members

		/// <summary>
		/// Exposes the core object only to code that casts this wrapper to IWidgetExternalObject.
		/// </summary>
		object IWidgetExternalObject.InternalObject { get { return this.Implementation; } }

		#endregion

		#region Internal Constructor

		[SuppressMessage( "Microsoft.Performance", "CA1807:AvoidUnnecessaryStringCreation", MessageId = "Infragistics.Controls.Grids.SpreadsheetHitTestResult" )]
		internal SpreadsheetHitTestResult( Core.SpreadsheetHitTestResult impl )
		{
			_implementation = impl;

			// Stores on the core object a reference back to this wrapper.
			impl.ExternalObject = this;

			var inpc = _implementation as INotifyPropertyChanged;
			if ( inpc != null )
				inpc.PropertyChanged += this.OnImplementation_PropertyChangedImpl;
		}

		#endregion // Internal Constructor

		#region Public members

		internal Core.SpreadsheetHitTestResult Implementation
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
			// Drops the notification for the name being set through SetInnerProperty, and a null
			// name while no set is running.
			if ( e.PropertyName == _innerPropertyBeingSet )
				return;

			this.OnImplementation_PropertyChanged( e.PropertyName );
		}
		#endregion // OnImplementation_PropertyChangedImpl

		#region OnImplementation_PropertyChanged
		/// <summary>
		/// Does nothing here; derived classes may override it.
		/// </summary>
		internal virtual void OnImplementation_PropertyChanged( string propertyName )
		{
			
		}
		#endregion // OnImplementation_PropertyChanged

		#endregion // Private members

		#region SetInnerProperty
		internal static void SetInnerProperty<T>( T d, object newValue, Action<T, object> setter, string propertyName )
			where T : SpreadsheetHitTestResult
		{
			var oldValue = d._innerPropertyBeingSet;
			d._innerPropertyBeingSet = propertyName;

			try
			{
				setter( d, newValue );
			}
			finally
			{
				// Restoring in finally keeps a throwing setter from muting this name's later
				// notifications.
				d._innerPropertyBeingSet = oldValue;
			}
		}
		#endregion // SetInnerProperty
	}
	#endregion // SpreadsheetHitTestResult
}
