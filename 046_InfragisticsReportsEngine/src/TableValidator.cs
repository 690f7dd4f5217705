/*
 * Validates a table by running the base control checks, then a TableValidatorForDataScope for each
 * TableScope among its rows. It then runs a TableValidatorForCells for each cell and returns all
 * errors in that order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Reports.Engine
{
	internal class TableValidator : DefaultControlValidator
	{
		internal TableValidator(Table table, IControlValidatorHost host) : base(table, host)
		{
			this.Table = table;
			// Rows and Cells are read here, but the filtering and validator creation are deferred.
			// Each Validate call therefore builds fresh validators over the collections' contents
			// at that moment.
			ScopeValidators = Table.Rows.OfType<TableScope>().Select(scope => new TableValidatorForDataScope(Table, scope, host));
			CellValidators = Table.Cells.Select(cell => new TableValidatorForCells(Table, cell, host));
		}

		public override IEnumerable<EngineError> Validate()
		{
			List<EngineError> errors = new List<EngineError>();
			errors.AddRange(base.Validate());
			errors.AddRange(ScopeValidators.SelectMany(validator => validator.Validate()));
			errors.AddRange(CellValidators.SelectMany(validator => validator.Validate()));

			return errors;
		}

		#region Factory
		[ControlValidatorFactory(typeof(Table))]
		internal static IReportItemValidator TableValidatorFactory(ReportItem item, IControlValidatorHost host)
		{
			// An item that is not a Table yields a null table, which the constructor dereferences.
			return new TableValidator(item as Table, host);
		}
		#endregion

		#region Properties (private)
		private IEnumerable<TableValidatorForDataScope> ScopeValidators { get; set; }
		private IEnumerable<TableValidatorForCells> CellValidators { get; set; }
		private Table Table { get; set; }
		#endregion
	}

	internal class TableValidatorForCells : DefaultControlValidator
	{
		internal TableValidatorForCells(Table table, ReportItem cell, IControlValidatorHost host): base (table, host)
		{
			this.Table = table;
			this.Cell = cell;
	
			DataContract.NotNull(this.Table , "Table");
			DataContract.NotNull(this.Cell, "Cell");
		}

		public override IEnumerable<EngineError> Validate()
		{
			List<EngineError> errors = new List<EngineError>();
			// Only the base checks run, and the base validator was given the table rather than the
			// cell.
			errors.AddRange(base.Validate());

			return errors;
		}

		#region PRoperties (private)
		private Table Table { get; set; }
		private ReportItem Cell { get; set; }
		#endregion 
	}
}
