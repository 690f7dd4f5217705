/*
 * Exposes a cancellable core argument object for a password request on protected worksheet ranges
 * to public handlers. The Ranges getter and both Unprotect overloads forward straight to the core
 * object. Cancel sits in the base CancellableEventArgs and is copied to and from the core object
 * by two methods, one direction each. Core change notifications pass a name filter, set by
 * SetInnerProperty, before reaching an overridable hook.
 */
namespace Infragistics.Controls.Grids {
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using System.Windows;
	using System.Windows.Automation.Peers;
	using System.Windows.Controls;
	using System.Windows.Media.Animation;
	using Collections = System.Collections.Generic;
	using DCollections = Infragistics.Collections;
	using Excel = Infragistics.Documents.Excel;
	using System.Diagnostics.CodeAnalysis;

	#region SpreadsheetEditRangePasswordNeededEventArgs
	/// <summary>
	/// Represents the class that is used for a <see cref="SpreadsheetEditRangePasswordNeededEventHandler"/> event raised by a <see cref="XamSpreadsheet"/>.
	/// </summary>
	public class SpreadsheetEditRangePasswordNeededEventArgs : CancellableEventArgs, IWidgetExternalObject
	{
		#region Members
		internal readonly Core.SpreadsheetEditRangePasswordNeededEventArgs _implementation;

		private string _innerPropertyBeingSet;
		#endregion // Members

		#region IWidgetExternalObject Members

		object IWidgetExternalObject.InternalObject { get { return this.Implementation; } }

		#endregion

		#region Internal Constructor

		[SuppressMessage( "Microsoft.Performance", "CA1807:AvoidUnnecessaryStringCreation", MessageId = "Infragistics.Controls.Grids.SpreadsheetEditRangePasswordNeededEventArgs" )]
		internal SpreadsheetEditRangePasswordNeededEventArgs( Core.SpreadsheetEditRangePasswordNeededEventArgs impl )
		{
			_implementation = impl;

			impl.ExternalObject = this;

			// A handler is attached only if the core object raises change notifications. Once
			// attached, it keeps this wrapper reachable for the core object's lifetime.
			var inpc = _implementation as INotifyPropertyChanged;
			if ( inpc != null )
				inpc.PropertyChanged += this.OnImplementation_PropertyChangedImpl;
		}

		#endregion // Internal Constructor

		#region Public members

		internal Core.SpreadsheetEditRangePasswordNeededEventArgs Implementation
		{
			get
			{
				return _implementation;
			}
		}

		#region Ranges

		/// <summary>
		/// A collection of <see cref="WorksheetProtectedRange"/>s that the user is trying to edit.
		/// </summary>
		public Collections.IList<Excel.WorksheetProtectedRange> Ranges
		{
			get
			{
				// Returns the core object's list as is; this getter adds no wrapping or copying of
				// its own.
				return this.Implementation.Ranges;
			}
		}
		#endregion // Ranges

		#endregion // Public members

		#region CopyFromInternalBaseClassInfo
		internal void CopyFromInternalBaseClassInfo(Core.SpreadsheetEditRangePasswordNeededEventArgs other)
		{
			// Brings the core Cancel value into the base class before handlers read it.
			base.Cancel = other.Cancel;
		} 
		#endregion // CopyFromInternalBaseClassInfo

		#region CopyToInternalBaseClassInfo
		internal void CopyToInternalBaseClassInfo(Core.SpreadsheetEditRangePasswordNeededEventArgs other)
		{
			// Sends the handler's Cancel decision back to the core object. Omitting this call
			// leaves the core object unaware of a cancellation.
			other.Cancel = base.Cancel;
		} 
		#endregion // CopyToInternalBaseClassInfo

		#region Private members

		#region OnImplementation_PropertyChangedImpl
		private void OnImplementation_PropertyChangedImpl(object sender, PropertyChangedEventArgs e)
		{
			// Skips the change SetInnerProperty is making. A null name also matches while no set
			// is running.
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
			where T : SpreadsheetEditRangePasswordNeededEventArgs
		{
			var oldValue = d._innerPropertyBeingSet;
			// The previous marker is saved first, so a nested call restores the outer name instead
			// of clearing it.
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

		#region Methods

		#region Unprotect
		/// <summary>
		/// Unprotect the spreadsheet using this string password.
		/// </summary>
		/// <param name="password">Password to try unprotect range with passed in string password.</param>
		public void Unprotect(string password)
		{
			// Hands the plain-text password to the core object, which decides whether the ranges
			// are unprotected.
			this.Implementation.Unprotect(password);
		}
		#endregion // Unprotect

		#region Unprotect<2>
		/// <summary>
		/// Unprotect the spreadsheet using this secured password.
		/// </summary>
		/// <param name="password">Password to try unprotect range with passed in secured password.</param>
		public void Unprotect(System.Security.SecureString password)
		{
			// Same as the string overload, but passes the SecureString through unchanged.
			this.Implementation.Unprotect(password);
		}
		#endregion // Unprotect<2>

		#endregion // Methods
	}
	#endregion // SpreadsheetEditRangePasswordNeededEventArgs
}
