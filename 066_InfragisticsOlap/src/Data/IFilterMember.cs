using System.Collections.ObjectModel;
using System.ComponentModel;
namespace Infragistics.Olap.Data
{
	/// <summary>
	/// Represents filter member for showing in member filter in XmlOlap UI.
	/// </summary>
	public interface IFilterMember : INotifyPropertyChanged
	{
		/// <summary>
		/// Gets member represented by filter member.
		/// </summary>
		IMember Member { get; }

		/// <summary>
		/// Gets child filter members.
		/// </summary>
		ReadOnlyObservableCollection<IFilterMember> FilterMembers { get; }

		/// <summary>
		/// Gets or sets flag indicating if the filter member is expanded.
		/// </summary>
		bool IsExpanded { get; set; }

		/// <summary>
		/// Gets or sets flag indicating if the filter member is selected in filtering.
		/// </summary>
		bool? IsSelected { get; set; }

		/// <summary>
		/// Gets of sets if the filter members are loaded in their child filter members.
		/// </summary>
		bool IsLoaded { get; set; }

		/// <summary>
		/// Gets if the filter member has children.
		/// </summary>
		bool HasChildren { get; }

		/// <summary>
		/// Gets parent filter member.
		/// </summary>
		IFilterMember ParentMember { get; }

		/// <summary>
		/// Gets filter view model holding the filter member.
		/// </summary>
		IFilterViewModel FilterViewModel { get; }

		/// <summary>
		/// Adds a collection of filter members as children of current filter member.
		/// </summary>
		void AddFilterMembers(ObservableCollection<IFilterMember> filterMembers);

		/// <summary>
		/// Clears all the child filter members of the filter member.
		/// </summary>
		void ClearFilterMembers();
	}
}
