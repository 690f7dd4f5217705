/*
 * Query for this XMLA provider; row, column and slicer axes and the cube go unchanged to the base
 * query.
 */
namespace Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008
{
    public class Query : Data.Base.Query
    {
        #region Constructor

        public Query(IQueryAxis rowAxis, IQueryAxis columnAxis, IQueryAxis slicerAxis, ICube cube) : base(rowAxis, columnAxis, slicerAxis, cube)
        {
        }

        #endregion
    }
}
