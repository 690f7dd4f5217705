/*
 * Builds the report instance model. It first processes and measures the page header and footer and
 * gives them to the fragments manager. It then walks the body sections through a processing
 * cursor, adding each produced section to the current fragment. Finally it finishes the fragments
 * and removes the report's data sources. Cancellation is checked before each cursor step and
 * before each page section is built. Internal engine exceptions are logged and rethrown unchanged,
 * and all other exceptions are logged and wrapped in an InternalProcessorException.
 */
namespace Infragistics.Reports.Engine.Processing {
	using System;
	using System.ComponentModel.Composition;
	using System.Linq;
	using Infragistics.Reports;
	using Infragistics.Reports.Engine;
	using Infragistics.Reports.Instance;
	using Infragistics.Reports.Logging;
	using Section = Infragistics.Reports.Instance.Section;
	using ReportItem = Infragistics.Reports.Instance.ReportItem;

	[EngineService(typeof( IReportInstanceModelBuilder ))]
	internal class ReportInstanceModelBuilder : ServiceModelFacade<IReportInstanceModelBuilder>, IReportInstanceModelBuilder {

		#region Data Members

		private static readonly ILogger Logger = LogManager.GetLogger(new string[] { "Engine" });

		#endregion // Data Members

		[ImportingConstructor]
		public ReportInstanceModelBuilder(IServiceModelManager serviceModel)
			: base(serviceModel) {
		}

	#region IReportInstanceModelBuilder
		/// <summary>
		/// Build report using the processors
		/// </summary>
		public void BuildReport() {
			try {
				// Process and measure Page Header/Footer
				BuildInit();

				// Only section elements that are not page sections get processors here, because
				// the header and footer were already handled by BuildInit. The query is deferred,
				// so GetProcessor runs only as the cursor enumerates it.
				var processors = from e in ReportModel.ReportDefinition.Sections
								 where BodySection(e)
								 select ControlModel.GetProcessor(e);

				ProcessingCursor cursor = new ProcessingCursor(processors);
				// Each step reads the current available space and passes produced items to
				// StepAction. After cancellation the loop just stops, and BuildDone still runs.
				while (cursor.HasMore == true && Canceled == false) {
					cursor.Next(AvailableSpace, StepAction);
				}

				BuildDone();
			} catch (InternalEngineException e) {
				Logger.Error(LogSR.ReportInstanceModelBuilder_InternalEngineException, e);
				// A bare throw keeps the original stack trace.
				throw;
			} catch (Exception e) {
				Logger.Error(LogSR.ReportInstanceModelBuilder_Exception, e);
				// The wrapped error's message is built from the report definition, not from the
				// caught exception.
				throw new InternalProcessorException(new ReportItemProcessorEngineError(ReportModel.ReportDefinition).Message, e);
			}
		}

		private static bool BodySection(Infragistics.Reports.ReportItem item) {
			// For example, a page header is a SectionElement but also a PageSection, so it returns
			// false and is kept out of the body loop.
			return item is SectionElement && (item is PageSection == false);
		}

		private Rectangle AvailableSpace {
			get {
				return ((IControlProcessorHost)ControlModel).AvailableSpace;
			}
		}

		private bool Canceled {
			get {
				return CancelationStatus.IsCanceled;
			}
		}

		/// <summary>
		/// Prepare data for report processing
		/// </summary>
		private void BuildInit() {
			Section pageHeader = BuildPageSection(ReportModel.PageHeader);
			FragmentsManager.PageHeader = pageHeader;

			Section pageFooter = BuildPageSection(ReportModel.PageFooter);
			FragmentsManager.PageFooter = pageFooter;

			// Validation runs after both page sections are assigned and before they are added to
			// the current fragment.
			FragmentPaginator.Validate();

			// Add normal Page Header/Footer to corresponding Page Header/Footer fragment. The others will be added only if displayed
			FragmentsManager.AddToCurrentFragment(pageHeader);
			FragmentsManager.AddToCurrentFragment(pageFooter);
		}
		
		/// <summary>
		/// Prepare manager
		/// </summary>
		private void BuildDone() {
			FragmentsManager.Finish();
			ReportSession.ProcessingFinished = true;
			DataSourceManager.RemoveReportDataSources();
		}

		/// <summary>
		/// Returns null when there is no definition, when processing is canceled, when the
		/// processor yields something other than a Section, or when the measured section is
		/// invisible. Callers store and add that null as is.
		/// </summary>
		private Section BuildPageSection(PageSection pageSection) {
			if (pageSection == null || CancelationStatus.IsCanceled) {
				return null;
			}

			var processor = ControlModel.GetProcessor(pageSection);
			var pageBarInstance = processor.ProcessItem(AvailableSpace) as Section;
			if (pageBarInstance == null) {
				return null;
			}

			var measurer = ControlModel.GetMeasurer(pageBarInstance);
			// A fresh measuring displacer is attached and told about this instance before
			// MeasureAndRelayout runs.
			measurer.Displacer = new DisplacementManagerForMeasuring();
			measurer.Displacer.NotifyNewInstanceToMeasure(pageBarInstance);
			measurer.MeasureAndRelayout();
			// Visibility is checked only after measuring and relayout.
			if (pageBarInstance.Visible == false) {
				return null;
			}
			// Exactly one flag is true when the definition is a header or footer section subclass.
			pageBarInstance.BelongsToPageHeader = pageSection is PageHeaderSection;
			pageBarInstance.BelongsToPageFooter = pageSection is PageFooterSection;
			return pageBarInstance;
		}

		private void StepAction(ReportItem item, ProcessingStatus processingStatus) {
			if (item == null) {
				return;
			}
			// Items that are not Sections become null through the as cast and are passed on as
			// null.
			FragmentsManager.AddToCurrentFragment(item as Section);
		}
		#endregion IReportInstanceModelBuilder
	}
}
