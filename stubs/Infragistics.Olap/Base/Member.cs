// Stands in for the OLAP core's member class (Data.Base), which no folder of the first commit holds.
using System.Collections.Generic;

namespace Infragistics.Olap.Data.Base
{
    public class Member : IMember
    {
        private readonly List<IMember> _members = new List<IMember>();

        public Member(string name, string uniqueName, string caption, string parentUniqueName, string levelName, int levelDepth, ILevel parentLevel, int childCount, bool drilledDown, bool parentSameAsPrevious, bool isTotal)
        {
            this.Name = name;
            this.UniqueName = uniqueName;
            this.Caption = caption;
            this.ParentUniqueName = parentUniqueName;
            this.LevelName = levelName;
            this.LevelDepth = levelDepth;
            this.ParentLevel = parentLevel;
            this.ChildCount = childCount;
            this.DrilledDown = drilledDown;
            this.ParentSameAsPrevious = parentSameAsPrevious;
            this.IsTotal = isTotal;
            this.Members = new OlapElementCollection<IMember>(_members);
        }

        public string Name { get; private set; }
        public string UniqueName { get; private set; }
        public string Caption { get; private set; }
        public string ParentUniqueName { get; private set; }
        public string LevelName { get; private set; }
        public int LevelDepth { get; private set; }
        public ILevel ParentLevel { get; private set; }
        public int ChildCount { get; private set; }
        public bool DrilledDown { get; internal set; }
        public bool ParentSameAsPrevious { get; internal set; }
        public bool IsTotal { get; internal set; }
        public OlapElementCollection<IMember> Members { get; private set; }

        internal List<IMember> MembersCollection
        {
            get { return _members; }
        }
    }
}
