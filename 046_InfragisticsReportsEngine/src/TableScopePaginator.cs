/*
 * Paginates one scope level of a grouped table. The host opens a pagination scope and gives this
 * paginator its Path, and each part whose path shows a new step within the scope starts a
 * TableStepPaginator child. A part from a different parent path or scope ends the scope, and
 * closing it returns the scope to the host.
 */
using System;
using System.Globalization;
using System.Linq;
using Infragistics.Models.Data;
using Infragistics.Reports.Instance;


namespace Infragistics.Reports.Engine
{
	using ReportItem = Infragistics.Reports.Instance.ReportItem;
	internal sealed class TableScopePaginator : TableScopePaginatorBase
    {
        #region Constructor

        internal TableScopePaginator(ReportItem part, IControlPaginatorHost host, bool lastPart)
        {
            Host = host;
			Path = Host.OpenPaginationScope();

            AppendPart(part, lastPart);
        }

        #endregion

        #region Public methods

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}Scope {1} H: {2} F: {3}\n{4}", new string('\t', Depth - 1), string.Join(".", Path), Headers.Count, Footers.Count, string.Join("\n", Paginators.OfType<ComposedPaginatorBase>()));
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Opens a step when the part's path matches every element before this level and its own
        /// index at this level is above 0.
        /// </summary>
        protected override bool MustOpen(ReportItem part)
		{
			var otherPath = part.Path;

			var open = otherPath.Length >= Path.Length;
			open = open && Enumerable.Range(0, Path.Length-1).All(i => otherPath[i] == Path[i]);
			open = open && otherPath[Path.Length-1] > 0;
            return open;
		}

		/// <summary>
		/// Closes when the grouping model item above the part changes or any earlier path element
		/// differs.
		/// </summary>
		protected override bool MustClose(ReportItem part)
		{
			var otherPath = part.Path;

		    var close = ScopeChanged(part);
            close = close || Enumerable.Range(0, Path.Length-1).Any(i => otherPath[i] != Path[i]);
			return close;
		}

		protected override void Open(ReportItem part, bool lastPart)
		{
			Paginators.Add(new TableStepPaginator(part, Host, lastPart));
		}

		protected override void Close()
		{
			Host.ClosePaginationScope();
			BuildState = PaginatorBuildState.Complete;
		}

		#endregion
	}
}
