using System;
using System.Globalization;
using System.Linq;
using Instance = Infragistics.Reports.Instance;
using Model = Infragistics.Reports;

namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// Paginates one scope level, in which each new step opens its own step paginator.
    /// </summary>
    internal sealed class SectionScopePaginator : SectionScopePaginatorBase
    {
        internal SectionScopePaginator(Instance.ReportItem part, IControlPaginatorHost host, bool lastPart)
            : base()
        {
            this.Host = host;
            // The scope path is taken from the host, and the constructor appends the first part
            // straight away.
            this.Path = Host.OpenPaginationScope();
            AppendPart(part, lastPart);
        }

        public override string ToString()
        {
            return String.Format(CultureInfo.InvariantCulture,
                "{0}Scope {1} H: {2} F: {3}\n{4}",
                new String('\t', Depth - 1),
                String.Join<int>(".", Path.ToList()), Headers.Count, Footers.Count,
                String.Join<ComposedPaginatorBase>("\n", Paginators.OfType<ComposedPaginatorBase>()));
        }

        #region Abstract members

        protected override bool MustOpen(Instance.ReportItem part)
        {
            int[] partPath = part.Path;
            int depth = Path.Length;

            //When the Paginator is on the same level as the currenty enumerating part
            //and the part is after the last know element in the scope
            return partPath.Length >= depth
                && Enumerable.Range(0, depth - 1)
                            .All(i => partPath[i] == Path[i])
                && partPath[depth - 1] > 0;
        }

        protected override bool MustClose(Instance.ReportItem part)
        {
            int[] partPath = part.Path;

            //When the Paginator is following part that based on different DataScope
            //or it is the first change on the some level change, which indicates the end of the paginator
            return ScopeChanged(part)
                || Enumerable.Range(0, Path.Length - 1)
                            .Any(i => partPath[i] != Path[i]);
        }

        protected override void Open(Instance.ReportItem part, bool lastPart)
        {
            this.Paginators.Add(new SectionStepPaginator(part, Host, lastPart));
        }

        protected override void Close()
        {
            // The host's pagination scope opened in the constructor is closed here, once per
            // paginator.
            this.Host.ClosePaginationScope();
            this.BuildState = PaginatorBuildState.Ready;
        }

        #endregion //Abstract members

    }
}
