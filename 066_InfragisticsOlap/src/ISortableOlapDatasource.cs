using System.ComponentModel;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
	/// <summary>
	/// Represents an Olap datasource providing fast in-memory sorting of data.
	/// </summary>
	public interface ISortableOlapDatasource
	{
		/// <summary>
		/// Gets a collection of sort descriptions which are currently in effect.
		/// </summary>
		SortDescriptionCollection SortDescriptors { get; }

		/// <summary>
		/// Sorts the data by a specified tuple.
		/// </summary>
		void Sort(ITuple sortedTuple, SortDirection sortDirection, bool removeExistingSortings);
	}
}
