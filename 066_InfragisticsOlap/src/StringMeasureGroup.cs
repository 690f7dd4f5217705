/*
 * A measure group described only by strings, whose unique name always equals Name;
 * StringToMeasureGroupConverter builds it with the same text for name, caption and description.
 */
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    internal class StringMeasureGroup : IMeasureGroup
    {
        public StringMeasureGroup(string name, string caption, string description)
        {
            this.Name = name;
            this.Caption = caption;
            this.Description = description;
        }
        #region IMeasureGroup Members

        public string Description
        {
            get;
            private set;
        }

        #endregion

        #region IOlapElement Members

        public string Name
        {
            get;
            private set;
        }

        public string Caption
        {
            get;
            private set;
        }

        public string UniqueName
        {
            get { return Name; }
        }

        #endregion
    }
}
