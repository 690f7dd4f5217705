/*
 * Lays out a data-bound table scope. It opens the data cursor, emits summary headers, footers and
 * top content once, then, for each data item, runs the per-item header, footer and detail cursors
 * before advancing the data and restarting them. Bottom content follows, and the data cursor is
 * closed. Every loop stops once Canceled is set, and the method always returns null, reporting its
 * outcome through ProcessingStatus.
 */
namespace Infragistics.Reports.Engine
{
    using Infragistics.Reports.Instance;

    internal class TableProcessorForIterator : TableProcessorForDataScope
    {
        internal TableProcessorForIterator(TableProcessor processor, Infragistics.Reports.TableScope scope, IControlProcessorHost host)
            : base(processor, scope, host)
        {
        }

        public override Infragistics.Reports.Instance.ReportItem ProcessItem(Rectangle boundaries)
        {
            DataCursor.Open(OpenAction);
            // Summaries and top and bottom content are skipped only when there is no data and the
            // scope hides summaries; the data cursor is still closed.
            if (DataCursor.HasMore || !Scope.HideSummariesWhenNoData)
            {
                while (SummaryHeadersCursor.HasMore && !Canceled)
                    SummaryHeadersCursor.Next(RowAvailableSpace, HeaderStepAction);

                while (SummaryFootersCursor.HasMore && !Canceled)
                    SummaryFootersCursor.Next(RowAvailableSpace, FooterStepAction);

                while (TopContentCursor.HasMore && !Canceled)
                    TopContentCursor.Next(RowAvailableSpace, StepAction);

                while (DataCursor.HasMore && !Canceled)
                {
                    // A negative remaining row height means the previous item overflowed, so the
                    // whole scope aborts.
                    if (RowAvailableSpace.Height < 0)
                    {
                        this.ProcessingStatus = ProcessingStatus.Aborted;
                        return null;
                    }

                    DataCursor.Do(ItemAction);

                    while (ContentHeadersCursor.HasMore && !Canceled)
                        ContentHeadersCursor.Next(RowAvailableSpace, HeaderStepAction);

                    while (ContentFootersCursor.HasMore && !Canceled)
                        ContentFootersCursor.Next(RowAvailableSpace, FooterStepAction);

                    while (ContentDetailsCursor.HasMore && !Canceled)
                    {
                        // Row processors get the row space; any other detail processor gets the
                        // whole scope's space.
                        ContentDetailsCursor.Next(
                            ContentDetailsCursor.CurrentProcessor is TableProcessorForRow ? RowAvailableSpace : ScopeAvailableSpace, 
                            StepAction);

                        if (ContentDetailsCursor.ProcessingStatus == ProcessingStatus.Aborted)
                        {
                            this.ProcessingStatus = ProcessingStatus.Aborted;
                            return null;
                        }
                    }

                    if (!Canceled)
                    {
                        DataCursor.Next(NextAction);
                        // Restarting lets the three content cursors run again for the next data
                        // item.
                        ContentHeadersCursor.Restart();
                        ContentFootersCursor.Restart();
                        ContentDetailsCursor.Restart();
                    }
                }

                EnumerationFinished();

                while (BottomContentCursor.HasMore && !Canceled)
                    BottomContentCursor.Next(RowAvailableSpace, StepAction);
            }

            DataCursor.Close(CloseAction);

            // This is also reached after cancellation.
            this.ProcessingStatus = ProcessingStatus.Processed;
            return null;
        }
    }
}
