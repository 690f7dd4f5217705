/*
 * Base visitor for report trees: each Enter and Leave hook for every report item kind is an empty
 * virtual, so a subclass overrides only the kinds it needs. The parameterless VisitEnter starts a
 * walk by handing this visitor to a new VisitedBase, which accepts the stored Report and calls
 * back into the typed hooks. It calls Enter before an item's children and Leave after them.
 */
using System.Diagnostics;

namespace Infragistics.Reports
{
    internal abstract class ReportVisitorBase : IReportItemVisitor
    {
        /// <summary>
        /// The report the walk starts from; the constructor checks it with DataContract.NotNull,
        /// but the protected setter lets a subclass replace it before calling VisitEnter.
        /// </summary>
        protected Report Report
        {
            get;
            set;
        }

        internal ReportVisitorBase(Report report)
        {
            DataContract.NotNull(report, "report");
            this.Report = report;
        }

        #region IReportItemVisitor Members

        /// <summary>
        /// DebuggerStepThrough on these empty hooks keeps the debugger from stopping in them while
        /// you step through a traversal.
        /// </summary>
        [DebuggerStepThrough]
        public virtual void VisitEnter(Report report)
        {
            ;
        }

        [DebuggerStepThrough]
        public virtual void VisitLeave(Report report)
        {
            ;
        }

        [DebuggerStepThrough]
        public virtual void VisitEnter(SectionScope section)
        {
            ;
        }

        [DebuggerStepThrough]
        public virtual void VisitLeave(SectionScope section)
        {
            ;
        }

        [DebuggerStepThrough]
        public virtual void VisitEnter(SectionBase section)
        {
            ;
        }

        [DebuggerStepThrough]
        public virtual void VisitLeave(SectionBase section)
        {
            ;
        }

        [DebuggerStepThrough]
        public virtual void VisitEnter(Table table)
        {
            ;
        }

        [DebuggerStepThrough]
        public virtual void VisitLeave(Table table)
        {
            ;
        }

        [DebuggerStepThrough]
        public virtual void VisitEnter(TableRowBase row)
        {
            ;
        }

        [DebuggerStepThrough]
        public virtual void VisitLeave(TableRowBase row)
        {
            ;
        }

        [DebuggerStepThrough]
        public virtual void VisitEnter(TableScope tableScope)
        {
            ;
        }

        [DebuggerStepThrough]
        public virtual void VisitLeave(TableScope tableScope)
        {
            ;
        }

        [DebuggerStepThrough]
        public virtual void VisitEnter(Label label)
        {
            ;
        }

        [DebuggerStepThrough]
        public virtual void VisitLeave(Label label)
        {
            ;
        }

        [DebuggerStepThrough]
        public virtual void VisitEnter(HorizontalLine horizontalLine)
        {
            ;
        }

        [DebuggerStepThrough]
        public virtual void VisitLeave(HorizontalLine horizontalLine)
        {
            ;
        }

        [DebuggerStepThrough]
        public virtual void VisitEnter(Chart chart)
        {
            ;
        }

        [DebuggerStepThrough]
        public virtual void VisitLeave(Chart chart)
        {
            ;
        }
        [DebuggerStepThrough]
        public virtual void VisitEnter(Image image)
        {
            ;
        }

        [DebuggerStepThrough]
        public virtual void VisitLeave(Image image)
        {
            ;
        }

        #endregion
        /// <summary>
        /// Each call builds a new VisitedBase, so a walk keeps no dispatch state between runs; an
        /// override that does not call base skips the traversal entirely.
        /// </summary>
        [DebuggerStepThrough]
        public virtual void VisitEnter()
        {
            var visited = new VisitedBase(this);
            visited.Accept(this.Report);
        }
        /// <summary>
        /// Does nothing, and the walk started by the parameterless VisitEnter never calls it.
        /// </summary>
        [DebuggerStepThrough]
        public virtual void VisitLeave()
        {
            ;
        }
    }
}
