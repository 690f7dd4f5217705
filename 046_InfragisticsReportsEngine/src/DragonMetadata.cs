/*
 * Holds a data type together with a position-indexed list of its properties, extension properties
 * included, and a name-to-index map for reverse lookup. Both constructors end by assigning
 * DataType, and its setter rebuilds the list and the map, so indexes always follow the latest type
 * assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Infragistics.Models.Data;



namespace Infragistics.Reports.Engine
{
    internal class DragonMetadata :  IDragonMetadata
    {
        private DataType dataType;
        private readonly Dictionary<string, int> propertyMap = new Dictionary<string, int>();
        private DataProperty[] properties = new DataProperty[0];
        /// <summary>
        /// Type names given to the string constructor are resolved only against the assembly that
        /// defines the instance model.
        /// </summary>
        private static readonly Assembly Model = typeof(Instance.ReportItem).Assembly;

        public DragonMetadata(DataType dataType)
        {
            DataContract.NotNull(dataType, "dataType");
            Type = dataType.InstanceType;
            DataType = dataType;
        }

        /// <summary>
        /// Assembly.GetType returns null for an unknown name, and the NotNull check stops
        /// construction there before any catalog lookup.
        /// </summary>
        public DragonMetadata(string typeName)
        {
            Type = Model.GetType(typeName);
            DataContract.NotNull(Type, "Type");
            DataType = DataTypeCatalog.GetDataType(Type);
        }

        public Type Type { get; set; }
        public DataType DataType
        {
            get { return dataType; }
            set
            {
                dataType = value;
                CheckProperties();
            }
        }

        public T CreateInstance<T>() where T : DataObject
        {
            return (T)DataType.CreateInstance();
        }

        /// <summary>
        /// Indexes out of range, negatives included, yield null rather than throwing, just as
        /// GetPropertyIndex yields -1 for an unknown name.
        /// </summary>
        public DataProperty GetProperty(int index)
        {
            if (index < 0 || index >= properties.Length)
            {
                return null;
            }

            return properties[index];
        }

        public int GetPropertyIndex(DataProperty property)
        {
            DataContract.NotNull(property, "property");
            if (!propertyMap.ContainsKey(property.Name))
            {
                return -1;
            }

            return propertyMap[property.Name];
        }

        private void CheckProperties()
        {
            lock (propertyMap)
            {
                // Union drops items equal under DataProperty's default equality and keeps the
                // order of the type's own properties followed by the extension ones. An index is
                // the position in this combined array, so three own properties and one extension
                // property give indexes 0 to 3.
                DataProperty[] newProperties = DataType.GetProperties(true).Union(DataType.GetExtensionProperties(true)).ToArray();
                for (int i = 0; i < newProperties.Length; i++)
                {
                    propertyMap[newProperties[i].Name] = i;
                }
                // The array is swapped in only after the map has been filled.
                properties = newProperties;
            }
        }
    }
}
