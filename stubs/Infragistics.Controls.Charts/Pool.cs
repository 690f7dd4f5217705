// Element pool of the chart views: indexing past Count creates (or reuses) and activates an
// element; lowering Count deactivates the surplus for reuse.
using System;
using System.Collections.Generic;

namespace Infragistics.Controls.Charts
{
    public class Pool<T>
    {
        private readonly List<T> _active = new List<T>();
        private readonly List<T> _inactive = new List<T>();

        public Func<T> Create { get; set; }
        public Action<T> Activate { get; set; }
        public Action<T> Disactivate { get; set; }
        public Action<T> Destroy { get; set; }

        public T this[int index]
        {
            get
            {
                while (index >= _active.Count)
                {
                    T item;
                    if (_inactive.Count > 0)
                    {
                        item = _inactive[_inactive.Count - 1];
                        _inactive.RemoveAt(_inactive.Count - 1);
                    }
                    else
                    {
                        item = Create();
                    }

                    if (Activate != null)
                        Activate(item);
                    _active.Add(item);
                }

                return _active[index];
            }
        }

        public int Count
        {
            get { return _active.Count; }
            set
            {
                while (_active.Count > value)
                {
                    T item = _active[_active.Count - 1];
                    _active.RemoveAt(_active.Count - 1);
                    if (Disactivate != null)
                        Disactivate(item);
                    _inactive.Add(item);
                }

                if (value > 0 && _active.Count < value)
                {
                    T last = this[value - 1];
                }
            }
        }
    }

    /// <summary>
    /// Interpolates two dictionaries of frame entries key by key.
    /// </summary>
    internal class DictInterpolator<TKey, TValue, TFrame>
    {
        private readonly Action<TValue, float, TValue, TValue, TFrame, TFrame> _interpolate;
        private readonly Func<TValue, bool> _isValid;
        private readonly Func<TValue> _create;

        public DictInterpolator(Action<TValue, float, TValue, TValue, TFrame, TFrame> interpolate, Func<TValue, TKey> getKey, Func<TValue, bool> isValid, Func<TValue> create)
        {
            _interpolate = interpolate;
            _isValid = isValid;
            _create = create;
        }

        public void Interpolate(Dictionary<TKey, TValue> target, float p, Dictionary<TKey, TValue> min, Dictionary<TKey, TValue> max, TFrame minFrame, TFrame maxFrame)
        {
            HashSet<TKey> keys = new HashSet<TKey>(min.Keys);
            keys.UnionWith(max.Keys);

            foreach (TKey key in keys)
            {
                TValue minValue, maxValue, value;
                if (!min.TryGetValue(key, out minValue) || !_isValid(minValue))
                    minValue = _create();
                if (!max.TryGetValue(key, out maxValue) || !_isValid(maxValue))
                    maxValue = _create();
                if (!target.TryGetValue(key, out value))
                    target[key] = value = _create();

                _interpolate(value, p, minValue, maxValue, minFrame, maxFrame);
            }

            List<TKey> stale = new List<TKey>();
            foreach (TKey key in target.Keys)
                if (!keys.Contains(key))
                    stale.Add(key);
            foreach (TKey key in stale)
                target.Remove(key);
        }
    }
}
