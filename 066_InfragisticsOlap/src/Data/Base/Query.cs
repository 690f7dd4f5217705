/*
 * Holds an OLAP query's row, column and slicer axes and its target cube, all fixed by the
 * constructor.
 */
using System.ComponentModel;
using Infragistics.Olap.Data;

namespace Infragistics.Olap.Data.Base
{
	public class Query : IQuery
	{
		public Query(IQueryAxis rowAxis, IQueryAxis columnAxis, IQueryAxis slicerAxis, ICube cube)
		{
			RowAxis = rowAxis;
			ColumnAxis = columnAxis;
			SlicerAxis = slicerAxis;
			Cube = cube;
		}

		public IQueryAxis RowAxis { get; private set; }
		public IQueryAxis ColumnAxis { get; private set; }
		public IQueryAxis SlicerAxis { get; private set; }

		public ICube Cube { get; private set; }

		/// <summary>
		/// The only settable member, so a row sort order can be attached after construction.
		/// </summary>
		public SortDescriptionCollection RowsOrderByDescriptor { get; set; }
	}
}
