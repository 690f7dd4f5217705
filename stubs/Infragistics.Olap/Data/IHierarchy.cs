// Stands in for the OLAP core's hierarchy interface, which no folder of the first commit holds.
namespace Infragistics.Olap.Data
{
    public interface IHierarchy : IOlapElement
    {
        string Description { get; }
        string DefaultMember { get; }
        string AllMember { get; }
        IDimension ParentDimension { get; }
        string GroupName { get; }
        HierarchyOrigin HierarchyOrigin { get; }
        OlapElementCollection<ILevel> Levels { get; }
    }
}
