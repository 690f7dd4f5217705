/*
 * Holds a proxy object, a property and a proxy value as event data; the private setters fix all
 * three at construction.
 */
using System;

namespace Infragistics.Models.Data
{
    public class DataProxyPropertyGetEventArgs : EventArgs
    {
        public DataProxyPropertyGetEventArgs(IDataProxy obj, DataProperty property, IDataProxy value)
        {
            this.Object = obj;
            this.Property = property;
            this.Value = value;
        }

        public IDataProxy Object { get; private set; }
        public DataProperty Property { get; private set; }
        public IDataProxy Value { get; private set; }
    }
}
