// Stands in for the OLAP core's read-only element list, which no folder of the first commit holds.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    /// <summary>
    /// A live read-only view over a list of OLAP elements; the string indexer finds an element by
    /// its unique name and gives null when there is none.
    /// </summary>
    public class OlapElementCollection<T> : ReadOnlyCollection<T> where T : IOlapElement
    {
        public OlapElementCollection(IList<T> list)
            : base(list)
        {
        }

        public T this[string uniqueName]
        {
            get
            {
                foreach (T item in this)
                {
                    if (item != null && item.UniqueName == uniqueName)
                    {
                        return item;
                    }
                }
                return default(T);
            }
        }
    }
}
