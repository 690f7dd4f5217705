/*
 * Adds a dimension type to the base dimension's names, caption and description; unlike those, the
 * type can be reassigned later by code in the same assembly.
 */
using Infragistics.Olap;

namespace Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008
{
    public class Dimension : Data.Base.Dimension
    {
        #region Constructor

        public Dimension(string name, string uniqueName, string caption, string description, DimensionType dimensionType)
            : base(name, uniqueName, caption, description)
        {
            DimensionType = dimensionType;
        }

        #endregion

        #region Properties

        public DimensionType DimensionType { get; internal set; }

        #endregion
    }
}
