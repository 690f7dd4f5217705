using System;
using System.Linq;
using Infragistics.Reports.Instance;

namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// The paginator for the step.
    /// </summary>
    internal sealed class SectionStepPaginator : SectionScopePaginatorBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="SectionStepPaginator"/> class with corresponding <see cref="ReportItem"/> part, <see cref="IControlPaginatorHost"/> Host, boolean value indicating whether the current is the last part.
        /// </summary>
        /// <param name="part">The section part.</param>
        /// <param name="host">The host.</param>
        /// <param name="lastPart">Indicates whether the current part is the last one.</param>
        internal SectionStepPaginator(Instance.ReportItem part, IControlPaginatorHost host, bool lastPart)
        {
            // Host is assigned first because computing Path goes through it.
            Host = host;
            // PaginationDepth counts from one, so the step is taken from element PaginationDepth -
            // 1 of the part's path.
            Path = Host.SetPaginationStep(part.Path[Host.PaginationDepth - 1]);
            // AppendPart comes last so that Path is already set when the first part is added.
            AppendPart(part, lastPart);
        }

        #endregion //Constructor

        #region Methods

        #region Methods.Public

        /// <summary>
        /// Returns the string representation of the object.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Invariant culture keeps this dump the same under any current culture. Each depth
            // level below the first adds one tab of indentation.
            return string.Format(
                System.Globalization.CultureInfo.InvariantCulture,
                "{0}Step {1} H: {2} F: {3}\n{4}",
                new string('\t', Depth - 1),
                string.Join(".", Path),
                Headers.Count,
                Footers.Count,
                string.Join("\n", Paginators.OfType<ComposedPaginatorBase>()));
        }

        #endregion //Methods.Public

        #region Methods.Protected

        /// <summary>
        /// Determines whether the first check pass (the step must be opened), specified <see cref="ReportItem"/> is appended to the <see cref="Paginators"/>.
        /// </summary>
        /// <param name="part">The part.</param>
        /// <returns></returns>
        protected override bool MustOpen(Instance.ReportItem part)
        {
            var pp = part.Path;

            // A child opens only for a strictly deeper path with the same prefix. With Path [1,2],
            // the path [1,2,0] opens one, while [1,2] and [1,3,0] do not.
            return pp.Length > Path.Length &&
                Enumerable.Range(0, Path.Length).All(i => pp[i] == Path[i]);
        }

        /// <summary>
        /// Closes the paginator if the path has changed or the <see cref="SectionScopePaginatorBase.ScopeChanged"/> method returns <c>true</c> for all previous parts.
        /// </summary>
        /// <param name="part">The part.</param>
        /// <returns></returns>
        protected override bool MustClose(Instance.ReportItem part)
        {
            var pp = part.Path;

            // The step closes when the scope changes or any element of its prefix differs. A
            // deeper path with the same prefix keeps it open.
            return ScopeChanged(part) || Enumerable.Range(0, Path.Length).Any(i => pp[i] != Path[i]);
        }

        /// <summary>
        /// Opens the paginator.
        /// </summary>
        /// <param name="part">The part.</param>
        /// <param name="lastPart">if set to <c>true</c> [last part].</param>
        protected override void Open(Instance.ReportItem part, bool lastPart)
        {
            Paginators.Add(new SectionScopePaginator(part, Host, lastPart));
        }

        /// <summary>
        /// Closes the paginator.
        /// </summary>
        protected override void Close()
        {
            // Closing only marks the step as built.
            BuildState = PaginatorBuildState.Built;
        }

        #endregion //Methods.Protected

        #endregion //Methods
    }
}
