namespace Infragistics.Reports
{
	/// <summary>
	/// Resolves the hierarchical parent of a model item.
	/// </summary>
	internal interface IHierarchyResolver
	{
		/// <summary>
		/// Finds the hierarchy parent for an item.
		/// </summary>
		IHierarchy GetHierarchyParentFor(ModelItem item);
	}
}
