using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Models.Data;
using Infragistics.Reports.Instance;

namespace Infragistics.Reports.Engine
{
	internal partial interface IControlModelManager : IServiceModelFacade, IControlValidatorHost, IControlProcessorHost, IControlMeasurerHost, IControlPaginatorHost
	{
		/// <summary>
		/// Registers a new validator with the given control triad
		/// </summary>
		/// <param name="controlType">The type of the RTE control to register validator for</param>
		/// <param name="validatorFactory">Factory function for the validator</param>
		void Register(Type controlType, Func<ReportItem, IControlValidatorHost,IReportItemValidator> validatorFactory);

		/// <summary>
		/// Registers a new processor with the given control triad
		/// </summary>
		/// <param name="controlType">The type of the RTE control to register processor for</param>
		/// <param name="processorFactory">Factory function for the processor</param>
		void Register(Type controlType, Func<ReportItem, IControlProcessorHost, IReportItemProcessor> processorFactory);

		/// <summary>
		/// Registers a new measurer with the given control triad
		/// </summary>
		/// <param name="controlType">The type of the RTE control to register validator for</param>
		/// <param name="measurerFactory">Factory function for the measurer</param>
		void Register(Type controlType, Func<Infragistics.Reports.Instance.ReportItem, IControlMeasurerHost, IReportItemMeasurer> measurerFactory);

		/// <summary>
		/// Registers a new paginator with the given control triad
		/// </summary>
		/// <param name="controlType">The type of the RTE control to register paginator for</param>
		/// <param name="paginatorFactory">Factory function for the paginator</param>
		void Register(Type controlType, Func<Infragistics.Reports.Instance.ReportItem, IControlPaginatorHost, IReportItemPaginator> paginatorFactory);

		/// <summary>
		/// Returns the hosted validator for the given <see cref="ReportItem"/> instance.
		/// </summary>
		/// <param name="reportItem">Reference to a target control (project model <see cref="ReportItem"/> instance).</param>
		/// <returns>The hosted control validator.</returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Method not complex.")]
		IReportItemValidator GetValidator(ReportItem reportItem);

		/// <summary>
		/// Returns the hosted processor for the given <see cref="ReportItem"/> instance.
		/// </summary>
		/// <param name="reportItem">Reference to a target control (project model <see cref="ReportItem"/> instance).</param>
		/// <returns>The hosted control processor.</returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Method not complex.")]
		IReportItemProcessor GetProcessor(ReportItem reportItem);

		/// <summary>
		/// Returns the hosted measurer for the given <see cref="ReportItem"/> instance.
		/// </summary>
		/// <param name="reportItem">Reference to a target control (project model <see cref="ReportItem"/> instance).</param>
		/// <returns>The hosted control measurer.</returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Method not complex.")]
		IReportItemMeasurer GetMeasurer(Infragistics.Reports.Instance.ReportItem reportItem);

		/// <summary>
		/// Returns the hosted paginator for the given <see cref="Infragistics.Reports.Instance.ReportItem"/> instance.
		/// </summary>
		/// <param name="reportItem">Reference to a target control (project model <see cref="ReportItem"/> instance).</param>
		/// <returns>The hosted control paginator.</returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Method not complex.")]
		IReportItemPaginator GetPaginator(Infragistics.Reports.Instance.ReportItem reportItem);
	}
}
