/*
 * Declares a key-to-value map with an indexer for reading and writing, whose enumeration yields
 * keys rather than key-value pairs.
 */
using System.Collections.Generic;

namespace Infragistics.Controls.Schedules
{
    internal interface IMap<TKey, TValue> : System.Collections.Generic.IEnumerable<TKey>
    {
        TValue this[TKey key] { get; set; }
    }
}
