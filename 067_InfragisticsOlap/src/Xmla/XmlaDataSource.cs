using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.Threading;

namespace Infragistics.Olap.Xmla
{
	/// <summary>
	/// Data source that reads its schema and cell data over XMLA; the database list is filled by
	/// OnSchemaLoaded, and queries are built from the Rows, Columns, Filters and Measures areas.
	/// </summary>
	public class XmlaDataSource : DataSourceBase
	{
		// Patterns for preloaded and prefiltered members
		private const string PreFilteredMemberGroupsPattern = @"(\{.+?\})?";
		/// <summary>
		/// A single brace group; lazy matching stops at the first closing brace, so nested braces
		/// are not supported.
		/// </summary>
		private const string PreFilteredMemberGroupPattern = @"(\{.+?\})";
		/// <summary>
		/// Matches one or more bracketed name parts joined by optional dots, so "[Date].[Year]" is
		/// matched as one run.
		/// </summary>
		private const string PreLoadedMembersPattern = @"(\[.+?\][\.]?)+";

		/// <summary>
		/// Whether a BuildData operation is working
		/// </summary>
		private bool _buildDataWorking;
		/// <summary>
		/// BuildData EventArgs
		/// </summary>
		private DoWorkEventArgs _buildDataEventArgs;
		/// <summary>
		/// BuildData Exception
		/// </summary>
		private Exception _buildDataException;

		private Data.Xmla.IDatabase _database;
		private OlapElementCollection<Data.Xmla.IDatabase> _databases;

		/// <summary>
		/// Holds a database given by name before the list exists; OnSchemaLoaded swaps it for the
		/// loaded database with the same name.
		/// </summary>
		private Data.Xmla.IDatabase _initialDatabaseValue;
		private bool _databasesLoaded;

		/// <summary>
		/// Default XmlaDataSource constructor.
		/// </summary>
		public XmlaDataSource()
		{
		}

		/// <summary>
		/// Initializes a new instance of the XmlaDataSource class with a custom Xmla data provider.
		/// </summary>
		/// <param name="provider">The xmla data provider.</param>
		public XmlaDataSource(IDataProvider provider)
			: base(provider)
		{
		}

		/// <summary>
		/// Gets or sets a server URI for the specified data provider.
		/// </summary>
		[TypeConverter( typeof( System.UriTypeConverter ))]
		public Uri ServerUri
		{
			get
			{
				if ( ConnectionSettings is XmlaConnectionSettings )
				{
					return ( (XmlaConnectionSettings)ConnectionSettings ).ServerUri;
				}

				return null;
			}
			set
			{
				// Replaces the whole settings object, so any other settings set earlier are
				// dropped, not merged.
				ConnectionSettings = new XmlaConnectionSettings { ServerUri = value };
			}
		}

		/// <summary>
		/// Gets the list of server databases.
		/// </summary>
		public OlapElementCollection<Data.Xmla.IDatabase> Databases
		{
			get
			{
				return _databases;
			}
			private set
			{
				if (_databases != value)
				{
					_databases = value;
					OnPropertyChanged("Databases");
				}
			}
		}

		/// <summary>
		/// Gets or sets the current server database.
		/// </summary>
		[TypeConverter( typeof( StringToDatabaseConverter ))]
		public Data.Xmla.IDatabase Database
		{
			get
			{
				return _database;
			}
			set
			{
				// Until the databases have been loaded
				// this will be used to set the value
				if ( value is StringDatabase )
				{
					_initialDatabaseValue = value;
					return;
				}

				// Set value when databases have been loaded and
				// the value is different from the current database
				if (_database != value && _databasesLoaded )
				{
					_database = value;
					OnPropertyChanged("Database");

					// Setting Database to null clears it without loading cubes.
					if ( _database != null ) LoadCubesAsync( _database.Name );
				}
			}
		}

		/// <summary>
		/// Generates a default database string.
		/// </summary>
		/// <param name="databaseName">The name of the database.</param>
		/// <returns>The database, or null if the name cannot be converted.</returns>
		public static Data.Xmla.IDatabase GenerateInitialDatabase( string databaseName )
		{
			StringToDatabaseConverter converter = new StringToDatabaseConverter();
			if ( converter.CanConvertFrom( null, typeof( string ) ) )
			{
				return (Data.Xmla.IDatabase)(converter.ConvertFrom( null, System.Globalization.CultureInfo.CurrentCulture, databaseName ));
			}

			return null;
		}

		/// <summary>
		/// Gets the current query.
		/// </summary>
		protected Data.IQuery CurrentQuery
		{
			get;
			private set;
		}

		/// <summary>
		/// Expand / collapse the filter member of the axis member
		/// </summary>
		/// <param name="axisMember"></param>
		public override void SwitchAxisMember(Data.IMember axisMember)
		{
			// Rows are searched before Columns, so a member present in both resolves to the Rows
			// entry.
			Data.IFilterMember rootMember = FindParentMember( Rows, axisMember ) ?? FindParentMember( Columns, axisMember );
			if ( rootMember == null ) return;

			bool rowsColumnsFilterMemberExpandingInitialized = false;
			// When the children have not been loaded yet, the query is rebuilt only after the load
			// finishes, because building earlier would use an axis without the new children.
			if ( rootMember.FilterMembers == null )
			{
				rowsColumnsFilterMemberExpandingInitialized = true;

				IFilterViewModel rootMemberFilter = rootMember.FilterViewModel;
				rootMemberFilter.LoadFilterMembersCompleted += ( object sender, AsyncCompletedEventArgs args ) =>
				{
					// The handler is shared by every load on this filter, so only the completion
					// raised for this root member triggers the rebuild.
					if ( rootMember.Equals( args.UserState ) )
					{
						CurrentQuery = XmlaDataProvider.CreateQuery( Filters.ToList(), Rows.ToList(), Columns.ToList(), Measures.ToList(), Cube );

						BuildDataAsync();
					}
				};
			}

			// Expanding is what starts the child load when FilterMembers is null, so the handler
			// must be attached before this line.
			rootMember.IsExpanded = !rootMember.IsExpanded;

			if ( !rowsColumnsFilterMemberExpandingInitialized )
			{
				CurrentQuery = XmlaDataProvider.CreateQuery( Filters.ToList(), Rows.ToList(), Columns.ToList(), Measures.ToList(), Cube );

				BuildDataAsync();
			}
		}

		/// <summary>
		///	Transposes the grid (swaps the columns and rows)
		/// </summary>
		public override void PivotGrid()
		{
			base.PivotGrid();

			if ( CurrentQuery != null )
			{
				// Row and column axes are swapped and the slicer and cube are kept, so the stored
				// query matches the transposed grid.
				CurrentQuery = new Data.Xmla.SqlAnalysisServices2008.Query( CurrentQuery.ColumnAxis, CurrentQuery.RowAxis, CurrentQuery.SlicerAxis, CurrentQuery.Cube );
			}
		}

		/// <summary>
		/// Load metadata from cube and build filter collection
		/// </summary>
		public override void LoadSchemaAsync()
		{
			if (IsSchemaDirty)
			{
				// Cleared first so Database assignments are ignored until OnSchemaLoaded has
				// filled the new list.
				_databasesLoaded = false;
				base.LoadSchemaAsync();
			}
		}

		/// <summary>
		/// Calls PerformQuery to obtain the data to fill the grid and processes the returned data.
		/// </summary>
		/// <param name="backgroundWorker">The owner backgroundWorker</param>
		/// <param name="e">The DoWorkEventArgs</param>
		protected override void BuildDataInternal(BackgroundWorker backgroundWorker, DoWorkEventArgs e)
		{
			// These fields are shared with the completion handler, so only one build at a time may
			// use them.
			_buildDataException = null;
			_buildDataEventArgs = e;
			_buildDataWorking = true;

			XmlaCommand command = OlapContainer<XmlaCommand>.Instance.Resolve( ((XmlaDataProvider)DataProvider).Connection );
			command.ParentInFront = ParentInFront;
			command.ExecuteCommandCompleted += XmlaCommandExecuteCommandCompleted;
			// The call returns at once; the loop below blocks this worker thread until the
			// completion handler clears the flag.
			command.ExecuteCommandAsync( CurrentQuery );

			// Wait for the loading to complete
			while ( _buildDataWorking )
			{
				// Cancellation is checked about every 300 ms, so a cancel can take up to that long
				// to be seen.
				if ( backgroundWorker.CancellationPending )
				{
					// The flag is cleared before the async cancel so a late completion cannot be
					// waited on; its result is discarded.
					_buildDataWorking = false;
					command.ExecuteCommandCompleted -= XmlaCommandExecuteCommandCompleted;
					command.ExecuteCommandCancelAsync();
					return;
				}
				else
				{
					System.Threading.Thread.Sleep( 300 );
				}
			}

			// If there is an exception
			if ( _buildDataException != null )
			{
				// Rethrown on the worker thread so the BackgroundWorker reports it as the error of
				// the build.
				throw _buildDataException;
			}
		}

		/// <summary>
		///	Initialize the query according to the rows, columns etc.
		/// </summary>
		protected override void InitializeQuery()
		{
			Data.IQuery query = XmlaDataProvider.CreateQuery(
				Filters.ToList(),
				Rows.ToList(),
				Columns.ToList(),
				Measures.ToList(),
				Cube );

			if ( CurrentQuery != null )
			{
				Data.IQueryAxis rows = query.RowAxis;
				Data.IQueryAxis columns = query.ColumnAxis;
				Data.IQueryAxis filters = query.SlicerAxis;

				RetainAxisState( rows );
				RetainAxisState( columns );

				// When a query already exists, a new Query object is made from the fresh axes and
				// the current cube rather than reused.
				CurrentQuery = new Data.Xmla.SqlAnalysisServices2008.Query( rows, columns, filters, Cube );
			}
			else
			{
				CurrentQuery = query;
			}

			// The sort descriptors are attached only when there are any, leaving an earlier order
			// in place otherwise.
			if ( SortDescriptors.Count > 0 )
			{
				CurrentQuery.RowsOrderByDescriptor = SortDescriptors;
			}
		}

		/// <summary>
		/// The XmlaCommand ExecuteCommandCompleted handler used by the BuildDataInternal.
		/// </summary>
		/// <param name="sender">The event sender</param>
		/// <param name="e">The ExecuteCommandCompletedEventArgs</param>
		protected void XmlaCommandExecuteCommandCompleted( object sender, ExecuteCommandCompletedEventArgs e )
		{
			// If there is an error
			if ( e.Error != null )
			{
				// On failure no Result is set, only the cancel flag and the stored exception.
				_buildDataEventArgs.Cancel = e.Cancelled;
				_buildDataException = e.Error;
			}
			else
			{
				_buildDataEventArgs.Result = e.Result;
				_buildDataEventArgs.Cancel = e.Cancelled;
			}

			// Must come after the fields above are written, since the waiting loop reads them as
			// soon as this turns false.
			_buildDataWorking = false;
		}

		/// <summary>
		/// Occurs when the cube has been changed
		/// </summary>
		protected override void OnCubeChanged()
		{
			base.OnCubeChanged();
			// Clear sort descriptors after cube changing
			SortDescriptors.Clear();
		}

		/// <summary>
		/// Only a successful, non-empty result replaces Databases; an empty server list leaves the
		/// old list and the loaded flag false.
		/// </summary>
		protected override void OnSchemaLoaded( LoadSchemaCompletedEventArgs e )
		{
			if ( e.Error == null
				&& e.Cancelled == false
				&& e.Result != null )
			{
				ObservableCollection<Data.Xmla.IDatabase> observableDatabases = new ObservableCollection<Data.Xmla.IDatabase>();

				Data.Xmla.SqlAnalysisServices2008.OlapSchema schema = e.Result as Data.Xmla.SqlAnalysisServices2008.OlapSchema;
				// Assumes the result is this concrete schema type; any other type gives null and
				// this loop throws.
				foreach ( Data.Xmla.IDatabase database in schema.Database )
				{
					observableDatabases.Add( database );
				}

				if ( observableDatabases.Count > 0 )
				{
					_databasesLoaded = true;
					Databases = new OlapElementCollection<Data.Xmla.IDatabase>( observableDatabases );

					// The name is matched only when no database is chosen yet, so a user choice is
					// kept across reloads.
					if ( _initialDatabaseValue != null && Database == null )
					{
						// Assigned after _databasesLoaded is true, otherwise the setter would
						// ignore the value.
						Database = Databases[_initialDatabaseValue.Name];
					}
				}
			}
		}

		/// <summary>
		/// Updates the metadata information if the rows/columns/filters collection changes.
		/// </summary>
		/// <param name="args"></param>
		protected override void OnColumnsChanged( NotifyCollectionChangedEventArgs args )
		{
			// Clear sort descriptors after a 
			// columns/rows/filters/measures change
			SortDescriptors.Clear();

			base.OnColumnsChanged( args );
		}

		/// <summary>
		/// Updates the metadata information if the rows/columns/filters collection changes.
		/// </summary>
		/// <param name="args"></param>
		protected override void OnRowsChanged( NotifyCollectionChangedEventArgs args )
		{
			// Clear sort descriptors after a 
			// columns/rows/filters/measures change
			SortDescriptors.Clear();

			base.OnRowsChanged( args );
		}

		/// <summary>
		/// Updates the metadata information if the rows/columns/filters collection changes.
		/// </summary>
		/// <param name="args"></param>
		protected override void OnFiltersChanged( NotifyCollectionChangedEventArgs args )
		{
			// Clear sort descriptors after a 
			// columns/rows/filters/measures change
			SortDescriptors.Clear();

			base.OnFiltersChanged( args );
		}

		/// <summary>
		/// Updates the metadata information if the rows/columns/filters collection changes.
		/// </summary>
		/// <param name="args"></param>
		protected override void OnMeasuresChanged( System.Collections.Specialized.NotifyCollectionChangedEventArgs args )
		{
			// Clear sort descriptors after a 
			// columns/rows/filters/measures change
			SortDescriptors.Clear();

			base.OnMeasuresChanged( args );
		}

		/// <summary>
		/// Fills the hierarchies collection from its initial value.
		/// </summary>
		/// <param name="hierarchiesCollection">The collection to fill.</param>
		protected override void UpdateHierarchiesCollection( AreaItemsCollection hierarchiesCollection )
		{
			// The initial value is a string of hierarchy names, each optionally followed by a
			// brace group, e.g. "[Date].[Year]{[Date].[Year].&[2]}".
			string hierarchies = hierarchiesCollection.InitialValue;

			if ( hierarchies != null )
			{
				MatchCollection hierarchyMatches = Regex.Matches( hierarchies, PreLoadedMembersPattern + PreFilteredMemberGroupsPattern );
				foreach ( Match hierarchyMatch in hierarchyMatches )
				{
					string hierarchyStr = hierarchyMatch.Value;

					// The leading bracket run names the hierarchy; the first brace group, if any,
					// lists its prefiltered members.
					var memberMatch = Regex.Match( hierarchyStr, PreLoadedMembersPattern );
					var hierarchy = ( 
										from d in Cube.Dimensions from h in d.Hierarchies where h.UniqueName == memberMatch.Value select h 
										).FirstOrDefault();

					// If member doesn't exist - maybe it was deleted from cube.
					if ( hierarchy == null ) continue;

					var groupMatch = Regex.Match( hierarchyStr, PreFilteredMemberGroupPattern );

					IFilterViewModel filterViewModel = OlapContainer<IFilterViewModel>.Instance.Resolve( DataProvider.ConnectionSettings, Cube, hierarchy, ParentInFront );
					HasInitializationData = true;

					if ( !String.IsNullOrEmpty( groupMatch.Value ) )
					{
						hierarchiesCollection.Add( filterViewModel );
						// Each match is one member path, bracket parts joined by dots or
						// ampersands.
						var memberMatches = Regex.Matches( groupMatch.Value, @"(\[.+?\][\.]?[&]?)+" );
						foreach ( Match groupMemberMatch in memberMatches )
						{
							// 32 is passed as given to LoadMembers; ResolveMembersChain is called
							// back with each loaded chain.
							DataProvider.LoadMembers( Cube, filterViewModel, groupMemberMatch.Value, 32, ResolveMembersChain );
						}

					}
					else
					{
						// Without a brace group the whole filter is loaded normally with no
						// preselection.
						filterViewModel.LoadFilterMembersAsync();
						hierarchiesCollection.Add( filterViewModel );
					}
				}
			}
		}

		#region [Retain selected items state]

		private static void TryRetainSetState( Data.IQuerySet newSet, IEnumerable<Data.IQuerySet> oldSets )
		{
			Data.IMemberSet newMemberSet = newSet as Data.IMemberSet;
			if ( newMemberSet != null )
			{
				foreach ( Data.IQuerySet oldSet in oldSets )
				{
					Data.IMemberSet oldMemberSet = oldSet as Data.IMemberSet;

					// Check whether the except members collections of both sets are equal
					if ( oldMemberSet != null && CompareMembersCollections( newMemberSet.ExceptMembers, oldMemberSet.ExceptMembers ) )
					{
						foreach ( Data.ITuple tuple in newMemberSet.Tuples )
						{
							TryRetainTupleState( tuple, oldMemberSet );
						}
					}
				}
			}
		}

		private static void TryRetainTupleState( Data.ITuple newTuple, Data.IQuerySet oldSet )
		{
			var newMembers = newTuple.Members;
			if ( newMembers == null ) return;

			foreach ( Data.ITuple tuple in ( (Data.IMemberSet)oldSet ).Tuples )
			{
				var oldMembers = tuple.Members;
				if ( oldMembers == null ) continue;

				foreach ( Data.Xmla.SqlAnalysisServices2008.Member member in newMembers )
				{
					foreach ( Data.IMember oldMember in oldMembers )
					{
						// Here oldMember is actually a hierarchy with Members property (contained childrens for this hierarchy)
						// so members of the oldMember include its childs
						if ( oldMember.Members != null && member.UniqueName == oldMember.UniqueName )
						{
							foreach ( Data.IMember childMember in oldMember.Members )
							{
								XmlaDataProvider.AddMember( member, childMember );
							}
							// Stops after the first matching member, so only one old hierarchy
							// supplies children per new tuple.
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Order-insensitive equality by unique name; two nulls are equal, one null is not.
		/// Duplicates are not counted, so {A,A} equals {A,B}.
		/// </summary>
		private static bool CompareMembersCollections( ICollection<Data.IMember> members1, ICollection<Data.IMember> members2 )
		{
			if ( members1 == null && members2 == null ) return true;
			if ( members1 == null || members2 == null ) return false;
			if ( members1.Count != members2.Count ) return false;

			foreach ( Data.IMember member1 in members1 )
			{
				bool sameMembers = false;
				foreach ( Data.IMember member2 in members2 )
				{
					if ( member1.UniqueName == member2.UniqueName ) sameMembers = true;
				}
				if ( sameMembers == false ) return false;
			}

			return true;
		}

		private void RetainAxisState( Data.IQueryAxis axis )
		{
			List<Data.IQueryAxis> axes = new List<Data.IQueryAxis>();
			axes.Add( CurrentQuery.ColumnAxis );
			axes.Add( CurrentQuery.RowAxis );

			List<Data.IQuerySet> queryAxisSets = new List<Data.IQuerySet>();
			foreach ( Data.IQueryAxis queryAxis in axes )
			{
				if ( queryAxis != null && queryAxis.Sets != null && queryAxis.Sets.Count > 0 )
				{
					queryAxisSets.AddRange( queryAxis.Sets );
				}
			}

			if ( axis != null && axis.Sets != null )
			{
				foreach ( Data.IQuerySet queryAxisSet in axis.Sets )
				{
					TryRetainSetState( queryAxisSet, queryAxisSets );
				}
			}
		}

		#endregion [Retain selected items state]

		/// <summary>
		/// Finds the filter member of the requested member in the area items.
		/// </summary>
		/// <param name="queryAxis"></param>
		/// <param name="requestedMember"></param>
		/// <returns></returns>
		private Data.IFilterMember FindParentMember( IEnumerable<IAreaItemViewModel> queryAxis, Data.IMember requestedMember )
		{
			// Searches the whole filter tree depth-first and returns the first member with the
			// requested unique name.
			foreach ( var axisMember in queryAxis )
			{
				var filter = axisMember as IFilterViewModel;

				if ( filter != null && filter.FilterMembers != null )
				{
					foreach ( Data.IFilterMember filterMember in filter.FilterMembers )
					{
						if ( filterMember.Member.UniqueName == requestedMember.UniqueName )
						{
							return filterMember;
						}
						Data.IFilterMember result = FindParentMember( filterMember.FilterMembers, requestedMember );
						if ( result != null )
						{
							return result;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Finds the filter member of the requested member in the filter members tree.
		/// </summary>
		/// <param name="members"></param>
		/// <param name="requestedMember"></param>
		/// <returns></returns>
		private Data.IFilterMember FindParentMember( IEnumerable<Data.IFilterMember> members, Data.IMember requestedMember )
		{
			if ( members != null )
			{
				foreach ( Data.IFilterMember filterMember in members )
				{
					if ( filterMember.Member.UniqueName == requestedMember.UniqueName )
					{
						return filterMember;
					}
					Data.IFilterMember result = FindParentMember( filterMember.FilterMembers, requestedMember );
					if ( result != null )
					{
						return result;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Pending prefiltered chains per filter; when it empties, the grid is refreshed once.
		/// </summary>
		private readonly Dictionary<IFilterViewModel, List<PrefilteredMemberInfo>> _filterViewModelPreFilteredMembers = new Dictionary<IFilterViewModel, List<PrefilteredMemberInfo>>();

		/// <summary>
		/// Filter members belonging to the {} set which have been deeply loaded have to be resolved properly.
		/// Since the filtered members have child collections, it is required to set property for these collections when
		/// the collection has been loaded.
		/// Method calls a DrillFilterMember and subscribes the FilterViewModel for the rootMember, filling it with subtree of members.
		/// Please note, the rootMember is hierarchy level-deep.
		/// </summary>
		/// <param name="filterViewModel">A FilterViewModel of the first member in the chain.</param>
		/// <param name="rootMember">A root member in the drilled set {}.</param>
		private void ResolveMembersChain( IFilterViewModel filterViewModel, PrefilteredMemberInfo rootMember )
		{
			List<PrefilteredMemberInfo> preFilteredMembers;
			// The first chain for a filter starts the load; later ones are drilled at once when
			// members exist, or queued until they do.
			if ( !_filterViewModelPreFilteredMembers.TryGetValue( filterViewModel, out preFilteredMembers ) )
			{
				preFilteredMembers = new List<PrefilteredMemberInfo>();
				_filterViewModelPreFilteredMembers.Add( filterViewModel, preFilteredMembers );
				preFilteredMembers.Add( rootMember );
				filterViewModel.LoadFilterMembersCompleted += FilterViewModelLoadFilterMembersCompleted;
				filterViewModel.LoadFilterMembersAsync();
			}
			else
			{
				if ( filterViewModel.FilterMembers != null )
				{
					preFilteredMembers.Add( rootMember );
					DrillFilterMember( rootMember, filterViewModel, null );
				}
				else
				{
					preFilteredMembers.Add( rootMember );
				}
			}
		}
		
		private void FilterViewModelLoadFilterMembersCompleted( object sender, AsyncCompletedEventArgs e )
		{
			IFilterViewModel filterViewModel = sender as IFilterViewModel;
			if ( filterViewModel != null )
			{
				// From now on each child load of this filter re-drills all pending chains until
				// they finish.
				filterViewModel.DataProvider.LoadMembersCompleted += FilterViewModelLoadMembersCompleted;
				filterViewModel.LoadFilterMembersCompleted -= FilterViewModelLoadFilterMembersCompleted;

				List<PrefilteredMemberInfo> preFilteredMembers;
				if ( _filterViewModelPreFilteredMembers.TryGetValue( filterViewModel, out preFilteredMembers ) )
				{
					// Iterated backwards because drilling can remove entries from this list.
					for ( int i = preFilteredMembers.Count - 1; i >= 0; i-- )
					{
						PrefilteredMemberInfo rootMember = preFilteredMembers[i];
						DrillFilterMember( rootMember, filterViewModel, null );
					}
				}
			}
		}

		private void FilterViewModelLoadMembersCompleted( object sender, AsyncCompletedEventArgs e )
		{
			Data.IFilterMember filterMember = e.UserState as Data.IFilterMember;
			if ( filterMember != null )
			{
				IFilterViewModel filterViewModel = filterMember.FilterViewModel;

				List<PrefilteredMemberInfo> preFilteredMembers;
				if ( filterViewModel != null && _filterViewModelPreFilteredMembers.TryGetValue( filterViewModel, out preFilteredMembers ) )
				{
					for ( int i = preFilteredMembers.Count - 1; i >=0; i-- )
					{
						PrefilteredMemberInfo rootMember = preFilteredMembers[ i ];
						DrillFilterMember( rootMember, filterViewModel, null );
					}
				}
			}
		}

		private void DrillFilterMember( PrefilteredMemberInfo rootMember, IFilterViewModel filterViewModel,
										Data.IFilterMember parentFilterMember )
		{
			IEnumerable<Data.IFilterMember> members = parentFilterMember == null
														? filterViewModel.FilterMembers
														: parentFilterMember.FilterMembers;

			if ( members != null )
			{
				bool isPreloadedStateSet = false;
				foreach ( Data.IFilterMember filterMember in members )
				{
					if ( filterMember.Member.UniqueName == rootMember.UniqueName )
					{
						// A member not yet loaded and not selected is expanded to load its
						// children; drilling resumes when that load completes.
						if ( filterMember.FilterMembers == null && !rootMember.IsSelected )
						{
							filterMember.IsSelected = false;
							filterMember.IsExpanded = true;
						}
						else if ( rootMember.IsSelected )
						{
							filterMember.IsSelected = true;
							UnsubscribeLoadMembersNotifications( filterViewModel, rootMember );
						}
						else
						{
							// A loaded, unselected member is descended into with the next part of
							// the chain.
							DrillFilterMember( rootMember.Child, filterViewModel, filterMember );
						}
						isPreloadedStateSet = true;
					}
				}

				// If there is no data for the member,
				// then set the parent member as selected
				if ( !isPreloadedStateSet )
				{
					if ( parentFilterMember != null )
					{
						// IsSelected is nullable; a partly selected (null) parent is left
						// unchanged.
						if ( parentFilterMember.IsSelected == false && parentFilterMember.IsSelected != null )
						{
							parentFilterMember.IsSelected = true;
							parentFilterMember.IsExpanded = false;
						}
					}
					UnsubscribeLoadMembersNotifications( filterViewModel, rootMember );
				}
			}
		}

		private void UnsubscribeLoadMembersNotifications( IFilterViewModel filterViewModel, PrefilteredMemberInfo rootMember )
		{
			List<PrefilteredMemberInfo> preFilteredMembers;
			if ( _filterViewModelPreFilteredMembers.TryGetValue( filterViewModel, out preFilteredMembers ) )
			{
				while ( rootMember.Parent != null ) rootMember = rootMember.Parent;

				preFilteredMembers.Remove( rootMember );
				if ( preFilteredMembers.Count == 0 )
				{
					filterViewModel.DataProvider.LoadMembersCompleted -= FilterViewModelLoadMembersCompleted;
					_filterViewModelPreFilteredMembers.Remove( filterViewModel );

					// After all index items are loaded and processed,
					// we can refresh the grid
					if ( _filterViewModelPreFilteredMembers.Count == 0 )
					{
						// Runs only once every filter has finished all its chains.
						RefreshGrid();
					}
				}
			}
		}
	}
}
