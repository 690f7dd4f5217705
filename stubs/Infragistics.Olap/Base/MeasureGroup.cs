// Stands in for the OLAP core's measure group class (Data.Base), which no folder of the first commit holds.
namespace Infragistics.Olap.Data.Base
{
    public class MeasureGroup : IMeasureGroup
    {
        /// <summary>
        /// The group that stands for all measures of a cube; the data source compares with it by
        /// reference.
        /// </summary>
        public static readonly MeasureGroup AllMeasureGroup = new MeasureGroup("(All)", "(All)", string.Empty);

        public MeasureGroup(string name, string caption, string description)
        {
            this.Name = name;
            this.Caption = caption;
            this.Description = description;
        }

        public string Name { get; private set; }

        public string UniqueName
        {
            get { return this.Name; }
        }

        public string Caption { get; private set; }
        public string Description { get; private set; }
    }
}
