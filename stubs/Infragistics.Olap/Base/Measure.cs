// Stands in for the OLAP core's measure class (Data.Base), which no folder of the first commit holds.
namespace Infragistics.Olap.Data.Base
{
    public class Measure : IMeasure
    {
        public Measure(string name, string uniqueName, string caption, string description, string groupName, MeasureAggregator aggregator)
        {
            this.Name = name;
            this.UniqueName = uniqueName;
            this.Caption = caption;
            this.Description = description;
            this.GroupName = groupName;
            this.Aggregator = aggregator;
        }

        public string Name { get; private set; }
        public string UniqueName { get; private set; }
        public string Caption { get; private set; }
        public string Description { get; private set; }
        public string GroupName { get; private set; }
        public MeasureAggregator Aggregator { get; set; }
    }
}
