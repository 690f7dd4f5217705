using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Infragistics.Reports.Engine.Data
{
    /// <summary>
    /// Turns an open IDataReader into a List&lt;T&gt; whose T is a type emitted from the reader's
    /// schema, one property per column.
    /// </summary>
    internal class DbDataReaderToEnumerable
    {
        /// <summary>
        /// Static and shared by all instances, so readers with an equal schema signature reuse one
        /// emitted type. Plain Dictionary with no locking, so concurrent construction is not
        /// guarded here.
        /// </summary>
        private static readonly IDictionary<DynamicTypeSignature, Type> DynamicTypesCache = new Dictionary<DynamicTypeSignature, Type>();

        /// <summary>
        /// Any value of -1 or less passed as recordsToFetch means read until the reader is
        /// exhausted.
        /// </summary>
        private const long AllRecords = -1;

        private readonly Type _generatedType;

        private readonly IDataReader _reader;

        internal DbDataReaderToEnumerable(IDataReader reader)
        {
            // constructed from an open reader.
            _reader = reader;
            ItemInfo = new DataItemTypeInfo();

            // The type is built in the constructor, so the schema must be readable before any row
            // is read.
            _generatedType = CreateDynamicDataType(reader.GetSchemaTable());
            ItemInfo.DataItemType = _generatedType;
        }

        // this is essentially the same as a converting a reader to IEnumerable<object>.
        // Rather not have a dependency on LINQ's Cast<>() method.
        internal System.Collections.IEnumerable GetEnumerable()
        {
            return GetEnumerable(AllRecords);
        }
        
        internal DataItemTypeInfo ItemInfo { get; private set; }

        // This is a method to load records from the reader into a list of a dynamically created generic type representing each record.
        // method only retrieves the requested number of records, makimizing performance.
        internal System.Collections.IEnumerable GetEnumerable(long recordsToFetch)
        {
            // Protect the user from duplicate property names on our dynamic object
            PropertyNameHelper propertyNameHelper = new PropertyNameHelper();

            // metadata set for working with instances of our dynamically created data type.
            DynamicTypeManager manager = new DynamicTypeManager(_generatedType, propertyNameHelper);

            // This is the source data structure we're building with data from the IDataReader: a non-generic object which implements IList
            System.Collections.IList records = manager.CreateCollection();
            if (records == null)
                throw new InvalidOperationException(SR.CannotCreateRecordsCollectionErrorMsg);


            // While there are more records and we have not fetched the requested amount, add another object to 'records'.
            for (int recordIndex = 0; (recordsToFetch <= AllRecords || recordIndex < recordsToFetch) && _reader.Read(); recordIndex++)
            {
                // create a new dynamic object
                object record = manager.CreateRecord();

                // Iterate over all columns returned by the IDataReader, and copy them to the target record,
                // using a MetadataContainer with cached reflection information for the target record type.
                int columnIndex;
                for (columnIndex = 0; columnIndex < _reader.FieldCount; columnIndex++)
                {
                    manager.CopyValue(record, _reader, recordIndex, columnIndex);
                }

                // Check for duplicate property names after the entire record has been constructed
				// since the IDataReader allows duplicate column names but the dynamic record object does not allow duplicate property names.
                string errorMessage;
                // Only the first row registers escaped names (see CopyValue), so the check runs
                // once. It runs after all columns are copied, so every name is known when it is
                // checked.
                if (recordIndex == 0 && !propertyNameHelper.IsValidPropertySet(out errorMessage))
                {
                    throw new DuplicateNameException(Infragistics.Reports.SR.DuplicateEscapedFieldsErrorMsg(errorMessage));
                }

                // Add the record to the collection.
                records.Add(record);
            }

            return records;
        }


        private Type CreateDynamicDataType(DataTable schemaMetadataTable)
        {

            // Prepare for type construction
            DynamicTypeSignature signature = new DynamicTypeSignature(schemaMetadataTable.AsEnumerable());

            // ItemInfo field types are added for every instance, whether the type is newly emitted
            // or taken from the cache.
            if (!DynamicTypesCache.ContainsKey(signature))
            {
                // Start by constructing the TypeBuilder
                System.Reflection.Emit.TypeBuilder typeBuilder = DynamicDataTypeHelper.GenerateDynamicDataTypeBuilder();

                foreach (PropertySignature property in signature.Properties)
                {
                    DynamicDataTypeHelper.GenerateDynamicProperty(typeBuilder, property.Name, property.Type);

                    // Fill the DataItemTypeInfo object with metadata information about the fields.
                    ItemInfo.AddFieldType(property.Name, property.Type);
                }

                // CreateType seals the builder; the finished Type is what is cached and returned.
                DynamicTypesCache[signature] = typeBuilder.CreateType();

            }
            else
            {
                foreach (PropertySignature property in signature.Properties)
                {
                    ItemInfo.AddFieldType(property.Name, property.Type);
                }
            }

            return DynamicTypesCache[signature];

        }

        // This is a helper class that does some optimizations so that we don't have to look up  
        // PropertyInfo for each record field
        private class DynamicTypeManager
        {
			// Cache which to be used for mapping values of IDataReader fields to the property accessors of the dynamic object (unique mappings)
            private readonly Dictionary<int, PropertyInfo> _metadata = new Dictionary<int, PropertyInfo>();

            private readonly Type _recordType;

            private readonly Type _collectionType;

            private readonly PropertyNameHelper _propertyNameHelper;

            internal DynamicTypeManager(Type recordType, PropertyNameHelper propertyNameHelper)
            {
                _recordType = recordType;
                _collectionType = typeof(List<>).MakeGenericType(_recordType);
                _propertyNameHelper = propertyNameHelper;
            }

            internal System.Collections.IList CreateCollection()
            {
                return Activator.CreateInstance(_collectionType, null) as System.Collections.IList;
            }

            internal object CreateRecord()
            {
                return Activator.CreateInstance(_recordType);
            }

			// Method for copying a single value from the IDataReader.
			// Instead of creating a property accessor per cell in the returned records, a cache mechanism boosts performance.
			internal void CopyValue(object record, IDataRecord reader, int recordIndex, int columnIndex)
			{
                PropertyInfo pinfo;

                // Test whether the metadata cache for the given column index exists.
                // since property filtering is applied in Report Definition loading,
                // if a field is not found there's no point continuing any futher.
                if (_metadata.TryGetValue(columnIndex, out pinfo) == false)
                {
                    // The escaped name is registered with the helper only for row 0. Since this
                    // lookup is cached per column index, later rows never call it again for that
                    // column.
                    pinfo = _recordType.GetProperty(_propertyNameHelper.GetEscapedName(reader.GetName(columnIndex), recordIndex == 0));

                    // Create new cached accessor for the given column index
                    _metadata[columnIndex] = pinfo;
                }

                // get the value of the column index from this record.
                var columnValue = reader.GetValue(columnIndex);

			    // Copy the value from the IDataReader to the target record.
			    pinfo.SetValue(record, columnValue == DBNull.Value ? null : columnValue, null);
			}
        }
    }
}
