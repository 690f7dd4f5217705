/*
 * Wraps a core workbook-dirtied event args object and exposes no public data beyond the link to
 * that object. It relays the core's property-change notices to the overridable
 * OnImplementation_PropertyChanged, except a notice named by an active SetInnerProperty call.
 */
using System;


using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Infragistics.Controls.Grids
{
	/// <summary>Provides information about the dirty status of an <see cref="Workbook"/>.</summary>
	public class SpreadsheetWorkbookDirtiedEventArgs : EventArgs, IWidgetExternalObject
	{
		internal readonly Infragistics.Controls.Grids.Core.SpreadsheetWorkbookDirtiedEventArgs _implementation;
		string _innerPropertyBeingSet;

		object IWidgetExternalObject.InternalObject
		{
			get
			{
				return this.Implementation;
			}
		}

		internal SpreadsheetWorkbookDirtiedEventArgs(Infragistics.Controls.Grids.Core.SpreadsheetWorkbookDirtiedEventArgs impl)
		{
			this._implementation = impl;
			impl.ExternalObject = this;

			if (this._implementation is INotifyPropertyChanged)
				((INotifyPropertyChanged)this._implementation).PropertyChanged += new PropertyChangedEventHandler(OnImplementation_PropertyChangedImpl);
		}

		internal Infragistics.Controls.Grids.Core.SpreadsheetWorkbookDirtiedEventArgs Implementation { get { return this._implementation; } }
		void OnImplementation_PropertyChangedImpl(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == this._innerPropertyBeingSet)
				return;

			OnImplementation_PropertyChanged(e.PropertyName);
		}
		/// <summary>
		/// Does nothing here; a subclass can override it to react to the core object's property
		/// changes.
		/// </summary>
		internal virtual void OnImplementation_PropertyChanged(string propertyName) { }

		internal static void SetInnerProperty<T>(
			T d,
			object newValue,
			Action<T, object> setter,
			string propertyName) where T : SpreadsheetWorkbookDirtiedEventArgs
		{
			// Saves the outer name so that nested calls unwind correctly; the new name mutes
			// matching notices raised while the setter runs.
			string oldPropertyBeingSet_ = d._innerPropertyBeingSet;
			d._innerPropertyBeingSet = propertyName;
			try { setter(d, newValue); }
			finally { d._innerPropertyBeingSet = oldPropertyBeingSet_; }
		}

	}

} // end of namespace
