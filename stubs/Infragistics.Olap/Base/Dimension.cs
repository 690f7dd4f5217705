// Stands in for the OLAP core's dimension class (Data.Base), which no folder of the first commit holds.
using System.Collections.Generic;

namespace Infragistics.Olap.Data.Base
{
    public class Dimension : IDimension
    {
        private readonly List<IHierarchy> _hierarchies = new List<IHierarchy>();

        public Dimension(string name, string uniqueName, string caption, string description)
        {
            this.Name = name;
            this.UniqueName = uniqueName;
            this.Caption = caption;
            this.Description = description;
            this.Hierarchies = new OlapElementCollection<IHierarchy>(_hierarchies);
        }

        public string Name { get; private set; }
        public string UniqueName { get; private set; }
        public string Caption { get; private set; }
        public string Description { get; private set; }
        public OlapElementCollection<IHierarchy> Hierarchies { get; private set; }

        internal List<IHierarchy> HierarchiesCollection
        {
            get { return _hierarchies; }
        }
    }
}
