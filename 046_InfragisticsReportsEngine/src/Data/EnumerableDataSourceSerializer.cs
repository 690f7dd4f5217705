/*
 * Serializes a report data source to XML and rebuilds it as a list of records whose type is
 * generated at runtime. Serialize writes a ReportDataSource root. Under it goes a Metadata element
 * holding one Field name and type per required field, then one Record element per item whose
 * attributes carry invariant-culture strings. Deserialize reads the metadata and emits a record
 * type with one property per field through DynamicDataTypeHelper. It then fills one instance per
 * Record by converting each attribute back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Infragistics.Reports.Engine.Data
{
    internal class EnumerableDataSourceSerializer : IDataSerializer
    {
        #region Serialize
        public void Serialize(Stream targetStream, IReportDataSource reportDataSource, ICollection<string> requiredFields)
        {
            DataContract.NotNull(targetStream, "targetStream");
            DataContract.NotNull(reportDataSource, "reportDataSource");

            Type defaultType = typeof(string);
            Assembly defaultAssembly = defaultType.Assembly;

            //- "reverse" is used for desired ordering of records
            string[] fieldNames = requiredFields.Reverse().ToArray();

            // Keyed case-insensitively, and only the runtime type of the first non-null value is
            // kept. A field that is null in every record is typed as string.
            var fieldTypes = new Dictionary<string, Type>(fieldNames.Length, StringComparer.OrdinalIgnoreCase);

            XElement root = new XElement("ReportDataSource");
            XElement metadata = root.AddElement("Metadata");
            foreach (var record in reportDataSource)
            {
                // A null item still writes an empty Record element, which keeps the record count.
                XElement recordElement = root.AddElement("Record");

                if (record != null)
                {
                    foreach (string fieldName in fieldNames)
                    {
                        object value = record.GetProperty(fieldName);
                        Type valueType = value == null ? null : value.GetType();

                        // A null value is written as an empty string. On reading, an int field
                        // then stays 0 while a string field gets an empty string.
                        recordElement.SetAttributeValue(fieldName, ConvertToString(value));

                        if (valueType != null && !fieldTypes.ContainsKey(fieldName))
                        {
                            fieldTypes[fieldName] = valueType;
                        }
                    }
                }
            }

            foreach (var fieldName in fieldNames)
            {
                XElement fieldElement = metadata.AddElement("Field");

                Type fieldType = fieldTypes.ContainsKey(fieldName) ? fieldTypes[fieldName] : defaultType;
                fieldElement.SetAttributeValue("Name", fieldName);
                // Types from the assembly that defines string are written by FullName, e.g.
                // System.Double. All others use the assembly-qualified name so that Type.GetType
                // can find them.
                fieldElement.SetAttributeValue("Type", fieldType.Assembly == defaultAssembly ? fieldType.FullName : fieldType.AssemblyQualifiedName);
            }

            root.Save(targetStream, SaveOptions.DisableFormatting);
        }
        #endregion

        #region Deserialize
        public System.Collections.IEnumerable Deserialize(Stream serializedData)
        {
            Type defaultType = typeof(string);
            XElement root = XElement.Load(serializedData);
            XElement metadata = root.Elements("Metadata").FirstOrDefault();
            // A document with no Metadata element yields null, not an empty list.
            if (metadata == null)
                return null;

            var fieldTypes = new Dictionary<string, Type>(metadata.Elements("Field").Count(), StringComparer.OrdinalIgnoreCase);

            var dataTypeBuilder = DynamicDataTypeHelper.GenerateDynamicDataTypeBuilder();

            foreach (var fieldElement in metadata.Elements("Field"))
            {
                var fieldName = fieldElement.Attributes("Name")
                    .Select(att => att.Value).FirstOrDefault();

                // Resolved without throwing and ignoring case; a name that cannot be resolved
                // gives a string property.
                var fieldType = fieldTypes[fieldName] = Type.GetType(fieldElement.Attributes("Type")
                    .Select(att => att.Value).FirstOrDefault(), false, true) ?? defaultType;

                DynamicDataTypeHelper.GenerateDynamicProperty(dataTypeBuilder, fieldName, fieldType);
            }

            var recordType = dataTypeBuilder.CreateType();
            // The element type exists only at runtime, so the List<> is built through reflection.
            var result = Activator.CreateInstance(typeof(List<>).MakeGenericType(recordType)) as System.Collections.IList;
            if (result == null)
                return null;

            foreach (var recordElement in root.Elements("Record"))
            {
                var record = Activator.CreateInstance(recordType);

                foreach (string fieldName in fieldTypes.Keys)
                {
                    // Attribute names are matched exactly as written in the metadata. A missing
                    // attribute or a null conversion leaves the property at its default.
                    var fieldAttribute = recordElement.Attributes(fieldName).FirstOrDefault();
                    var fieldType = fieldTypes[fieldName];
                    var fieldValue = fieldAttribute == null ? null : ConvertFromString(fieldAttribute.Value, fieldType);
                    if (fieldValue != null)
                        record.SetProperty(fieldName, fieldValue);
                }

                result.Add(record);
            }

            return result;
        }
        #endregion

        #region Convertion

        internal static string ConvertToString(object value)
        {
            // Uses the converter for the value's runtime type with the invariant culture, so 3.5
            // is written as 3.5 whatever the current culture.
            return value == null ? string.Empty : TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value);
        }

        private static object ConvertFromString(string stringValue, Type targetType)
        {
            // Empty text yields an empty string only for string targets and null for every other
            // type.
            return 
                !string.IsNullOrEmpty(stringValue) ? TypeDescriptor.GetConverter(targetType).ConvertFromInvariantString(stringValue) :
                (targetType == typeof(string)) ? stringValue :
                null;
        }
        #endregion
    }
}
