/*
 * Exposes the configured runtime assembly entries as a typed configuration collection, keyed by
 * each entry's assembly name, with typed enumeration and index access.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Infragistics.Reports.Engine;

namespace Infragistics.Reports
{
    [ConfigurationCollection(typeof(AssemblyElement))]
    public class AssembliesElementsCollection : ConfigurationElementCollection, IEnumerable<AssemblyElement>
    {
        public IEnumerator<AssemblyElement> GetEnumerator()
        {
            // OfType filters the untyped base enumeration, yielding only AssemblyElement items.
            return this.OfType<AssemblyElement>().GetEnumerator();
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new AssemblyElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            AssemblyElement assemblyElement = element as AssemblyElement;
            // Any other element type is an internal error, since CreateNewElement only produces
            // AssemblyElement.
            if (assemblyElement == null)
            {
                throw new InternalEngineException();
            }

            return assemblyElement.Assembly;
        }

        public AssemblyElement this[int index]
        {
            get { return (AssemblyElement)BaseGet(index); }
        }
    }
}
