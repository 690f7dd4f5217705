/*
 * Paginates one step of a scope: the rows that share one value at the host's current pagination
 * depth. Parts whose path extends this step's full path start a nested TableScopePaginator, and a
 * changed path or scope closes the step. Before each page is handed out, cells in columns whose
 * merge level equals this step's depth are merged down across the buffered rows.
 */
using System;
using System.Globalization;
using System.Linq;
using Infragistics.Reports.Instance;


namespace Infragistics.Reports.Engine
{
	using ReportItem = Infragistics.Reports.Instance.ReportItem;
	internal sealed class TableStepPaginator : TableScopePaginatorBase
	{
		#region Constructor

        internal TableStepPaginator(ReportItem part, IControlPaginatorHost host, bool lastPart)
		{
		    Host = host;
		    // The host sets the step from the part's path element at the current depth and returns
		    // the step's path.
		    Path = Host.SetPaginationStep(part.Path[Host.PaginationDepth - 1]);
            AppendPart(part, lastPart);
			// Set after the first append; it is only read when output is built.
			ColumnsToMerge = GetColumnsToMerge((TableRecord)part);
		}

		#endregion

        #region Public methods

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}Step {1} H: {2} F: {3}\n{4}", new string('\t', Depth - 1), string.Join(".", Path), Headers.Count, Footers.Count, string.Join("\n", Paginators.OfType<ComposedPaginatorBase>()));
        }

        #endregion

		#region Protected and private methods

		protected override bool MustOpen(ReportItem part)
		{
			var otherPath = part.Path;

			return otherPath.Length > Path.Length && Enumerable.Range(0, Path.Length).All(i => otherPath[i] == Path[i]);
		}

		protected override bool MustClose(ReportItem part)
		{
			var otherPath = part.Path;

            var close = ScopeChanged(part);
            close = close || Enumerable.Range(0, Path.Length).Any(i => otherPath[i] != Path[i]);
			return close;
		}

		protected override void Open(ReportItem part, bool lastPart)
		{
			Paginators.Add(new TableScopePaginator(part, Host, lastPart));
		}

		/// <summary>
		/// Closing a step only marks it complete; the pagination scope is closed by
		/// TableScopePaginator.
		/// </summary>
		protected override void Close()
		{
			BuildState = PaginatorBuildState.Complete;
		}

		protected override System.Collections.Generic.List<ReportItem> BuildResult(out double totalHeight)
		{
			// Merging runs before the base adds headers and footers, so only body rows are merged.
			DynamicCellMerging();
			return base.BuildResult(out totalHeight);
		}

		private int[] GetColumnsToMerge(TableRecord record)
		{
			var table = record.RelatedTableRow.Table;
			return table.Columns.Where(c => c.MergeLevel == Depth)
							.Select(c => c.ColumnNumber).ToArray();
		}

		/// <summary>
		/// For Dynamic cell merging based on the merging level
		/// </summary>
		private void DynamicCellMerging()
		{
			// For each merge column, the first buffered row's cell absorbs every later row,
			// gaining 1 of span and that row's height each time, and the later row loses that
			// cell. Example: three rows of 20 px with a 20 px cell give span +2 and a 60 px cell.
			var bufferCollection = Buffer.OfType<TableRecord>().ToArray();
			if (bufferCollection.Length > 1 && ColumnsToMerge.Any())
			{
				for (int i = 1; i < bufferCollection.Length; i++)
				{
					// Descending order keeps the lower column indices valid after RemoveAt. Fields
					// is indexed by column number, so each row's field list must line up with the
					// column numbers.
					foreach (var columnIndex in ColumnsToMerge.OrderByDescending(c => c))
					{
						bufferCollection[0].Fields[columnIndex].RowSpan += 1;
						var field = bufferCollection[0].Fields[columnIndex];
						field.HeightInPx = field.HeightInPx + bufferCollection[i].HeightInPx;
						bufferCollection[0].Fields[columnIndex].Item.HeightInPx += bufferCollection[i].HeightInPx;
						bufferCollection[i].Fields.RemoveAt(columnIndex);
					}
				}
			}
		}

		private int[] ColumnsToMerge { get; set; }

		#endregion
	}
}
