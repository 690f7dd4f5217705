/*
 * Walks a report fragment and its tables in output order, holding back group footers and summary
 * footers until the item path shows that their group has ended, then handing them on ahead of the
 * next item. Each container keeps its own IReportItemDepthInfo, keyed by Guid: the report under
 * ReportGuid and each table under its related table's UUID, so pending footers carry over from one
 * fragment to the next. Sections go through the visitor, while table records are reordered in
 * place and renumbered before their section is entered. VisitingEnded must be called after the
 * last fragment to flush the report-level footers still pending.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Infragistics.Models.Data;
using Infragistics.Reports.Instance;

namespace Infragistics.Reports.Engine
{
    internal class NonPagedVisited : VisitedBase
    {
        internal NonPagedVisited(Instance.IReportItemVisitor visitor)
            : base(visitor)
        {
            // The report entry must be a ReportDepthInfo because Accept(Fragment) casts it to
            // IReportDepthInfo; GetReportItemDepthInfo would create only a plain
            // ReportItemDepthInfo.
            this._reportItemDepthInfos = new Dictionary<Guid, IReportItemDepthInfo>();
            this._reportItemDepthInfos[ReportGuid] = new ReportDepthInfo();
        }

        public override void Accept(Fragment fragment)
        {
            DataContract.NotNull(fragment, "page");
            this.Visitor.VisitEnter(fragment);

            var reportDepthInfo = (IReportDepthInfo)this.GetReportItemDepthInfo(ReportGuid);
            foreach (var section in fragment.Items.Where(i => i.Visible))
            {
                // Page header sections are swallowed here and replayed through this.Accept just
                // before the first body section.
                if (reportDepthInfo.IsPageHeaderSection(section, this.Accept))
                {
                    continue;
                }

                var depth = section.Path.Length;
                var step = section.Path.LastOrDefault();

                var isHeader = section.IsHeader;
                var isFooter = section.IsFooter;

                // Runs before the section itself, so footers closed by this section's path are
                // emitted ahead of it.
                AcceptDepthAndStep(reportDepthInfo, depth, step, isHeader, isFooter, this.Accept);

                // Report footer sections are deferred like footers even when IsFooter is false;
                // summary footers go to their own list, which is flushed only when a level is
                // popped.
                if (isFooter || section.RelatedReportItem is ReportFooterSection)
                {
                    if (section.RelatedReportItem is SummaryFooterSection)
                    {
                        reportDepthInfo.CurrentDepthSummaryFooters.Add(section);
                    }
                    else
                    {
                        reportDepthInfo.CurrentDepthFooters.Add(section);
                    }
                }
                else
                {
                    this.Accept(section);
                }
            }

            this.Visitor.VisitLeave(fragment);
        }

        public override void Accept(Instance.Section section)
        {
            DataContract.NotNull(section, "section");

            // Tables are reordered before VisitEnter, so the visitor sees records in their final
            // order with final Row numbers.
            foreach (var table in section.Items.Where(i => i is Table))
            {
                var actualTable = (Table)table;
                this.RearrangeTableRecords(actualTable);
            }

            this.Visitor.VisitEnter(section);
            // Iterates a copy taken by ToList, so changes to Items during visiting do not disturb
            // the loop.
            foreach (var reportItem in section.Items.ToList())
            {
                this.Accept(reportItem);
            }

            this.Visitor.VisitLeave(section);
        }

        public override void Accept(Table table)
        {
            DataContract.NotNull(table, "table");

            this.Visitor.VisitEnter(table);
            foreach (var record in table.Records.ToList())
            {
                this.Accept(record);
            }

            this.Visitor.VisitLeave(table);
        }

        /// <summary>
        /// Flushes every footer level still open at report level; table levels are flushed in
        /// RearrangeTableRecords.
        /// </summary>
        public override void VisitingEnded()
        {
            var reportItemDepthInfo = this.GetReportItemDepthInfo(ReportGuid);
            VisitingEnded(reportItemDepthInfo, this.Accept);
        }

        private void RearrangeTableRecords(Table table)
        {
            var containerId = table.RelatedTable.GetUuid();
            var reportItemDepthInfo = this.GetReportItemDepthInfo(containerId);

            // Row numbering restarts at 0 on each call and follows emit order, not input order.
            // Example: detail D1 with path [0], its footer F1 with path [0], then D2 with path [1]
            // get rows 0, 1 and 2, because F1 is held until D2 advances the step.
            int row = 0;
            IList<TableRecord> records = new List<TableRecord>();
            Action<ReportItem> accept = tr =>
            {
                var record = (TableRecord)tr;
                records.Add(record);

                record.Row = row++;
                foreach (var field in record.Fields)
                {
                    field.Row = record.Row;
                }
            };

            foreach (var record in table.Records)
            {
                var depth = record.Path.Length;
                var step = record.Path.LastOrDefault();

                var isHeader = record.IsHeader;
                var isFooter = record.IsFooter;

                AcceptDepthAndStep(reportItemDepthInfo, depth, step, isHeader, isFooter, accept);

                if (isFooter)
                {
                    if (record.RelatedTableRow is TableSummaryRow)
                    {
                        reportItemDepthInfo.CurrentDepthSummaryFooters.Add(record);
                    }
                    else
                    {
                        reportItemDepthInfo.CurrentDepthFooters.Add(record);
                    }
                }
                else
                {
                    accept(record);
                }
            }

            // For a split table the pending footers stay in the depth info stored under this
            // table's UUID, where a later call for the same related table picks them up.
            if (!table.SplittedItem)
            {
                VisitingEnded(reportItemDepthInfo, accept);
            }

            // Records still held as pending footers are not in the new list, so they drop out of
            // this table instance.
            table.Records.Clear();
            table.Records.AddRange(records);
        }

        private IReportItemDepthInfo GetReportItemDepthInfo(Guid containerId)
        {
            IReportItemDepthInfo reportItemDepthInfo;
            // A new entry starts at depth 0 with one empty footer level.
            if (!this._reportItemDepthInfos.TryGetValue(containerId, out reportItemDepthInfo))
            {
                this._reportItemDepthInfos[containerId] = reportItemDepthInfo = new ReportItemDepthInfo();
            }

            return reportItemDepthInfo;
        }

        private static void VisitingEnded(IReportItemDepthInfo reportItemDepthInfo, Action<ReportItem> acceptAction)
        {
            // Each pass emits summary footers before regular footers for the innermost level and
            // pops it; the loop ends after the base level from the constructor is popped as well.
            while (reportItemDepthInfo.FootersByDepth.Any() || reportItemDepthInfo.CurrentDepthFooters.Any() || reportItemDepthInfo.CurrentDepthSummaryFooters.Any())
            {
                AcceptCurrentFooters(reportItemDepthInfo.CurrentDepthSummaryFooters, acceptAction);
                AcceptCurrentFooters(reportItemDepthInfo.CurrentDepthFooters, acceptAction);

                reportItemDepthInfo.PopCurrentFooters();
            }
        }

        private static void AcceptDepthAndStep(IReportItemDepthInfo reportItemDepthInfo, int depth, int step, bool isHeader, bool isFooter, Action<ReportItem> acceptAction)
        {
            // Depth is how deeply the item's group is nested and step is which sibling group it
            // belongs to. The same depth and step changes nothing, and a smaller step at the same
            // depth matches no branch and changes nothing either.
            if (depth == reportItemDepthInfo.Depth && step == reportItemDepthInfo.Step)
            {
                return;
            }
            else if (depth > reportItemDepthInfo.Depth)
            {
                // Entering a deeper group opens a new footer level, and PushCurrentFooters records
                // the new Depth in FootersDepth.
                reportItemDepthInfo.Depth = depth;
                reportItemDepthInfo.Step = step;

                reportItemDepthInfo.PushCurrentFooters();
            }
            else if (depth == reportItemDepthInfo.Depth && step > reportItemDepthInfo.Step)
            {
                reportItemDepthInfo.Step = step;

                // Moving to the next sibling emits the previous sibling's footers, but only for an
                // item that is neither header nor footer and only at the depth of the top footer
                // level; summary footers wait until the level is popped.
                if (depth == reportItemDepthInfo.FootersDepth.LastOrDefault() && reportItemDepthInfo.CurrentDepthFooters.Any() && !(isHeader || isFooter))
                {
                    AcceptCurrentFooters(reportItemDepthInfo.CurrentDepthFooters, acceptAction);
                }
            }
            else if (depth < reportItemDepthInfo.Depth)
            {
                // Closes each level deeper than the target. Example: going from depth 3 to depth 1
                // runs for i = 3 and 2 and pops two levels; then the target level's own footers
                // are emitted if its recorded depth matches.
                for (int i = reportItemDepthInfo.Depth; i > depth; i--)
                {
                    AcceptCurrentFooters(reportItemDepthInfo.CurrentDepthSummaryFooters, acceptAction);
                    AcceptCurrentFooters(reportItemDepthInfo.CurrentDepthFooters, acceptAction);

                    reportItemDepthInfo.PopCurrentFooters();
                }

                if (depth == reportItemDepthInfo.FootersDepth.LastOrDefault() && reportItemDepthInfo.CurrentDepthFooters.Any())
                {
                    AcceptCurrentFooters(reportItemDepthInfo.CurrentDepthFooters, acceptAction);
                }

                reportItemDepthInfo.Depth = depth;
                reportItemDepthInfo.Step = step;
            }
        }

        private static void AcceptCurrentFooters(IList<Instance.ReportItem> currentFooters, Action<ReportItem> acceptAction)
        {
            foreach (var footer in currentFooters)
            {
                acceptAction(footer);
            }

            // Clearing after emitting keeps a footer from being passed on twice, since the same
            // list stays the current level until it is popped.
            currentFooters.Clear();
        }

        /// <summary>
        /// Key of the report-level entry in _reportItemDepthInfos.
        /// </summary>
        private static readonly Guid ReportGuid = Guid.Empty;
        private readonly IDictionary<Guid, IReportItemDepthInfo> _reportItemDepthInfos;
    }
}
