using System.Collections.Generic;
using System;
using Infragistics.Controls.Grids.Core;
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace Infragistics.Controls.Grids
{
	/// <summary>
	/// Represents the selection within the Spreadsheet.
	/// </summary>
    public class SpreadsheetSelection : PropertyChangeNotifierExtended, IWidgetExternalObject
    {
        /// <summary>
        /// Live view over the implementation's range collection: each core range is wrapped in a
        /// new public range, and each public range is unwrapped back to its core range.
        /// </summary>
        private Infragistics.Collections.AdapterNotifyCollection<SpreadsheetCellRange, Infragistics.Controls.Grids.Core.SpreadsheetCellRange> _cellRanges;
        internal readonly Infragistics.Controls.Grids.Core.SpreadsheetSelection _implementation;
        private String _innerPropertyBeingSet;

        #region Public Members
        #region CellRanges
		/// <summary>
		/// Gets the collection of cell ranges.
		/// </summary>
        public IList<SpreadsheetCellRange> CellRanges { get { return _cellRanges; } }
		#endregion //CellRanges
		#endregion //Public Members

        #region Private Members

        private void OnCreateImplementation()
        {
            _cellRanges = new Infragistics.Collections.AdapterNotifyCollection<SpreadsheetCellRange, Infragistics.Controls.Grids.Core.SpreadsheetCellRange>(Implementation.CellRanges, i => new SpreadsheetCellRange(i), w => w.Implementation);
        }

        #region IWidgetExternalObject

        object IWidgetExternalObject.InternalObject { get { return Implementation; } }

        #endregion //IWidgetExternalObject

        private void OnImplementation_PropertyChangedInternal(String propertyName)
        {
            this.OnPropertyChanged(propertyName);
        }//end of OnImplementation_PropertyChangedInternal
        #endregion //Private Members

        #region Constructor

        internal SpreadsheetSelection(Infragistics.Controls.Grids.Core.SpreadsheetSelection impl)
        {
            _implementation = impl;
            // The back-reference is set before events are hooked, so the core object can reach
            // this wrapper from its first notification on.
            impl.ExternalObject = this;

            INotifyPropertyChanged implementation = _implementation;

            // The null check can never fail, because the ExternalObject assignment above already
            // dereferences impl and would have thrown first.
            if (null != implementation)
            {

                implementation.PropertyChanged += OnImplementation_PropertyChangedImpl;
            }

            // This has to run after _implementation is set, because the range adapter reads
            // Implementation.CellRanges.
            this.OnCreateImplementation();
        }
        #endregion //Constructor

        #region Implementation
        /// <summary>
        /// Returns the active cell of the selection.
        /// </summary>
		public SpreadsheetCell ActiveCell
		{
			// Each read wraps the core cell in a new SpreadsheetCell, so two reads give distinct
			// objects.
			get { return new SpreadsheetCell(this.Implementation.ActiveCell); }
		}

		/// <summary>
		/// Returns the zero-based index of the 'current' active cell range.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// <b>ActiveCell</b> returns the one cell within the chosen range which represents the 'focused' cell. The value returned by <b>ActiveCell</b> is guaranteed to return a cell within the chosen range. Only one cell can be focused at a time, and when only one range is selected this property returns zero.
		/// </para>
		/// <para class="body">
		/// <b>ActiveCell</b> provides a SpreadsheetSelection object with the capability to provide multiple selections; the property returns the zero-based index of the 'current' active cell range. This property returns zero when selection is limited to a single range.
		/// </para>
		/// </remarks>
		public int ActiveCellRangeIndex
		{
			get { return this.Implementation.ActiveCellRangeIndex; }
		}

        internal Infragistics.Controls.Grids.Core.SpreadsheetSelection Implementation { get { return _implementation; } }

        #endregion //Implementation

        #region Methods

        #region AddActiveCellRange

        /// <summary>
        /// Adds the specified range as a disjoint for the given active cell.
        /// </summary>
        /// <param name="range">The new range definition</param>
		/// <param name="activeCell">Must point to a value contained by the given range.</param>
        /// <param name="extendRangeForMergedCells">Determines whether the selection range is extended to contain all the cell being merged.</param>
        /// <returns>
        /// Returns true, if the range was actually added. It can return false in one of two situations;
        /// the range is a column/row range and multiple ranges are already selected or the range is completely contained within an existing range.
        /// </returns>
		public bool AddActiveCellRange(SpreadsheetCellRange range, SpreadsheetCell activeCell, bool extendRangeForMergedCells = true)
		{
			return this.Implementation.AddActiveCellRange(range.Implementation, activeCell.Implementation, extendRangeForMergedCells);
		}

        /// <summary>
        /// Adds the specified range to the CellRanges collection.
        /// </summary>
        /// <param name="range">Specifies the new range to be added.</param>
        /// <param name="extendRangeForMergedCells">Determines whether the selection range is extended to contain all the cells being merged.</param>
        /// <remarks>When using this overload of the method the <b>ActiveCellRangeIndex</b> is changed to point to the newly added range and the
        /// <b>ActiveCell</b> associated with the selection is set to the <b>TopRow</b> and <b>LeftColumn</b> of the newly added range.</remarks>
        public void AddCellRange(SpreadsheetCellRange range, bool extendRangeForMergedCells = true)
		{
			this.Implementation.AddCellRange(range.Implementation, extendRangeForMergedCells);
		}

		#endregion //AddActiveCellRange

		#region ClearCellRanges

		/// <summary>
		/// Resets the SpreadsheetSelection object removing all existing cell ranges. This method returns
        /// true if the operation was successful, otherwise it returns false.
		/// </summary>
		/// <returns></returns>
		public bool ClearCellRanges()
		{
			return this.Implementation.ClearCellRanges();
		}
		#endregion //ClearCellRanges

        #endregion //Methods

        #region Implementation_PropertyChanged

        private void OnImplementation_PropertyChangedImpl(Object sender, PropertyChangedEventArgs e)
        {
            // A change raised while this wrapper is itself setting that property is not forwarded
            // again, so listeners get one notification rather than two.
            if (e.PropertyName == _innerPropertyBeingSet)
            {
                return;
            }

            this.OnImplementation_PropertyChanged(e.PropertyName);
        }

        internal virtual void OnImplementation_PropertyChanged(String propertyName)
        {
            this.OnImplementation_PropertyChangedInternal(propertyName);
        }

        #endregion //Implementation_PropertyChanged

        #region Properties

        #region Internal Properties

        #region InnerPropertyBeingSet

        /// <summary>
        /// Marks propertyName as being set while the setter runs, so the echo from the
        /// implementation is suppressed. The earlier value is put back in the finally block, so
        /// nested calls and exceptions leave the marker as it was.
        /// </summary>
        internal static void SetInnerProperty<T>(T d, object newValue, Action<T, object> setter, string propertyName)
            where T : SpreadsheetSelection
        {
            string previousValue = d._innerPropertyBeingSet;
            d._innerPropertyBeingSet = propertyName;
            try
            {
                setter(d, newValue);
            }
            finally
            {
                d._innerPropertyBeingSet = previousValue;
            }
        }

        #endregion //InnerPropertyBeingSet

        #endregion //Internal Properties

        #endregion //Properties

        #region Methods

        #region Public Methods

        #region ReplaceActiveCellRange

        /// <summary>
        /// Replaces the current active <see cref="SpreadsheetCellRange">SpreadsheetCellRange</see>.
        /// </summary>
        /// <param name="range">The new range definition</param>
		/// <param name="activeCell">Must point to a value contained your <b>SpreadsheetCellRange</b>.</param>
        /// <param name="extendRangeForMergedCells">Determines whether the selection range is extended to contain all the cell being merged.</param>
		/// <returns>True if the operation is successful.</returns>
		public bool ReplaceActiveCellRange(SpreadsheetCellRange range, SpreadsheetCell activeCell, bool extendRangeForMergedCells = true)
		{
			return this.Implementation.ReplaceActiveCellRange(range.Implementation, activeCell.Implementation, extendRangeForMergedCells);
		}

		#endregion //ReplaceActiveCellRange

		#region ResetSelection

        /// <summary>
        /// Resets the selection to a new range.
        /// </summary>
        /// <param name="range">The new range definition.</param>
        /// <param name="activeCell">Must point to a value contained your <b>SpreadsheetCellRange</b>.</param>
        /// <param name="extendRangeForMergedCells">Determines whether the selection range is extended to contain all merged cells.</param>
        /// <returns>True if the operation is successful.</returns>
		public bool ResetSelection(SpreadsheetCellRange range, SpreadsheetCell activeCell, bool extendRangeForMergedCells = true)
		{
			return this.Implementation.ResetSelection(range.Implementation, activeCell.Implementation, extendRangeForMergedCells);
		}

		/// <summary>
		/// Resets the selection to multiple ranges.
		/// </summary>
        /// <param name="ranges">The collection of <b>SpreadsheetCellRange</b> objects.</param>
        /// <param name="activeCell">The active cell in the selection.</param>
        /// <param name="newActiveRangeIndex">The index of the new active range.</param>
        /// <param name="extendRangeForMergedCells">Determines whether the selection range is extended to contain all merged cells.</param>
		/// <returns>True if the operation is successful.</returns>
		public bool ResetSelection(SpreadsheetCellRange[] ranges, SpreadsheetCell activeCell, int newActiveRangeIndex, bool extendRangeForMergedCells = true)
		{
			// Each public range is turned into its core range before the call; a null element in
			// ranges fails while being unwrapped.
			return this.Implementation.ResetSelection(System.Runtime.CompilerServices.WidgetUtilities.Convert(ranges, (SpreadsheetCellRange range) => range.Implementation), activeCell.Implementation, newActiveRangeIndex, extendRangeForMergedCells);
		}

		#endregion //ResetSelection

		#region SetActiveCell

		/// <summary>
		/// Sets a new active cell.
		/// </summary>
		public bool SetActiveCell(SpreadsheetCell cell, int? rangeIndex = null)
		{
			// A null rangeIndex is passed through unchanged, and the implementation decides which
			// range the cell belongs to.
			return this.Implementation.SetActiveCell(cell.Implementation, rangeIndex);
		}

		#endregion //SetActiveCell

        #endregion //Public Methods

        #endregion //Methods
    }
}
