/*
 * Describes one group for the data presenter: its value, description, child counts, tag and owning
 * GroupByRecord. CollectionViewGroupInfo fills those fields from a CollectionViewGroup and reruns
 * Init whenever the group raises PropertyChanged. ReInitialize switches it to a replacement group
 * and resets the child record or group synchronizer of its GroupByRecord. Dispose detaches the
 * handler from the current group.
 */
using System;
using System.Windows.Data;
using System.ComponentModel;
using System.Windows.Threading;

namespace Infragistics.Windows.DataPresenter
{
	#region GroupInfo

	internal class GroupInfo
	{
		#region Constructors & Overrides

		public GroupInfo( )
		{
		}

		/// <summary>
		/// Uses Description when it has non-whitespace text, then the text of Value, and otherwise
		/// the object's type name.
		/// </summary>
		public override string ToString( )
		{
			if ( !string.IsNullOrWhiteSpace( _description ) )
				return _description;

			if ( null != _value )
				return _value.ToString( );

			return base.ToString( );
		}

		#endregion // Constructors & Overrides

		#region Properties

		#region Value

		private object _value;
		public object Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}

		#endregion // Value

		#region ChildGroupCount

		private int _childGroupCount;
		public int ChildGroupCount
		{
			get
			{
				return _childGroupCount;
			}
			set
			{
				_childGroupCount = value;
			}
		}

		#endregion // ChildGroupCount

		#region ChildDataRecordCount

		private int _childDataRecordCount;
		public int ChildDataRecordCount
		{
			get
			{
				return _childDataRecordCount;
			}
			set
			{
				_childDataRecordCount = value;
			}
		}

		#endregion // ChildDataRecordCount

		#region Description

		private string _description;

		/// <summary>
		/// Gets or sets the description of the group as a string
		/// </summary>
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

		#endregion // Description

		#region Tag

		private object _tag;
		public object Tag
		{
			get
			{
				return _tag;
			}
			set
			{
				_tag = value;
			}
		}

		#endregion // Tag

		#region ChildCount

		/// <summary>
		/// A group that has subgroups reports the subgroup count, and any other group reports its
		/// data record count. Example: ChildGroupCount 0 and ChildDataRecordCount 12 gives 12.
		/// </summary>
		internal int ChildCount
		{
			get
			{
				return this.ChildGroupCount > 0 ? this.ChildGroupCount : this.ChildDataRecordCount;
			}
		}

		#endregion // ChildCount

		#region GroupByRecord

		private GroupByRecord _groupByRecord;

		internal GroupByRecord GroupByRecord
		{
			get
			{
				return _groupByRecord;
			}
			set
			{
				_groupByRecord = value;
			}
		}

		#endregion // GroupByRecord

		#endregion // Properties
	}

	#endregion // GroupInfo

	#region CollectionViewGroupInfo internals class

	internal class CollectionViewGroupInfo : GroupInfo
	{
		#region Member Variables

		private CollectionViewGroup _cvg;
		private Action _summaryRefreshPending;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// A null cvg makes Init throw. GroupByRecord is still null at this point, so construction
		/// never queues a summary refresh.
		/// </summary>
		public CollectionViewGroupInfo( CollectionViewGroup cvg )
		{
			_cvg = cvg;
			this.HookUnhook( true );
			this.Init( );
		}

		#endregion // Constructors

		#region Init

		private void Init( )
		{
			this.Value = _cvg.Name;
			this.ChildDataRecordCount = _cvg.ItemCount;
			// Bottom-level groups hold data items rather than subgroups, so their subgroup count
			// is zero.
			this.ChildGroupCount = _cvg.IsBottomLevel ? 0 : _cvg.Items.Count;

			// Only one refresh is pending at a time. The delegate clears _summaryRefreshPending
			// when it runs, so Init calls made before then add nothing, and a call made afterwards
			// queues a new refresh.
			if ( this.GroupByRecord != null && _summaryRefreshPending == null )
			{
				_summaryRefreshPending = delegate( )
				{
					_summaryRefreshPending = null;
					if ( null != this.GroupByRecord )
						this.GroupByRecord.DirtyDescriptionWithSummaries( );
				};

				// The description is dirtied later on the calling thread's dispatcher rather than
				// inside Init. GroupByRecord may have been cleared by then, and the null check
				// inside the delegate covers that case.
				System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke( _summaryRefreshPending, DispatcherPriority.Normal );
			}
		}

		#endregion // Init

		#region ReInitialize

		internal void ReInitialize( CollectionViewGroup cvg )
		{
			// The old group is unhooked before _cvg changes, because HookUnhook acts on whatever
			// _cvg currently holds.
			this.HookUnhook( false );
			_cvg = cvg;
			this.Init( );
			this.HookUnhook( true );

			GroupByRecord gbr = this.GroupByRecord;
			if ( null != gbr )
			{
				RecordCollection childRecords = gbr.ChildRecords;

				DataRecordsSynchronizer drs = childRecords._recordsSynchronizer;
				if ( null != drs )
				{
					// Points the record synchronizer at the new group's items and raises a Reset.
					// Because of the early return, the groups synchronizer is updated only when
					// there is no record synchronizer.
					drs.ReinitializeSource( _cvg.Items );
					drs.OnSource_CollectionChanged( this, GridUtilities.NotifyCollectionChangedEventArgs_Reset );

					return;
				}

				// We need to re-sync the groups collection as well, although it isn't always created when we get groups.
				if ( childRecords._groupsSynchronizer != null )
				{
					childRecords._groupsSynchronizer.ReinitializeSource( _cvg.Items );
					childRecords._groupsSynchronizer.OnSource_CollectionChanged( this, GridUtilities.NotifyCollectionChangedEventArgs_Reset );
				}
			}		
		}

		#endregion // ReInitialize

		#region OnGroupPropertyChanged

		/// <summary>
		/// Any property change, whatever its name, refreshes every copied value.
		/// </summary>
		private void OnGroupPropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			this.Init( );
		}

		#endregion // OnGroupPropertyChanged

		#region Properties

		public CollectionViewGroup CollectionViewGroup
		{
			get
			{
				return _cvg;
			}
		}

		#endregion // Properties

		#region Dispose

		internal void Dispose( )
		{
			this.HookUnhook( false );
		}

		#endregion // Dispose

		#region HookUnhook

		private void HookUnhook( bool hook )
		{
			INotifyPropertyChanged inpc = _cvg as INotifyPropertyChanged;


			if ( null != inpc )
			{
				// Removing with a new delegate works because delegates with the same target and
				// method compare equal.
				if ( hook )
					inpc.PropertyChanged += new PropertyChangedEventHandler( OnGroupPropertyChanged );
				else
					inpc.PropertyChanged -= new PropertyChangedEventHandler( OnGroupPropertyChanged );
			}
		}

		#endregion // HookUnhook
	}

	#endregion // CollectionViewGroupInfo internals class
}
