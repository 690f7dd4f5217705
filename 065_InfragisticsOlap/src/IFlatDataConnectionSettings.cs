/*
 * Adds a read-only, non-generic item sequence and its change event to connection settings.
 */
using System;
using System.Collections;

namespace Infragistics.Olap
{
    public interface IFlatDataConnectionSettings : IConnectionSettings
    {
        event EventHandler<EventArgs> ItemsSourceChanged;

        IEnumerable ItemsSource { get; }
    }
}
