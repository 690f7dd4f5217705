/*
 * Base paginator for a section scope. It collects visible header and footer section instances
 * apart from its child paginators, so that BuildResult can wrap the buffered content with cloned
 * headers and footers. AppendPart offers each part first to a still-building child paginator, then
 * uses the subclass's MustClose and MustOpen decisions. Any part left over goes to the headers,
 * the footers or a new child paginator from the host. ScopeChanged compares a part's model scope
 * with the first scope it saw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Instance = Infragistics.Reports.Instance;

namespace Infragistics.Reports.Engine
{
	using Model = Infragistics.Reports;

    internal abstract class SectionScopePaginatorBase : ComposedPaginatorBase
    {
        protected Model.ModelItem Scope { get; set; }
        protected readonly List<Instance.Section> Headers = new List<Instance.Section>();
        protected readonly List<Instance.Section> Footers = new List<Instance.Section>();

        public override double Height
        {
            get
            {
                // The collected headers and footers are added on top of the base height.
                return base.Height
                     + this.Headers.Sum(h => h.HeightInPx)
                     + this.Footers.Sum(f => f.HeightInPx);
            }
        }

        public override bool BreakBefore
        {
            get
            {
                // A break before comes from any header's related section, then from the first
                // child paginator only, then from the pending flag. FirstOrDefault gives false
                // when there are no children.
                if (this.Headers.Any(h => h.RelatedSection != null && h.RelatedSection.InsertPageBreakBefore))
                {
                    return true;
                }
                if (this.Paginators.Select(p => p.BreakBefore).FirstOrDefault())
                {
                    return true;
                }
                return PenddingBreakBefore;
            }
        }
        public override bool BreakAfter
        {
            get
            {
                if (this.Footers.Any(f => f.RelatedSection != null && f.RelatedSection.InsertPageBreakAfter))
                {
                    return true;
                }
                if (this.Paginators.Select(p => p.BreakAfter).FirstOrDefault())
                {
                    return true;
                }
                return PenddingBreakAfter;
            }
        }

        public override bool AppendPart(Instance.ReportItem part, bool lastPart)
        {
            DataContract.NotNull(part, "part");
            Instance.Section sectionPart = (Instance.Section)part;

            // The last part marks this paginator Ready before routing, even when a child paginator
            // takes the part.
            if (lastPart)
            {
                this.BuildState = PaginatorBuildState.Ready;
            }

            // A child still in the Inited state gets the first chance; if it accepts the part,
            // nothing else here runs.
            if (LastPaginator != null && LastPaginator.BuildState == PaginatorBuildState.Inited)
            {
                if (LastPaginator.AppendPart(part, lastPart))
                {
                    return true;
                }
            }

            if (MustClose(part))
            {
                // Returning false tells the caller that this paginator did not take the part, and
                // Close has already run.
                Close();
                return false;
            }

            if (MustOpen(part))
            {
                Open(part, lastPart);
                return true;
            }

            // Invisible parts are dropped but still reported as accepted.
            if (part.Visible)
            {
                if (part.IsHeader)
                {
                    Headers.Add(sectionPart);
                    HeadersHeight += part.HeightInPx;
                    return true;
                }
                if (part.IsFooter)
                {
                    Footers.Add(sectionPart);
                    FootersHeight += part.HeightInPx;
                    return true;
                }

                Paginators.Add(this.Host.GetPaginatorFor(part));
            }

            return true;
        }


        protected override List<Instance.ReportItem> BuildResult(out double totalHeight)
        {
            var result = this.Buffer;
            // Header clones go before the buffered content and footer clones after it. The buffer
            // fields are then reset so the next page starts anew.
            result.InsertRange(0, this.Headers.Select(header => Host.Clone(header)));
            result.AddRange(this.Footers.Select(footer => Host.Clone(footer)));

            // For example, a 300 px buffer with 40 px of headers and 20 px of footers gives 360.
            totalHeight = this.BufferHeight + HeadersHeight + FootersHeight;

            this.Buffer = null;
            this.BufferHeight = 0;
            return result;
        }

        protected bool ScopeChanged(Instance.ReportItem part)
        {
            var pathArray = part.Path;
            if (pathArray.Length < Path.Length)
            {
                //The part we asking for belongs to higher level,
                //for example has *.0 path while the currently enumerated
                //by the paginator item has the *.x.0 path
                return true;
            }
            
            // Climbs one extra parent for each path entry beyond this paginator's depth. A part
            // two levels deeper than the paginator therefore climbs two more parents to reach the
            // scope at this paginator's level.
            Model.ModelItem partScope = part.RelatedReportItem.Parent;
            for (int i = 0; i < pathArray.Length - Path.Length; i++)
            {
                partScope = partScope.Parent;
            }
            if (Scope == null)
            {
                // The first part checked fixes the scope, and later parts are compared against it.
                Scope = partScope;
            }

            return partScope != Scope;
        }
        #region Abstratc members

        protected abstract bool MustOpen(Instance.ReportItem part);
        protected abstract bool MustClose(Instance.ReportItem part);
        protected abstract void Open(Instance.ReportItem part, bool lastPart);
        protected abstract void Close();

        #endregion //Abstratc members
    }
}
