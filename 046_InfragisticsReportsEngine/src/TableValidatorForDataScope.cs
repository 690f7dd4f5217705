/*
 * Validates one table scope. It runs the base checks, then the data context, where, order-by and
 * group-by checks in that order, then validators for the TableScope children of the table.
 */
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Reports.Engine
{
	internal class TableValidatorForDataScope : DefaultControlValidator
	{
		internal TableValidatorForDataScope(Table table, TableScope tableScope, IControlValidatorHost host) : base(table, host) 
		{
			this.Table = table;
			this.Scope = tableScope;

			DataContract.NotNull(this.Scope, "Scope");

			// Created lazily on each Validate call, as in TableValidator. They come from the
			// table's Children, not from the scope's.
			ScopeValidators = Table.Children.OfType<TableScope>().Select(scope => new TableValidatorForDataScope(Table, scope, host));
		}

		public override IEnumerable<EngineError> Validate()
		{
			List<EngineError> errors = new List<EngineError>();
			errors.AddRange(base.Validate());

			errors.AddRange(ValidateDataContext(Scope));
			errors.AddRange(ValidateWhere(Scope));
			errors.AddRange(ValidateOrderBy(Scope));
			errors.AddRange(ValidateGroupBy(Scope));

			errors.AddRange(ScopeValidators.SelectMany(validator => validator.Validate()));

			return errors;
		}

		#region Properties (private)
		private Table Table { get; set; }
		private TableScope Scope { get; set; }
		private IEnumerable<TableValidatorForDataScope> ScopeValidators { get; set; } 
		#endregion
	}
}
