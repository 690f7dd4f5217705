using System;
using Infragistics.Models.Data.Serialization;
using System.CodeDom.Compiler;
namespace Infragistics.Models.Data
{
    /// <summary>
    /// Represents an enumeration value.
    /// </summary>
    [GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    public class DataEnumValue : DataObject
    {
        #region Public Static Fields...
        /// <summary>
        /// Defines the DataType (meta-information) of the DataEnumValue type.
        /// </summary>
        public static readonly DataType DataTypeInstance = new DataType(
            "Infragistics.Models.Data", 
            "DataEnumValue", 
            DataTypeKind.CompositeType, 
            typeof(DataEnumValue),
            typeof(DataObject), 
            (Type[])null, 
            (t) => { return new DataEnumValue(); }, 
            LoadTypeMembers, 
            serializer: null);
        /// <summary>
        /// Identifies the Name member of the DataEnumValue type.
        /// </summary>
        public static readonly DataProperty NameProperty = DataProperty.Create(DataTypeInstance, "Name", typeof(string), string.Empty, DataPropertyFlags.None);
        /// <summary>
        /// Identifies the Value member of the DataEnumValue type.
        /// </summary>
        public static readonly DataProperty ValueProperty = DataProperty.Create(DataTypeInstance, "Value", typeof(int), 0, DataPropertyFlags.None);
        #endregion Public Static Fields...
        
        #region Public Fields...
        private string _name;
        private int _value;
        #endregion Public Fields...
        
        #region Public...
        /// <summary>
        /// Initializes an instance of Infragistics.Models.Data.DataEnumValue with the specified parameters.
        /// </summary>
        /// <param name="name">This parameter is mapped to the Name property.</param>
        /// <param name="value">This parameter is mapped to the Value property.</param>
        public DataEnumValue(string name, int value)
        {
            this.Name = name;
            this.Value = value;
        }
        /// <summary>
        /// Initializes an instance of Infragistics.Models.Data.DataEnumValue with an empty name.
        /// </summary>
        public DataEnumValue()
        {
            this.Initialize();
        }
        #endregion Public...
        
        #region Private...
        private void Initialize()
        {
            this.Name = string.Empty;
        }
        /// <summary>
        /// Loads the DataMembers (DataProperty and DataEvent instances) that belong to the DataEnumValue type.
        /// </summary>
        /// <param name="type">An instance of the DataType (meta-information) type. This instance can be used to create new annotations necessary to define the DataMembers.</param>
        /// <param name="collection">A collection to which to add the newly created DataMembers.</param>
        static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
        {
            collection.Capacity = 2;
            collection.Add(NameProperty);
            collection.Add(ValueProperty);
        }
        #endregion Private...
        
        #region Public...
        /// <summary>
        /// Returns the DataType (meta-information) about the DataEnumValue type.
        /// </summary>
        /// <returns>The DataEnumValue type meta-information.</returns>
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
            writer.WriteString(NameProperty, this._name);
            writer.WriteInt(ValueProperty, this._value);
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
                case 4:
                    if (object.ReferenceEquals(prop, NameProperty)) { return this.Name; }
                    break;
                case 5:
                    if (object.ReferenceEquals(prop, ValueProperty)) { return this.Value; }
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
                case 4:
                    if (object.ReferenceEquals(prop, NameProperty)) { this.Name = (string)value; return; }
                    break;
                case 5:
                    if (object.ReferenceEquals(prop, ValueProperty)) { this.Value = (int)value; return; }
                    break;
            }
            base.SetValue(prop, value);
        }
        #endregion Protected...
        
        #region Public Properties...
        /// <summary>
        /// Value name (can be shown in the user interface).
        /// </summary>
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                if (this._name != value)
                {
                    DataObjectImpl.ValidateStringValue(value, "Name");
                    DataObjectImpl.SetValue(this, NameProperty, value, null, ref this._name);
                }
            }
        }
        /// <summary>
        /// Value ordinal number.
        /// </summary>
        public int Value
        {
            get
            {
                return this._value;
            }
            set
            {
                if (this._value != value)
                {
                    DataObjectImpl.SetValue(this, ValueProperty, value, null, ref this._value);
                }
            }
        }
        #endregion Public Properties...
    }
}
