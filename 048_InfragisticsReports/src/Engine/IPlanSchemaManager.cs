using System.Collections.Generic;
using Infragistics.Reports.Expressions;

namespace Infragistics.Reports.Engine
{
	/// <summary>
	/// The plan schema manager is used by the processor to plan for model objects.
	/// For a <see cref="DataRegion"/> a plan is necesserary in order to compile its data context, 
	/// filters, sorting and grouping. These needs will be reflected into a <see cref="ReportDataSource"/>.
	/// </summary>
	internal partial interface IPlanSchemaManager : IEngineService
	{
		IEnumerable<IDataProcessingScheme> GetAllSchemas();

		IDataProcessingScheme GetSchema(ReportItem item);
	}
}
