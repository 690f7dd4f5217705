namespace Infragistics.Reports
{
	/// <summary>
	/// This interface is the basic contract for RTE models.
	/// Define properties for accessing the hierarchical structure of the RTE.
	/// </summary>
	internal interface IHierarchy
	{
		/// <summary>
		/// Parent in the model hierarchy, and its children.
		/// </summary>
		IHierarchy HierarchyParent { get; }

        IReadOnlyObservableCollection<ModelItem> HierarchyChildren { get; }
	}
}
