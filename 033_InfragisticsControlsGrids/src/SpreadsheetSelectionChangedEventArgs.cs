/*
 * Wraps a core selection-changed event args object and exposes the pane where the selection
 * changed, converted from the core's pane to its public wrapper on every read. The constructor
 * links the core object back to this wrapper. When the core raises property-change notices, they
 * are routed to the overridable OnImplementation_PropertyChanged. SetInnerProperty silences one
 * property name while its setter runs.
 */
using System;


using System.ComponentModel;
using Infragistics.Controls.Grids.Core;
using System.Runtime.CompilerServices;

namespace Infragistics.Controls.Grids
{
	/// <summary>
	/// Contains information about a change to the selection in a <see cref="SpreadsheetPane"/>.
	/// </summary>
	public class SpreadsheetSelectionChangedEventArgs : EventArgs, IWidgetExternalObject
	{
		#region Private/internal Members

		internal readonly Infragistics.Controls.Grids.Core.SpreadsheetSelectionChangedEventArgs _implementation;
		string _innerPropertyBeingSet;

		#endregion Private/internal Members

		#region IWidgetExternalObject implementation

		object IWidgetExternalObject.InternalObject { get { return this.Implementation; } }

		#endregion //IWidgetExternalObject implementation

		#region Constructor
		internal SpreadsheetSelectionChangedEventArgs(Infragistics.Controls.Grids.Core.SpreadsheetSelectionChangedEventArgs impl)
		{
			this._implementation = impl;
			impl.ExternalObject = this;

			// If the core object does not implement INotifyPropertyChanged, no handler is attached
			// and OnImplementation_PropertyChanged is never called.
			if (this._implementation is INotifyPropertyChanged)
				((INotifyPropertyChanged)this._implementation).PropertyChanged += new PropertyChangedEventHandler(OnImplementation_PropertyChangedImpl);
		}
		#endregion //Constructor

		#region Public Properties

			#region Implementation
		internal Infragistics.Controls.Grids.Core.SpreadsheetSelectionChangedEventArgs Implementation { get { return this._implementation; } }
			#endregion //Implementation	
    
			#region Pane
		/// <summary>
		/// Gets the <see cref="SpreadsheetPane"/> in which the selection change occurred.
		/// </summary>
		public SpreadsheetPane Pane { get { return (SpreadsheetPane)WidgetUtilities.ToExternalObject(this.Implementation.Pane); } }
			#endregion //Pane
    
		#endregion //Public Properties

		void OnImplementation_PropertyChangedImpl(object sender, PropertyChangedEventArgs e)
		{
			// Drops only the notice whose name matches the active SetInnerProperty call: while it
			// runs with "Pane", a "Pane" notice is skipped and any other name still passes.
			if (e.PropertyName == this._innerPropertyBeingSet)
				return;

			OnImplementation_PropertyChanged(e.PropertyName);
		}
		internal virtual void OnImplementation_PropertyChanged(string propertyName) { }

		internal static void SetInnerProperty<T>(
			T d,
			object newValue,
			Action<T, object> setter,
			string propertyName) where T : SpreadsheetSelectionChangedEventArgs
		{
			string oldPropertyBeingSet_ = d._innerPropertyBeingSet;
			d._innerPropertyBeingSet = propertyName;
			// The finally block restores the previous name even if the setter throws, so a nested
			// call hands back the outer name instead of clearing it.
			try { setter(d, newValue); }
			finally { d._innerPropertyBeingSet = oldPropertyBeingSet_; }
		}

	}

} // end of namespace
