namespace Infragistics.Models.Data.Adapters
{
    using System.Collections.Generic;

    /// <summary>
    /// One cache per target type. DataObject instances hold their own per-type table in a hidden
    /// extension property, while other objects go into a weak table so caching does not keep them
    /// alive.
    /// </summary>
    internal class AdapterCache
    {
        // Fields
        // ------

        /// <summary>
        /// The type of adapters that are stored in this cache.
        /// </summary>
        /// <remarks>This is maintained here per optimization.</remarks>
        private readonly System.Type _targetType;

        /// <summary>
        /// Contains the weak references to the created adapters.
        /// </summary>
        private readonly WeakHashtable<object, object> _createdAdapters = new WeakHashtable<object, object>();

        /// <summary>
        /// Contains the references to the cache-inline tables.
        /// </summary>
        /// <remarks>We keep this list as the cache objects may be accessed independently, 
        /// and we want to be able to rollback (clear) all changes to the cache when the <see cref="AdapterRegistry">registry</see> is unfrozen.</remarks>
        private readonly IList<IDictionary<System.Type, object>> _createdCaches = new List<IDictionary<System.Type, object>>();


        // Constructors
        // ------------
        public AdapterCache(System.Type targetType)
        {
            _targetType = targetType;
        }


        // Methods
        // -------

        public void Add(object adaptedObject, object adapter)
        {
            // Adding twice for the same object and target type throws from Dictionary.Add, so
            // callers must check TryGetValue first.
            DataObject dataObject;
            if ((dataObject = adaptedObject as DataObject) != null)
            {
                IDictionary<System.Type, object> cache;
                if ((cache = (IDictionary<System.Type, object>)AdaptersInternals.GetAdapter(dataObject)) != null)
                {
                    cache.Add(_targetType, adapter);
                }
                else
                {
                    cache = new Dictionary<System.Type, object>();

                    cache.Add(_targetType, adapter);
                    // Each table is tracked here so that Clear can empty it later without visiting
                    // every DataObject that received one.
                    _createdCaches.Add(cache);

                    AdaptersInternals.SetAdapter(dataObject, cache);
                }
            }
            else _createdAdapters.Add(adaptedObject, adapter);
        }


        /// <summary>
        /// Tables are emptied rather than detached, so a DataObject keeps its table instance and
        /// later adds reuse it.
        /// </summary>
        public void Clear()
        {
            _createdAdapters.Clear();
            for (int i = 0; i < _createdCaches.Count; i++) _createdCaches[i].Clear();
        }

        public bool TryGetValue(object adaptedObject, out object adapter)
        {
            DataObject dataObject;
            if ((dataObject = adaptedObject as DataObject) != null)
            {
                IDictionary<System.Type, object> cache;
                if ((cache = (IDictionary<System.Type, object>)AdaptersInternals.GetAdapter(dataObject)) != null)
                {
                    object result;
                    cache.TryGetValue(_targetType, out result);
                    // A stored null counts as a miss, so a null adapter is never served from the
                    // cache.
                    if (result != null)
                    {
                        adapter = result;
                        return true;
                    }
                }

                adapter = null;
                return false;
            }
            return _createdAdapters.TryGetValue(adaptedObject, out adapter);
        }
    }
}
