/*
 * Bundles the data sources, parameters, variables and parse cache that a parse can look up, as
 * four settable properties with no logic of their own.
 */
using System.Collections.Generic;

namespace Infragistics.Reports.Expressions
{
	internal class DataParseContext
	{
		internal IEnumerable<DataSource> DataSources { get; set; }
		internal IEnumerable<Parameter> Parameters { get; set; }
		internal IEnumerable<Variable> Variables { get; set; }
		internal IParserCache Cache { get; set; }
	}
}
