/*
 * Lays out a data-bound section by running its cursors in a fixed order. Summary headers, summary
 * footers and top content run once; then, for each data record, the content headers, footers and
 * details run; bottom content runs after enumeration ends. Every loop checks Canceled, so
 * cancellation stops the work between steps.
 */
namespace Infragistics.Reports.Engine
{
    internal class SectionIteratorProcessor : DataScopeProcessor
    {
        #region Constructors

        internal SectionIteratorProcessor(SectionScope element, IControlProcessorHost host) : base(element, host)
        {
        }

        #endregion

        #region Overridden Methods

        public override Infragistics.Reports.Instance.ReportItem ProcessItem(Rectangle boundaries)
        {
            DataCursor.Open(OpenAction);

            while (SummaryHeadersCursor.HasMore && !Canceled)
                SummaryHeadersCursor.Next(AvailableSpace, HeaderStepAction);

            while (SummaryFootersCursor.HasMore && !Canceled)
                SummaryFootersCursor.Next(AvailableSpace, FooterStepAction);

            while (TopContentCursor.HasMore && !Canceled)
                TopContentCursor.Next(AvailableSpace, StepAction);

            while (DataCursor.HasMore && !Canceled)
            {
                // Applies the current record before its content cursors step, so they work on this
                // record.
                DataCursor.Do(ItemAction);

                while (ContentHeadersCursor.HasMore && !Canceled)
                    ContentHeadersCursor.Next(AvailableSpace, HeaderStepAction);

                while (ContentFootersCursor.HasMore && !Canceled)
                    ContentFootersCursor.Next(AvailableSpace, FooterStepAction);

                while (ContentDetailsCursor.HasMore && !Canceled)
                    ContentDetailsCursor.Next(AvailableSpace, StepAction);

                // On cancel, the data cursor is not advanced and the per-record cursors keep their
                // position.
                if (!Canceled)
                {
                    DataCursor.Next(NextAction);
                    // Restarting lets the next record run its headers, footers and details again
                    // from the start.
                    ContentHeadersCursor.Restart();
                    ContentFootersCursor.Restart();
                    ContentDetailsCursor.Restart();
                }
            }

            EnumerationFinished();

            while (BottomContentCursor.HasMore && !Canceled)
                BottomContentCursor.Next(AvailableSpace, StepAction);

            DataCursor.Close(CloseAction);

            ProcessingStatus = ProcessingStatus.Finished;
            // No instance item is returned here, and the status is marked Finished first.
            return null;
        }

        [ControlProcessorFactory(typeof(SectionGroupIterator))]
        internal static IReportItemProcessor GroupIteratorProcessorFactory(ReportItem item, IControlProcessorHost host)
        {
            // The cast throws InvalidCastException if the item is not a SectionScope.
            return new SectionIteratorProcessor((SectionScope) item, host);
        }

        [ControlProcessorFactory(typeof(SectionIterator))]
        internal static IReportItemProcessor IteratorProcessorFactory(ReportItem item, IControlProcessorHost host)
        {
            return new SectionIteratorProcessor((SectionScope) item, host);
        }

        #endregion
    }
}
