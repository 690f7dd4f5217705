/*
 * Base for paginators that lay out a sequence of child paginators one after another and collect
 * what they split off. Split resets the state to Analizing, and ProcessPaginators then reserves
 * header and footer height. It lets each child in Paginators split into the space left and gathers
 * the pieces in Buffer and BufferHeight until a child stops early or asks for a break. Finished
 * children are then removed, and subclasses implement AppendPart and BuildResult to turn the
 * buffered pieces into the returned items. Buffer, BufferHeight and the pending-break flags
 * persist between Split calls and are shared with subclasses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Models.Data;
using IR = Infragistics.Reports;
using IRI = Infragistics.Reports.Instance;

namespace Infragistics.Reports.Engine
{
    internal abstract  class ComposedPaginatorBase : IReportItemPaginator
    {
        #region Methods

        public abstract bool AppendPart(IR.Instance.ReportItem part, bool lastPart);

        protected abstract List<IR.Instance.ReportItem> BuildResult(out double totalHeight);

        #endregion  // Methods

        #region Properties

        public IRI.ReportItem Item { get; protected set; }

        public PaginatorBuildState BuildState { get; protected set; }

        public PaginatorSplitState SplitState { get; protected set; }

        /// <summary>
        /// Remaining child height plus what is already buffered, e.g. children of 100 and 50 with
        /// 30 buffered give 180.
        /// </summary>
        public virtual double Height 
        {
            get
            {
                var height = Paginators.Sum(p => p.Height);
                return height + BufferHeight;
            }
        }

        public virtual bool BreakBefore
        {
            get { return false;  }
        }

        public virtual bool BreakAfter
        {
            get { return false; }
        }

        /// <summary>
        /// On CannotProcess or CannotAdvance nothing is returned and totalHeight stays 0; otherwise
        /// BuildResult supplies both the items and the height.
        /// </summary>
        public virtual IEnumerable<IRI.ReportItem> Split(double currentAvailableHeight, double maximumAvailableHeight, out double totalHeight)
        {
            totalHeight = 0;
            SplitState = PaginatorSplitState.Analizing;

            ProcessPaginators(ref currentAvailableHeight, maximumAvailableHeight);
            if (SplitState == PaginatorSplitState.CannotProcess || SplitState == PaginatorSplitState.CannotAdvance)
            {
                return Enumerable.Empty<IRI.ReportItem>();
            }

            return BuildResult(out totalHeight);
        }

        public virtual void DisplaceBy(double displacement)
        {
        }

        #endregion  // Properties

        #region Protected

        protected readonly List<IReportItemPaginator> Paginators = new List<IReportItemPaginator>();

        protected virtual void ProcessPaginators(ref double currentAvailableHeight, double maximumAvailableHeight)
        {
            // Created on first use and kept across Split calls, so content from earlier calls is
            // still counted.
            Buffer = Buffer ?? new List<IRI.ReportItem>();

            // If headers and footers alone exceed a full page (e.g. 300 + 250 against 500), no
            // page can hold content, so this throws instead of retrying.
            maximumAvailableHeight -= HeadersHeight + FootersHeight;
            if (maximumAvailableHeight < 0)
                throw new InternalEngineException(SR.NotEnoughSpaceForContentErrorMsg);

            // The current page must also fit the already buffered content; if it cannot, the
            // composite reports CannotAdvance and returns nothing.
            currentAvailableHeight -= HeadersHeight + FootersHeight + BufferHeight;
            if (currentAvailableHeight < 0)
            {
                SplitState = PaginatorSplitState.CannotAdvance;
                return;
            }

            PenddingBreakBefore = false;
            PenddingBreakAfter = false;
            foreach (var paginator in Paginators)
            {
                // A break before a child stops the loop only once the buffer holds content; with
                // an empty buffer the child is split anyway.
                if (paginator.BreakBefore && Buffer.Any())
                {
                    PenddingBreakBefore = true;
                    break;
                }

                double height;
                // Each child's height is charged to the page, so the next child gets what is left,
                // e.g. 400 available and 150 used leaves 250.
                Buffer.AddRange(paginator.Split(currentAvailableHeight, maximumAvailableHeight, out height));
                BufferHeight += height;
                currentAvailableHeight -= height;

                if (paginator.SplitState == PaginatorSplitState.CannotProcess)
                {
                    SplitState = PaginatorSplitState.CannotProcess;
                }

                // A child that cannot advance blocks the composite only if nothing is buffered;
                // buffered content can still be emitted.
                if (paginator.SplitState == PaginatorSplitState.CannotAdvance && !Buffer.Any())
                {
                    SplitState = PaginatorSplitState.CannotAdvance;
                }

                // Stops at the first child that is unfinished or asks for a break after itself,
                // and records that break for the caller.
                if (paginator.SplitState != PaginatorSplitState.Finished || paginator.BreakAfter)
                {
                    PenddingBreakAfter = paginator.BreakAfter;
                    break;
                }
            }

            CleanFinishedPaginators();
            if (SplitState == PaginatorSplitState.Analizing && !Paginators.Any())
            {
                // All children are gone, there is space left, more parts are expected and no break
                // is pending. The state becomes CannotProcess.
                if (currentAvailableHeight > 0 && BuildState == PaginatorBuildState.None && !PenddingBreakBefore && !PenddingBreakAfter)
                {
                    SplitState = PaginatorSplitState.CannotProcess;
                }

                // With no children left and no further parts to come, the composite is done.
                if (BuildState == PaginatorBuildState.Complete)
                {
                    SplitState = PaginatorSplitState.Finished;
                }
            }
        }

        protected virtual void CleanFinishedPaginators()
        {
            // Copied to an array first because removing from the list while enumerating it would
            // throw.
            var finished = Paginators.Where(p => p.SplitState == PaginatorSplitState.Finished).ToArray();
            foreach (var paginator in finished)
            {
                Paginators.Remove(paginator);
            }
        }

        #endregion // Protected

        #region Private

        protected IReportItemPaginator LastPaginator
        {
            get
            {
                // Null when there are no child paginators.
                return Paginators.LastOrDefault();
            }
        }

        protected int[] Path { get; set; }

        protected int Depth
        {
            get { return Path.Length; }
        }

        protected int Step
        {
            // Last entry of Path, or 0 when Path is empty.
            get { return Path.LastOrDefault(); }
        }

        protected bool PenddingBreakBefore { get; set; }

        protected bool PenddingBreakAfter { get; set; }

        protected List<IRI.ReportItem> Buffer { get; set; }

        protected double BufferHeight { get; set; }

        protected double HeadersHeight { get; set; }

        protected double FootersHeight { get; set; }

        protected IControlPaginatorHost Host { get; set; } 

        #endregion // Private
    }
}
