using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Infragistics.Reports.Engine
{
	using Infragistics.Reports.Instance;

	/// <summary>
	/// Splits a table across pages, repeating header and footer rows on each piece and moving a
	/// keep-together table to a fresh page when it fits there.
	/// </summary>
	internal sealed class TablePaginator : ComposedPaginatorBase
	{
		#region .ctor

		internal TablePaginator(Table table, IControlPaginatorHost host)
		{
			Item = Table = table;
			Host = new TablePaginatorHost( host );
		    Displaceable = true;
		    FirstSplit = true;

		    // A table that is itself a split piece is not the last part, so more parts may follow.
		    AppendPart(table, !table.SplittedItem);
		}

		#endregion

		#region Properties

		private Table Table { get; set; }
		private Table BufferedTable { get; set; }

		private double TopHeight { get { return Table.BorderThickness.Top.InPixels + Table.GridLinesThickness.InPixels / 2; } }
		private double BottomHeight { get { return Table.BorderThickness.Bottom.InPixels + Table.GridLinesThickness.InPixels / 2; } }
        private bool Displaceable { get; set; }
        private bool FirstSplit { get; set; }

		/// <summary>
		/// The full height of one piece: rows plus borders, half grid lines, and the repeated
		/// headers and footers.
		/// </summary>
		public override double Height { get { return base.Height + TopHeight + BottomHeight + HeadersHeight + FootersHeight; } }

        #endregion

		#region Methods
		private readonly List<TableRecord> headers = new List<TableRecord>();
		private readonly List<TableRecord> footers = new List<TableRecord>();
		public override  bool AppendPart(ReportItem part, bool lastPart)
		{
			if (lastPart) BuildState = PaginatorBuildState.Finished;

			if (part is Table)
			{
				// The state follows the incoming part, which overrides the lastPart flag set
				// above.
				BuildState = part.SplittedItem ? PaginatorBuildState.Intermediate : PaginatorBuildState.Finished; //the composed table could be over in some cases
				Table.SplittedItem = part.SplittedItem;

				var records = (part as Table).Records.ToArray();
                (part as Table).Records.RemoveRange(records);
				var last = records.LastOrDefault();
				foreach (var record in records)
				{
					AppendPart(record, lastPart && record == last);
				}

				return true;
			}

			if (part is TableRecord)
			{
				// If splitted record was last row in the last segment
				if (LastPaginator != null && LastPaginator.BuildState == PaginatorBuildState.Intermediate && LastPaginator.AppendPart((TableRecord)part, lastPart)) return true;

				//if the record is a header
				if (part.IsHeader && part.Depth == 0)
				{
					// Top-level headers are held aside and cloned into every piece, so they get no
					// paginator.
					headers.Add((TableRecord)part);
					HeadersHeight += part.HeightInPx;
					return true;
				}

				//if the record is a footer
				if (part.IsFooter && part.Depth == 0)
				{
					footers.Add((TableRecord)part);
					FootersHeight += part.HeightInPx;
					return true;
				}

				// Nested records get a scoped paginator; top-level rows use the host's paginator.
				Paginators.Add( part.Depth > 0 ?
					new TableScopePaginator((TableRecord)part, Host, lastPart)
					: Host.GetPaginatorFor((TableRecord)part) );

				return true;
			}

			return true;
		}

		public override void DisplaceBy(double displacement)
		{
		    // Stops moving once the first piece is built, since BuildResult resets the position to
		    // zero.
		    if( Math.Abs( displacement ) > 0 && Displaceable )
		    {
                Item.PositionYInPx += displacement;
                if( this.BufferedTable != null ) this.BufferedTable.PositionYInPx += displacement;
		    }
		}

		public override string ToString()
		{
			return string.Format( CultureInfo.InvariantCulture,
				"Table {0} '{1}'\n{2}",
				ControlFlow.GetPath(Item),
				Item.RelatedReportItem.Name,
				string.Join("\n", Paginators.OfType<ComposedPaginatorBase>()));
		}

		/// <summary>
		/// This is the method used to measure and split the composed item into smaller items without destroying its sub items.
		/// This method will split the item in smaller pieces and will keep track of available height to determine when to stop splitting.
		/// </summary>
		/// <param name="currentAvailableHeight">The height of the composed item (if it has been splitted already) plus the height at the top of the page where the item is fit.</param>
		/// <param name="maximumAvailableHeight">The height of the current page where the item is fit.</param>
		/// <returns>The aggregated results of all sub items that needed to be splitted.</returns>
		public override IEnumerable<ReportItem> Split(double currentAvailableHeight, double maximumAvailableHeight, out double totalHeight)
		{
			totalHeight = 0;

			// Keep-together is only checked before the first piece, so a table too tall for one
			// page still splits.
			if(Table.RelatedTable.KeepTogether && FirstSplit)
			{
				// While parts are still arriving and the table fits a page, waits for more
				// content.
				if (this.BuildState == PaginatorBuildState.Intermediate && this.Height < maximumAvailableHeight)
				{
                    this.SplitState = PaginatorSplitState.Starting;
                    return Enumerable.Empty<ReportItem>();
				}

				// A finished table that overruns the current page but fits a full page is moved to
				// a fresh page.
				if (this.BuildState == PaginatorBuildState.Finished && this.Item.PositionYInPx + this.Height > currentAvailableHeight && this.Height <= maximumAvailableHeight)
				{
					this.SplitState = PaginatorSplitState.ForcingEmpty;
					return Enumerable.Empty<ReportItem>();
				}
			}

			{
                this.SplitState = PaginatorSplitState.Separation;
				this.ProcessPaginators(ref currentAvailableHeight, maximumAvailableHeight);

				// When we're starting or forcing empty just don't do anything...
				if (this.SplitState == PaginatorSplitState.Starting || this.SplitState == PaginatorSplitState.ForcingEmpty)
				{
					return Enumerable.Empty<ReportItem>();                    
				}

				return this.BuildResult(out totalHeight);
			}
		}

		[ControlPaginatorFactory(typeof(Table))]
		public static IReportItemPaginator TablePaginatorFactory(ReportItem item, IControlPaginatorHost host)
		{
			return new TablePaginator((Table)item, host);
		}

		protected override void ProcessPaginators(ref double currentAvailableHeight, double maximumAvailableHeight)
		{
			// Prepare a buffer table - it will store records until we accumulate at least one record and thus are ready to split.
			this.BufferedTable = this.BufferedTable ?? (Table)Table.CreateNewEmptyReportItemBasedOn();
			if (!BufferedTable.Records.Any()) BufferedTable.HeightInPx = TopHeight;

			// Calculating maximum available height for a paginator moving each paginator's height from the top to bottom - for composed paginator (e.g. table) the header of the item.
			// A paginator should assume less available height than it's displayed in the full available height provided.
			// It has to assume height for top and bottom paddings for itself as well as heights for all the children before it.
			maximumAvailableHeight -= TopHeight + BottomHeight + HeadersHeight + FootersHeight;
			// Headers, footers and borders must fit on one page on their own, or no rows can ever
			// be placed.
			if( maximumAvailableHeight < 0 )
				throw new InternalEngineException( SR.NotEnoughSpaceForContentErrorMsg );
			
			// Calculating current available height for the next sub item creating a virtual paginator containing this table starting from the first paginator - for composed paginator (e.g. table) the header of the item.
			// Each sub paginator should assume current height as if moving down by the heights of it's children.
			currentAvailableHeight -= this.BufferedTable.PositionYInPx + this.BufferedTable.HeightInPx + this.BottomHeight + this.HeadersHeight + this.FootersHeight;
			// With no room for even the fixed parts on this page, the table moves to the next
			// page.
			if( currentAvailableHeight < 0 )
			{
				this.SplitState = PaginatorSplitState.ForcingEmpty;
				return;
			}

			foreach (var paginator in this.Paginators)
			{
				// Perform splitting using all the items in the list. It does create new instances for sub items. The measurer for those if any has not been called at that point.
				double paginatorSize;
				foreach (TableRecord paginatorResult in paginator.Split(currentAvailableHeight, maximumAvailableHeight, out paginatorSize))
				{
					// When there are results for this specific sub item add it's result to the buffered table. Buffered table's height now does not include new paginator's height - it will be added later.
					paginatorResult.PositionYInPx = BufferedTable.HeightInPx;
					// Row indexes restart from zero in each piece.
					paginatorResult.Row = BufferedTable.Records.Count;
					BufferedTable.Records.Add(paginatorResult);
					this.BufferHeight += paginatorResult.HeightInPx;
					// And manually adjust the height of the buffered table. This is done to fill it's height for proper preview painting. It is different from the split sections (not the buffered table) from the light that its size includes bottom and top paddings as well.
					BufferedTable.HeightInPx += paginatorResult.HeightInPx;
					// Current available height is less by the height of the current paginator result. This is done again because this method is called from the composed item's paginator (e.g. table). Current available height cannot be taken as property since it provides the height of the high level item - not the state for a current table being split. 
					currentAvailableHeight -= paginatorResult.HeightInPx;
				}

				// If this sub paginator is still starting, the table is starting as well.
				if( paginator.SplitState == PaginatorSplitState.Starting )
					this.SplitState = PaginatorSplitState.Starting;

				// Forces an empty page only when this page holds no rows yet; otherwise the rows
				// placed so far are kept.
				if (paginator.SplitState == PaginatorSplitState.ForcingEmpty && !BufferedTable.Records.Any())
					this.SplitState = PaginatorSplitState.ForcingEmpty;

				// When the sub item has not finished splitting stop iterating and go to the preparing a page.
				if( paginator.SplitState != PaginatorSplitState.Finalizing ) break;
			}

			// Remove finishing sub item paginators.
			this.CleanFinishedPaginators();

			// Rows remain but none fit here, so the whole piece moves to the next page.
			if (this.SplitState == PaginatorSplitState.Separation && this.Paginators.Any() && !BufferedTable.Records.Any())
					this.SplitState = PaginatorSplitState.ForcingEmpty;

			// When there are no more sub items to split but SplitState is still Separation the item is either waiting for more parts or finished.
			if (this.SplitState == PaginatorSplitState.Separation && !this.Paginators.Any())
			{
				// Rows used up on a table still waiting for parts: waits while space remains.
				if (currentAvailableHeight > 0 && BuildState == PaginatorBuildState.Intermediate)
					this.SplitState = PaginatorSplitState.Starting;

				//when the item is the last paginator
				if (this.BuildState == PaginatorBuildState.Finished)
					this.SplitState = PaginatorSplitState.Finalizing;
			}
		}

		/// <summary>
		/// This method prepares the results after sub items are done with splitting.
		/// </summary>
		/// <param name="totalHeight">Total height of the buffered table.</param>
		protected override List<ReportItem> BuildResult(out double totalHeight)
		{
			if (this.headers.Any() || this.footers.Any())
			{
				// Headers go before and footers after the rows of every piece, as clones so each
				// page has its own copies.
				this.BufferedTable.Records.InsertRange(0, this.headers.Select(h => (TableRecord)Host.Clone(h)));
				this.BufferedTable.Records.AddRange(this.footers.Select(f => (TableRecord)Host.Clone(f)));
				// Row positions are rebuilt from the top, because inserting headers shifted every
				// row.
				this.BufferedTable.HeightInPx = this.TopHeight;

				foreach (var record in BufferedTable.Records)
				{
					record.PositionYInPx = BufferedTable.HeightInPx;
					BufferedTable.HeightInPx += record.HeightInPx;
				}
			}

			this.BufferedTable.HeightInPx += this.BottomHeight;

			//copy the buffer to local
			var result = this.BufferedTable;
			totalHeight = result.HeightInPx;

			//reset 
			this.BufferedTable = null;
			this.BufferHeight = 0;
			Item.PositionYInPx = 0;
			Displaceable = false;
            FirstSplit = false;

			//create the result
			return new List<ReportItem>{result};
		}

		#endregion

        #region TablePaginatorHost
        private class TablePaginatorHost : IControlPaginatorHost
		{
			/// <summary>
			/// One step counter for each open nested pagination scope; the last entry is the
			/// innermost.
			/// </summary>
			private readonly IList<int> paginationStep = new List<int>();

			internal TablePaginatorHost( IControlPaginatorHost host )
			{
				Host = host;
			}

			public IReportItemPaginator GetPaginatorFor( ReportItem reportItem )
			{
				return Host.GetPaginatorFor( reportItem );
			}

			public ReportItem Clone( ReportItem reportItem )
			{
				return Host.Clone( reportItem );
			}

			public int[] OpenPaginationScope()
			{
				paginationStep.Add( 0 );
				return PaginationStep;
			}

			public int[] SetPaginationStep( int step )
			{
				// Requires an open scope; with none, the index is -1 and throws.
				paginationStep[paginationStep.Count - 1] = step;
				return PaginationStep;
			}

			public int[] ClosePaginationScope()
			{
				paginationStep.RemoveAt( paginationStep.Count - 1 );
				return PaginationStep;
			}

			public int[] PaginationStep { get { return paginationStep.ToArray(); } }

			public int PaginationDepth { get { return paginationStep.Count; } }

			public SplitInfo Split( string text, TextFormatSettings settings, double width, double height, VAlign align, bool canGrow, double splitHeight )
			{
				return Host.Split( text, settings, width, height, align, canGrow, splitHeight );
			}

			private IControlPaginatorHost Host { get; set; }
		}
		#endregion
	}
}
