using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// This class helps synchronize the DataRecords in a RecordCollectionBase collection with the 
	/// data objects in a data object list.
	/// </summary>
	internal partial class DataRecordsSynchronizer : ListSynchronizer<object, DataRecord>
	{
		#region Member Variables

		internal readonly RecordCollectionBase _dataRecordsColl;

		#endregion // Member Variables

		#region Constructor

		internal DataRecordsSynchronizer(
			RecordCollectionBase dataRecordsColl,
			IList<object> dataItems,
			Disposable disposable
			) :
			base(dataItems, new Infragistics.CoreUtilities.TypedList<DataRecord>(dataRecordsColl.SparseArray), disposable)
		{
			_dataRecordsColl = dataRecordsColl;
			
			// No dispose callback is given, because data records release nothing when they are
			// removed.
			this.Initialize(
				this.CreateDataRecordCallback,
				InitDataRecordCallback,
				null,
				GetDataObjectFromDataRecord
			);
		} 
		#endregion // Constructor

		#region Callbacks

		/// <summary>
		/// Creates a <see cref="DataRecord"/> from the data in the specified parameter.
		/// </summary>
		/// <param name="dataItem">The data item in the primary source collection.</param>
		/// <returns>The <see cref="DataRecord"/> that was created.</returns>
		private DataRecord CreateDataRecordCallback(object dataItem)
		{
			bool summaryRecordCreated;

			// The summaryRecordCreated result is not used here.
			return DataRecord.Create(_dataRecordsColl, dataItem, false, -1, out summaryRecordCreated );
		}

		private object GetDataObjectFromDataRecord( DataRecord dataRecord )
		{
			return dataRecord.DataItem;
		}

		/// <summary>
		/// Called to initialize the data record ( <see cref="DataRecord.InitializeRecord"/> )
		/// </summary>
		/// <param name="dataRecord">The DataRecord to initialize</param>
		private void InitDataRecordCallback(DataRecord dataRecord)
		{
            dataRecord.FireInitializeRecord();
		}

		#endregion // Callbacks

		#region Base class overrides

		// Display order in card/tile view and current row indicator
		// By design the display order in card/tile view is the order in which the data is bound. Only grouping and sorting 
		// alters display order. However there is some synchronization done anyways for several operations such as 
		// add record, delete record etc... After such a synchronization, since GroupByRecord objects we create here 
		// do not implement IDisposable and therefore will not cache their data views, on synchronization we will recreate 
		// the child view. So we will basically recreate the child view. Normally that's not an issue except in card/tile 
		// view because display order in card/tile view is the order in which records are added instead of the order in 
		// which they are bound.
		// 
		protected override void RaiseDestCollectionEvent( NotifyCollectionChangedEventArgs args )
		{
			// The args are ignored and the record collection raises its own change events. The
			// child view is recreated after each synchronization, which matters in card/tile view,
			// where display order follows the order in which records were added.
			this._dataRecordsColl.RaiseChangeEvents( true );
		}

		#endregion // Base class overrides
	}
}
