using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections;
using System.Linq;
using System.Windows.Data;
using System.Windows.Threading;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// This class helps synchronize the groups in a GroupByRecord collection with the 
	/// group objects in a group object list.
	/// </summary>
	internal partial class GroupsSynchronizer : ListSynchronizer<object, GroupByRecord>
	{
		#region Member Variables

		internal readonly RecordCollectionBase _groupByRecordsColl;

		/// <summary>
		/// Holds the Field that the group collection is grouped by.
		/// </summary>
		internal readonly Field _groupByField;

		/// <summary>
		/// The SortedFieldsToCollectionViewSynchronizer that initiated the synchronization
		/// </summary>
		internal readonly SortedFieldsToCollectionViewSynchronizer _collectionViewSynchronizer;

        /// <summary>
        /// We need to keep track of the groupby for expansion state row sync.
        /// </summary>
        int _groupbyVersion;

        /// This is generally the mechanism behind maintaining previous state of expanded groupby records on refresh.
        /// If current dictionary is null or empty, then we create a snapshot of current expansion state.
        /// So even if records get refreshed, we can compare existing view with new view and ensure maintian the
        /// expand/collspase state of groupby records.
        /// **NOTE** that we are using recursive logic to create this Tree structure, because we want to maintain expand state
        /// of groupby records in chronology of groupbyfield order defined in SortedFieldCollection.
        Dictionary<object, IEnumerable> _expandedGroupNameTree;
        /// <summary>
        /// Set when a group object arrives that is neither a GroupInfo nor a CollectionViewGroup;
        /// the next Remove notification is then handled as a Reset, and the flag is cleared on the
        /// dispatcher afterwards.
        /// </summary>
        private bool _treatNextRemoveAsReset;

		#endregion // Member Variables

		#region Constructor

        /// <summary>
        /// Initializes a new object of Type <see cref="GroupsSynchronizer"/>.
        /// </summary>
        /// <param name="collectionViewSynchronizer">The object that is initiating the synchronization</param>
        /// <param name="groupByRecordsColl">The collection of GroupByRecord objects that should be synchronized with the group object collection</param>
        /// <param name="groups">The collection of objects representing groups that the GroupByRecord objects represent.</param>
        /// <param name="disposable">Used to determine if the instance is disposed of</param>
        internal GroupsSynchronizer(
			SortedFieldsToCollectionViewSynchronizer collectionViewSynchronizer,
			RecordCollectionBase groupByRecordsColl,
			IList<object> groups,
			Disposable disposable
			) :
			base(groups, new Infragistics.CoreUtilities.TypedList<GroupByRecord>(groupByRecordsColl.SparseArray), disposable)
		{
            _collectionViewSynchronizer = collectionViewSynchronizer;

			_groupByRecordsColl = groupByRecordsColl;
			_groupByField = _groupByRecordsColl.GroupByField;

			this.Initialize(
				this.CreateGroupByRecordCallback,
				InitGroupByRecordCallback,
				DisposeGroupByRecord,
				GetGroupObjectFromGroupByRecord
			);
        } 
		#endregion // Constructor

		#region Callbacks

		/// <summary>
		/// Creates a <see cref="GroupByRecord"/> for the specified <see cref="object"/> that represents the group.
		/// </summary>
		/// <param name="groupObj">The object that represents the group.</param>
		/// <returns>The <see cref="GroupByRecord"/> that was created.</returns>
		private GroupByRecord CreateGroupByRecordCallback(object groupObj)
		{
			GroupInfo groupInfo = groupObj as GroupInfo;

			if ( groupInfo == null )
			{
				CollectionViewGroup collectionViewGroup = groupObj as CollectionViewGroup;

				if ( collectionViewGroup != null )
					groupInfo = new CollectionViewGroupInfo( collectionViewGroup );
				else
					// TFS74278
					// 
					this._treatNextRemoveAsReset = true;
			}

			GroupByRecord gbr = new GroupByRecord(_groupByRecordsColl.GroupByField, _groupByRecordsColl, groupInfo);

			if (groupInfo != null)
				groupInfo.GroupByRecord = gbr;

			return gbr;
		}

		private object GetGroupObjectFromGroupByRecord( GroupByRecord groupByRecord )
		{
			CollectionViewGroupInfo groupInfo = groupByRecord.CommonValueInternal as CollectionViewGroupInfo;
			if ( groupInfo != null )
				return groupInfo.CollectionViewGroup;

			return groupByRecord.CommonValueInternal;
		}

		private void InitGroupByRecordCallback(GroupByRecord groupByRecord)
		{
            groupByRecord.FireInitializeRecord();
		}

		/// <summary>
		/// Called to dispose the <see cref="GroupByRecord"/> that is in the specified parameter
		/// </summary>
		/// <param name="groupByRecord">The GroupByRecord to dispose of.</param>
		private void DisposeGroupByRecord(GroupByRecord groupByRecord)
		{
			CollectionViewGroupInfo collectionViewGroup = groupByRecord.CommonValueInternal as CollectionViewGroupInfo;

			if ( collectionViewGroup != null )
			{
				collectionViewGroup.Dispose( );

				// Only groups that had children are reported to the record manager after disposal.
				if (collectionViewGroup.ChildCount > 0)
				{
					RecordManager rm = this._groupByRecordsColl.ParentRecordManager;

					if (rm != null)
					{
						rm.OnGroupyByRecordDisposed(groupByRecord);
					}
				}
			}
		}

		#endregion // Callbacks

		#region Base class overrides

		// Display order in card/tile view and current row indicator
		// By design the display order in card/tile view is the order in which the data is bound. Grouping does 
		// not alter the display order. However there is some synchronization done anyways for several operations 
		// such as add record, delete record etc... After such a synchronization, since GroupByRecord objects we 
		// create here do not implement IDisposable and therefore will not cache their data views, on synchronization
		// we will recreate the child view. So we will basically recreate the child view. Normally that's not an
		// issue except in card/tile view because display order in card/tile view is the order in which records
		// are added instead of the order in which they are bound.
		// 
		protected override void RaiseDestCollectionEvent( NotifyCollectionChangedEventArgs args )
		{
			// The args are ignored and the record collection raises its own change events. In
			// card/tile view this recreates the child view after each synchronization.
			this._groupByRecordsColl.RaiseChangeEvents( true );
		}

		// TFS79800
		// 
		protected internal override void OnSource_CollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
		{
			// Let us ensure that GroupDescriptions are synchronized having synchronized with the 
			// group-by records since GroupByRecords get synced indirectly and that GroupByRecords 
			// synchronization could cause the group-by fields to get added to the sort fields collection.
			// 
			if ( null == _disposable || ! _disposable.IsDisposed )
			{
				// Only do this in the case of reset.
				// 
				if ( NotifyCollectionChangedAction.Reset == e.Action
						|| NotifyCollectionChangedAction.Add == e.Action && 0 == _source.Count )
				{
					// If the group descriptions cannot be brought in step, the change is dropped
					// here and the base class never processes it.
					if ( null != this._collectionViewSynchronizer )
					{
						bool syncedSuccessfully = this._collectionViewSynchronizer.EnsureGroupDescriptionsSynchronized( );
						if ( ! syncedSuccessfully )
							return;
					}
				}
			}

			// A Remove is turned into a Reset only while the flag is set. The flag is cleared at
			// Send priority, so a Remove arriving before that dispatcher pass is also treated as a
			// Reset.
			if ( this._treatNextRemoveAsReset && NotifyCollectionChangedAction.Remove == e.Action )
			{
				e = new NotifyCollectionChangedEventArgs( NotifyCollectionChangedAction.Reset );

				Dispatcher.CurrentDispatcher.BeginInvoke( (Action)delegate
				{
					this._treatNextRemoveAsReset = false;
				}, DispatcherPriority.Send );
			}

			base.OnSource_CollectionChanged( sender, e );
		}

		internal override void Synchronize( )
		{
			// TFS75320
			// 
			bool isGroupByRecordsCollMain = this._groupByRecordsColl.ParentRecordManager.GroupsInternal == this._groupByRecordsColl;
			if ( isGroupByRecordsCollMain )
			{
				// TFS 99796
				bool createDictionary = this._expandedGroupNameTree == null || !(this._groupbyVersion == this._groupByField.Owner.GroupByVersion);
				// TFS 99796
				if ( createDictionary )
				{
				// TFS75320
				// Get a snapshot of the current expansion state. Synchronization erases expansion state.
				// 

				this._groupbyVersion = this._groupByField.Owner.GroupByVersion;
				this._expandedGroupNameTree = new Dictionary<object, IEnumerable>( );
				}

				// The snapshot must be taken before base.Synchronize, because synchronization
				// recreates the group-by records and loses their IsExpanded state.
				SnapshoGroupbyExpansionState(this._groupByField.Owner.SortedFields.CountOfGroupByFields, 0, this._expandedGroupNameTree, _groupByRecordsColl);
			}

			base.Synchronize( );

			// TFS75320
			// Now apply any snapshoted expansion state. This is done asynchronously since groupby records get deferred
			// group creation for better perf and thus during synchronization we may not have the data items it has.
			// 
			if ( isGroupByRecordsCollMain )
			{
				// Expansion is reapplied on a later dispatcher pass because group-by records defer
				// creating their children, so the child collections may still be empty right after
				// synchronizing.
				Dispatcher.CurrentDispatcher.BeginInvoke( (Action)delegate
				{
					if ( null != this._expandedGroupNameTree && this._expandedGroupNameTree.Count > 0 )
					{
						this.ProcessGroupbyExpansionStateSnapshot( this._groupByField.Owner.SortedFields.CountOfGroupByFields, 0, this._expandedGroupNameTree, this._groupByRecordsColl );
					}
				} );
			}
		}

		#endregion // Base class overrides

        #region Private Methods

        /// <summary>
        /// Walks one level of the snapshot tree and expands each collapsed group whose
        /// CollectionViewGroup name is a key at that level, then recurses into the children.
        /// Recursion stops at groupbyDepth - 1, the last group-by level, whose entries hold null.
        /// </summary>
        private void ProcessGroupbyExpansionStateSnapshot(int groupbyDepth, int nestingLevel, Dictionary<object, IEnumerable> dictionary, RecordCollectionBase groupByCollection)
        {
            // No need to continue processing if nothing to process
            if (null == dictionary || null == groupByCollection)
                return;

            // Counts down as keys are matched, so the loop can stop once every saved key at this
            // level has been found.
            int matchCount = dictionary.Count;

            foreach (GroupByRecord gbr in groupByCollection)
            {
                // We need to break as soon as the colletion of columns are all found for the current record.
                if (null != gbr && false == gbr.IsExpanded)
                {
                    CollectionViewGroupInfo groupInfo = gbr.CommonValueInternal as CollectionViewGroupInfo;
                    if (groupInfo != null)
                    {
                        object currKey = groupInfo.CollectionViewGroup.Name;
                        if (dictionary.ContainsKey(currKey))
                        {
                            gbr.IsExpanded = true;
                            matchCount--;
                            if (nestingLevel < groupbyDepth - 1)
                            {
                                Dictionary<object, IEnumerable> children = dictionary[currKey] as Dictionary<object, IEnumerable>;
                                ProcessGroupbyExpansionStateSnapshot(groupbyDepth, nestingLevel + 1, children, gbr.ChildRecordsInternal);
                            }
                            if (matchCount == 0)
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records the expanded groups at this level, keyed by group name. Inner levels map to
        /// child dictionaries and the deepest level maps to null. Groups that are now collapsed are
        /// removed, and keys for groups that no longer exist are kept.
        /// </summary>
        private void SnapshoGroupbyExpansionState(int groupbyDepth, int nestingLevel, Dictionary<object, IEnumerable> dictionary, RecordCollectionBase groupByCollection)
        {
            // No need to continue processing if nothing to process
            if (null == dictionary || null == groupByCollection)
                return;

            foreach (GroupByRecord gbr in groupByCollection)
            {
                if (null != gbr)
                {
                    bool dictionaryContainsSameRecord = false;
                    CollectionViewGroupInfo groupInfo = gbr.CommonValueInternal as CollectionViewGroupInfo;
                    if (groupInfo != null)
                    {
                        object currKey = groupInfo.CollectionViewGroup.Name;
                        dictionaryContainsSameRecord = dictionary.ContainsKey(currKey);
                        if (gbr.IsExpanded)
                        {
                            RecordCollectionBase children = null;
                            Dictionary<object, IEnumerable> hashChildren = null;

                            if (nestingLevel < groupbyDepth - 1)
                            {
                                children = gbr.ChildRecordsInternal;
                                // An existing child dictionary is reused, so expanded state saved
                                // in earlier snapshots under this group is kept.
                                if (dictionaryContainsSameRecord)
                                    hashChildren = dictionary[currKey] as Dictionary<object, IEnumerable>;
                                else
                                    hashChildren = new Dictionary<object, IEnumerable>();
                            }

                            // At the last group-by level hashChildren stays null, which marks a
                            // leaf for ProcessGroupbyExpansionStateSnapshot.
                            dictionary[currKey] = hashChildren;

                            if (null != children)
                            {
                                SnapshoGroupbyExpansionState(groupbyDepth, nestingLevel + 1, hashChildren, children);
                            }
                        }
                        else if (dictionaryContainsSameRecord)
                        {
                            dictionary.Remove(currKey);
                        }
                    }
                }
            }
        }

        #endregion // Private Methods
	}
}
