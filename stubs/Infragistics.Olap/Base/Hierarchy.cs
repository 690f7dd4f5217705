// Stands in for the OLAP core's hierarchy class (Data.Base), which no folder of the first commit holds.
using System.Collections.Generic;

namespace Infragistics.Olap.Data.Base
{
    public class Hierarchy : IHierarchy
    {
        private readonly List<ILevel> _levels = new List<ILevel>();

        public Hierarchy(string name, string uniqueName, string caption, string description, string defaultMember, string allMember, IDimension parentDimension, string groupName, HierarchyOrigin hierarchyOrigin)
        {
            this.Name = name;
            this.UniqueName = uniqueName;
            this.Caption = caption;
            this.Description = description;
            this.DefaultMember = defaultMember;
            this.AllMember = allMember;
            this.ParentDimension = parentDimension;
            this.GroupName = groupName;
            this.HierarchyOrigin = hierarchyOrigin;
            this.Levels = new OlapElementCollection<ILevel>(_levels);
        }

        public string Name { get; private set; }
        public string UniqueName { get; private set; }
        public string Caption { get; private set; }
        public string Description { get; private set; }
        public string DefaultMember { get; private set; }
        public string AllMember { get; private set; }
        public IDimension ParentDimension { get; private set; }
        public string GroupName { get; private set; }
        public HierarchyOrigin HierarchyOrigin { get; private set; }
        public OlapElementCollection<ILevel> Levels { get; private set; }

        internal List<ILevel> LevelsCollection
        {
            get { return _levels; }
        }
    }
}
