using System.Collections.Generic;
using System.Linq;
using static Infragistics.Reports.DataContract;
using Instance = Infragistics.Reports.Instance;

namespace Infragistics.Reports.Engine
{
	using ReportItem = Infragistics.Reports.Instance.ReportItem;
    /// <summary>
    /// Represents methods that provide logic for splitting and pagination of <see cref="Instance.PageBreak"/>.
    /// </summary>
    internal partial class PageBreakPaginator : IReportItemPaginator
    {
        /// <summary>
        /// The host is checked but not kept, since page-break pagination needs only the item.
        /// </summary>
        internal PageBreakPaginator(Instance.ReportItem item, IControlPaginatorHost host)
        {
            NotNull(item, "item");
            NotNull(host, "host");

            this.Item = item;
            this.BuildState = PaginatorBuildState.Ready;
        }

        #region Implementation of IReportItemPaginator

        #region Item

        public Instance.ReportItem Item { get; private set; }

        #endregion Item

        #region BuildState

        public PaginatorBuildState BuildState { get; private set; }

        #endregion BuildState

        #region SplitState

        public PaginatorSplitState SplitState { get; private set; }

        #endregion SplitState

        #region Height
        
        /// <summary>
        /// A page break takes no vertical space in the layout.
        /// </summary>
        public double Height
        {
            get { return 0; }
        }

        #endregion Height

        #region BreakBefore
        
        /// <summary>
        /// Inicates whether the page must be ended before this report item is rendered.
        /// </summary>
        public bool BreakBefore
        {
            get { return false; }
        }

        #endregion BreakBefore

        #region BreakAfter
        
        /// <summary>
        /// Inicates whether the page must be ended after this report item is rendered.
        /// </summary>
        public bool BreakAfter
        {
            get { return false; }
        }

        #endregion BreakAfter

        #region Split
        
        /// <summary>
        /// Starts the split process of the report item if it cannot fit in the specified available height.
        /// </summary>
        /// <param name="currentAvailableHeight">Height of the area, which is available to the report item at the current moment.</param>
        /// <param name="maximumAvailableHeight">Height of the area, which will never be smaller than alailableHeight, and will reflect 
        /// how much space will be available to the report item when the current page is over (normally it equals the alailableHeight of a 
        /// container if the root).</param>
        /// <param name="totalHeight">The total height of the paginator if it is not being splitted, zero otherwise.</param>
        public IEnumerable<Instance.ReportItem> Split(double currentAvailableHeight, double maximumAvailableHeight, out double totalHeight)
        {
            // Nothing is ever split off, so the total height is always zero and the returned
            // sequence always empty.
            totalHeight = 0;

            // A break within the first pixel of the page would only produce an empty page, so it
            // is marked as too close to the top. For example, PositionYInPx 0.5 gives
            // CurrentPositionTooCloseToPageTop.
            if (this.Item.PositionYInPx < 1)
            {
                this.SplitState = PaginatorSplitState.CurrentPositionTooCloseToPageTop;
            }
            else if (this.Item.PositionYInPx < currentAvailableHeight)
            {
                this.SplitState = PaginatorSplitState.NextPage;
            }

            return Enumerable.Empty<Instance.ReportItem>();
        }

        #endregion Split

        #region DisplaceBy
        public void DisplaceBy(double displacement)
        {
            // Only the vertical position moves; the break has no height to adjust.
            this.Item.PositionYInPx += displacement;
        }
        #endregion DisplaceBy

        #endregion Implementation of IReportItemPaginator

        #region FactoryMethod
        [ControlPaginatorFactory(typeof(Infragistics.Reports.Instance.PageBreak))]
        public static IReportItemPaginator PageBreakPaginatorFactory(Instance.ReportItem item,
                                                                     IControlPaginatorHost host)
        {
            return new PageBreakPaginator((Infragistics.Reports.Instance.PageBreak)item, host);
        }
        #endregion FactoryMethod
    }
}
