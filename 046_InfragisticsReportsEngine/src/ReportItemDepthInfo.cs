/*
 * Keeps a stack of pending footer lists, one level per group nesting depth, along with the current
 * Depth and Step of the item path. FootersByDepth, SummaryFootersByDepth and FootersDepth grow and
 * shrink together. The Current properties point at the top level, or at an empty list once no
 * level is left.
 */
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Reports.Engine
{
	using Infragistics.Reports.Instance;
    internal class ReportItemDepthInfo : IReportItemDepthInfo
    {
        internal ReportItemDepthInfo()
        {
            this.Depth = 0;
            this.Step = 0;
            this.FootersByDepth = new List<IList<ReportItem>>();
            this.SummaryFootersByDepth = new List<IList<ReportItem>>();
            this.FootersDepth = new List<int>();

            // Pushing a base level at depth 0 lets footers be collected before any deeper item
            // arrives.
            this.PushCurrentFooters();
        }

        public int Depth { get; set; }

        public int Step { get; set; }

        public IList<IList<ReportItem>> FootersByDepth { get; private set; }

        public IList<IList<ReportItem>> SummaryFootersByDepth { get; private set; }

        public IList<ReportItem> CurrentDepthFooters { get; private set; }

        public IList<ReportItem> CurrentDepthSummaryFooters { get; private set; }

        public IList<int> FootersDepth { get; private set; }

        public void PushCurrentFooters()
        {
            var currentFooters = this.CurrentDepthFooters = new List<ReportItem>();
            this.FootersByDepth.Add(currentFooters);

            var currentSummaryFooters = this.CurrentDepthSummaryFooters = new List<ReportItem>();
            this.SummaryFootersByDepth.Add(currentSummaryFooters);

            this.FootersDepth.Add(this.Depth);
        }

        public void PopCurrentFooters()
        {
            this.FootersByDepth.Remove(this.CurrentDepthFooters);
            this.SummaryFootersByDepth.Remove(this.CurrentDepthSummaryFooters);

            if (this.FootersDepth.Any())
            {
                this.FootersDepth.RemoveAt(this.FootersDepth.Count - 1);
            }

            // After the last level is popped, the Current properties get new empty lists that
            // belong to no level, so the VisitingEnded loop finds nothing pending and stops.
            this.CurrentDepthFooters = this.FootersByDepth.Any() ? this.FootersByDepth.Last() : new List<ReportItem>(0);
            this.CurrentDepthSummaryFooters = this.SummaryFootersByDepth.Any() ? this.SummaryFootersByDepth.Last() : new List<ReportItem>(0);
        }
    }
}
