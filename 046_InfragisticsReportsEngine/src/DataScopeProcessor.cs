/*
 * Processes a section scope. Its child sections are sorted, by position and repeat-on-every-page
 * flag, into summary headers and footers, top and bottom summary content, and body headers,
 * footers and details. Each group is wrapped in a processing cursor over child processors obtained
 * from the host. ProcessItem opens the data context and drains the cursors in a fixed order until
 * the host reports cancellation. It adds each produced instance to the host's current fragment,
 * tagged with the host's processing path, and then closes the context. Restart rewinds every
 * cursor for another pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Instance = Infragistics.Reports.Instance;

namespace Infragistics.Reports.Engine
{
	using Model = Infragistics.Reports;

    internal class DataScopeProcessor : IReportItemProcessor
    {
        protected Model.SectionScope Element { get; set; }
        protected IControlProcessorHost Host { get; set; }
        protected IDataCursor DataCursor { get; set; }

        protected SectionElement[] ScopeElements { get; set; }

        /// <summary>
        /// These are index bounds into ScopeElements, set by SearchHeadersAndFooters. A last-header
        /// value of -1 means no repeated header, and a first-footer value of ScopeElements.Length
        /// means no repeated footer.
        /// </summary>
        protected int LastSummaryHeader { get; set; }
        protected int FirstSummaryFooter { get; set; }
        protected int LastBodyHeader { get; set; }
        protected int FirstBodyFooter { get; set; }

        /// <summary>
        /// There is one cursor per classification. Each wraps the processors for the matching
        /// children, in their ScopeElements order.
        /// </summary>
        protected IProcessingCursor SummaryHeadersCursor { get; set; }
        protected IProcessingCursor SummaryFootersCursor { get; set; }
        protected IProcessingCursor TopContentCursor { get; set; }
        protected IProcessingCursor BottomContentCursor { get; set; }
        protected IProcessingCursor ContentHeadersCursor { get; set; }
        protected IProcessingCursor ContentFootersCursor { get; set; }
        protected IProcessingCursor ContentDetailsCursor { get; set; }

        public ProcessingStatus ProcessingStatus { get; protected set; }


        #region .ctor

        internal DataScopeProcessor(Model.SectionScope element, IControlProcessorHost host)
        {
            this.Element = element;
            this.Host = host;

            // ProcessItem opens and closes this cursor around each pass, through OpenAction and
            // CloseAction.
            this.DataCursor = new DataCursor();

            // Children are copied to an array so that the positions the predicates receive are
            // fixed indexes into it.
            this.ScopeElements = this.Element.Children.ToArray<Model.SectionElement>();
            // This must run before the cursors below are built, because every classification
            // predicate reads the bounds it sets.
            SearchHeadersAndFooters();

            // The index-passing Where overload gives each predicate the element's position. Select
            // is deferred, so the host is asked for a processor only when the sequence is
            // enumerated.
            SummaryHeadersCursor = new ProcessingCursor(
                ScopeElements.Where(IsSummaryHeader)
                    .Select(e => Host.GetProcessorFor(e)));
            SummaryFootersCursor = new ProcessingCursor(
                ScopeElements.Where(IsSummaryFooter)
                    .Select(e => Host.GetProcessorFor(e)));

            TopContentCursor = new ProcessingCursor(
                ScopeElements.Where(IsTopContent)
                    .Select(e => Host.GetProcessorFor(e)));
            BottomContentCursor = new ProcessingCursor(
                ScopeElements.Where(IsBottomContent)
                    .Select(e => Host.GetProcessorFor(e)));

            ContentHeadersCursor = new ProcessingCursor(
                ScopeElements.Where(IsBodyHeader)
                    .Select(e => Host.GetProcessorFor(e)));
            ContentFootersCursor = new ProcessingCursor(
                ScopeElements.Where(IsBodyFooter)
                    .Select(e => Host.GetProcessorFor(e)));
            ContentDetailsCursor = new ProcessingCursor(
                ScopeElements.Where(IsBodyDetail)
                    .Select(e => Host.GetProcessorFor(e)));

        }

        #endregion //.ctor


        /// <summary>
        /// Definition of the item processed.
        /// </summary>
        public Model.ReportItem ReportItemDefinition
        {
            get
            {
                return Element;
            }
        }


        /// <summary>
        /// Processes the <see cref="ReportItem"/> and produces the resulting instance of the <see cref="ReportItem"/>.
        /// If the <see cref="ReportItem"/> is a control that requires several steps to finish process, 
        /// this method should return the instance of the control associated with <see cref="ReportItem"/> once.
        /// </summary>
        /// <param name="boundaries">Indicates the boundaries that should not be exceeded by the item processed.</param>
        public virtual Infragistics.Reports.Instance.ReportItem ProcessItem(Rectangle boundaries)
        {
            // Opening runs OpenAction, which asks the host to open the data context for this scope
            // before any child is processed.
            DataCursor.Open(OpenAction);

            // The order is summary headers, summary footers, top content, body headers, body
            // footers, details, then bottom content. All loops test the same host flag, so after a
            // cancellation every remaining loop is skipped.
            while (SummaryHeadersCursor.HasMore && !Canceled)
            {
                // Each Next call passes the host's current available space and a step action that
                // receives the produced instance. The header variant marks that instance as a
                // header.
                SummaryHeadersCursor.Next(AvailableSpace, HeaderStepAction);
            }
            while (SummaryFootersCursor.HasMore && !Canceled)
            {
                SummaryFootersCursor.Next(AvailableSpace, FooterStepAction);
            }

            while (TopContentCursor.HasMore && !Canceled)
            {
                TopContentCursor.Next(AvailableSpace, StepAction);
            }

            while (ContentHeadersCursor.HasMore && !Canceled)
            {
                ContentHeadersCursor.Next(AvailableSpace, HeaderStepAction);
            }
            while (ContentFootersCursor.HasMore && !Canceled)
            {
                ContentFootersCursor.Next(AvailableSpace, FooterStepAction);
            }
            while (ContentDetailsCursor.HasMore && !Canceled)
            {
                ContentDetailsCursor.Next(AvailableSpace, StepAction);
            }

            while (BottomContentCursor.HasMore && !Canceled)
            {
                BottomContentCursor.Next(AvailableSpace, StepAction);
            }

            // The context is closed even after a cancellation, because the loops only stop early
            // and then fall through to here.
            DataCursor.Close(CloseAction);
            // Null is returned because produced instances go to the host through StepAction
            // instead.
            this.ProcessingStatus = ProcessingStatus.Processed;
            return null;
        }


        public void Cancel()
        {
            // Cancellation lives on the host, and the Canceled property reads it back from there.
            this.Host.Cancel();
        }


        public void Restart()
        {
            // After a cancellation Restart does nothing. Otherwise a status other than Ready or
            // Processed fails the precondition before any cursor is rewound.
            if (!this.Canceled)
            {
                DataContract.Precondition(() => this.ProcessingStatus == ProcessingStatus.Ready
                                          || this.ProcessingStatus == ProcessingStatus.Processed, SR.CannotRestartUnfinishedProccessingcursor);
                this.SummaryHeadersCursor.Restart();
                this.SummaryFootersCursor.Restart();
                this.TopContentCursor.Restart();
                this.BottomContentCursor.Restart();
                this.ContentHeadersCursor.Restart();
                this.ContentFootersCursor.Restart();
                this.ContentDetailsCursor.Restart();

                this.ProcessingStatus = ProcessingStatus.Ready;
            }
        }

        #region Factory

        /// <summary>
        /// Registered as the processor factory for SectionScope items; the cast expects the item to
        /// be one.
        /// </summary>
        [ControlProcessorFactory(typeof(Infragistics.Reports.SectionScope))]
        internal static IReportItemProcessor GroupDataScopeProcessorFactory(ReportItem item, IControlProcessorHost host)
        {
            return new DataScopeProcessor((Infragistics.Reports.SectionScope)item, host);
        }

        #endregion //Factory

        #region DataScope Elements Classification

        /// <summary>
        /// Position is the element's index in ScopeElements. A SummaryHeaderSection at or before
        /// LastSummaryHeader is a summary header; one after it is top content.
        /// </summary>
        protected bool IsSummaryHeader(ModelItem item, int position)
        {
            return item is SummaryHeaderSection && position <= LastSummaryHeader;
        }
        protected bool IsSummaryFooter(ModelItem item, int position)
        {
            return item is SummaryFooterSection && position >= FirstSummaryFooter;
        }

        /// <summary>
        /// With no repeated summary header, LastSummaryHeader is -1, so every SummaryHeaderSection
        /// is top content. Footers mirror this around FirstSummaryFooter.
        /// </summary>
        protected bool IsTopContent(ModelItem item, int position)
        {
            return item is SummaryHeaderSection && position > LastSummaryHeader;
        }
        protected bool IsBottomContent(ModelItem item, int position)
        {
            return item is SummaryFooterSection && position < FirstSummaryFooter;
        }

        /// <summary>
        /// Body predicates ignore summary sections. A child at or before LastBodyHeader is a
        /// header, one at or after FirstBodyFooter is a footer, and one strictly between them is a
        /// detail. For example, with LastBodyHeader 1 and FirstBodyFooter 4, positions 2 and 3 are
        /// details.
        /// </summary>
        protected bool IsBodyHeader(ModelItem item, int position)
        {
            return !(item is SummarySection) && position <= LastBodyHeader;
        }
        protected bool IsBodyFooter(ModelItem item, int position)
        {
            return !(item is SummarySection) && position >= FirstBodyFooter;
        }
        protected bool IsBodyDetail(ModelItem item, int position)
        {
            return !(item is SummarySection)
                    && LastBodyHeader < position && position < FirstBodyFooter;
        }
        /// <summary>
        /// Scans the children once, taking summary sections apart from all other children. For
        /// example, [repeated summary, repeated section, section, nested scope, repeated section,
        /// repeated summary] gives LastSummaryHeader 0, LastBodyHeader 1, FirstBodyFooter 4 and
        /// FirstSummaryFooter 5.
        /// </summary>
        protected void SearchHeadersAndFooters()
        {
            bool isSummaryHeader = true;
            bool isSummaryFooter = false;
            bool isHeader = true;
            bool isFooter = false;

            //-1 is not possible position, if it is still value -1 it means there are not headers
            //or footers, and as the the process is not finished until LastSummary is equal to -1
            //the zero position will be never reached.
            this.LastSummaryHeader = -1;
            this.LastBodyHeader = -1;
            //If there are not footers the first footer position will be set to the last content position,
            //and this will be the end position of the process
            this.FirstSummaryFooter = this.ScopeElements.Length;
            this.FirstBodyFooter = this.ScopeElements.Length;

            for (int i = 0; i < this.ScopeElements.Length; i++)
            {
                if (this.ScopeElements[i] is SummarySection)
                {
                    if (isSummaryHeader)
                    {
                        //First summary sections are breaking by stop step action
                        if (Infragistics.Reports.SectionScope.GetRepeatOnEveryPage(this.ScopeElements[i]))
                        {
                            // The last repeated summary section before the first non-summary child
                            // sets the bound, so non-repeated summaries before it also count as
                            // summary headers.
                            this.LastSummaryHeader = i;
                        }
                    }
                    if (isSummaryFooter)
                    {
                        //First repeated section sets the firstFooter position; and then it becomes false;
                        if (Infragistics.Reports.SectionScope.GetRepeatOnEveryPage(this.ScopeElements[i]))
                        {
                            // Only the first repeated summary section after body content starts
                            // the footers; clearing the flag stops later ones from moving the
                            // bound.
                            this.FirstSummaryFooter = i;
                            isSummaryFooter = false;
                        }
                    }
                }
                else
                {
                    if (isSummaryHeader) //When we encounter first non summary element it is not allowed to repeat summaries from now
                    {
                        isSummaryHeader = false;
                        isSummaryFooter = true;
                    }
                    // The first nested scope ends the header run, and that scope falls in the
                    // detail range.
                    if (isHeader && this.ScopeElements[i] is SectionScope) // When we encounter first nested scope it is not allowed any more to repeat headers
                    {
                        isHeader = false;
                        isFooter = true;
                    }
                    else
                    {
                        if (isHeader)
                        {
                            //First repeated sections are breaking by stop step action
                            if (Infragistics.Reports.SectionScope.GetRepeatOnEveryPage(this.ScopeElements[i]))
                            {
                                // The last repeated section before the first nested scope sets the
                                // bound, so earlier non-repeated sections also become headers.
                                this.LastBodyHeader = i;
                            }
                        }
                        if (isFooter)
                        {
                            //First repeated section sets the firstFooter position; and then it becomes false;
                            if (Infragistics.Reports.SectionScope.GetRepeatOnEveryPage(this.ScopeElements[i]))
                            {
                                // The first repeated section after the nested scope starts the
                                // footers, and the bound is not moved again.
                                this.FirstBodyFooter = i;
                                isFooter = false;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        protected IEnumerable OpenAction()
        {
            // The enumerable returned by the host is what the data cursor walks for this scope.
            return Host.OpenDataContextFor(Element);
        }
        protected void ItemAction(Object currentItem)
        {
            Host.SetCurrentItem(Element, currentItem);
        }
        protected void NextAction()
        {
            Host.IncrementStep();
        }
        protected void EnumerationFinished()
        {
            Host.EnumerationFinished();
        }
        protected void CloseAction()
        {
            Host.CloseDataContextFor(Element);
        }

        /// <summary>
        /// Marks the instance as a header, then records it like any other step.
        /// </summary>
        protected void HeaderStepAction(Infragistics.Reports.Instance.ReportItem item, ProcessingStatus processingStatus)
        {
            Instance.ControlFlow.SetHeader(item, true);
            StepAction(item, processingStatus);
        }


        protected void FooterStepAction(Infragistics.Reports.Instance.ReportItem item, ProcessingStatus processingStatus)
        {
            // Marks the instance as a footer, then records it like any other step.
            Instance.ControlFlow.SetFooter(item, true);
            StepAction(item, processingStatus);
        }

        protected void StepAction(Infragistics.Reports.Instance.ReportItem item, ProcessingStatus processingStatus)
        {
            // Null instances are skipped. Otherwise the host's current step path is joined with
            // dots, so {0, 2, 1} becomes "0.2.1", and the instance is then added to the host's
            // current fragment.
            if (item != null)
            {
                Instance.ControlFlow.SetPath(item, String.Join<int>(".", this.Path.ToList()));
                this.Host.AddToCurrentFragment(item);
            }
        }

        protected Rectangle AvailableSpace
        {
            get
            {
                return Host.AvailableSpace;
            }
        }
        protected bool Canceled
        {
            get
            {
                return this.Host.IsCanceled;
            }
        }

        /// <summary>
        /// Path, Depth and Step are read from the host on each access, so they follow the host's
        /// current processing step. Step is the last entry, or 0 when the path is empty.
        /// </summary>
        protected int[] Path
        {
            get
            {
                return this.Host.ProcessingStep;
            }
        }

        protected int Depth
        {
            get
            {
                return this.Path.Length;
            }
        }
        protected int Step
        {
            get
            {
                return this.Path.LastOrDefault();
            }
        }

    }
}
