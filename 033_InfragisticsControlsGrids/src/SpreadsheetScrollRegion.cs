using System;


using System.ComponentModel;
using Infragistics.Controls.Grids.Core;
using System.Runtime.CompilerServices;
using Infragistics;

namespace Infragistics.Controls.Grids
{
	/// <summary>
	/// Represents a scrollable area within the <see cref="SpreadsheetPane"/>.
	/// </summary>
	public class SpreadsheetScrollRegion : PropertyChangeNotifierExtended, IWidgetExternalObject
	{
		#region Member Variables

		/// <summary>
		/// Internal scroll region every property reads from; set once in the constructor.
		/// </summary>
		internal readonly Infragistics.Controls.Grids.Core.SpreadsheetScrollRegion _implementation;
		/// <summary>
		/// Name of the property currently being set through SetInnerProperty, or null when none is.
		/// </summary>
		string _innerPropertyBeingSet;

		#endregion //Member Variables	
            
		#region IWidgetExternalObject implementation

		object IWidgetExternalObject.InternalObject { get { return this.Implementation; } }

		#endregion //IWidgetExternalObject implementation


		#region External to Implementation Event Handlers

		/// <summary>
		/// Turns an internal change into this object's own PropertyChanged, so bindings see scroll
		/// changes such as StartIndex.
		/// </summary>
		void OnImplementation_PropertyChangedInternal(string propertyName)
		{
			this.OnPropertyChanged(propertyName);
		}

		#endregion //External to Implementation Event Handlers
        
		#region Constructor
		internal SpreadsheetScrollRegion(Infragistics.Controls.Grids.Core.SpreadsheetScrollRegion impl)
		{
			this._implementation = impl;
			// Registers this wrapper on the internal region so a pane's ColumnScrollRegion and
			// RowScrollRegion resolve back to it.
			impl.ExternalObject = this;

			if (this._implementation is INotifyPropertyChanged)
				((INotifyPropertyChanged)this._implementation).PropertyChanged += new PropertyChangedEventHandler(OnImplementation_PropertyChangedImpl);
		}
		#endregion //Constructor
    
		#region Base class overrides

			#region OnImplementation_PropertyChanged
		/// <summary>
		/// Unlike the other wrappers, the default here re-raises the change; an override that does
		/// not call base stops that notification.
		/// </summary>
		internal virtual void OnImplementation_PropertyChanged(string propertyName)
		{
			this.OnImplementation_PropertyChangedInternal(propertyName);
		}
			#endregion //OnImplementation_PropertyChanged
    
		#endregion //Base class overrides

		#region Properties
			#region Public Properties

				#region ActualExtent
				/// <summary>
				/// Gets the viewable area, in pixels, of the scroll region.
				/// </summary>
				public double ActualExtent { get { return this.Implementation.ActualExtent; } }
				#endregion //ActualExtent
            
				#region EndIndex
				/// <summary>
				/// Gets the zero-based index of the last visible row or column in the <see cref="SpreadsheetScrollRegion"/>.
				/// </summary>
				public int EndIndex {get { return this.Implementation.EndIndex; }}
				#endregion //EndIndex
            
				#region Implementation
				internal Infragistics.Controls.Grids.Core.SpreadsheetScrollRegion Implementation { get { return this._implementation; } }
				#endregion //Implementation
            
				#region IsFrozen
				/// <summary>
				/// Returns true if the rows or columns in this <see cref="SpreadsheetScrollRegion"/> are frozen.
				/// </summary>
				public bool IsFrozen
				{
					get { return this.Implementation.IsFrozen; }
				}
				#endregion //IsFrozen

				#region StartIndex
				/// <summary>
				/// Gets the zero-based index of the first row or column in this <see cref="SpreadsheetScrollRegion"/>.
				/// </summary>
				public int StartIndex { get { return this.Implementation.StartIndex; } }
				#endregion //StartIndex

			#endregion Public Properties

		#endregion Properties

		void OnImplementation_PropertyChangedImpl(object sender, PropertyChangedEventArgs e)
		{
			// Drops the notification caused by this wrapper's own write so it is not raised twice.
			if (e.PropertyName == this._innerPropertyBeingSet)
				return;

			OnImplementation_PropertyChanged(e.PropertyName);
		}

		internal static void SetInnerProperty<T>(
			T d,
			object newValue,
			Action<T, object> setter,
			string propertyName) where T : SpreadsheetScrollRegion
        {
            // Restoring the previous name, not null, keeps suppression correct for nested calls;
            // finally restores it even if the setter throws.
            string oldPropertyBeingSet_ = d._innerPropertyBeingSet;
            d._innerPropertyBeingSet = propertyName;
            try { setter(d, newValue); }
            finally { d._innerPropertyBeingSet = oldPropertyBeingSet_; }
        }

	}

} // end of namespace
