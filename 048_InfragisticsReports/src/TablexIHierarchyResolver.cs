/*
 * Finds an item's hierarchy parent. A tablix cell maps to its row; anything else maps to the
 * parent section's hierarchy parent, or to null outside a section.
 */
namespace Infragistics.Reports
{
	using Infragistics.Models.Data;
	using Infragistics.Models.Presentation;
	using System.CodeDom.Compiler;
	
	partial class Table
	{
		public IHierarchy GetHierarchyParentFor( ModelItem item )
		{
			if ( !TableExtensions.IsTablixCell( item ) )
			{
				var section = this.Parent as Section;
				if ( section == null )
					return null;
				
				return section.GetHierarchyParent();
			}
			else
			{
				return TableExtensions.GetCellRow( item );
			}
		}
	}
}
