/*
 * Exposes the table's hierarchy links: its parent when that parent is an IHierarchy, and the
 * read-only view over Rows set in OnInitialized.
 */
namespace Infragistics.Reports
{
	using Infragistics.Models.Data;
	using Infragistics.Models.Presentation;
	using System.CodeDom.Compiler;

	partial class Table
	{
		public IHierarchy HierarchyParent
		{
			get
			{
				return this.Parent as IHierarchy;
			}
		}
		
		public IReadOnlyObservableCollection<ModelItem> HierarchyChildren
		{
			get;
			private set;
		}
	}
}
