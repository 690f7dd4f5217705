using System;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Reports.Engine
{
	/// <summary>
	/// The control model resolver is acting as an extension to the control model discoverer,
	/// providing a caching mechanism for the results provided by the latter.
	/// </summary>
	internal partial interface IControlModelResolver : IEngineService
	{
		/// <summary>
		/// Returns the corresponding validator for a given <see cref="ReportItem"/> type.
		/// </summary>
		/// <param name="controlType"></param>
		/// <param name="validatorFactory"></param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "Needs to be varchar")]
		Boolean Resolve(Type controlType, out Func<ReportItem, IControlValidatorHost,IReportItemValidator> validatorFactory);

		/// <summary>
		/// Returns the corresponding processor for a given <see cref="ReportItem"/> type.
		/// </summary>
		/// <param name="controlType"></param>
		/// <param name="processorFactory"></param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "Needs to be varchar")]
		Boolean Resolve(Type controlType, out Func<ReportItem, IControlProcessorHost, IReportItemProcessor> processorFactory);

		/// <summary>
		/// Returns the corresponding measurer for a given <see cref="ReportItem"/> type.
		/// </summary>
		/// <param name="controlType"></param>
		/// <param name="measurerFactory"></param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "Needs to be varchar")]
		Boolean Resolve(Type controlType, out Func<Infragistics.Reports.Instance.ReportItem, IControlMeasurerHost, IReportItemMeasurer> measurerFactory);

		/// <summary>
		/// Returns the corresponding paginator for a given <see cref="ReportItem"/> type.
		/// </summary>
		/// <param name="controlType"></param>
		/// <param name="paginatorFactory"></param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "Needs to be varchar")]
		Boolean Resolve(Type controlType, out Func<Infragistics.Reports.Instance.ReportItem, IControlPaginatorHost, IReportItemPaginator> paginatorFactory);
	}
}
