/*
 * Decides which on-screen records should be processed when auto-sizing fields.
 * AutoSizeFieldSettings pairs an auto-size option with a scope, either taken from a field's
 * resolved values or given directly. RecordsInViewHelper asks the control for the record
 * presenters in view once and caches that list. Both the record array and the visible data blocks
 * are built from this one cached list. ShouldProcessInViewRecord stores one answer per record
 * manager in a table and also keeps the last manager it saw, so consecutive records from the same
 * manager cost a single reference comparison. Nothing in the class clears these caches, so an
 * instance reflects the view at its first use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Licensing;

namespace Infragistics.Windows.DataPresenter
{
	#region AutoSizeFieldSettings struct

	internal struct AutoSizeFieldSettings
	{
		#region Member Variables

		internal FieldAutoSizeOptions Options;
		internal FieldAutoSizeScope Scope;

		#endregion // Member Variables

		#region Constructors

		internal AutoSizeFieldSettings( Field field )
		{
			this.Options = field.AutoSizeOptionsResolved;
			this.Scope = field.AutoSizeScopeResolved;
		}

		internal AutoSizeFieldSettings( FieldAutoSizeOptions options, FieldAutoSizeScope scope )
		{
			this.Options = options;
			this.Scope = scope;
		}					 
								   

		#endregion // Constructors
	} 

	#endregion // AutoSizeFieldSettings struct

	#region RecordsInViewHelper class

	internal class RecordsInViewHelper
	{
		#region Member Variables

		private DataPresenterBase _control;
		private List<RecordPresenter> _recordPresentersInView;
		private Record[] _recordsInView;
		private RecordManager _lastRecordManager;
		private bool _lastShouldProcessResult;
		private Dictionary<RecordManager, bool> _inViewRecordManagerTable;
		private List<VisibleDataBlock> _visibleCells;

		#endregion // Member Variables

		#region Constructor

		internal RecordsInViewHelper( DataPresenterBase control )
		{
			_control = control;
		}

		#endregion // Constructor

		#region Methods

		#region Public/Internal Methods

		internal Record[] GetRecords()
		{
			if ( _recordsInView == null )
				this.CacheRecordsInView();

			return _recordsInView;
		}

		/// <summary>
		/// The fieldInfos affect only the first call for each manager; later calls for that manager
		/// return the stored answer even if different fields are passed. For example, with records
		/// A1, A2 and then B1, A1 computes the answer for A, A2 reuses it through
		/// _lastRecordManager, and B1 checks the table.
		/// </summary>
		internal bool ShouldProcessInViewRecord( Record record, IList<AutoSizeFieldHelper.FieldInfo> fieldInfos )
		{
			RecordManager rm = record.RecordManager;
			if ( _lastRecordManager != rm )
			{
				if ( _inViewRecordManagerTable == null )
					_inViewRecordManagerTable = new Dictionary<RecordManager, bool>();

				// On a hit, TryGetValue writes the cached answer straight into
				// _lastShouldProcessResult.
				if ( !_inViewRecordManagerTable.TryGetValue( rm, out _lastShouldProcessResult ) )
				{
					bool result = this.ShouldProcessRecordManager( rm, fieldInfos );
					_inViewRecordManagerTable[ rm ] = _lastShouldProcessResult = result;
				}

				_lastRecordManager = rm;
			}
			return _lastShouldProcessResult;
		}

		#endregion // Public/Internal Methods

		#region Private Methods

		private void CacheRecordsInView()
		{
			List<RecordPresenter> rps = this.GetRecordPresentersInView();
			Record[] records = new Record[ rps.Count ];
			// Keeps presenter order, with one record per presenter.
			for ( int i = 0; i < rps.Count; i++ )
				records[ i ] = rps[ i ].Record;
			_recordsInView = records;
		}

		private List<RecordPresenter> GetRecordPresentersInView()
		{
			if ( _recordPresentersInView == null )
				_recordPresentersInView = _control.GetRecordPresentersInView( true, true, false, true );
			return _recordPresentersInView;
		}

		private bool ShouldProcessRecordManager( RecordManager rm, IList<AutoSizeFieldHelper.FieldInfo> fieldInfos )
		{
			// Initialize result variable
			bool result = false;

			// Built lazily from the same presenter list as GetRecords, so both views agree.
			if ( _visibleCells == null )
				_visibleCells = VisibleDataBlock.Create( this.GetRecordPresentersInView() );

			// An empty view processes no manager, and this return also guards the _visibleCells[0]
			// access below.
			if ( _visibleCells.Count == 0 )
				return false;

			int i, count;

			// Only the first block belonging to rm is examined, because the outer break ends the
			// loop whether or not a field matched.
			for ( i = 0, count = _visibleCells.Count; i < count; i++ )
				if ( _visibleCells[ i ].RecordManager == rm )
				{
					foreach ( AutoSizeFieldHelper.FieldInfo fi in fieldInfos )
					{
						if ( _visibleCells[ i ].Fields.Contains( fi.Field ) )
						{
							result = true;
							break;
						}
					}

					break;
				}

			// First check the result. If its true we don't need to do any more checking
			if ( result )
				return true;

			// The presenter comes from the first visible block's manager, not from rm.
			DataPresenterBase dp = _visibleCells[ 0 ].RecordManager.DataPresenter;

			// Optimization - if we are not loaded into a tree view the rest of what we do in this method
			// is not necessary
			if ( dp == null || !dp.IsTreeView )
				// Return false since we haven't found a match yet and the rest of the algorithm isn't necessary
				return false;

			// The fallback repeats the block search but matches each field's MappedTreeField, so a
			// field counts when its tree mapping is visible.
			for ( i = 0, count = _visibleCells.Count; i < count; i++ )
				if ( _visibleCells[ i ].RecordManager == rm )
				{
					foreach ( AutoSizeFieldHelper.FieldInfo fi in fieldInfos )
					{
						Field mappedTreeField = fi.Field.MappedTreeField;
						if ( mappedTreeField != null && _visibleCells[ i ].Fields.Contains( mappedTreeField ) )
						{
							result = true;
							break;
						}
					}

					break;
				}

			return result;
		}

		#endregion // Private Methods

		#endregion // Methods
	}
	#endregion // RecordsInViewHelper class
}
