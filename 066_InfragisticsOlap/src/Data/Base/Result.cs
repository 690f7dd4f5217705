/*
 * Query result made of row and column result axes plus a two-dimensional cell grid, all fixed by
 * the constructor and stored as passed.
 */
using Infragistics.Olap.Data;

namespace Infragistics.Olap.Data.Base
{
	public class Result : IResult
	{
		public Result(IResultAxis rowAxis, IResultAxis columnAxis, ICell[,] cells)
		{
			RowAxis = rowAxis;
			ColumnAxis = columnAxis;
			Cells = cells;
		}

		public IResultAxis RowAxis { get; private set; }
		public IResultAxis ColumnAxis { get; private set; }

		public ICell[,] Cells { get; private set; }
	}
}
