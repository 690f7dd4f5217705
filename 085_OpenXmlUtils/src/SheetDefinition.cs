/*
 * Groups the name, titles, objects of type T, field list and totals-row flag that describe one
 * sheet.
 */
using System.Collections.Generic;


namespace OpenXmlUtils
{
	public class SheetDefinition<T>
	{
		public string Name { get; set; }

		public string Title { get; set; }

		public string SubTitle { get; set; }

		public IList<T> Objects { get; set; }

		public List<SpreadsheetField> Fields { get; set; }

		public bool IncludeTotalsRow { get; set; }
	}

}
