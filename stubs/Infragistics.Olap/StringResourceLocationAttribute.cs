// Stands in for the library's attribute that names the string resources SR reads.
using System;

[assembly: Infragistics.StringResourceLocation("Infragistics.Olap.Strings")]

namespace Infragistics
{
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class StringResourceLocationAttribute : Attribute
    {
        public StringResourceLocationAttribute(string location)
        {
            this.Location = location;
        }

        public string Location { get; private set; }
    }
}
