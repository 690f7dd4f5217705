using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Data;
using System.ComponentModel;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Miscellaneous utility methods.
	/// </summary>
	internal class VUtils
	{
		/// <summary>
		/// Synchronizes the specified RecordCollectionBase with the list of group objects.
		/// </summary>
		/// <param name="groupByRecordsColl">The collection to be synchronized.</param>
		/// <param name="groupObjects">The list of group objects.</param>
		internal static void CreateGroupByRecordsSynchronizerHelper( 
			SortedFieldsToCollectionViewSynchronizer collectionViewSynchronizer,
			RecordCollectionBase groupByRecordsColl, IList<object> groupObjects)
		{
			// if this is a new ObservableCollection object, set up the synchronizer
			//
			if (groupByRecordsColl._groupsSynchronizer == null ||
				groupObjects != groupByRecordsColl._groupsSynchronizer._source ||
				groupByRecordsColl.GroupByField != groupByRecordsColl._groupsSynchronizer._groupByField)
			{
				// need to initialize before synchronizing because the GroupByRecord 
				// ctor references the Field's GroupValueSource
				groupByRecordsColl.InitializeGroupByField();

				Disposable disposable = GetDisposableHelper( groupByRecordsColl );
				
				// if it is not the root record manager then get the synchronizer for that collection
				// and use its Disposable object
				groupByRecordsColl._groupsSynchronizer = new GroupsSynchronizer(
					collectionViewSynchronizer,
					groupByRecordsColl,
					groupObjects,
					disposable); ;

				groupByRecordsColl._groupsSynchronizer.Synchronize();
			}
		}

		internal static Disposable GetDisposableHelper( RecordCollectionBase records )
		{
			RecordCollectionBase parentColl = GridUtilities.GetParentCollection( records );

			// The parent's group synchronizer is preferred, then its record synchronizer. A new
			// Disposable is created only at the root or when the parent has neither.
			Disposable disposable = null != parentColl 
				? parentColl._groupsSynchronizer != null
					? parentColl._groupsSynchronizer._disposable
					: parentColl._recordsSynchronizer != null
						? parentColl._recordsSynchronizer._disposable
						: null
				: null;

			if ( null == disposable )
				disposable = new Disposable( );

			return disposable;
		}

		/// <summary>
		/// Synchronizes the specified RecordCollectionBase with the list of data objects.
		/// </summary>
		/// <param name="dataRecords">The collection to be synchronized.</param>
		/// <param name="dataObjects">The list of data objects.</param>
		internal static void CreateDataRecordsSynchronizerHelper(RecordCollectionBase dataRecords, IList<object> dataObjects)
		{
			// if this is a new ObservableCollection object, set up the synchronizer
			//
			if (dataRecords._recordsSynchronizer == null ||
				dataObjects != dataRecords._recordsSynchronizer._source)
			{
				// TFS#86096 - we need to use the same disposable
				// object the group by record collection does because it can clear it out
				// and this collection can still think its in sync.
				Disposable disposable = GetDisposableHelper( dataRecords );

				dataRecords._recordsSynchronizer = new DataRecordsSynchronizer(
					dataRecords, 
					dataObjects,
					disposable
				);

				dataRecords._recordsSynchronizer.Synchronize();
			}
		}

		/// <summary>
		/// Returns the ICollectionView from the specified record manager;
		/// </summary>
		/// <param name="rm">The record manager</param>
		/// <returns>The ICollectionView if the DataSource of the record manager is an ICollectionView</returns>
		internal static ICollectionView GetCollectionView( RecordManager rm )
		{
			return rm.DataSource as ICollectionView;
		}

		/// <summary>
		/// Returns the source collection items associated with the data source of the specified record manager.
		/// </summary>
		/// <param name="rm">The record manager</param>
		/// <returns>The source collection items associated with the data source of the record manager.</returns>
		internal static IEnumerable GetCollectionViewSourceItems( RecordManager rm )
		{
			ICollectionView view = GetCollectionView( rm );

			if ( null == view )
				return null;

			return view.SourceCollection;
		}

		/// <summary>
		/// Returns the name of the property.
		/// </summary>
		/// <param name="fsd">The FieldSortDescription</param>
		/// <returns>The PropertyName of the FieldSortDescription</returns>
		internal static string GetPropertyName( FieldSortDescription fsd )
		{
			return fsd.FieldName;
		}

		/// <summary>
		/// Returns the name of the field.
		/// </summary>
		/// <param name="field">The Field</param>
		/// <returns>The Name of the Field</returns>
		internal static string GetPropertyName( Field field )
		{
			return field.Name;
		}

		/// <summary>
		/// Returns null for a null or empty name or when no field matches. The first matching field
		/// wins.
		/// </summary>
		internal static Field GetField( FieldLayout fieldLayout, string propertyName )
		{
			if ( ! string.IsNullOrEmpty( propertyName ) )
			{
				foreach ( Field field in fieldLayout.Fields )
				{
					if ( GridUtilities.AreKeysEqual( VUtils.GetPropertyName( field ), propertyName ) )
						return field;
				}
			}

			return null;
		}

		/// <summary>
		/// Creates LinqQueryManager based on the Record Manager.
		/// </summary>
		/// <param name="rm">The record mangager</param>
		/// <param name="useSourceCollection">Indicates if the source collection should be used.</param>		
		/// <returns>LinqQueryManager</returns>
		internal static LinqQueryManager CreateLinqQueryManager( RecordManager rm, bool useSourceCollection )
		{
			ICollectionView view = GetCollectionView( rm );

			// If CollectionView is null, we are getting the collection passed as the data source
			// directly, in which case it must be a IList or IQueryable.
			//
			if ( null != view ) //data source is ICollectionView
			{
				Type t = LinqQueryManager.GetListElementType( view, true );
				if ( null != t )
				{
					// When the source collection is requested but is null, the query falls back to
					// the view itself.
					IEnumerable source = useSourceCollection ? view.SourceCollection : null;
					if ( null == source )
						source = view;

					return new LinqQueryManager( source, t );
				}
			}
			else
			{
				IEnumerable items = rm.DataSource;

				Type t = null != items
                    ? LinqQueryManager.GetListElementType( items, true )
					: null;

				if ( null != t )
					return new LinqQueryManager( items, t );
			}

			return null;
		}
	}
}
