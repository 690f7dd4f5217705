/*
 * Level that passes all arguments straight to the base level; caption comes before uniqueName
 * here, unlike the dimension and hierarchy constructors.
 */
using Infragistics.Olap;

namespace Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008
{
    public class Level : Data.Base.Level
    {
        #region Constructors

        public Level(string name, string caption, string uniqueName, string description, int depth, IHierarchy parentHierarchy)
            : base(name, caption, uniqueName, description, depth, parentHierarchy)
        {
        }

        #endregion
    }
}
