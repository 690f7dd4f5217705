/*
 * Represents one configured assembly; its optional "assembly" attribute doubles as its key in the
 * owning collection.
 */
using System.Configuration;

namespace Infragistics.Reports
{
    public class AssemblyElement : ConfigurationElement
    {
        [ConfigurationProperty("assembly", IsKey = true, IsRequired = false)]
        public string Assembly
        {
            get { return (string)this["assembly"]; }
            set { this["assembly"] = value; }
        }
    }
}
