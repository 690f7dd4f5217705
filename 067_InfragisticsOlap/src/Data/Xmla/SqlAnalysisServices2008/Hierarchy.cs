/*
 * Hierarchy for this XMLA provider that adds nothing: every argument, including default and all
 * member names, parent dimension, group name and origin, goes unchanged to the base hierarchy.
 */
using Infragistics.Olap;

namespace Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008
{
    public class Hierarchy : Data.Base.Hierarchy
    {
        #region Constructor

        public Hierarchy(string name, string uniqueName, string caption, string description, string defaultMember, string allMember, IDimension parentDimension, string groupName, HierarchyOrigin hierarchyOrigin)
            : base(name, uniqueName, caption, description, defaultMember, allMember, parentDimension, groupName, hierarchyOrigin)
        {
        }

        #endregion
    }
}
