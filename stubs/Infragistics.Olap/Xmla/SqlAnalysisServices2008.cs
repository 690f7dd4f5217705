// Stands in for the XMLA provider's SQL Server Analysis Services 2008 element classes that no
// folder of the first commit holds: Member, Database, KeyPerformanceIndicator.
namespace Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008
{
    public class Member : Data.Base.Member
    {
        public Member(string name, string uniqueName, string caption, string parentUniqueName, string levelName, int levelDepth, ILevel parentLevel, int childCount, bool drilledDown, bool parentSameAsPrevious, bool isTotal)
            : base(name, uniqueName, caption, parentUniqueName, levelName, levelDepth, parentLevel, childCount, drilledDown, parentSameAsPrevious, isTotal)
        {
        }
    }

    public class Database : IDatabase
    {
        public Database(string name, string uniqueName, string caption, string description)
        {
            this.Name = name;
            this.UniqueName = uniqueName;
            this.Caption = caption;
            this.Description = description;
        }

        public string Name { get; private set; }
        public string UniqueName { get; private set; }
        public string Caption { get; private set; }
        public string Description { get; private set; }
    }

    public class KeyPerformanceIndicator
    {
        public string Name { get; }
        public string Caption { get; }
        public string Description { get; }
    }
}
