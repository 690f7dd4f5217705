/*
 * Collects consecutive table rows that are tied together by row-spanning cells and splits that
 * group across pages. Rows are appended until no spanning cell needs more rows, and only then can
 * Split place anything. Split moves whole rows into Buffer while they fit and may cut one row into
 * a clone sized to the space left. Each spanning cell it places is recorded in TransportInfos.
 * Cells cut by the break are then split by their own paginators, and their remainders are inserted
 * into the first row kept for the next page, whose heights are enlarged to fit them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Infragistics.Models.Data;
using Infragistics.Reports.Instance;


namespace Infragistics.Reports.Engine
{
	using ReportItem = Infragistics.Reports.Instance.ReportItem;
	internal sealed class TablePaginatorForRow : ComposedPaginatorBase
    {
        #region Constructor

        /// <summary>
        /// The first record is appended at once, so Records is never empty after construction and
        /// MissingRows starts from that record's widest span.
        /// </summary>
        internal TablePaginatorForRow(TableRecord record, IControlPaginatorHost host)
        {
            Item = record;
            Host = host;
            Records = new List<TableRecord>();

            AppendPart(record, false);
        }

        #endregion

        #region Properties

        public override double Height
        {
            // Sum of the heights of the rows still held; after a partial split it covers only the
            // rows kept for the next page.
            get { return totalRowsHeight; }
        }

        #endregion

        #region Public methods

        public override bool AppendPart(ReportItem part, bool lastPart)
        {
            var record = (TableRecord)part;
            Records.Add(record);
            totalRowsHeight += record.HeightInPx;
            // MissingRows counts the rows still needed to close the widest open span. Example: a
            // first record with a cell spanning 3 rows gives 2, a next record without spans gives
            // max(1, 0) = 1, and a third gives 0, so the group is complete. A record with no
            // fields only counts down by one.
            MissingRows = Math.Max(MissingRows - 1, record.Fields.Any() ? record.Fields.Max(field => field.RowSpan - 1) : 0);
            BuildState = MissingRows > 0 ? PaginatorBuildState.InProgress : PaginatorBuildState.Complete;
            return true;
        }

        public override IEnumerable<ReportItem> Split(double currentAvailableHeight, double maximumAvailableHeight, out double totalHeight)
        {
            // A group whose spans are not yet closed cannot be split, so Empty with zero height
            // reports that nothing was placed.
            if (BuildState == PaginatorBuildState.InProgress)
            {
                SplitState = PaginatorSplitState.Empty;
                totalHeight = 0;
                return Enumerable.Empty<ReportItem>();
            }
            // The whole group fits in the current space and is returned as one block.
            if (Height <= currentAvailableHeight)
            {
                SplitState = PaginatorSplitState.Complete;
                totalHeight = Height;
                return Records;
            }

            // Iterates over a copy because placed records are removed from Records inside the
            // loop.
            var recordsToProcess = Records.ToArray();
            Partial = false;
            TransportInfos = new List<TransportInfo>();

            Buffer = new List<ReportItem>();
            BufferHeight = 0;

            foreach (var record in recordsToProcess)
            {
                // A record that must move whole ends this page; it and every later record stay in
                // Records.
                if (MustKeepTogether(record, currentAvailableHeight, maximumAvailableHeight))
                {
                    break;
                }

                // The row is taller than the space left. A clone sized to that space is placed
                // now, and the original keeps the rest of the height with no fields. Every field
                // of the clone is tracked so its content can continue below.
                if (record.HeightInPx > currentAvailableHeight)
                {
                    Partial = true;
                    var clone = (TableRecord)Host.Clone(record);
                    clone.HeightInPx = currentAvailableHeight;
                    TransportInfos.AddRange(clone.Fields.Select(field => new TransportInfo
                    {
                        Field = field,
                        Row = Buffer.Count,
                        AboveHeight = BufferHeight
                    }));
                    Buffer.Add(clone);
                    BufferHeight += clone.HeightInPx;
                    record.Fields.Clear();
                    record.HeightInPx -= currentAvailableHeight;
                    break;
                }
                
                // Only spanning cells are tracked here, because a single-row cell of a fully
                // placed row cannot be cut by the break.
                TransportInfos.AddRange(record.Fields.Where(field => (field.RowSpan > 1)).Select(field => new TransportInfo
                {
                    Row = Buffer.Count,
                    Field = field,
                    AboveHeight = BufferHeight
                }));
                Buffer.Add(record);
                BufferHeight += record.HeightInPx;
                Records.Remove(record);

                // The space shrinks row by row, so the next row's checks use only the space below
                // the rows already placed.
                currentAvailableHeight -= record.HeightInPx;
            }

            // Nothing fitted but rows remain, so Nested with zero height is reported and no rows
            // are returned.
            if (!Buffer.Any() && Records.Any())
            {
                SplitState = PaginatorSplitState.Nested;
                totalHeight = 0;
                return Enumerable.Empty<ReportItem>();
            }

            // Continues the cut spanning cells into Records before the buffered rows are handed
            // out.
            Split(maximumAvailableHeight);

            return BuildResult(out totalHeight);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} {1}", Item.GetDataType().Name, Item.RelatedReportItem.Name);
        }

        #endregion

        #region Protected methods

        protected override List<ReportItem> BuildResult(out double totalHeight)
        {
            totalHeight = BufferHeight;
            return Buffer;
        }

        #endregion

        #region Static methods

        [ControlPaginatorFactoryAttribute(typeof(TableRecord))]
        public static IReportItemPaginator TableRecordPaginatorFactory(ReportItem item, IControlPaginatorHost host)
        {
            return new TablePaginatorForRow((TableRecord)item, host);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Decides whether the record must go whole to a later page, reserving twice each field's Y
        /// offset. It throws if that reserve alone fills a full page, and returns true once the
        /// reserve fills the current space. It returns false at the first field taller than a full
        /// page, even if an earlier field set the flag, because such a field fits no page.
        /// Otherwise it returns true only when a KeepTogether field does not fit in the space left.
        /// </summary>
        private static bool MustKeepTogether(TableRecord record, double currentAvailableHeight, double maximumAvailableHeight)
        {
            var containsKeepTogether = false;
            foreach (var field in record.Fields)
            {
                var positionY = field.PositionYInPx*2;
                if (maximumAvailableHeight <= positionY)
                {
                    throw new InternalEngineException(SR.NotEnoughSpaceForContentErrorMsg);
                }

                if (currentAvailableHeight <= positionY)
                {
                    return true;
                }

                if (field.HeightInPx > maximumAvailableHeight - positionY)
                {
                    return false;
                }

                if (!containsKeepTogether && field.KeepTogether && field.HeightInPx > currentAvailableHeight - positionY)
                {
                    containsKeepTogether = true;
                }
            }

            return containsKeepTogether;
        }


        /// <summary>
        /// Runs after rows were buffered. Records[0] is the first row of the next page: either the
        /// trimmed rest of a cut row or the first row that was not placed.
        /// </summary>
        private void Split(double maximumAvailableHeight)
        {
            if (Records.Any())
            {
                var record = Records[0];
                // Selects tracked cells whose bottom, AboveHeight + 2 × Y offset + height, lies
                // below the buffered height, so the break cuts them. Example: AboveHeight 40,
                // offset 2 and height 80 against BufferHeight 100 give 124 > 100.
                foreach (var info in TransportInfos.Where(info => info.AboveHeight + 2*info.Field.PositionYInPx + info.Field.HeightInPx > BufferHeight))
                {
                    var field = (TableRecordField)Host.Clone(info.Field);
                    // Space this cell still has on the current page; with the numbers above, 100 −
                    // 40 − 4 = 56.
                    var currentAvailableHeight = BufferHeight - info.AboveHeight - 2*field.PositionYInPx;

                    var paginator = Host.GetPaginatorFor(field.Item);
                    var keepTogether = field.KeepTogether;
                    // The clone's KeepTogether is cleared during the content split and restored
                    // afterwards.
                    field.KeepTogether = false;
                    // Each returned part becomes the item of the cell left on this page, and its
                    // span is cut to the buffered rows from its start row. If several parts come
                    // back, the last one wins.
                    foreach (var itemPart in paginator.Split(currentAvailableHeight, maximumAvailableHeight - (2 * field.PositionYInPx), out double height))
                    {
                        info.Field.Item = itemPart;
                        info.Field.HeightInPx = itemPart.HeightInPx = height;
                        info.Field.RowSpan = Buffer.Count() - info.Row;
                    }
                    // A negative Y offset of the continued item is clipped to zero, and the same
                    // amount is taken off its height.
                    if (field.Item.PositionYInPx < 0)
                    {
                        field.Item.HeightInPx += field.Item.PositionYInPx;
                        field.Item.PositionYInPx = 0;
                    }
                    field.KeepTogether = keepTogether;
                    field.HeightInPx = field.Item.HeightInPx;
                    // Rows still to span on the next page. Example: a cell spanning 4 rows with 2
                    // rows placed keeps 2. When the last buffered row is a cut clone,
                    // info.Field.RowSpan counts that row, so 1 is added back because the row
                    // continues below. The result is never less than 1.
                    field.RowSpan = Math.Max(1, field.RowSpan - (Partial ? info.Field.RowSpan - 1 : info.Field.RowSpan));
                    // Heights are matched before the cell is inserted, so the loop that grows the
                    // row's cells does not grow this cell a second time.
                    FixHeights(field, 0);
                    // The insert position counts the fields in lower columns, which keeps Fields
                    // ordered by column.
                    record.Fields.Insert(record.Fields.Count(f => f.Column < field.Column), field);
                }
                // Height now covers only the rows carried to the next page.
                totalRowsHeight = Records.Sum(r => r.HeightInPx);
                SplitState = PaginatorSplitState.Partial;
            }
            else
            {
                totalRowsHeight = 0;
                SplitState = PaginatorSplitState.Complete;
            }
        }

        /// <summary>
        /// Matches the cell that starts at Records[row] to the rows it spans; Records must hold at
        /// least row + RowSpan entries. If the cell fits within their height minus twice its Y
        /// offset, it is stretched to fill that height. Otherwise the last spanned row grows by the
        /// excess, and every cell that reaches that row grows with it, recursing for cells that
        /// reach further down.
        /// </summary>
        private void FixHeights(TableRecordField field, int row)
        {
            var height = 0d;
            int i;
            for (i = 0; i < field.RowSpan; i++)
            {
                height += Records[row + i].HeightInPx;
            }
            if (field.HeightInPx <= height - 2 * field.PositionYInPx)
            {
                field.HeightInPx = field.Item.HeightInPx = height - 2 * field.PositionYInPx;
                return;
            }

            // Example: rows of 20 and 30 px with offset 5 give 40 px, so a 50 px cell adds 10 px
            // to the second row.
            var newHeight = field.HeightInPx - (height - 2 * field.PositionYInPx);
            var n = row + field.RowSpan - 1;
            var currentRecord = Records[n];
            currentRecord.HeightInPx = currentRecord.HeightInPx + newHeight;
            // Walks upward so that every cell ending at or below row n still matches the taller
            // row.
            for (var j = n; j >= 0; j--)
            {
                var start = j;
                foreach (var internalField in Records[j].Fields.Where(f => start + f.RowSpan - 1 >= n))
                {
                    internalField.Item.HeightInPx += newHeight;
                    internalField.HeightInPx = internalField.Item.HeightInPx;
                    if (start + internalField.RowSpan - 1 > n)
                        FixHeights(internalField, start);
                }
            }
        }

        #endregion

        #region Private properties

        private IList<TableRecord> Records { get; set; }

        private int MissingRows { get; set; }

        private bool Partial { get; set; }

        private List<TransportInfo> TransportInfos { get; set; }

        #endregion Properties

        #region Nested classes

        /// <summary>
        /// Tracks a placed cell: the index of its row in Buffer and the height of the buffered rows
        /// above it, used to tell whether the break cuts it.
        /// </summary>
        private class TransportInfo
        {
            public double AboveHeight { get; set; }

            public int Row { get; set; }

            public TableRecordField Field { get; set; }
        }

        #endregion Nested classes

        private double totalRowsHeight;
    }
}
