/*
 * Expands one TableScope of a table by splitting the scope's child elements into seven ordered
 * groups and draining each group through a processing cursor while the scope's data context is
 * open. The constructor first finds the edges of the repeating header and footer runs, then sorts
 * the children into groups by type and position. ProcessItem returns null: instances reach the
 * parent TableProcessor only through the step actions, which mark headers and footers and attach a
 * dot-separated path relative to the parent.
 */
namespace Infragistics.Reports.Engine
{
    using Infragistics.Reports;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents table processor for DataScope control.
    /// </summary>
    internal class TableProcessorForDataScope : IReportItemProcessor
    {
        #region Constructor

        /// <summary>
        /// Creates new TableProcessorForDataScope instance.
        /// </summary>
        /// <param name="tableProcessor">Parent table processor.</param>
        /// <param name="tableScope">Source data table.</param>
        /// <param name="host">Related report part processing host.</param>
        internal TableProcessorForDataScope(TableProcessor tableProcessor, TableScope tableScope, IControlProcessorHost host)
        {
            this.TableProcessor = tableProcessor;
            this.Scope = tableScope;
            this.Host = host;

            this.DataCursor = new DataCursor();

            // Positions in this snapshot are the indices that SearchHeadersAndFooters records and
            // the position-aware predicates compare against, so it must be filled before that
            // search runs.
            this.ScopeElements = this.Scope.Children.ToArray();
            this.SearchHeadersAndFooters();

            // The indexed Where overload passes each element's position to the predicate, and each
            // match is mapped to its processor by the parent. A summary row that is neither a
            // TableSummaryHeaderRow nor a TableSummaryFooterRow matches none of the seven
            // predicates.
            this.SummaryHeadersCursor = new ProcessingCursor(this.ScopeElements.Where(this.IsSummaryHeader).Select(this.TableProcessor.GetProcessor));
            this.SummaryFootersCursor = new ProcessingCursor(this.ScopeElements.Where(this.IsSummaryFooter).Select(this.TableProcessor.GetProcessor));
            this.TopContentCursor = new ProcessingCursor(this.ScopeElements.Where(this.IsTopContent).Select(this.TableProcessor.GetProcessor));
            this.BottomContentCursor = new ProcessingCursor(this.ScopeElements.Where(this.IsBottomContent).Select(this.TableProcessor.GetProcessor));
            this.ContentHeadersCursor = new ProcessingCursor(this.ScopeElements.Where(this.IsBodyHeader).Select(this.TableProcessor.GetProcessor));
            this.ContentFootersCursor = new ProcessingCursor(this.ScopeElements.Where(this.IsBodyFooter).Select(this.TableProcessor.GetProcessor));
            this.ContentDetailsCursor = new ProcessingCursor(this.ScopeElements.Where(this.IsBodyDetail).Select(this.TableProcessor.GetProcessor));
        }

        #endregion Constructor

        #region IReportItemProcessor

        /// <summary>
        /// Gets the processing status.
        /// </summary>
        public ProcessingStatus ProcessingStatus { get; protected set; }

        /// <summary>
        /// Gets the report item definition.
        /// </summary>
        public ReportItem ReportItemDefinition
        {
            get { return this.Table; }
        }

        /// <summary>
        /// Processes ReportItem with provided boundaries.
        /// </summary>
        /// <param name="boundaries">ReportItem boundaries specified in pixels.</param>
        /// <returns>Resulting instance.</returns>
        public virtual Instance.ReportItem ProcessItem(Rectangle boundaries)
        {
            this.DataCursor.Open(this.OpenAction);

            // With no data and HideSummariesWhenNoData set, every group is skipped, including body
            // rows, and only the open and close calls run.
            if (this.DataCursor.HasMore || !this.Scope.HideSummariesWhenNoData)
            {
                // Groups drain in this order: summary headers, summary footers, top content, body
                // headers, body footers, details, bottom content. Every loop also stops once the
                // host reports cancellation.
                while (this.SummaryHeadersCursor.HasMore && !this.Canceled)
                    this.SummaryHeadersCursor.Next(this.RowAvailableSpace, this.HeaderStepAction);

                while (this.SummaryFootersCursor.HasMore && !this.Canceled)
                    this.SummaryFootersCursor.Next(this.RowAvailableSpace, this.FooterStepAction);

                while (this.TopContentCursor.HasMore && !this.Canceled)
                    this.TopContentCursor.Next(this.RowAvailableSpace, this.StepAction);

                while (this.ContentHeadersCursor.HasMore && !this.Canceled)
                    this.ContentHeadersCursor.Next(this.RowAvailableSpace, this.HeaderStepAction);

                while (this.ContentFootersCursor.HasMore && !this.Canceled)
                    this.ContentFootersCursor.Next(this.RowAvailableSpace, this.FooterStepAction);

                // A detail row gets the row-sized area. Any other detail element, such as the
                // nested TableScope that sits between body headers and footers, gets the parent's
                // scope-sized area.
                while (this.ContentDetailsCursor.HasMore && !this.Canceled)
                    this.ContentDetailsCursor.Next(this.ContentDetailsCursor.CurrentProcessor is TableProcessorForRow ? this.RowAvailableSpace : this.ScopeAvailableSpace, this.StepAction);

                while (this.BottomContentCursor.HasMore && !this.Canceled)
                    this.BottomContentCursor.Next(this.RowAvailableSpace, this.StepAction);
            }
            
            this.DataCursor.Close(this.CloseAction);
            this.ProcessingStatus = ProcessingStatus.Finished;
            // The produced instances were already handed to TableProcessor.StepAction inside the
            // loops.
            return null;
        }

        /// <summary>
        /// Cancel current data processing.
        /// </summary>
        public void Cancel()
        {
            this.Host.Cancel();
        }

        /// <summary>
        /// Restarts current data processing.
        /// </summary>
        public void Restart()
        {
            // A canceled run is left as it is. Otherwise all seven cursors rewind and the status
            // returns to Default; the data cursor is reopened by the next ProcessItem call.
            if (!this.Canceled)
            {
                this.SummaryHeadersCursor.Restart();
                this.SummaryFootersCursor.Restart();
                this.TopContentCursor.Restart();
                this.BottomContentCursor.Restart();
                this.ContentHeadersCursor.Restart();
                this.ContentFootersCursor.Restart();
                this.ContentDetailsCursor.Restart();
                this.ProcessingStatus = ProcessingStatus.Default;
            }
        }

        #endregion IReportItemProcessor

        #region Methods

        /// <summary>
        /// A TableSummaryHeaderRow counts as a summary header anywhere up to LastSummaryHeader,
        /// even if it does not repeat itself. When LastSummaryHeader stays -1, every such row
        /// becomes top content instead.
        /// </summary>
        protected bool IsSummaryHeader(ModelItem item, int position)
        {
            return item is TableSummaryHeaderRow && position <= this.LastSummaryHeader;
        }

        protected bool IsSummaryFooter(ModelItem item, int position)
        {
            return item is TableSummaryFooterRow && position >= this.FirstSummaryFooter;
        }

        protected bool IsTopContent(ModelItem item, int position)
        {
            return item is TableSummaryHeaderRow && position > this.LastSummaryHeader;
        }

        protected bool IsBottomContent(ModelItem item, int position)
        {
            return item is TableSummaryFooterRow && position < this.FirstSummaryFooter;
        }

        /// <summary>
        /// This includes non-repeating elements that come before the last repeating one in front of
        /// the first nested TableScope.
        /// </summary>
        protected bool IsBodyHeader(ModelItem item, int position)
        {
            return !(item is TableSummaryRow) && position <= this.LastBodyHeader;
        }

        protected bool IsBodyFooter(ModelItem item, int position)
        {
            return !(item is TableSummaryRow) && position >= this.FirstBodyFooter;
        }

        /// <summary>
        /// The first nested TableScope always lands here, because the search skips it with
        /// continue, so neither body boundary can be set at its index.
        /// </summary>
        protected bool IsBodyDetail(ModelItem item, int position)
        {
            return !(item is TableSummaryRow) && this.LastBodyHeader < position && position < this.FirstBodyFooter;
        }

        /// <summary>
        /// Fills the four boundaries in one pass. Summary rows before the first non-summary element
        /// move LastSummaryHeader to each repeating one, and after that element the first repeating
        /// summary row sets FirstSummaryFooter. Non-summary elements before the first TableScope
        /// move LastBodyHeader to each repeating one, and after it the first repeating one sets
        /// FirstBodyFooter. Example: [S rep, S, R rep, Scope, R rep, S rep] gives 0, 5, 2 and 4.
        /// </summary>
        protected void SearchHeadersAndFooters()
        {
            bool isTableHeadingSearching = true;
            bool isTableFooterSearching = false;

            bool iSummaryScopeSearching = true;
            bool isFooterScopeSearching = false;

            // -1 lies before every index and Length lies after every index. If nothing repeats, no
            // element falls in a header or footer group, and all non-summary elements become
            // details.
            this.LastSummaryHeader = this.LastBodyHeader = -1;
            this.FirstSummaryFooter = this.FirstBodyFooter = this.ScopeElements.Length;

            for (int index = 0; index < this.ScopeElements.Length; index++)
            {
                if (this.ScopeElements[index] is TableSummaryRow)
                {
                    if (isTableHeadingSearching && TableScope.GetRepeatOnEveryPage(this.ScopeElements[index]))
                    {
                        this.LastSummaryHeader = index;
                    }

                    if (isTableFooterSearching && TableScope.GetRepeatOnEveryPage(this.ScopeElements[index]))
                    {
                        this.FirstSummaryFooter = index;
                        isTableFooterSearching = false;
                    }
                }
                else
                {
                    if (isTableHeadingSearching)
                    {
                        isTableHeadingSearching = false;
                        isTableFooterSearching = true;
                    }

                    // Only the first nested TableScope divides body headers from body footers. It
                    // is skipped, so it never counts as a header or footer itself.
                    if (iSummaryScopeSearching && this.ScopeElements[index] is TableScope)
                    {
                        iSummaryScopeSearching = false;
                        isFooterScopeSearching = true;
                        continue;
                    }

                    if (iSummaryScopeSearching && TableScope.GetRepeatOnEveryPage(this.ScopeElements[index]))
                    {
                        this.LastBodyHeader = index;
                    }

                    if (isFooterScopeSearching && TableScope.GetRepeatOnEveryPage(this.ScopeElements[index]))
                    {
                        this.FirstBodyFooter = index;
                        isFooterScopeSearching = false;
                    }
                }
            }
        }

        #endregion Methods

        #region Properties

        protected TableProcessor TableProcessor { get; set; }

        protected TableScope Scope { get; set; }

        protected IControlProcessorHost Host { get; set; }

        protected IDataCursor DataCursor { get; set; }

        protected TableElement[] ScopeElements { get; set; }

        protected int LastSummaryHeader { get; set; }

        protected int FirstSummaryFooter { get; set; }

        protected int LastBodyHeader { get; set; }

        protected int FirstBodyFooter { get; set; }

        protected IProcessingCursor SummaryHeadersCursor { get; set; }

        protected IProcessingCursor SummaryFootersCursor { get; set; }

        protected IProcessingCursor TopContentCursor { get; set; }

        protected IProcessingCursor BottomContentCursor { get; set; }

        protected IProcessingCursor ContentHeadersCursor { get; set; }

        protected IProcessingCursor ContentFootersCursor { get; set; }

        protected IProcessingCursor ContentDetailsCursor { get; set; }

        protected Rectangle RowAvailableSpace { get { return this.TableProcessor.RowAvailableSpace; } }

        protected Rectangle ScopeAvailableSpace { get { return this.TableProcessor.ScopeAvailableSpace; } }

        #endregion Properties

        #region Actions

        protected System.Collections.IEnumerable OpenAction()
        {
            return this.Host.OpenDataContextFor(this.Scope);
        }

        protected void ItemAction(object currentItem)
        {
            this.Host.SetCurrentItem(this.Scope, currentItem);
        }

        protected void NextAction()
        {
            this.Host.IncrementStep();
        }

        protected void EnumerationFinished()
        {
            this.Host.EnumerationFinished();
        }

        protected void CloseAction()
        {
            this.Host.CloseDataContextFor(this.Scope);
        }

        protected void HeaderStepAction(Instance.ReportItem item, ProcessingStatus processingStatus)
        {
            Instance.ControlFlow.SetHeader(item, true);
            this.StepAction(item, processingStatus);
        }

        protected void FooterStepAction(Instance.ReportItem item, ProcessingStatus processingStatus)
        {
            Instance.ControlFlow.SetFooter(item, true);
            this.StepAction(item, processingStatus);
        }

        protected void StepAction(Instance.ReportItem item, ProcessingStatus processingStatus)
        {
            if (item != null)
            {
                // Null items are dropped without reaching the parent. The path is the host's step
                // with the parent's own path prefix removed, joined with dots; for example, step
                // [0, 2, 5, 1] under a parent path of length 2 gives "5.1".
                Instance.ControlFlow.SetPath(item, string.Join(".", this.Path.Skip(this.TableProcessor.Path.Length)));
                this.TableProcessor.StepAction(item, processingStatus);
            }
        }

        #endregion Actions

        #region ReadOnly

        protected bool Canceled { get { return this.Host.IsCanceled; } }

        protected Table Table { get { return this.TableProcessor.Table; } }

        protected int[] Path { get { return this.Host.ProcessingStep; } }

        protected int Depth { get { return this.Path.Length; } }

        protected int Step { get { return this.Path.LastOrDefault(); } }

        #endregion ReadOnly
    }
}
