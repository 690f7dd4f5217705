using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Reports.Instance;
using Robj = Infragistics.Reports;

namespace Infragistics.Reports.Engine
{
	/// <summary>
	///  Represents Table control processor. 
	/// </summary>	
	internal class TableProcessor : IReportItemProcessor
	{
		private Expressions.IControlProcessorContext parentContext;
		private Expressions.IControlProcessorContext currentContext;

		internal TableProcessor(Table table, IControlProcessorHost host)
		{
			Table = table;
			this.TableDefinitionWidth = Table.Width.InPixels;
			this.TableDefinitionHeight = Table.Height.InPixels;
			this.ColumnDefinitionsToProcess = Table.Columns.ToArray();
			this.RowDefinitionsToProcess = Table.GetRows().ToArray();
			Host = host;
			this.Path = host.ProcessingStep;

			//Initialize processing cursors
			ElementsHost = new TableElementsHost(Host, this.StepAction);
			HeaderCursor = new ProcessingCursor(Table.Rows.OfType<TableSummaryHeaderRow>().Select(this.GetProcessor));
			FooterCursor = new ProcessingCursor(Table.Rows.OfType<TableSummaryFooterRow>().Select(this.GetProcessor));
			// The body is every row that is neither a summary header nor a summary footer row,
			// kept in table order. Scopes and iterators land here as well, and GetProcessor picks
			// their processor type.
			BodyCursor = new ProcessingCursor(Table.Rows.Except(Table.Rows.OfType<TableSummaryHeaderRow>()).Except(Table.Rows.OfType<TableSummaryFooterRow>()).Select(GetProcessor));
		}

		#region IReportItemProcessor

		/// <summary>
		/// Gets the Report Item MOD Definition
		/// </summary>
		/// <value>
		/// The report item Definition.
		/// </value>
		public ReportItem ReportItemDefinition
		{
			get
			{
				return Table;
			}
		}

		/// <summary>
		/// Gets the processing status of the last call to ProcessItem().
		/// </summary>
		public ProcessingStatus ProcessingStatus
		{
			get;
			private set;
		}

		/// <summary>
		/// Cancels the processing.
		/// </summary>
		public void Cancel()
		{
			this.Host.Cancel();
		}

		/// <summary>
		/// Restarts the processing of the header, body and footer rows.
		/// </summary>
		public void Restart()
		{
			// After a cancel, the cursors and status are left as they are. A restart rewinds all
			// three cursors and clears the status, so the next fragment is not taken for a
			// continuation.
			if (!this.Canceled)
			{
				this.HeaderCursor.Restart();
				this.BodyCursor.Restart();
				this.FooterCursor.Restart();
				// Resetting the status means the next call will not be treated as a continuation.
				this.ProcessingStatus = default(ProcessingStatus);
			}
		}

		/// <summary>
		/// Processes the table definition and returns the instance of the table report item.
		/// </summary>
		/// <returns>Instance of the table report item.</returns>
		public Robj.Instance.ReportItem ProcessItem(Rectangle boundaries)
		{
			this.TableBoundaries = boundaries;
			this.InitializeCurrentProcessingStep();

			// Header
			while (this.HeaderCursor.HasMore && !this.Canceled)
			{
				this.HeaderCursor.Next(this.RowAvailableSpace, this.StepHeaderAction);
			}

			// Body
			while (this.BodyCursor.HasMore && !this.Canceled)
			{
				// Plain rows get RowAvailableSpace, which is inside the borders and below the rows
				// already placed. Scopes and iterators get the whole TableBoundaries and lay out
				// their own rows.
				this.BodyCursor.Next(this.BodyCursor.CurrentProcessor is TableProcessorForRow ? this.RowAvailableSpace : this.ScopeAvailableSpace, this.StepAction);
				// When a body item does not fit, the table is finalized as split and returned at
				// once, and the footer is not processed on this call. The cursors keep their
				// position, so the next ProcessItem call resumes the body where it stopped.
				if (this.BodyCursor.ProcessingStatus == ProcessingStatus.ReportItemTooBig)
				{
					this.MoreRowsToBeProcessed = true;
					this.FinalizeCurrentProcessingStep();
					return this.OutputTable;
				}
			}

			// Footer
			while (this.FooterCursor.HasMore && !this.Canceled)
			{
				this.FooterCursor.Next(this.RowAvailableSpace, this.StepFooterAction);
			}

			this.MoreRowsToBeProcessed = false;
			this.FinalizeCurrentProcessingStep();
			return this.OutputTable;
		}
		#endregion

		#region configuration properties
		/// <summary>
		/// Gets the associated Table report item definition (from R-OM)
		/// </summary>
		public Robj.Table Table
		{
			get;
			set;
		}
		/// <summary>
		/// Gets the table width configured in the table definition.
		/// </summary>  
		public double TableDefinitionWidth
		{
			get;
			set;
		}
		/// <summary>
		/// Gets the table height configured in the table definition.
		/// </summary>  
		public double TableDefinitionHeight
		{
			get;
			set;
		}
		/// <summary>
		/// Gets the table column definitions to be processed
		/// </summary>  
		public TableColumn[] ColumnDefinitionsToProcess
		{
			get;
			set;
		}
		/// <summary>
		/// Gets the table row definitions to be processed
		/// </summary>  
		public TableRowBase[] RowDefinitionsToProcess
		{
			get;
			set;
		}
		#endregion

		#region current processing properties
		/// <summary>
		/// Gets the current output <see cref="Table">table control instance</see>
		/// </summary>
		public Robj.Instance.Table OutputTable
		{
			get;
			set;
		}
		/// <summary>
		/// Gets the a value that indicates whether the last processed record has an even number in the argument of the table. 
		/// </summary>
		public bool IsEvenRow
		{
			get;
			private set;
		}
		/// <summary>
		/// Gets the current Available Processing Space for the table
		/// </summary>
		public Rectangle TableBoundaries
		{
			get;
			set;
		}
		#endregion

		#region processing support properties
		private bool MoreRowsToBeProcessed
		{
			get;
			set;
		}

		private IControlProcessorHost Host
		{
			get;
			set;
		}
		private IControlProcessorHost ElementsHost
		{
			get;
			set;
		}

		private IProcessingCursor BodyCursor
		{
			get;
			set;
		}
		private IProcessingCursor HeaderCursor
		{
			get;
			set;
		}
		private IProcessingCursor FooterCursor
		{
			get;
			set;
		}

		protected bool Canceled
		{
			get { return this.Host.IsCanceled; }
		}
		#endregion

		#region calculated properties
		public double TableBorderLeft
		{
			get
			{
				// A border with no value set (NaN) counts as zero pixels. The same rule applies to
				// the other borders and to the grid lines.
				return !double.IsNaN(this.OutputTable.BorderThickness.Left.Value)
					? this.OutputTable.BorderThickness.Left.InPixels
					: 0;
			}
		}
		public double TableBorderRight
		{
			get
			{
				return !double.IsNaN(this.OutputTable.BorderThickness.Right.Value)
					? this.OutputTable.BorderThickness.Right.InPixels
					: 0;
			}
		}
		public double TableBorderTop
		{
			get
			{
				return !double.IsNaN(this.OutputTable.BorderThickness.Top.Value)
					? this.OutputTable.BorderThickness.Top.InPixels
					: 0;
			}
		}
		public double TableBorderBottom
		{
			get
			{
				return !double.IsNaN(this.OutputTable.BorderThickness.Bottom.Value)
					? this.OutputTable.BorderThickness.Bottom.InPixels
					: 0;
			}
		}
		public double GridLinesThickness
		{
			get
			{
				return !double.IsNaN(this.OutputTable.GridLinesThickness.Value)
					? this.OutputTable.GridLinesThickness.InPixels
					: 0;
			}
		}
		public double HalfGridLinesThickness
		{
			get
			{
				return this.GridLinesThickness / 2;
			}
		}
		/// <summary>
		/// Gets the available width and height for a row processor.
		/// </summary>
		public Rectangle RowAvailableSpace
		{
			get
			{
				return new Rectangle()
				{
					Left = this.TableBorderLeft + HalfGridLinesThickness,
					Right = this.TableDefinitionWidth - this.TableBorderRight - HalfGridLinesThickness,
					Top = this.OutputTable.HeightInPx,
					Bottom = this.TableBoundaries.Height - this.TableBorderBottom - HalfGridLinesThickness
				};
			}
		}
		/// <summary>
		/// Gets the available width and height for a Scope processor.
		/// </summary>
		public Rectangle ScopeAvailableSpace
		{
			get
			{
				return this.TableBoundaries;
			}
		}
		#endregion

		#region action helper methods / events

		/// <summary>
		/// Steps the header action (can add headers if repeat on every page is set).
		/// </summary>
		/// <param name="item">The added item.</param>
		/// <param name="processingStatus">The status of the processor for the added item.</param>
		public void StepHeaderAction(Robj.Instance.ReportItem item, ProcessingStatus processingStatus)
		{
			TableRecord record = item as TableRecord;
			if (record != null)
			{
				this.StepAction(record, processingStatus);
				// Header and footer rows marked to repeat on every page are flagged after they are
				// added.
				if (record.RelatedTableRow != null && Robj.TableScope.GetRepeatOnEveryPage(record.RelatedTableRow))
				{
					Robj.Instance.ControlFlow.SetHeader(record, true);
				}
			}
		}
		/// <summary>
		/// Steps the footer action (can add footers if repeat on every page is set).
		/// </summary>
		/// <param name="item">The added item.</param>
		/// <param name="processingStatus">The status of the processor for the added item.</param>
		public void StepFooterAction(Robj.Instance.ReportItem item, ProcessingStatus processingStatus)
		{
			TableRecord record = item as TableRecord;
			if (record != null)
			{
				this.StepAction(record, processingStatus);
				if (record.RelatedTableRow != null && Robj.TableScope.GetRepeatOnEveryPage(record.RelatedTableRow))
				{
					Robj.Instance.ControlFlow.SetFooter(record, true);
				}
			}
		}
		/// <summary>
		/// Steps the main action (adds 'non-grouping' rows)
		/// </summary>
		/// <param name="item">The added item.</param>
		/// <param name="processingStatus">The status of the processor for the added item.</param>
		public void StepAction(Robj.Instance.ReportItem item, ProcessingStatus processingStatus)
		{
			TableRecord record = item as TableRecord;
			if (record != null)
			{
				// Records are numbered from zero in the order they are added, across header, body
				// and footer.
				record.Row = this.OutputTable.Records.Count;
				this.OutputTable.Records.Add(record);
				// Each record's height is added so the next row's available space starts below it.
				this.OutputTable.HeightInPx += record.HeightInPx;

				// Summary rows do not flip the even or odd state, so alternating rows stay in step
				// across headers and footers.
				if (!(record.RelatedTableRow is TableSummaryRow))
					IsEvenRow = !IsEvenRow;
			}
		}

		/// <summary>
		/// Gets the row processor.
		/// </summary>
		/// <param name="tableElement">The table element.</param>
		/// <returns>The <see cref="IReportItemProcessor"/> instance for the processing of the row element.</returns>
		public IReportItemProcessor GetProcessor(TableElement tableElement)
		{
			TableScope scope = tableElement as TableScope;
			if (scope != null)
			{
				if (scope is TableIterator || scope is TableGroupIterator)
				{
					return new TableProcessorForIterator(this, scope, ElementsHost);
				}
				return new TableProcessorForDataScope(this, scope, ElementsHost);
			}

			TableRowBase row = tableElement as TableRowBase;
			if (row != null)
			{
				return new TableProcessorForRow(this, row, ElementsHost);
			}

			// Elements that are neither a scope nor a row get no processor.
			return null;
		}
		#endregion

		#region internal support
		private void InitializeCurrentProcessingStep()
		{
			// The parent context is captured only on the first call. Later calls for continuation
			// pages reuse it so each page starts from the same outer context.
			this.parentContext = this.parentContext ?? Host.BackupContext(null);
			OutputTable = new Robj.Instance.Table(this.Table);
			OutputTable.PositionXInPx = this.TableBoundaries.Left;
			OutputTable.PositionYInPx = this.TableBoundaries.Top;
			OutputTable.WidthInPx = this.TableDefinitionWidth;
			OutputTable.ColumnsCount = this.ColumnDefinitionsToProcess.Length;

			// Resolve Bindings
			this.Host.ResolveBindings(OutputTable);

			// On the first call currentContext is still null. On later calls it is the context
			// saved by FinalizeCurrentProcessingStep, so data evaluation continues where the
			// previous page left off.
			this.Host.RestoreContext(this.currentContext);

			//adjust the column width to the required columns count
			double width = 0;
			double availableWidth = TableDefinitionWidth - TableBorderLeft - TableBorderRight - GridLinesThickness;

			foreach (TableColumn column in ColumnDefinitionsToProcess)
			{
				//apply calculated value for the last value
				double actualValue = column.ColumnNumber == (ColumnDefinitionsToProcess.Length - 1)
					? availableWidth - width
					: column.ColumnNumber == 0
						? column.Width.InPixels - HalfGridLinesThickness
						: column.Width.InPixels;

				this.OutputTable.ColumnWidths.Add(actualValue);
				width += actualValue;
			}

			//adjust the row width to the required rows count
			double height = 0;
			double availableHeight = TableDefinitionHeight - TableBorderTop - TableBorderBottom - GridLinesThickness;

			foreach (TableRowBase row in RowDefinitionsToProcess)
			{
				//apply calculated value for the last value
				double actualValue = (row != RowDefinitionsToProcess.Last())
					? (row != RowDefinitionsToProcess.First())
						? row.Height.InPixels
						: row.Height.InPixels - HalfGridLinesThickness
					: availableHeight - height;

				this.OutputTable.RowHeights.Add(actualValue);
				height += actualValue;
			}
			// The running height starts below the top border and half a grid line. StepAction
			// grows it record by record, and RowAvailableSpace.Top reads it so rows stack
			// downward.
			this.OutputTable.HeightInPx = TableBorderTop + HalfGridLinesThickness;
		}
		private void FinalizeCurrentProcessingStep()
		{
			// The table's own context is saved for the next call before the parent context is put
			// back. Swapping these two steps would save the parent context instead of the table's.
			this.currentContext = this.Host.BackupContext(this.parentContext);
			this.Host.RestoreContext(this.parentContext);

			if (this.OutputTable == null) return;


			ProcessingStatus prevStatus = this.ProcessingStatus;
			// Fix the height of the table
			this.OutputTable.HeightInPx += TableBorderBottom + HalfGridLinesThickness;
			// MoreRowsToBeProcessed is set just before finalizing, so it reflects this call only.
			this.ProcessingStatus = this.MoreRowsToBeProcessed ? ProcessingStatus.ReportItemTooBig : ProcessingStatus.Processed;
			this.OutputTable.SplittedItem = this.ProcessingStatus == ProcessingStatus.ReportItemTooBig;
			// A fragment is marked as a continuation when the previous call ended split, using the
			// status read before it is overwritten above.
			this.OutputTable.Continuation = prevStatus == ProcessingStatus.ReportItemTooBig;

			this.OutputTable.RequiresPostProcessing = this.OutputTable.Records.Any(r => r.RequiresPostProcessing);

			// A fragment with no records reports zero columns.
			if (!this.OutputTable.Records.Any())
			{
				this.OutputTable.ColumnsCount = 0;
			}
		}
		#endregion

		#region TableElementsHost nested utility class

		/// <summary>
		/// Internal use class used to intercept the AddToCurrentFragment calls to link them to the table processing.
		/// </summary>
		private class TableElementsHost : IControlProcessorHost
		{

			internal TableElementsHost(IControlProcessorHost host, Action<Robj.Instance.ReportItem, ProcessingStatus> stepAction)
			{
				this.Host = host;
				this.StepAction = stepAction;
			}

			public IReportItemProcessor GetProcessorFor(Robj.ReportItem reportItem)
			{
				return this.Host.GetProcessorFor(reportItem);
			}
			public IEnumerable OpenDataContextFor(Robj.IDataRegion dataRegion)
			{
				return this.Host.OpenDataContextFor(dataRegion);
			}
			public void SetCurrentItem(Robj.IDataRegion dataRegion, object currentItem)
			{
				this.Host.SetCurrentItem(dataRegion, currentItem);
			}
			public bool EnumerationStarted
			{
				get { return this.Host.EnumerationStarted; }
			}
			public void EnumerationFinished()
			{
				this.Host.EnumerationFinished();
			}
			public void CloseDataContextFor(Robj.IDataRegion dataRegion)
			{
				this.Host.CloseDataContextFor(dataRegion);
			}
			public int[] ProcessingStep
			{
				get { return this.Host.ProcessingStep; }
			}
			public void IncrementStep()
			{
				this.Host.IncrementStep();
			}
			public Expressions.IControlProcessorContext BackupContext(Expressions.IControlProcessorContext context)
			{
				return this.Host.BackupContext(context);
			}
			public void RestoreContext(Expressions.IControlProcessorContext context)
			{
				this.Host.RestoreContext(context);
			}
			public Guid GetReportDataSourceId(Robj.IDataRegion dataRegionItem)
			{
				return this.Host.GetReportDataSourceId(dataRegionItem);
			}
			public IEnumerable<BindingEngineError> ResolveBindings(IBindable reportItem)
			{
				return this.Host.ResolveBindings(reportItem);
			}

			public void Cancel()
			{
				this.Host.Cancel();
			}
			public bool IsCanceled
			{
				get
				{
					return Host.IsCanceled;
				}
			}

			public Rectangle AvailableSpace
			{
				get { return this.Host.AvailableSpace; }
			}
			public void AddToCurrentFragment(Robj.Instance.ReportItem item)
			{
				// Items that child processors add straight to the fragment are routed into the
				// table as processed records instead of going to the outer host.
				this.StepAction(item, ProcessingStatus.Processed);
			}
			public Robj.Color GetAlphaBlendedColor(Robj.Color color)
			{
				return this.Host.GetAlphaBlendedColor(color);
			}
			private IControlProcessorHost Host
			{
				get;
				set;
			}
			private Action<Robj.Instance.ReportItem, ProcessingStatus> StepAction
			{
				get;
				set;
			}
		}
		#endregion

		#region UniqueName
		public int[] Path
		{
			get;
			set;
		}
		#endregion

		#region RPO Element Processor Helper

		[ControlProcessorFactory(typeof(Robj.Table))]
		internal static IReportItemProcessor TableProcessorFactory(ReportItem item, IControlProcessorHost host)
		{
			return new TableProcessor((Robj.Table)item, host);
		}
		#endregion

	}
}
