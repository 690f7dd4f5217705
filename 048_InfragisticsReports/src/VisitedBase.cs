/*
 * Walks a report tree depth first for an IReportItemVisitor. Accept(ReportItem) maps an item's
 * runtime type to the matching typed Accept. That method calls the visitor's VisitEnter, sends
 * each child back through the dispatch, then calls VisitLeave. The constructor builds the
 * type-to-action table once for each instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Reports
{
    internal class VisitedBase : IVisited
    {
        protected readonly IReportItemVisitor Visitor;

        /// <summary>
        /// The lambdas call this.Accept, so typed Accept overrides in a subclass are used during
        /// dispatch.
        /// </summary>
        private readonly IDictionary<Type, Action<ReportItem>> specificAccepts;

        internal VisitedBase(IReportItemVisitor visitor)
        {
            DataContract.NotNull(visitor, "visitor");

            this.Visitor = visitor;
            this.specificAccepts =
                new Dictionary<Type, Action<ReportItem>>
                    {
                        { typeof(Report), report => this.Accept((Report)report) },
                        { typeof(SectionScope), section => this.Accept((SectionScope)section) },
                        { typeof(SectionBase), section => this.Accept((SectionBase)section) },
                        { typeof(Label), label => this.Accept((Label)label) },
                        { typeof(Table), table => this.Accept((Table)table) },
                        { typeof(TableScope), table => this.Accept((TableScope)table) },
                        { typeof(TableRowBase), table => this.Accept((TableRowBase)table)},
                        { typeof(Image), image => this.Accept((Image)image) },
                        { typeof(HorizontalLine), horizontalLine => this.Accept((HorizontalLine)horizontalLine) },
                        { typeof(Chart), chart => this.Accept((Chart)chart) }
                    };
        }

        /// <summary>
        /// An item whose exact type is a key goes straight to its action. One whose type only
        /// derives from a key, such as a SectionBase subclass, is found by the IsInstanceOfType
        /// fallback. An item that matches no key gets no visitor calls at all.
        /// </summary>
        public virtual void Accept(ReportItem reportItem)
        {
            DataContract.NotNull(reportItem, "reportItem");

            Action<ReportItem> acceptAction;
            if (this.specificAccepts.TryGetValue(reportItem.GetType(), out acceptAction))
            {
                acceptAction(reportItem);
                return;
            }

            Type type;
            // Runs only when the exact type is not a key; if several keys match, the first one
            // FirstOrDefault meets is used.
            if ((type = this.specificAccepts.Keys.FirstOrDefault(key => key.IsInstanceOfType(reportItem))) != null)
            {
                this.specificAccepts[type](reportItem);
            }
        }

        /// <summary>
        /// The report's sections are visited in collection order between its Enter and Leave, and
        /// each one goes back through the type dispatch.
        /// </summary>
        public virtual void Accept(Report report)
        {
            DataContract.NotNull(report, "report");
            this.Visitor.VisitEnter(report);
            foreach (SectionElement sectionElement in report.Sections)
            { 
                this.Accept(sectionElement);
            }
            this.Visitor.VisitLeave(report);
        }

        public virtual void Accept(SectionBase section)
        {
            DataContract.NotNull(section, "section");
            this.Visitor.VisitEnter(section);
            foreach (ReportItem reportItem in section.Children)
            { 
                this.Accept(reportItem);
            }
            this.Visitor.VisitLeave(section);
        }

        /// <summary>
        /// A scope's children are enumerated as SectionElement, and each one is dispatched again by
        /// its runtime type between the scope's Enter and Leave.
        /// </summary>
        public virtual void Accept(SectionScope sectionScope)
        {
            DataContract.NotNull(sectionScope, "sectionScope");
            this.Visitor.VisitEnter(sectionScope);
            foreach (SectionElement reportItem in sectionScope.Children)
            { 
                this.Accept(reportItem);
            }
            this.Visitor.VisitLeave(sectionScope);
        }

        /// <summary>
        /// A leaf item gets Enter and Leave back to back, as do Image, HorizontalLine and Chart
        /// below.
        /// </summary>
        public virtual void Accept(Label label)
        {
            DataContract.NotNull(label, "label");
            this.Visitor.VisitEnter(label);
            // Label can't have children
            this.Visitor.VisitLeave(label);
        }

        /// <summary>
        /// All rows are visited before any cell, so cell callbacks are never nested inside a row's
        /// Enter and Leave.
        /// </summary>
        public virtual void Accept(Table table)
        {
            DataContract.NotNull(table, "table");
            this.Visitor.VisitEnter(table);
            foreach (TableElement row in table.Rows)
            { 
                this.Accept(row);
            }
            foreach (ReportItem cell in table.Cells)
            { 
                this.Accept(cell);
            }
            this.Visitor.VisitLeave(table);
        }

        /// <summary>
        /// A row gets Enter and then Leave at once; its cells are reached only through Table.Cells.
        /// </summary>
        public virtual void Accept(TableRowBase row)
        {
            DataContract.NotNull(row, "row");
            this.Visitor.VisitEnter(row);
            this.Visitor.VisitLeave(row);
        }

        public virtual void Accept(TableScope tableScope)
        {
            DataContract.NotNull(tableScope, "tableScope");
            this.Visitor.VisitEnter(tableScope);
            foreach (TableElement reportItem in tableScope.Children)
            { 
                this.Accept(reportItem);
            }
            this.Visitor.VisitLeave(tableScope);
        }

        public virtual void Accept(Image image)
        {
            DataContract.NotNull(image, "image");
            this.Visitor.VisitEnter(image);
            // Image can't have children
            this.Visitor.VisitLeave(image);
        }

        public virtual void Accept(HorizontalLine horizontalLine)
        {
            DataContract.NotNull(horizontalLine, "horizontalLine");
            this.Visitor.VisitEnter(horizontalLine);
            // HorizontalLine can't have children
            this.Visitor.VisitLeave(horizontalLine);
        }

        public virtual void Accept(Chart chart)
        {
            DataContract.NotNull(chart, "chart");
            this.Visitor.VisitEnter(chart);
            // Chart can't have children
            this.Visitor.VisitLeave(chart);
        }
    }
}
