/*
 * Keeps a size-bounded, time-expiring key/value cache whose operations all take a lock on the
 * dictionary. Get returns a cached value and renews its timestamp, or calls the getter and stores
 * the result; Set evicts the oldest entry when the cache is full. A timer restarted on each Set
 * removes entries older than the timeout and stops itself once the cache is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Infragistics.Reports.Engine.Pagination
{
    internal class Cache<TK, T> : IDisposable
    {
        private const int DefaultCacheSize = 50;

        private readonly Func<TK, T> _getter;
        private readonly IDictionary<TK, CacheItem<TK, T>> _cache = new Dictionary<TK, CacheItem<TK, T>>();
        /// <summary>
        /// Created stopped; Set starts it.
        /// </summary>
        private readonly Timer _timmer;
        private readonly TimeSpan _timeout;
        private readonly int _cacheSize;

        public Cache(TimeSpan timeout) : this(timeout, DefaultCacheSize) { }
        public Cache(TimeSpan timeout, int cacheSize) : this(DummyGetter, timeout, cacheSize) { }
        public Cache(Func<TK, T> getter, TimeSpan timeout) : this(getter, timeout, DefaultCacheSize) { }
        public Cache(Func<TK, T> getter, TimeSpan timeout, int cacheSize)
        {
            _getter = getter;
            _timeout = timeout;
            // Negative sizes become 0, which makes Set skip eviction while IsFull stays true.
            _cacheSize = Math.Max(0, cacheSize);
            _timmer = new Timer(CleanUp, null, Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// A struct, so renewing a looked-up copy has no effect until it is written back into the
        /// dictionary.
        /// </summary>
        struct CacheItem<TIk, TI>
        {
            public TIk Key { get; set; }
            public TI Item { get; set; }
            public DateTime TimeStamp { get; set; }

            public void Renew()
            {
                TimeStamp = DateTime.Now;
            }
        }

        public bool IsFull { get { return _cache.Count >= _cacheSize; } }

        public void Dispose()
        {
            _cache.Clear();
            _timmer.Dispose();
        }

        public void Reset()
        {
            lock (_cache)
            {
                _cache.Clear();
            }
        }
        
        /// <summary>
        /// Locked; the snapshot is copied with ToArray so callers don't enumerate live state.
        /// </summary>
        public IEnumerable<T> Where(Func<T, bool> predicate)
        {
            lock (_cache)
            {
                return _cache.Select(pair => pair.Value.Item).Where(predicate).ToArray();
            }
        }

        public void Remove(TK key)
        {
            lock (_cache)
            {
                _cache.Remove(key);
            }
        }

        public bool TryGet(TK key, out T item)
        {
            item = default(T);

            lock (_cache)
            {
                CacheItem<TK, T> cachedItem;
                if (_cache.TryGetValue(key, out cachedItem))
                {
                    cachedItem.Renew();
                    // Writes the renewed copy back so the new timestamp is stored.
                    _cache[key] = cachedItem;
                    item = cachedItem.Item;
                    return true;
                }
            }

            return false;
        }

        public void Set(TK key, T item)
        {
            lock (_cache)
            {
                if (_cacheSize > 0 && _cache.Count >= _cacheSize)
                {
                    // Evicts the entry with the oldest timestamp, i.e. the least recently set or
                    // read.
                    var topOld = _cache.Values.OrderBy(ci => ci.TimeStamp).FirstOrDefault();
                    _cache.Remove(topOld.Key);
                }

                _cache[key] = new CacheItem<TK, T> { Key = key, Item = item, TimeStamp = DateTime.Now };

                if (_timeout.Ticks != Timeout.Infinite)
                {
                    // Resets the timer so the first cleanup runs one timeout after the latest Set,
                    // then repeats at that interval.
                    _timmer.Change(_timeout, _timeout);
                }
            }
        }

        public T Get(TK key)
        {
            T item;
            if (!TryGet(key, out item))
            {
                // On a miss the getter's result is stored even when it is the default value.
                item = _getter(key);
                Set(key, item);
            }

            return item;
        }

        /// <summary>
        /// Used when no getter is given, so Get on a missing key stores and returns default(T).
        /// </summary>
        private static T DummyGetter(TK key)
        {
            return default(T);
        }

        private void CleanUp(object source)
        {
            lock (_cache)
            {
                // Gathers expired entries first because the dictionary cannot be changed while it
                // is being enumerated.
                var toRemove = _cache.Values.Where(ci => ((DateTime.Now - ci.TimeStamp).TotalSeconds > _timeout.TotalSeconds)).ToList();

                foreach (var cacheItem in toRemove)
                {
                    _cache.Remove(cacheItem.Key);
                }

                if (!_cache.Values.Any())
                {
                    _timmer.Change(Timeout.Infinite, Timeout.Infinite);
                }
            }
        }
    }
}
