using System.ComponentModel;
using System.Collections.ObjectModel;
using System;
using Infragistics.Olap.Data;
namespace Infragistics.Olap
{
	/// <summary>
	/// Represents a viewmodel for a member filter.
	/// </summary>
	public interface IFilterViewModel : IAreaItemViewModel, INotifyPropertyChanged
	{
		/// <summary>
		/// Occurs when the LoadFilterMembersAsync method is completed.
		/// </summary>
		event EventHandler<AsyncCompletedEventArgs> LoadFilterMembersCompleted;

		/// <summary>
		/// Gets a read-only collection of filter members.
		/// </summary>
		ReadOnlyObservableCollection<IFilterMember> FilterMembers { get; }

		/// <summary>
		/// Gets the data provider from which the filter obtains its schema and other information.
		/// </summary>
		IDataProvider DataProvider { get; }

		/// <summary>
		/// Gets hierarchy for which the filter is specified.
		/// </summary>
		IHierarchy Hierarchy { get; }

		/// <summary>
		/// Gets a value indicating whether the filter will be added in front of the hierarchy in the axis.
		/// </summary>
		bool ParentInFront { get; set; }

		/// <summary>
		/// Loads the filter members asynchronously.
		/// </summary>
		void LoadFilterMembersAsync();
	}
}
