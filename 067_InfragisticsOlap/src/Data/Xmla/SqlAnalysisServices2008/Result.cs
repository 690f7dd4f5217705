/*
 * Query result of row and column axes plus a two-dimensional cell array, all passed to the base
 * result.
 */
namespace Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008
{
    public class Result : Data.Base.Result
    {
        #region Constructor

        public Result(IResultAxis rowAxis, IResultAxis columnAxis, ICell[,] cells) : base(rowAxis, columnAxis, cells)
        {
        }

        #endregion
    }
}
