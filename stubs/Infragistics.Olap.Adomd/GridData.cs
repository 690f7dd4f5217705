// Stands in for the ADOMD provider's plain copies of a cell set (axes, positions, members, cells)
// that AdomdCommand fills before it builds a result; no folder of the first commit holds them.
using System.Collections.Generic;

namespace Infragistics.Olap.Adomd
{
    public class GridData
    {
        public List<AxisData> Axes { get; set; }
        public List<CellData> Cells { get; set; }
    }

    public class AxisData
    {
        public List<PositionData> Positions { get; set; }
    }

    public class PositionData
    {
        public int Ordinal { get; set; }
        public List<MemberData> Members { get; set; }
    }

    public class MemberData
    {
        public string Caption { get; set; }
        public int ChildCount { get; set; }
        public int LevelDepth { get; set; }
        public string LevelName { get; set; }
        public string Name { get; set; }
        public string ParentUniqueName { get; set; }
        public string UniqueName { get; set; }
        public bool DrilledDown { get; set; }
        public bool ParentSameAsPrevious { get; set; }
    }

    public class CellData
    {
        public object Value { get; set; }
        public string FormattedValue { get; set; }
    }
}
