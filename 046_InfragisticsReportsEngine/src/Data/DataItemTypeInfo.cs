/*
 * Records an item's type and the type of each of its named fields, keyed case-sensitively by field
 * name.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Reports.Engine.Data
{
    internal class DataItemTypeInfo
    {
        #region Properties
        public Type DataItemType { get; set; }

        /// <summary>
        /// A name that is already registered is ignored, so the first type given for a field wins.
        /// </summary>
        public void AddFieldType(String fieldName, Type fieldType)
        {
            if (!_fieldTypes.ContainsKey(fieldName))
                _fieldTypes.Add(fieldName, fieldType);
        }

        /// <summary>
        /// Unknown names return Object instead of throwing.
        /// </summary>
        public Type GetFieldType(String fieldName)
        {
            if (!_fieldTypes.ContainsKey(fieldName))
            {
                return typeof(Object);
            }

            return _fieldTypes[fieldName];
        }

        public IDictionary<String, Type> FieldTypes
        {
            get { return _fieldTypes; }
        }
        #endregion

        #region Implementation
        private readonly IDictionary<String, Type> _fieldTypes = new Dictionary<String, Type>();
        #endregion
    } // DataItemTypeInfo class
} // namespace Infragistics.Reports.Engine.Data
