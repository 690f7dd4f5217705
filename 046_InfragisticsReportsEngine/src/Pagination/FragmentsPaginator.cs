/*
 * Turns a stream of rendered fragments into physical pages. Fragment sections are routed into
 * three paginator groups: a report header paginator, a list of body paginators and a report footer
 * paginator. Each split carves one page-height slice from a group, and the groups are drained in
 * that order: header, then body, then footer. Every slice is laid out once per horizontal page
 * column, so content wider than the page spans a row of pages. Pages get a header, a background
 * filler and a footer before being handed to the pages manager. Reset must run before a new
 * report, and Validate must run before fragments are processed so that PageColumns and the page
 * header and footer are set.
 */
#region Using directives

using System;
using Infragistics.Reports.Instance;
using Infragistics.Reports;
using Infragistics.Models.Data;
using System.ComponentModel.Composition;
using System.Linq;
using System.Collections.Generic;

#endregion Using directives

namespace Infragistics.Reports.Engine.Pagination
{
    using Section = Infragistics.Reports.Instance.Section;

	/// <summary>
	/// Keeps page numbering, row and column position, and split state across calls to
	/// ProcessFragment, so one instance paginates one report at a time between calls to Reset.
	/// </summary>
	[EngineService(typeof (IFragmentPaginator))]
	internal class FragmentsPaginator : ServiceModelFacade<IFragmentPaginator>, IFragmentPaginator
	{
        #region Fields
        /// <summary>
        /// Body paginators in document order; each is removed once its split state reaches
        /// Finished.
        /// </summary>
        private readonly IList<IReportItemPaginator> paginators = new List<IReportItemPaginator>();
        /// <summary>
        /// Created by the first report header part, which means later header parts are appended to
        /// it instead of creating a new one.
        /// </summary>
        private IReportItemPaginator reportHeaderPaginator;
        private IReportItemPaginator reportFooterPaginator;


        #endregion //Fields

        #region Constructor
        [ImportingConstructor]
		internal FragmentsPaginator(IServiceModelManager serviceModel)
			: base(serviceModel)
		{}
        #endregion

        #region Public Functions

        /// <summary>
        /// Returns the paginator to its initial state. Page numbering restarts at 1 because
        /// CreateNewPage pre-increments PageCount.
        /// </summary>
        public void Reset()
        {
            this.PageCount = 0;
            this.PageRow = 0;
            this.PageColumn = 0;
            this.BuildState = PaginatorBuildState.Started;
            this.SplitState = PaginatorSplitState.Started;
            this.reportHeaderPaginator = this.reportFooterPaginator = null;
            this.paginators.Clear();
            // Closes every open pagination scope on the control model until the step stack is
            // empty, so no scope from a previous run leaks into this one.
            while (ControlModel.PaginationStep.Length > 0)
            {
                ControlModel.ClosePaginationScope();
            }
        }

        public void Validate()
        {
            // Gives the number of pages needed side by side to hold the content width; a
            // non-positive available width falls back to a ratio of 1.
            var ratio = this.ContentAvailableWidth > 0 ? this.ReportModel.ContentWidth / this.ContentAvailableWidth : 1;
            // A fractional part up to 0.001 is treated as rounding noise. Example: content 1500
            // over available 700 gives 2.14, which rounds up to 3 columns. Content 1400.5 over 700
            // gives 2.0007, which rounds down to 2. Max keeps at least one column.
            this.PageColumns = Math.Max(1, (int) (ratio - (int) ratio <= 0.001 ? Math.Floor(ratio) : Math.Ceiling(ratio)));
            this.PageHeader = this.FragmentsManager.PageHeader;
            this.PageFooter = this.FragmentsManager.PageFooter;
        }

        /// <summary>
        /// Appends the fragment's sections to the paginators, then emits rows of pages until each
        /// group is exhausted or reports Failed. Failed stops the method early, and the remaining
        /// content waits for the next fragment.
        /// </summary>
        public void ProcessFragment(Fragment fragment, bool lastFragment)
        {
            DataContract.NotNull(fragment, "fragment");
            // Page sections are excluded here because the page header and footer are drawn
            // separately by AddPageHeader and AddPageFooter.
            var sections = fragment.Items.Where(section => !(section.RelatedReportItem is PageSection)).Cast<Section>().ToArray();
            // An empty last fragment still needs a part with lastPart set, so that AppendPart
            // marks the build as Finalized. The hidden placeholder is then dropped by AppendPart
            // because it is not visible.
            if (lastFragment && !sections.Any())
                sections = new[] { new Section(new Infragistics.Reports.Section { Visible = false }) };
            var lastSection = sections.LastOrDefault();
            foreach (var section in sections)
            {
                // Only the final section of the final fragment is flagged as last.
                this.AppendPart(section, lastFragment && section == lastSection);
            }

            // Report header rows come first. A header row counts as the last output only when no
            // body paginators remain.
            while (this.reportHeaderPaginator != null && this.reportHeaderPaginator.SplitState != PaginatorSplitState.Finished)
            {
                double partHeight;
                // The full content height is passed as both the current and the maximum height,
                // because every split fills a fresh page.
                var hp = this.reportHeaderPaginator.Split(this.ContentAvailableHeight, this.ContentAvailableHeight, out partHeight);
                if (this.reportHeaderPaginator.SplitState == PaginatorSplitState.Failed)
                    return;
                this.ProcessARowOfPages(lastFragment && !this.paginators.Any(), hp.Cast<Section>().ToArray());
            }
            // Body rows are taken through this class's own Split, which combines the body
            // paginators. A body row is final only when there is no report footer.
            while (this.SplitState != PaginatorSplitState.Finished)
            {
                double partHeight;
                var hp = this.Split(this.ContentAvailableHeight, this.ContentAvailableHeight, out partHeight);
                if (this.SplitState == PaginatorSplitState.Failed)
                    return;
                this.ProcessARowOfPages(lastFragment && this.reportFooterPaginator == null, hp.ToArray());
            }

            while (this.reportFooterPaginator != null && this.reportFooterPaginator.SplitState != PaginatorSplitState.Finished)
            {
                double partHeight;
                var hp = this.reportFooterPaginator.Split(this.ContentAvailableHeight, this.ContentAvailableHeight, out partHeight);
                if (this.reportFooterPaginator.SplitState == PaginatorSplitState.Failed)
                    return;
                // Footer rows close the report, so the last-fragment flag passes through
                // unchanged.
                this.ProcessARowOfPages(lastFragment, hp.Cast<Section>().ToArray());
            }
        }
	    #endregion

        #region Private Members
        private double PageWidth
        {
            get { return this.ReportModel.PageSettings.OrientedWidth.InPixels; }
        }

        private double PageHeight
        {
            get { return this.ReportModel.PageSettings.OrientedHeight.InPixels; }
        }

        /// <summary>
        /// True only when margins exist and are marked as mirrored. It swaps the left and right
        /// margins on even-numbered pages.
        /// </summary>
        private bool Mirrored
        {
            get { return this.ReportModel.Margins != null && this.ReportModel.Margins.Mirrored; }
        }
        private double PageMarginTop
        {
            get { return this.ReportModel.TopMargin; }
        }

        private double PageMarginBottom
        {
            get { return this.ReportModel.BottomMargin; }
        }

        private double PageMarginLeft
        {
            get
            {
                if (this.ReportModel.Margins == null) return 0;

                // With mirrored margins, odd pages use the normal left margin and even pages use
                // the right one. Example: left 50 and right 20 give a left margin of 20 on page 2.
                // The result depends on CurrentPage, so it changes once a new page is created.
                if (!this.Mirrored || this.CurrentPage == null || this.CurrentPage.PageNumber % 2 != 0)
                    return this.ReportModel.LeftMargin;

                return this.ReportModel.RightMargin;
            }
        }

        private double PageMarginRight
        {
            get
            {
                if (this.ReportModel.Margins == null) return 0;

                if (!this.Mirrored || this.CurrentPage == null || this.CurrentPage.PageNumber % 2 != 0)
                    return this.ReportModel.RightMargin;

                return this.ReportModel.LeftMargin;
            }
        }

        /// <summary>
        /// Depends on the mirrored margins, so it can change between odd and even pages when the
        /// left and right margins differ.
        /// </summary>
        private double ContentAvailableWidth
        {
            get { return this.PageWidth - this.PageMarginLeft - this.PageMarginRight; }
        }

        /// <summary>
        /// The body height before page header and footer heights are removed; ProcessPaginators
        /// subtracts those.
        /// </summary>
        private double ContentAvailableHeight
        {
            get { return this.PageHeight - this.PageMarginTop - this.PageMarginBottom; }
        }

        private double PageHeaderHeight
        {
            get { return this.PageHeader == null ? 0 : this.PageHeader.HeightInPx; }
        }

        private double PageFooterHeight
        {
            get { return this.PageFooter == null ? 0 : this.PageFooter.HeightInPx; }
        }

        /// <summary>
        /// The page being filled. It is replaced by CreateNewPage and stays set after
        /// AddCurrentPage hands it off.
        /// </summary>
        private Page CurrentPage
        {
            get; set;
        }

        private int PageCount
        {
            get;
            set;
        }

        private int PageRow
        {
            get;
            set;
        }

        private int PageColumn
        {
            get;
            set;
        }

        /// <summary>
        /// The number of pages per row, set by Validate.
        /// </summary>
        private int PageColumns
        {
            get;
            set;
        }

        /// <summary>
        /// Becomes Finalized once the last part has been appended. A body that runs out of
        /// paginators before this point reports Failed instead of Finished.
        /// </summary>
        private PaginatorBuildState BuildState
        {
            get; set;
        }

        /// <summary>
        /// Tracks body splitting: Started, InProgress, Cleaning, Failed or Finished.
        /// </summary>
        private PaginatorSplitState SplitState
        {
            get; set;
        }

        private Section PageHeader
        {
            get;
            set;
        }

        private Section PageFooter
        {
            get;
            set;
        }

        /// <summary>
        /// Body parts collected for the page row being built. It survives a Failed or Cleaning
        /// split and is released by BuildResult.
        /// </summary>
        private List<Section> Buffer
        {
            get; set;
        }

        /// <summary>
        /// The summed height of Buffer, subtracted from the room left for the next split.
        /// </summary>
        private double BufferHeight
        {
            get; set;
        }
        private IReportItemPaginator LastPaginator
        {
            get
            {
                return this.paginators.LastOrDefault();
            }
        }

        /// <summary>
        /// Routes a part to the report header paginator, to the still-building last body paginator,
        /// to the report footer paginator, or to a new body paginator, in that order of preference.
        /// </summary>
        private void AppendPart(Section part, bool lastPart)
        {
            DataContract.NotNull(part, "part");
            // This is set before routing, so even an invisible part that is dropped still
            // finalizes the build.
            if (lastPart) this.BuildState = PaginatorBuildState.Finalized;
            // Header parts are checked before LastPaginator, so they never join a body paginator.
            if (part.RelatedSection is ReportHeaderSection)
            {
                if (this.reportHeaderPaginator != null)
                {
                    this.reportHeaderPaginator.AppendPart(part, lastPart);
                }
                else
                {
                    // The paginator is built from this first part, so the part is not appended a
                    // second time.
                    this.reportHeaderPaginator = ControlModel.GetPaginatorFor(part);
                }
            }
            else if (this.LastPaginator != null && this.LastPaginator.BuildState == PaginatorBuildState.Started && this.LastPaginator.AppendPart(part, lastPart))
            {
                // do nothing, LastPaginator has done the work
            }
            else if (part.RelatedSection is ReportFooterSection)
            {
                if (this.reportFooterPaginator != null)
                {
                    this.reportFooterPaginator.AppendPart(part, lastPart);
                }
                else
                {
                    this.reportFooterPaginator = ControlModel.GetPaginatorFor(part);
                }
            }
            else if (part.Visible)
            {
                // Nested parts (Depth > 0) get a scope paginator; top-level parts get the control
                // model's paginator. Invisible parts that no existing paginator accepts are
                // discarded.
                this.paginators.Add(part.Depth > 0
                    ? new SectionScopePaginator(part, this.ControlModel, lastPart)
                    : ControlModel.GetPaginatorFor(part));
            }
        }

        /// <summary>
        /// Produces one page's worth of body sections with their total height, or an empty result
        /// when splitting failed, is cleaning, or just finished.
        /// </summary>
        private IEnumerable<Section> Split(double currentAvailableHeight, double maximumAvailableHeight, out double totalHeight)
        {
            totalHeight = 0;

            // Remembers the state before processing: two Cleaning results in a row mean nothing
            // more fits or remains, so the body is Finished.
            var wasFinished = this.SplitState;
            this.SplitState = PaginatorSplitState.InProgress;

            this.ProcessPaginators(ref currentAvailableHeight, maximumAvailableHeight);

            if (wasFinished == PaginatorSplitState.Cleaning && this.SplitState == PaginatorSplitState.Cleaning)
            {
                this.SplitState = PaginatorSplitState.Finished;
                return Enumerable.Empty<Section>();
            }
            // On Failed or Cleaning the buffer is kept, so its parts lead the next split.
            if (this.SplitState == PaginatorSplitState.Failed || this.SplitState == PaginatorSplitState.Cleaning)
            {
                return Enumerable.Empty<Section>();
            }

            return this.BuildResult(out totalHeight);
        }

        /// <summary>
        /// Feeds each body paginator the remaining height until one does not finish, asks for a
        /// break, or fails. Finished paginators are then removed and the overall split state is
        /// settled.
        /// </summary>
        private void ProcessPaginators(ref double currentAvailableHeight, double maximumAvailableHeight)
        {
            this.Buffer = this.Buffer ?? new List<Section>();

            // Example: a 1000 px content area with a 50 px page header and a 50 px page footer
            // leaves 900 px. A negative result means no page can hold any content, and an
            // exception is thrown.
            maximumAvailableHeight -= this.PageHeaderHeight + this.PageFooterHeight;
            if (maximumAvailableHeight < 0)
                throw new InternalEngineException(SR.NotEnoughSpaceForContentErrorMsg);

            // Buffered height from an earlier unfinished split also counts against the room left
            // on this page. No room at all switches the state to Cleaning.
            currentAvailableHeight -= this.PageHeaderHeight + this.PageFooterHeight + this.BufferHeight;

            if (currentAvailableHeight < 0)
            {
                this.SplitState = PaginatorSplitState.Cleaning;
                return;
            }

            foreach (var paginator in this.paginators)
            {
                // A page-break-before paginator starts a new page, unless the buffer is still
                // empty and it would start the page anyway.
                if (paginator.BreakBefore && this.Buffer.Any()) break;

                double currentPartHeight;

                // Each paginator gets only the height that is still free. Example: with 900 px
                // free, a paginator using 600 px leaves 300 px for the next one.
                this.Buffer.AddRange(paginator.Split(currentAvailableHeight, maximumAvailableHeight, out currentPartHeight).Cast<Section>());

                this.BufferHeight += currentPartHeight;

                currentAvailableHeight -= currentPartHeight;

                if (paginator.SplitState == PaginatorSplitState.Failed)
                    this.SplitState = PaginatorSplitState.Failed;
                // Cleaning from a paginator only counts when nothing has been buffered yet;
                // otherwise the buffered parts are emitted first.
                if (paginator.SplitState == PaginatorSplitState.Cleaning && !this.Buffer.Any())
                    this.SplitState = PaginatorSplitState.Cleaning;
                // The loop stops at the first paginator that did not finish or that requests a
                // break after itself, so later paginators wait for the next page.
                if (paginator.SplitState != PaginatorSplitState.Finished || paginator.BreakAfter) break;
            }

            this.CleanFinishedPaginators();

            // If nothing is left to paginate, the body is Finished when the build was finalized.
            // Otherwise it is Failed, which tells ProcessFragment to wait for more fragments.
            if (this.SplitState == PaginatorSplitState.InProgress && !this.paginators.Any())
                this.SplitState = this.BuildState == PaginatorBuildState.Finalized ? PaginatorSplitState.Finished : PaginatorSplitState.Failed;
        }

        /// <summary>
        /// Hands out the buffered sections and their height and clears the buffer, so the next
        /// Split starts a fresh page.
        /// </summary>
        private IEnumerable<Section> BuildResult(out double totalHeight)
        {
            var result = this.Buffer;

            totalHeight = this.BufferHeight;

            this.Buffer = null;
            this.BufferHeight = 0;

            return result;
        }

        /// <summary>
        /// The finished paginators are collected into an array first, because the list cannot be
        /// modified while it is being enumerated.
        /// </summary>
        private void CleanFinishedPaginators()
        {
            var paginatorsToDelete = this.paginators.Where(p => p.SplitState == PaginatorSplitState.Finished).ToArray();
            foreach (var paginator in paginatorsToDelete)
            {
                this.paginators.Remove(paginator);
            }
        }

        /// <summary>
        /// Emits one page per column for the same sections, then advances to the next row.
        /// </summary>
        private void ProcessARowOfPages(bool lastFragment, Section[] sections)
        {
            for (var currentPageColumnNumber = 1; currentPageColumnNumber <= this.PageColumns; currentPageColumnNumber++)
            {
                this.PageColumn = currentPageColumnNumber;
                // A page gets a header and footer when any of its sections asks for them.
                this.CreateNewPage(sections.Any(s => s.HeaderAndFooter));

                // Content starts below the page header when one was added; otherwise it starts at
                // the top margin.
                var currentSectionY = !this.CurrentPage.Sections.Any()
                    ? this.PageMarginTop
                    : this.CurrentPage.Sections.Last().InstanceRect.Bottom;

                foreach (var section in sections)
                {
                    // The sections are positioned in place before being cloned, and each one is
                    // stacked below the previous one by its own bottom edge.
                    section.PositionXInPx = this.PageMarginLeft;
                    section.PositionYInPx = currentSectionY;
                    section.WidthInPx = this.ContentAvailableWidth;

                    this.CurrentPage.Sections.Add(this.Project(section));

                    currentSectionY = section.InstanceRect.Bottom;
                }

                // Only the last column of a row is flagged as finished, and only when this is the
                // last fragment and all body paginators have finished.
                this.AddCurrentPage(this.PageColumn == this.PageColumns && lastFragment && this.paginators.All(p => p.SplitState == PaginatorSplitState.Finished));
            }

            this.PageRow++;
        }

        /// <summary>
        /// Clones a section for the current page. The clone's items are shifted left by the widths
        /// of the earlier columns, so each page shows its own horizontal slice. Example: column 3
        /// with a 700 px content width shifts the items by −1400 px.
        /// </summary>
        private Section Project(Section section)
        {
            var result = this.ReportModel.ReportDocument.Clone(section);

            result.PositionXInPx = this.PageMarginLeft;
            result.WidthInPx = this.ContentAvailableWidth;
            if (this.PageColumn > 1)
            {
                foreach (var item in result.Items)
                {
                    item.PositionXInPx -= (this.PageColumn - 1) * this.ContentAvailableWidth;
                }
            }
            return result;
        }

        /// <summary>
        /// CurrentPage is assigned before the header is added, so the header's margins follow the
        /// new page's odd or even number.
        /// </summary>
        private void CreateNewPage(bool headerAndFooter)
        {
            this.CurrentPage = new Page(this.ReportModel.PageSettings)
                                            {
                                                PageNumber = ++this.PageCount,
                                                PageRow = this.PageRow,
                                                PageColumn = this.PageColumn,
                                                WidthInPx = this.PageWidth,
                                                HeightInPx = this.PageHeight,
                                                HeaderAndFooter = headerAndFooter
                                            };

            this.AddPageHeader();
        }

        /// <summary>
        /// Finishes the current page with a filler and footer, then passes it to the pages manager,
        /// together with whether it is the report's last page.
        /// </summary>
        private void AddCurrentPage(bool finished)
        {
            if (this.CurrentPage != null)
            {
                this.AddPageFooter();
                this.PagesManager.AddNewPage(this.CurrentPage, finished);
            }
        }

        private void AddPageHeader()
        {
            if (this.CurrentPage.HeaderAndFooter && this.PageHeader != null)
            {
                this.PageHeader.PositionXInPx = this.PageMarginLeft;
                this.PageHeader.PositionYInPx = this.PageMarginTop;
                this.PageHeader.WidthInPx = this.ContentAvailableWidth;
                this.CurrentPage.Sections.Add(this.Project(this.PageHeader));
            }
        }

        /// <summary>
        /// Fills the gap between the last section and the footer area with a content-background
        /// section, then pins the footer to the bottom margin. Example: page height 1100, bottom
        /// margin 50 and footer 60 put the footer at 990; if the last section ends at 800, the
        /// filler is 190 px high.
        /// </summary>
        private void AddPageFooter()
        {
            // At this point the last section can be the page header or the last content section;
            // with neither, content is taken to start at the top margin.
            var lastSection = this.CurrentPage.Sections.LastOrDefault();
            var contentTopPosition = lastSection != null ? lastSection.PositionYInPx + lastSection.HeightInPx : this.PageMarginTop;
            //if page footer should always display at the bottom of the page
            var contentBottomPosition = this.PageHeight - this.PageMarginBottom - (this.CurrentPage.HeaderAndFooter && this.PageFooter != null ? this.PageFooter.HeightInPx : 0);
            //add back filler for empty spaces
            if (contentTopPosition < contentBottomPosition)
            {
                this.CurrentPage.Sections.Add(new Section(new Infragistics.Reports.Section())
                    {
                        PositionYInPx = contentTopPosition,
                        PositionXInPx = this.PageMarginLeft,
                        WidthInPx = this.ContentAvailableWidth,
                        HeightInPx = contentBottomPosition - contentTopPosition,
                        Background = ReportModel.ContentBackground

                    });
            }
            // Without a header and footer on this page, the filler reaches all the way to the
            // bottom margin.
            if (this.CurrentPage.HeaderAndFooter && this.PageFooter != null)
            {
                this.PageFooter.PositionXInPx = this.PageMarginLeft;
                this.PageFooter.PositionYInPx = this.PageHeight - this.PageMarginBottom - this.PageFooter.HeightInPx;
                this.PageFooter.WidthInPx = this.ContentAvailableWidth;
                this.CurrentPage.Sections.Add(this.Project(this.PageFooter));
            }
        }
        #endregion //Private Members

    }
}
