/*
 * Wraps a core hyperlink-executing event args object so public code can read the hyperlink and get
 * or set the working directory, both forwarded to that object. The constructor links the two
 * objects both ways and listens for the core's property-change notices. SetInnerProperty can mute
 * one property name while a setter runs. Cancel is held separately on each side and is moved
 * across by the two copy methods.
 */
using System;
using Infragistics.Documents.Excel;
using System.Runtime.CompilerServices;


using System.ComponentModel;

namespace Infragistics.Controls.Grids
{
	/// <summary>Provides information about a hyperlink that is being executed.</summary>
	public class SpreadsheetHyperlinkExecutingEventArgs : Infragistics.CancellableEventArgs, IWidgetExternalObject
	{
		/// <summary>
		/// Core object that holds the event's data; every public property reads or writes through
		/// it.
		/// </summary>
		internal readonly Infragistics.Controls.Grids.Core.SpreadsheetHyperlinkExecutingEventArgs _implementation;
		/// <summary>
		/// Name of the property SetInnerProperty is setting right now, or null when no call is
		/// active; notices with this name are dropped.
		/// </summary>
		string _innerPropertyBeingSet;

		object IWidgetExternalObject.InternalObject
		{
			get
			{
				return this.Implementation;
			}
		}

		internal SpreadsheetHyperlinkExecutingEventArgs(Infragistics.Controls.Grids.Core.SpreadsheetHyperlinkExecutingEventArgs impl)
		{
			this._implementation = impl;
			impl.ExternalObject = this;

			if (this._implementation is INotifyPropertyChanged)
				((INotifyPropertyChanged)this._implementation).PropertyChanged += new PropertyChangedEventHandler(OnImplementation_PropertyChangedImpl);
		}

		/// <summary>
		/// Gets the hyperlink being executed.
		/// </summary>
		public WorksheetHyperlink Hyperlink { get { return this.Implementation.Hyperlink; } }

		internal Infragistics.Controls.Grids.Core.SpreadsheetHyperlinkExecutingEventArgs Implementation { get { return this._implementation; } }

		/// <summary>
		/// Gets or sets the working directory to use when launching the hyperlink.
		/// </summary>
		public string WorkingDirectory { get { return this.Implementation.WorkingDirectory; } set { this.Implementation.WorkingDirectory = value; } }

		internal void CopyFromInternalBaseClassInfo(Infragistics.Controls.Grids.Core.SpreadsheetHyperlinkExecutingEventArgs other)
		{
			// The Cancel read and written here comes from the base class and is a separate value
			// from the core object's Cancel, so it has to be copied in each direction.
			this.Cancel = other.Cancel;
		}
		internal void CopyToInternalBaseClassInfo(Infragistics.Controls.Grids.Core.SpreadsheetHyperlinkExecutingEventArgs other)
		{
			other.Cancel = this.Cancel;
		}
		void OnImplementation_PropertyChangedImpl(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == this._innerPropertyBeingSet)
				return;

			OnImplementation_PropertyChanged(e.PropertyName);
		}
		internal virtual void OnImplementation_PropertyChanged(string propertyName) { }

		internal static void SetInnerProperty<T>(
			T d,
			object newValue,
			Action<T, object> setter,
			string propertyName) where T : SpreadsheetHyperlinkExecutingEventArgs
		{
			string oldPropertyBeingSet_ = d._innerPropertyBeingSet;
			d._innerPropertyBeingSet = propertyName;
			try { setter(d, newValue); }
			finally { d._innerPropertyBeingSet = oldPropertyBeingSet_; }
		}

	}

} // end of namespace
