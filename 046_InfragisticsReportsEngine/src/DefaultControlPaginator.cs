using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Infragistics.Models.Data;

namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// Paginator for a single report item. It slices the item by the height of each page and tracks
    /// how much has been consumed in Progress.
    /// </summary>
    internal sealed class DefaultControlPaginator : IReportItemPaginator
    {
        /// <summary>
        /// A remaining height under 0.1 px counts as done, so rounding leftovers do not produce an
        /// extra empty slice.
        /// </summary>
        private const double SPlitStateTolerance = 0.1;

        internal DefaultControlPaginator(Instance.ReportItem item, IControlPaginatorHost host)
        {
            Host = host;
            Item = item;
            Displaceable = true;
            // A leaf has no children to build, so it is complete from the start.
            BuildState = PaginatorBuildState.Complete;
        }

        public Instance.ReportItem Item
        {
            get;
            private set;
        }

        public PaginatorBuildState BuildState
        {
            get;
            private set;
        }

        public PaginatorSplitState SplitState
        {
            get;
            private set;
        }

        public double Height
        {
            get { return Item.HeightInPx - Progress; }
        }

        public bool BreakBefore
        {
            get { return false; }
        }

        public bool BreakAfter
        {
            get { return false;  }
        } 

        public bool AppendPart(Instance.ReportItem part, bool lastPart)
        {
            throw new InvalidOperationException();
        }

        public IEnumerable<Instance.ReportItem> Split(double currentAvailableHeight, double maximumAvailableHeight, out double totalHeight)
        {
            totalHeight = 0;
            // The offset and the height already placed are both charged to this page.
            currentAvailableHeight -= Item.PositionYInPx + Progress;
            var remainingHeight = Item.HeightInPx - Progress;

            // According to hte CSS spec: http://www.w3.org/TR/CSS21/page.html 
            // " ... the following page breaking properties only apply to block-level elements, run-in elements that are block containers, 
            //  and table captions that are block containers (e.g., an element whose 'display' property has the value 'table-caption' and whose 'inner-display' property has the value 'block'). 
            //  It does not control insertions of page breaks in the middle of a line box (e.g., widows and orphans). ..."

            // So we can split:
            // 1. Out of the current page (Available height <= 0)
            // 2. Element can be split (CanGrow=true, KeepTogether=false) 
            // 3. If the element is a child object:
            // 3.1. If the parent is a child IRI.ReportItem, then it allows me to split as well (parent is not generating a single page)
            // 3.2. If the parent is generating a single page, but the element is not filling completly the parent's height, then it allows me to split too.  
            //      In other words, I can split all children elements that are belonging to a single page, except the elements that are overpossing the page. 
            if (currentAvailableHeight <= 0 || remainingHeight > currentAvailableHeight && remainingHeight <= maximumAvailableHeight &&
                Item.RelatedReportItem != null && Item.RelatedReportItem.KeepTogether && (Item.Parent == null || Item.Parent.RelatedReportItem == null || Item.Parent.RelatedReportItem.CanGrow || Item.PositionYInPx + Item.HeightInPx < Item.Parent.HeightInPx))
            {
                // Nothing is consumed here, so the same Split can be retried on the next page.
                SplitState = PaginatorSplitState.CannotAdvance;
                return Enumerable.Empty<Instance.ReportItem>();
            }

            // The slice is whatever fits. For example, height 300, progress 0 and 120 available
            // give progress 120 and 180 remaining.
            Progress += totalHeight = Math.Min(remainingHeight, currentAvailableHeight);
            remainingHeight = Item.HeightInPx - Progress;
            SplitState = remainingHeight < SPlitStateTolerance ? PaginatorSplitState.Finished : PaginatorSplitState.Analizing;

            // If there is nothing else to dispatch we don't need to clone anything.  
            if (SplitState == PaginatorSplitState.Finished)
                return new List<Instance.ReportItem>{ Item.Parent == null ? Item : Host.Clone(Item) };

            // The clone holds this page's slice. The item itself is then shifted up by Progress so
            // that the next slice starts at its top.
            var clone = Host.Clone(Item);

            // In all cases, we need to move the report item up the displacement
            Item.PositionYInPx = -Progress;
            Displaceable = false;   // Do not displace unfinished report items

            return new List<Instance.ReportItem> { clone };
        }

        public void DisplaceBy(double displacement)
        {
            // A zero displacement is skipped. Items already shifted by Split keep their negative
            // offset.
            if (Math.Abs(displacement) > 0 && Displaceable)
            {
                Item.PositionYInPx += displacement;
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} {1}", Item.GetDataType().Name, Item.RelatedReportItem.Name);
        }

        private double Progress { get; set; }

        private bool Displaceable { get; set; }

        private IControlPaginatorHost Host { get; set; }
    }
}
