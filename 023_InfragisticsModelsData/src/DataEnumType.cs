using System;
using Infragistics.Models.Data.Serialization;
using System.CodeDom.Compiler;
namespace Infragistics.Models.Data
{
    /// <summary>
    /// Represents an enumeration type.
    /// </summary>
    [GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    public partial class DataEnumType : DataType
    {
        #region Public Static Fields...
        /// <summary>
        /// Defines the DataType (meta-information) of the DataEnumType type.
        /// </summary>
        public static readonly DataType DataTypeInstance = new DataType(
            "Infragistics.Models.Data", 
            "DataEnumType", 
            DataTypeKind.CompositeType, 
            typeof(DataEnumType),
            typeof(DataType), 
            (Type[])null, 
            DataObjectImpl.ThrowCreateInstanceNotSupported, 
            LoadTypeMembers, 
            serializer: null);
        /// <summary>
        /// Identifies the Flags member of the DataEnumType type.
        /// </summary>
        public static readonly DataProperty FlagsProperty = DataProperty.Create(DataTypeInstance, "Flags", typeof(bool), false, DataPropertyFlags.None);
        /// <summary>
        /// Identifies the Values member of the DataEnumType type.
        /// </summary>
        public static readonly DataProperty ValuesProperty = DataProperty.Create(DataTypeInstance, "Values", typeof(DataCollection<DataEnumValue>), null, DataPropertyFlags.None);
        #endregion Public Static Fields...
        
        #region Public Fields...
        private bool _flags;
        private DataCollection<DataEnumValue> _values;
        #endregion Public Fields...
        
        #region Protected...
        /// <summary>
        /// Allows subclasses to load the values of the enumeration. 
        /// </summary>
        /// <param name="collection">Enumeration member values collection to populate.</param>
        protected virtual void OnLoadValues(DataCollection<DataEnumValue> collection)
        {
        }
        #endregion Protected...
        
        #region Private...
        private void OnValuesCollectionCreated(DataCollection<DataEnumValue> collection)
        {
            this.OnLoadValues(collection);
        }
        /// <summary>
        /// Loads the DataMembers (DataProperty and DataEvent instances) that belong to the DataEnumType type.
        /// </summary>
        /// <param name="type">An instance of the DataType (meta-information) type. This instance can be used to create new annotations necessary to define the DataMembers.</param>
        /// <param name="collection">A collection to which to add the newly created DataMembers.</param>
        static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
        {
            collection.Capacity = 2;
            collection.Add(FlagsProperty);
            collection.Add(ValuesProperty);
        }
        #endregion Private...
        
        #region Public...
        /// <summary>
        /// Returns the DataType (meta-information) about the DataEnumType type.
        /// </summary>
        /// <returns>The DataEnumType type meta-information.</returns>
        public override DataType GetDataType()
        {
            return DataTypeInstance;
        }
        #endregion Public...
        
        #region Protected...
        /// <summary>
        /// Gets called when the object needs to persist its properties.
        /// </summary>
        /// <param name="writer">Property writer instance, use it to write out object properties.</param>
        protected override void WriteValues(IDataPropertyWriter writer)
        {
            writer.WriteBool(FlagsProperty, this._flags);
            if (this._values != null)
            {
                writer.WriteDataObject(ValuesProperty, this._values);
            }
            base.WriteValues(writer);
        }
        /// <summary>
        /// Gets the value of the given property.
        /// </summary>
        /// <param name="prop">Property to get value from.</param>
        /// <param name="createDefaultInstance">If <c>true</c> then the method will create a default value instance if one is not available.</param>
        /// <returns>Calculated value of the specified property.</returns>
        protected override object GetValue(DataProperty prop, bool createDefaultInstance)
        {
            switch (prop.Name.Length)
            {
                case 5:
                    if (object.ReferenceEquals(prop, FlagsProperty)) { return this.Flags; }
                    break;
                case 6:
                    if (object.ReferenceEquals(prop, ValuesProperty)) { return this.Values; }
                    break;
            }
            return base.GetValue(prop, createDefaultInstance);
        }
        /// <summary>
        /// Sets the value of the given property.
        /// </summary>
        /// <param name="prop">Property to set the value of.</param>
        /// <param name="value">Property value to set.</param>
        protected override void SetValue(DataProperty prop, object value)
        {
            switch (prop.Name.Length)
            {
                case 5:
                    if (object.ReferenceEquals(prop, FlagsProperty)) { this.Flags = (bool)value; return; }
                    break;
                case 6:
                    if (object.ReferenceEquals(prop, ValuesProperty)) { DataObjectImpl.ThrowCannotSetCollectionProperty("Values"); }
                    break;
            }
            base.SetValue(prop, value);
        }
        #endregion Protected...
        
        #region Public Properties...
        /// <summary>
        /// This bits field used to check if a value is inlcudes in a given values set.
        /// </summary>
        public bool Flags
        {
            get
            {
                return this._flags;
            }
                        
            set
            {
                if (this._flags != value)
                {
                    DataObjectImpl.SetValue(this, FlagsProperty, value, null, ref this._flags);
                }
            }
        }
        /// <summary>
        /// A <see cref="DataEnumValue"/> objects collection, each item define a single value in the enumeration.
        /// </summary>
        public DataCollection<DataEnumValue> Values
        {
            get
            {
                if (this._values == null)
                {
                    this._values = new DataCollection<DataEnumValue>(this, ValuesProperty);
                    this.OnValuesCollectionCreated(this._values);
                    DataObjectImpl.NotifyCollectionCreated(this, ValuesProperty, this._values);
                }
                return this._values;
            }
        }
        #endregion Public Properties...
    }
}
