// Stands in for the OLAP core's group of area collections that share their items.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Infragistics.Olap
{
    public class UniqueItemsCollectionsGroup<T> where T : class
    {
        private readonly List<T> _collections = new List<T>();

        public ReadOnlyCollection<T> Collections
        {
            get { return _collections.AsReadOnly(); }
        }

        internal void Add(T collection)
        {
            _collections.Add(collection);
        }
    }
}
