using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Reports.Engine
{
	/// <summary>
	/// The control model discoverer helps discover all the engine components
	/// that targets a specific model control.
	/// E.g.: discoverer.DiscoverProcessor(typeof(Label)) will return the processor for the Label control
	/// defined in the engine (if any)
	/// </summary>
	internal partial interface IControlModelDiscoverer : IEngineService
	{
		/// <summary>
		/// Discovers all exported validators for the given control.
		/// </summary>
		/// <param name="controlType">Model type which we seek a validator for.</param>
		/// <returns>A list of all validator factands for the given <see cref="ReportItem"/> type. (might posibly be empty)</returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Method not complex.")]
		IEnumerable<Lazy<Func<ReportItem, IControlValidatorHost, IReportItemValidator>, IControlFactoryMetadataView>> DiscoverValidator(Type controlType);

		/// <summary>
		/// Discovers all exported processors for the given control.
		/// </summary>
		/// <param name="controlType">Model type which we seek a processor for.</param>
		/// <returns>A list of all processors factands for the given <see cref="ReportItem"/> type. (might posibly be empty)</returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Method not complex.")]
		IEnumerable<Lazy<Func<ReportItem, IControlProcessorHost, IReportItemProcessor>, IControlFactoryMetadataView>> DiscoverProcessor(Type controlType);

		/// <summary>
		/// Discovers all exported measurers for the given control.
		/// </summary>
		/// <param name="controlType">Model type which we seek a measurer for.</param>
		/// <returns>A list of all measurer factands for the given <see cref="ReportItem"/> type. (might posibly be empty)</returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Method not complex.")]
		IEnumerable<Lazy<Func<Infragistics.Reports.Instance.ReportItem, IControlMeasurerHost, IReportItemMeasurer>, IControlFactoryMetadataView>> DiscoverMeasurer(Type controlType);

		/// <summary>
		/// Discovers all exported paginators for the given control.
		/// </summary>
		/// <param name="controlType">Model type which we seek a paginator for.</param>
		/// <returns>A list of all paginator factands for the given <see cref="Instance.ReportItem"/> type. (might posibly be empty)</returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Method not complex.")]
		IEnumerable<Lazy<Func<Infragistics.Reports.Instance.ReportItem, IControlPaginatorHost, IReportItemPaginator>, IControlFactoryMetadataView>> DiscoverPaginator(Type controlType);
	}
}
