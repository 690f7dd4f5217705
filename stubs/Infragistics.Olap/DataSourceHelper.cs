// Stands in for the OLAP core's flat-data access helper: reads the records and public properties
// of the list a flat-data source is given.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using Infragistics.Olap.FlatData;

namespace Infragistics.Olap.DataSources
{
    internal class DataSourceHelper
    {
        private readonly IList _list;
        private PropertyInfo[] _properties;

        public DataSourceHelper(IEnumerable itemsSource)
        {
            _list = itemsSource as IList;
            if (_list == null)
            {
                throw new DataSourceDoesNotSupportIListException();
            }
            this.CachedType = GetItemType(_list);
        }

        /// <summary>
        /// The type of the records: the list's element type, or else the type of its first record.
        /// </summary>
        public Type CachedType { get; private set; }

        public int TotalRecordCount
        {
            get { return _list.Count; }
        }

        public object GetRecord(int index)
        {
            return _list[index];
        }

        public PropertyInfo[] GetDataProperties()
        {
            if (_properties == null)
            {
                _properties = this.CachedType == null
                    ? new PropertyInfo[0]
                    : this.CachedType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                        .Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToArray();
            }
            return _properties;
        }

        private static Type GetItemType(IList list)
        {
            Type listInterface = list.GetType().GetInterfaces()
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IList<>));
            if (listInterface != null && listInterface.GetGenericArguments()[0] != typeof(object))
            {
                return listInterface.GetGenericArguments()[0];
            }
            return list.Count > 0 && list[0] != null ? list[0].GetType() : null;
        }
    }
}
