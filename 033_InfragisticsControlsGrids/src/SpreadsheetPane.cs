using System;


using System.ComponentModel;
using Infragistics.Controls.Grids.Core;
using Infragistics.Controls.Grids.Primitives;
using System.Runtime.CompilerServices;

namespace Infragistics.Controls.Grids
{
	/// <summary>Represents an abstraction of a pane displaying data in a <see cref="XamSpreadsheet"/> control.</summary>
	/// <remarks>
	/// <para class="body">
	/// A pane is an abstract entity that displays data in various parts of a <see cref="XamSpreadsheet"/>.
	/// </para>
	/// <para class="body">
	/// By default, the <see cref="XamSpreadsheet"/> associates one <see cref="SpreadsheetPane"/> with a <see cref="Worksheet"/>. It is possible
	/// to create custom implementations to define different pane behaviors.
	/// </para>
	/// <para class="body">
	/// Each <see cref="SpreadsheetPane"/> has its own selection, and can be manipulated independently of <see cref="SpreadsheetPane"/> instances
	/// that display different data.
	/// </para>
	/// <para class="body">
	/// It is also possible to create of scenario of different panes displaying the same underlying data, in which case divergences between
	/// pane selection and other characteristics is not synchronized.
	/// </para>
	/// </remarks>
	/// <seealso cref="XamSpreadsheet"/>
	/// <seealso cref="SpreadsheetPaneProvider"/>
	/// <seealso cref="Worksheet"/>
	public class SpreadsheetPane : IWidgetExternalObject
	{
		#region private/internal fields

		/// <summary>
		/// The internal pane that every property and scroll call forwards to; fixed for the life of
		/// the wrapper.
		/// </summary>
		internal readonly Infragistics.Controls.Grids.Core.SpreadsheetPane _implementation;
		/// <summary>
		/// Name of the property being set through SetInnerProperty, used to drop the matching
		/// notification from the internal pane.
		/// </summary>
		string _innerPropertyBeingSet;

		#endregion //private/internal fields	

		#region IWidgetExternalObject implementation

		object IWidgetExternalObject.InternalObject { get { return this.Implementation; } }

		#endregion //IWidgetExternalObject implementation

		#region ctor

		#region ctor public

		internal SpreadsheetPane(Infragistics.Controls.Grids.Core.SpreadsheetPane impl)
		{
			this._implementation = impl;
			// Lets the internal pane map back to this wrapper, which is what
			// WidgetUtilities.ToExternalObject returns for it.
			impl.ExternalObject = this;

			// Panes whose internal object does not raise PropertyChanged simply produce no change
			// callbacks here.
			if (this._implementation is INotifyPropertyChanged)
				((INotifyPropertyChanged)this._implementation).PropertyChanged += new PropertyChangedEventHandler(OnImplementation_PropertyChangedImpl);
		}
		#endregion //ctor public

		#endregion //ctor

		#region public properties

		#region ColumnScrollRegion
		/// <summary>
		/// Gets the scrollable region in the horizontal direction of the <see cref="SpreadsheetPane"/>.
		/// </summary>
		public SpreadsheetColumnScrollRegion ColumnScrollRegion { get { return (SpreadsheetColumnScrollRegion)WidgetUtilities.ToExternalObject(this.Implementation.ColumnScrollRegion); } }
		#endregion //ColumnScrollRegion

		#region Implementation
		internal Infragistics.Controls.Grids.Core.SpreadsheetPane Implementation { get { return this._implementation; } }
		#endregion //Implementation
	
		#region RowScrollRegion
		/// <summary>
		/// Gets the scrollable region in the vertical direction of the <see cref="SpreadsheetPane"/>.
		/// </summary>
		public SpreadsheetRowScrollRegion RowScrollRegion { get { return (SpreadsheetRowScrollRegion)WidgetUtilities.ToExternalObject(this.Implementation.RowScrollRegion); } }
		#endregion //RowScrollRegion
	
		#region Selection
		/// <summary>
		/// Gets the selection model that defines the set of cells selected in the pane.
		/// </summary>
		public SpreadsheetSelection Selection { get { return (SpreadsheetSelection)WidgetUtilities.ToExternalObject(this.Implementation.Selection); } }
		#endregion //Selection
	
		#region VisibleRange
		/// <summary>
		/// Gets a <see cref="SpreadsheetCellRange"/> the represents the range of cell coordinates that are currently visible in the pane.
		/// </summary>
		public SpreadsheetCellRange VisibleRange { get { return new SpreadsheetCellRange(this.Implementation.VisibleRange); } }
		#endregion //VisibleRange

		#endregion //public properties	
	
		#region methods

		/// <summary>
		/// A change raised while this wrapper is setting that same property is ignored to avoid
		/// reporting its own write back.
		/// </summary>
		void OnImplementation_PropertyChangedImpl(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == this._innerPropertyBeingSet)
				return;

			OnImplementation_PropertyChanged(e.PropertyName);
		}
		/// <summary>
		/// Empty by default; subclasses override it to react to changes from the internal pane.
		/// </summary>
		internal virtual void OnImplementation_PropertyChanged(string propertyName) { }


		#region ScrollCellIntoView
		/// <summary>
		/// Scrolls the specified cell into view.
		/// </summary>
		/// <param name="cell">The <see cref="SpreadsheetCell"/> to scroll into view.</param>
		public void ScrollCellIntoView(SpreadsheetCell cell)
		{
			// A null cell throws here, before anything reaches the internal pane.
			this.Implementation.ScrollCellIntoView(cell.Implementation);
		}
		#endregion //ScrollCellIntoView
	
		#region ScrollColumnIntoView
		/// <summary>
		/// Scrolls the specified column index into view.
		/// </summary>
		/// <param name="index">An integer representing the zero-based index of the column to scroll into view.</param>
		public void ScrollColumnIntoView(int index)
		{
			this.Implementation.ScrollColumnIntoView(index);
		}
		#endregion //ScrollColumnIntoView
	
		#region ScrollRangeIntoView
		/// <summary>
		/// Scrolls the first cell of the specified range into view.
		/// </summary>
		/// <param name="range">The range that contains the cell to scroll.</param>
		public void ScrollRangeIntoView(SpreadsheetCellRange range)
		{
			// A null range throws here, before anything reaches the internal pane.
			this.Implementation.ScrollRangeIntoView(range.Implementation);
		}
		#endregion //ScrollRangeIntoView
	
		#region ScrollRowIntoView
		/// <summary>
		/// Scrolls the specified row index into view.
		/// </summary>
		/// <param name="index">An integer representing the zero-based index of the <see cref="Row"/> to scroll into view.</param>
		public void ScrollRowIntoView(int index)
		{
			this.Implementation.ScrollRowIntoView(index);
		}
		#endregion //ScrollRowIntoView

		internal static void SetInnerProperty<T>(
			T d,
			object newValue,
			Action<T, object> setter,
			string propertyName) where T : SpreadsheetPane
		{
			// Save and restore the earlier value so nested sets keep the outer property
			// suppressed; finally resets it even when the setter throws.
			string oldPropertyBeingSet_ = d._innerPropertyBeingSet;
			d._innerPropertyBeingSet = propertyName;
			try { setter(d, newValue); }
			finally { d._innerPropertyBeingSet = oldPropertyBeingSet_; }
		}
		#endregion //methods	
	}

} // end of namespace
