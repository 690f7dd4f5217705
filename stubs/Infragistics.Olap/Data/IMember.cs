// Stands in for the OLAP core's member interface, which no folder of the first commit holds.
namespace Infragistics.Olap.Data
{
    public interface IMember : IOlapElement
    {
        string ParentUniqueName { get; }
        string LevelName { get; }
        int LevelDepth { get; }
        ILevel ParentLevel { get; }
        int ChildCount { get; }
        bool DrilledDown { get; }
        bool ParentSameAsPrevious { get; }
        bool IsTotal { get; }
        OlapElementCollection<IMember> Members { get; }
    }
}
