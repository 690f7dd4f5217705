using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Reports.Engine
{
    using Infragistics.Reports.Expressions;

    /// <summary>
    /// Defines the mechanism used to get the processors assigned for the given RTE control model.
    /// </summary>
    internal partial interface IControlProcessorHost
    {
        /// <summary>
        /// Returns a <see cref="IReportItemProcessor"/> instance for the corresponding <see cref="ReportItem"/>.
        /// </summary>
        /// <param name="reportItem">Reference to a target control (project model <see cref="ReportItem"/> instance).</param>
        /// <returns>A processor instance for the given report item.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Method not complex.")]
        IReportItemProcessor GetProcessorFor(ReportItem reportItem);

        IEnumerable OpenDataContextFor(IDataRegion dataRegion);

        void SetCurrentItem(IDataRegion dataRegion, object currentItem);

        Boolean EnumerationStarted { get; }

        void EnumerationFinished();

        void CloseDataContextFor(IDataRegion dataRegion);

        /// <summary>
        /// Current step counters of processing.
        /// </summary>
        Int32[] ProcessingStep { get; }

        void IncrementStep();

        /// <summary>
        /// BackupContext captures the processing context so that RestoreContext can roll back to
        /// it.
        /// </summary>
        IControlProcessorContext BackupContext(IControlProcessorContext context);

        void RestoreContext(IControlProcessorContext context);

        Guid GetReportDataSourceId(IDataRegion dataRegionItem);

        IEnumerable<BindingEngineError> ResolveBindings(IBindable reportItem);

		void Cancel();

		Boolean IsCanceled { get; }

        Rectangle AvailableSpace { get; }
        void AddToCurrentFragment(Infragistics.Reports.Instance.ReportItem item);

        /// <summary>
        /// Blends the color for output.
        /// </summary>
        Color GetAlphaBlendedColor(Color color);
    }
}
