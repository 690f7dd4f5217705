using System.ComponentModel;
using System;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
	/// <summary>
	/// Provides communication between Olap XML client (UI) and Olap data source that
	/// is defined by IDataProvider interface and accessed by ViewModel.
	/// </summary>
	public interface IOlapViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// Occurs when LoadCubes method is completed.
		/// </summary>
		event EventHandler<LoadCubesCompletedEventArgs> LoadCubesCompleted;

		/// <summary>
		/// Occurs when LoadMeasuresAsync method is completed.
		/// </summary>
		event EventHandler<AsyncCompletedEventArgs> LoadMeasuresCompleted;

		/// <summary>
		/// Occurs when LoadDimensionsAsync method is completed.
		/// </summary>
		event EventHandler<AsyncCompletedEventArgs> LoadDimensionsCompleted;

		/// <summary>
		/// Occurs when LoadMembersAsync method is completed.
		/// </summary>
		event EventHandler<AsyncCompletedEventArgs> LoadMembersCompleted;

		/// <summary>
		/// Occurs when query is executed.
		/// </summary>
		event EventHandler<ResultChangedEventArgs> ResultChanged;

		/// <summary>
		/// Gets collection of currently available cubes.
		/// </summary>
		OlapElementCollection<ICube> Cubes { get; }

		/// <summary>
		/// Gets or sets currently selected cube.
		/// </summary>
		ICube Cube { get; set; }

		/// <summary>
		/// Gets or sets collection of columns.
		/// </summary>
		AreaItemsCollection Columns { get; set; }

		/// <summary>
		/// Gets or sets collection of rows.
		/// </summary>
		AreaItemsCollection Rows { get; set; }

		/// <summary>
		/// Gets or sets collection of measures.
		/// </summary>
		AreaItemsCollection Measures { get; set; }

		/// <summary>
		/// Gets or sets collection of filters.
		/// </summary>
		AreaItemsCollection Filters { get; set; }

		/// <summary>
		/// Gets measure list viewmodel.
		/// </summary>
		IMeasureListViewModel MeasureListViewModel { get; }

		/// <summary>
		/// Gets query result.
		/// </summary>
		IResult Result { get; }

		/// <summary>
		/// Gets or sets flag that indicates if a hierarchy should be placed in front of perspective in a perspective axis,
		/// which indicates if hierarchy is nested on particular axis or if it is nested as subaxis.
		/// </summary>
		bool ParentInFront { get; set; }

		/// <summary>
		/// Gets or sets a flag that indicates if a olapview should defer its layout updates
		/// by not synchronizing olap layout with olap;s viewmodel.
		/// </summary>
		bool DeferredLayoutUpdate { get; set; }

		/// <summary>
		/// Returns a flag that indicates whether olap view-model is currently busy processing
		/// a query.
		/// </summary>
		bool Processing { get; }

		/// <summary>
		/// Gets the location of the measure list.
		/// </summary>
		MeasureListLocation MeasureListLocation { get; }

		/// <summary>
		/// Gets a flag that indicates whether there are measures that support aggregations.
		/// </summary>
		bool SupportsAggregations { get; }

		/// <summary>
		/// Gets or sets a flag that indicates that changes to Olap data source are suppressed.
		/// </summary>
		bool ChangesSuppressed { get; set; }

		/// <summary>
		/// Loads schema asynchronously.
		/// </summary>
		void LoadSchemaAsync();

		/// <summary>
		/// Fills all members of a level.
		/// </summary>
		void FillMembers(ILevel level);

		/// <summary>
		/// Fills all members child to a member.
		/// </summary>
		void FillMembers(IMember member);

		/// <summary>
		/// Switched axis members, a hierarchy of a member gets switched with another hierarchy.
		/// </summary>
		void SwitchAxisMember(IMember axisMember);

		/// <summary>
		/// Refreshes the result.
		/// </summary>
		void RefreshGrid();

		/// <summary>
		/// Pivots the grid.
		/// </summary>
		void PivotGrid();

		/// <summary>
		/// Cancels query execution.
		/// </summary>
		void CancelExecutionAsync();

		/// <summary>
		/// Creates filter viewmodel.
		/// </summary>
		IFilterViewModel CreateFilterViewModel(IHierarchy hierarchy);

		/// <summary>
		/// Creates measure viewmodel.
		/// </summary>
		IMeasureViewModel CreateMeasureViewModel(IMeasure measure);

		/// <summary>
		/// Sets measure aggregator.
		/// </summary>
		bool SetMeasureAggregator(IMeasureViewModel measureViewModel, MeasureAggregator aggregator);
	}
}
