/*
 * Builds one output table record for one table row. It collects the row's cells, sizes each cell
 * from the output table's column widths and row heights, runs the cell's processor inside that
 * area and wraps the result as a positioned field. Rows other than summary header or footer rows
 * also receive the table's even or odd row styling on label and image cells. The parent
 * TableProcessor supplies the output table, the grid line thickness and the current even or odd
 * state.
 */
namespace Infragistics.Reports.Engine
{
    using Infragistics.Reports;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents processor for TableRow.
    /// </summary>
    internal class TableProcessorForRow : IReportItemProcessor
    {
        #region Constructor

        /// <summary>
        /// Creates new TableProcessorForRow instance.
        /// </summary>
        internal TableProcessorForRow(TableProcessor processor, TableRowBase row, IControlProcessorHost host)
        {
            this.TableProcessor = processor;
            this.Row = row;
            // RowIndex is the row's position in Table.GetRows() and later indexes
            // OutputTable.RowHeights for the record height. Cells are instead matched by RowNumber
            // and ordered by column, so fields are added from left to right.
            this.RowIndex = this.Table.GetRows().ToList().IndexOf(this.Row);
            this.RowCells = this.Table.Cells.Where(cell => cell.GetRow() == this.Row.RowNumber).OrderBy(cell => cell.GetColumn()).ToArray();

            this.Host = host;
            this.ProcessingStatus = ProcessingStatus.Default;
        }

        #endregion Constructor

        #region IReportItemProcessor

        /// <summary>
        /// Gets the processing status.
        /// </summary>
        public ProcessingStatus ProcessingStatus { get; private set; }

        /// <summary>
        /// Gets the report item definition.
        /// </summary>
        public ReportItem ReportItemDefinition { get { return this.Table; } }

        /// <summary>
        /// Processes ReportItem with provided boundaries.
        /// </summary>
        /// <param name="boundaries">ReportItem boundaries specified in pixels.</param>
        /// <returns>Resulting instance.</returns>
        public Instance.ReportItem ProcessItem(Rectangle boundaries)
        {
            DataContract.NotNull(boundaries, "boundaries");
            Rectangle baseBoundaries = boundaries;

            // Row takes the number of records already in the output table, and each field copies
            // this value, so the record and its fields share one row number.
            Instance.TableRecord record = new Instance.TableRecord(this.Row)
                                    {
                                        Row = OutputTable.Records.Count,
                                        ColumnsCount = OutputTable.ColumnsCount,
                                        IsTableHeader = false,
                                        PositionXInPx = baseBoundaries.Left,
                                        PositionYInPx = baseBoundaries.Top,
                                        WidthInPx = baseBoundaries.Width,
                                        HeightInPx = OutputTable.RowHeights[this.RowIndex]
                                    };

            foreach (ReportItem cell in this.RowCells)
            {
                Rectangle fieldBoundaries = this.GetFieldBoundaries(cell);
                IReportItemProcessor processor = Host.GetProcessorFor(cell);
                // The cell processor gets a rectangle that sets only Right and Bottom to the field
                // size, while the field's position is stored on the record field. The instance
                // height is then forced to the field height, so a cell that spans rows fills the
                // summed heights.
                Instance.ReportItem instance = processor.ProcessItem(new Rectangle { Right = fieldBoundaries.Width, Bottom = fieldBoundaries.Height });

                instance.HeightInPx = fieldBoundaries.Height;

                if (!(this.Row is TableSummaryHeaderRow) && !(this.Row is TableSummaryFooterRow))
                {
                    OddEvenStyle(instance);
                }

                Instance.TableRecordField field = new Instance.TableRecordField
                {
                    Item = instance.Visible ? instance : new Instance.Label(new Label()) { WidthInPx = instance.WidthInPx, HeightInPx = instance.HeightInPx },
                    RequiresPostProcessing = instance.RequiresPostProcessing,
                    PositionXInPx = fieldBoundaries.Left,
                    PositionYInPx = fieldBoundaries.Top,
                    WidthInPx = fieldBoundaries.Width,
                    HeightInPx = fieldBoundaries.Height,
                    Row = record.Row,
                    Column = cell.GetColumn(),
                    RowSpan = cell.GetRowSpan(),
                    ColumnSpan = cell.GetColumnSpan()
                };

                record.Fields.Add(field);
            }

            // The record needs post-processing if any of its fields does; a row without cells gets
            // false.
            record.RequiresPostProcessing = record.Fields.Any(f => f.RequiresPostProcessing);
            this.ProcessingStatus = ProcessingStatus.Finished;
            return record;
        }

        /// <summary>
        /// Cancel current data processing.
        /// </summary>
        public void Cancel()
        {
            Host.Cancel();
        }

        /// <summary>
        /// Restarts current data processing.
        /// </summary>
        public void Restart()
        {
            this.ProcessingStatus = ProcessingStatus.Default;
        }

        #endregion IReportItemProcessor

        #region Properties

        private TableProcessor TableProcessor { get; set; }

        private TableRowBase Row { get; set; }

        private int RowIndex { get; set; }

        private IEnumerable<ReportItem> RowCells { get; set; }

        private IControlProcessorHost Host { get; set; }

        private Table Table { get { return this.TableProcessor.Table; } }

        private Instance.Table OutputTable { get { return this.TableProcessor.OutputTable; } }

        #endregion Properties

        #region Methods

        private Rectangle GetFieldBoundaries(ReportItem cell)
        {
            // This overwrites the width and height on the cell definition itself, so the field
            // size comes only from the output grid.
            cell.Width = new Measure(double.NaN, Unit.Pixels);
            cell.Height = new Measure(double.NaN, Unit.Pixels);

            int row = cell.GetRow();
            int column = cell.GetColumn();
            int rowSpan = cell.GetRowSpan();
            int colSpan = cell.GetColumnSpan();

            // Each edge is moved inward by half the grid line thickness, and Top uses no row
            // offset, so the rectangle is relative to the record. With ColumnWidths [100, 50, 80],
            // column 1, span 2 and a half thickness of 0.5, Left is 100.5 and Right is 229.5. With
            // RowHeights [20, 30], row 0 and span 2, Top is 0.5 and Bottom is 49.5.
            double leftOffset = this.OutputTable.ColumnWidths.Where((c, i) => i < column).Sum();
            double inUsedWidth = this.OutputTable.ColumnWidths.Where((c, i) => column <= i && i < column + colSpan).Sum();
            double inUsedheight = this.OutputTable.RowHeights.Where((r, i) => row <= i && i < row + rowSpan).Sum();

            return new Rectangle
            {
                Left = leftOffset + this.TableProcessor.HalfGridLinesThickness,
                Top = this.TableProcessor.HalfGridLinesThickness,
                Right = (leftOffset + inUsedWidth) - this.TableProcessor.HalfGridLinesThickness,
                Bottom = inUsedheight - this.TableProcessor.HalfGridLinesThickness,
            };
        }

        private void OddEvenStyle(Instance.ReportItem instance)
        {
            // Labels get both foreground and background, images get only background, and other
            // instance types are left unchanged.
            if (instance is Instance.Label)
            {
                var label = instance as Instance.Label;
                this.OddEvenStyleLabelForeground(label);
                this.OddEvenStyleLabelBackground(label);
            }

            if (instance is Instance.Image)
            {
                this.OddEvenStyleImageBackground(instance as Instance.Image);
            }
        }

        private void OddEvenStyleLabelBackground(Instance.Label label)
        {
            // A background set on the label definition, or a binding whose target matches the
            // property name ignoring case, takes precedence and skips table styling.
            if (!Label.BackgroundProperty.HasDefaultValue(label.RelatedLabel) || label.Bindings.Any(b => b.Target.ToUpperInvariant() == Label.BackgroundProperty.Name.ToUpperInvariant()))
            {
                return;
            }

            // The even or odd style applies only when the table sets it. The parent's current
            // IsEvenRow chooses which one, so at most one branch runs.
            if (!Table.EvenRowBackgroundStyleProperty.HasDefaultValue(this.TableProcessor.Table) && this.TableProcessor.IsEvenRow)
            {
                label.Background = this.TableProcessor.Table.EvenRowBackgroundStyle;
            }

            if (!Table.OddRowBackgroundStyleProperty.HasDefaultValue(this.TableProcessor.Table) && !this.TableProcessor.IsEvenRow)
            {
                label.Background = this.TableProcessor.Table.OddRowBackgroundStyle;
            }
        }

        private void OddEvenStyleLabelForeground(Instance.Label label)
        {
            // The same precedence as the label background, applied to the foreground.
            if (!Label.ForegroundProperty.HasDefaultValue(label.RelatedLabel) || label.Bindings.Any(b => b.Target.ToUpperInvariant() == Label.ForegroundProperty.Name.ToUpperInvariant()))
            {
                return;
            }

            if (!Table.EvenRowForegroundStyleProperty.HasDefaultValue(this.TableProcessor.Table) && this.TableProcessor.IsEvenRow)
            {
                label.Foreground = this.TableProcessor.Table.EvenRowForegroundStyle;
            }

            if (!Table.OddRowForegroundStyleProperty.HasDefaultValue(this.TableProcessor.Table) && !this.TableProcessor.IsEvenRow)
            {
                label.Foreground = this.TableProcessor.Table.OddRowForegroundStyle;
            }
        }

        private void OddEvenStyleImageBackground(Instance.Image image)
        {
            // Images follow the same precedence as labels for their background.
            if (!Image.BackgroundProperty.HasDefaultValue(image.RelatedImage) || image.Bindings.Any(b => b.Target.ToUpperInvariant() == Image.BackgroundProperty.Name.ToUpperInvariant()))
            {
                return;
            }

            if (!Table.EvenRowBackgroundStyleProperty.HasDefaultValue(this.TableProcessor.Table) && this.TableProcessor.IsEvenRow)
            {
                image.Background = this.TableProcessor.Table.EvenRowBackgroundStyle;
            }

            if (!Table.OddRowBackgroundStyleProperty.HasDefaultValue(this.TableProcessor.Table) && !this.TableProcessor.IsEvenRow)
            {
                image.Background = this.TableProcessor.Table.OddRowBackgroundStyle;
            }
        }

        #endregion Methods
    }
}
