using System;
using Infragistics.Models.Data.Serialization;
using System.CodeDom.Compiler;
namespace Infragistics.Models.Data
{
    /// <summary>
    /// Represents a property, i.e. a DataType member that defines a value.
    /// </summary>
    [GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    public class DataProperty : DataMember
    {
        #region Internal/Public Static Fields...
        class DataPropertyValidateExtension<TValue> 
         : DataProperty
        {
            readonly Action<DataObject, TValue> _validate;
            public DataPropertyValidateExtension(DataType ownerDataType, string name, Type instanceType, DataType dataType, object defaultValue, DataPropertyFlags flags, Action<DataObject, TValue> validate)
                : base(ownerDataType, name, instanceType, dataType, defaultValue, flags)
            {
                if (!this.IsExtension) { throw new ArgumentException(SR.ValidateMethodIsOnlyUsedForExtensionProperties); }
                this._validate = validate;
            }
            protected override void OnValidate(DataObject obj, object value)
            {
                this._validate(obj, (TValue)value);
                base.OnValidate(obj, value);
            }
        }
        static class Global
        {
            static int _LastIndex;
            public static int GetNextIndex()
            {
                return System.Threading.Interlocked.Add(ref _LastIndex, 3);
            }
        }
        readonly int _globalIndex = Global.GetNextIndex();
        /// <summary>
        /// Meaning, a property has no default value.
        /// </summary>
        public static readonly object UnknownDefaultValue = new object();
        /// <summary>
        /// Defines the DataType (meta-information) of the DataProperty type.
        /// </summary>
        public static readonly DataType DataTypeInstance = new DataType(
            "Infragistics.Models.Data", 
            "DataProperty", 
            DataTypeKind.CompositeType, 
            typeof(DataProperty),
            typeof(DataMember), 
            (Type[])null, 
            t => new DataProperty(), 
            LoadTypeMembers, 
            serializer: null);
        /// <summary>
        /// Identifies the Type member of the DataProperty type.
        /// </summary>
        public static readonly DataProperty TypeProperty = Create(DataTypeInstance, "Type", typeof(DataType), null, DataPropertyFlags.None);
        /// <summary>
        /// Identifies the DefaultValue member of the DataProperty type.
        /// </summary>
        public static readonly DataProperty DefaultValueProperty = Create(DataTypeInstance, "DefaultValue", typeof(Object), null, DataPropertyFlags.None);
        /// <summary>
        /// Identifies the Flags member of the DataProperty type.
        /// </summary>
        public static readonly DataProperty FlagsProperty = Create(DataTypeInstance, "Flags", DataPropertyFlagsDataType.Instance, DataPropertyFlags.None, DataPropertyFlags.None);
        #endregion Public Fields...

        #region Internal/Public Fields...
        private readonly Type _instanceType;
        private DataType _type;
        private object _defaultValue;
        private DataPropertyFlags _flags;
        #endregion Internal/Public Fields...

        #region Internal/Public...
        /// <summary>
        /// Initializes property definition.
        /// </summary>
        /// <param name="ownerDataType">DataType (meta-information definition) instance the property is associated with.</param>
        /// <param name="name">Property name.</param>
        /// <param name="type">Property resulting value type.</param>
        /// <param name="defaultValue">Default value, or special value instance <see cref="UnknownDefaultValue"/>.</param>
        /// <param name="flags">Property behavior flags.</param>
        internal void Initialize(DataType ownerDataType, string name, DataType type, object defaultValue, DataPropertyFlags flags)
        {
            if (null == name)
                throw new ArgumentNullException("name");

            this.InitializeMember(ownerDataType, name);
            this._type = type;
            this._flags = flags;
            this._defaultValue = defaultValue;
        }
        internal void InvokeValidate(DataObject obj, object value) { this.OnValidate(obj, value); }
        /// <summary>
        /// Allows subclasses to validate attempts to set property value.
        /// </summary>
        /// <param name="obj">Object that property validation changes value of.</param>
        /// <param name="value">New value for the property.</param>
        protected virtual void OnValidate(DataObject obj, object value) { }
        /// <summary>
        /// Initializes an instance of the <see cref="DataProperty"/> class with no flags set.
        /// </summary>
        public DataProperty()
        {
            this.Initialize();
        }
        #endregion Internal/Public...

        #region Private...
        /// <summary>
        /// Loads the DataMembers (DataProperty and DataEvent instances) that belong to the DataProperty type.
        /// </summary>
        /// <param name="type">An instance of the DataType (meta-information) type. This instance can be used to create new annotations necessary to define the DataMembers.</param>
        /// <param name="collection">A collection to which to add the newly created DataMembers.</param>
        private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
        {
            collection.Capacity = 3;
            collection.Add(TypeProperty);
            collection.Add(DefaultValueProperty);
            collection.Add(FlagsProperty);
        }
        #endregion Private...
        
        #region Protected...
        /// <summary>
        /// Initializes an instance of the <see cref="DataProperty"/> class.
        /// </summary>
        /// <param name="ownerDataType"><see cref="DataType"/> that introduces this member.</param>
        /// <param name="name">Name of the member.</param>
        /// <param name="instanceType">CLR type of property values.</param>
        /// <param name="dataType">Data type of property values, or null to resolve it from <paramref name="instanceType"/>.</param>
        /// <param name="defaultValue">Default property value.</param>
        /// <param name="flags">Bitwise combination of flags that characterize a property.</param>
        protected DataProperty(DataType ownerDataType, string name, Type instanceType, DataType dataType, object defaultValue, DataPropertyFlags flags) 
        {
            this._instanceType = instanceType;
            this.Initialize(ownerDataType, name, dataType, defaultValue, flags);
        }
        /// <summary>
        /// Returns the DataType (meta-information) about the DataProperty type.
        /// </summary>
        /// <returns>The DataProperty type meta-information.</returns>
        public override DataType GetDataType()
        {
            return DataTypeInstance;
        }
        /// <summary>
        /// Gets called when the object needs to persist its properties.
        /// </summary>
        /// <param name="writer">Property writer instance, use it to write out object properties.</param>
        protected override void WriteValues(IDataPropertyWriter writer)
        {
            writer.WriteDataObject(TypeProperty, this._type);
            writer.WriteObject(DefaultValueProperty, this._defaultValue);
            writer.WriteEnum(FlagsProperty, (int)this._flags, DataPropertyFlagsDataType.Instance.Flags);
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
                    if (object.ReferenceEquals(prop, TypeProperty)) { return this.Type; }
                    break;
                case 5:
                    if (object.ReferenceEquals(prop, FlagsProperty)) { return this.Flags; }
                    break;
                case 12:
                    if (object.ReferenceEquals(prop, DefaultValueProperty)) { return this.DefaultValue; }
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
                    if (object.ReferenceEquals(prop, TypeProperty)) { this.Type = (DataType)value; return; }
                    break;
                case 5:
                    if (object.ReferenceEquals(prop, FlagsProperty)) { this.Flags = (DataPropertyFlags)value; return; }
                    break;
                case 12:
                    if (object.ReferenceEquals(prop, DefaultValueProperty)) { this.DefaultValue = value; return; }
                    break;
            }
            base.SetValue(prop, value);
        }
        #endregion Protected...
        
        #region Private...
        private void Initialize()
        {
            this.Flags = DataPropertyFlags.None;
        }
        #endregion Private...
        
        #region Public Properties...
        /// <summary>
        /// Gets the default value, either specified by <see cref="DefaultValue"/> and <see cref="Flags"/> properties during creation of this <see cref="DataProperty"/> or supplied by deriving class.
        /// </summary>
        public object DefaultValue
        {
            get
            {
                return this._defaultValue;
            }
                        
            set
            {
                if (this._defaultValue != value)
                {
                    DataObjectImpl.SetObjectValue(this, DefaultValueProperty, value, null, ref this._defaultValue);
                }
            }
        }
        /// <summary>
        /// Gets whether this property is calculated based on some other properties or the property is read-only.
        /// </summary>
        public bool IsCalculated { get { return (DataPropertyFlags.None != (this.Flags & (DataPropertyFlags.Calculated | DataPropertyFlags.Parent | DataPropertyFlags.ParentProperty))); } }
        /// <summary>
        /// Gets whether this property is a read-write calculated property.
        /// </summary>
        public bool IsReadWriteCalculated { get { return (DataPropertyFlags.None != (this.Flags & DataPropertyFlags.ReadWriteCalculated)); } }
        /// <summary>
        /// Gets whether a property can be cloned, i.e. it is not read-only and not marked with <see cref="DataPropertyFlags.NotCloneable"/> flag.
        /// </summary>
        public bool IsCloneable { get { return !this.IsCalculated && ((this.Flags & DataPropertyFlags.NotCloneable) == 0); } }
        /// <summary>
        /// Gets whether this is an extension property.
        /// </summary>
        public bool IsExtension { get { return (DataPropertyFlags.None != (this.Flags & DataPropertyFlags.Extension)); } }
        /// <summary>
        /// Gets whether this is a set parent property.
        /// </summary>
        public bool IsParent { get { return (DataPropertyFlags.None != (this.Flags & DataPropertyFlags.Parent)); } }
        /// <summary>
        /// Gets whether this property is a parent property - a property that returns a parent object.
        /// </summary>
        public bool IsParentProperty { get { return (DataPropertyFlags.None != (this.Flags & DataPropertyFlags.ParentProperty)); } }
        /// <summary>
        /// Gets whether a property value can be persisted.
        /// </summary>
        public bool IsPersistent { get { return !this.IsCalculated && ((this.Flags & DataPropertyFlags.NotPersistent) == 0); } }
        /// <summary>
        /// Gets whether a property value can be set to a child object from a parent.
        /// </summary>
        public bool IsSetParent { get { return !this.IsCalculated && ((this.Flags & DataPropertyFlags.NotSetParent) == 0); } }
        /// <summary>
        /// Gets whether this property value history is saved for undo/redo operations.
        /// </summary>
        public bool IsUndoable { get { return !this.IsCalculated && ((this.Flags & DataPropertyFlags.NotUndoable) == 0); } }
        /// <summary>
        /// Gets whether this property represents an event command.
        /// </summary>
        public bool IsEventCommand { get { return (DataPropertyFlags.None != (this.Flags & DataPropertyFlags.EventCommand)); } }
        /// <summary>
        /// Gets whether this property is hidden, i.e. it is marked with the <see cref="DataPropertyFlags.Hidden"/> flag.
        /// </summary>
        public bool IsHidden { get { return (DataPropertyFlags.None != (this.Flags & DataPropertyFlags.Hidden)); } }
        /// <summary>
        /// Gets whether this property has calculated (custom) default value, i.e. its default value is calculated by invoking virtual callback <see cref="DataObject.OnGetValueDefault"/>.
        /// </summary>
        public bool HasCustomDefault { get { return (DataPropertyFlags.None != (this.Flags & DataPropertyFlags.CustomDefault)); } }
        /// <summary>
        /// The resulting value type.
        /// </summary>
        public DataType Type
        {
            get
            {
                if (null == this._type)
                {
                    System.Threading.Interlocked.CompareExchange(ref this._type, DataTypeCatalog.GetDataType(this._instanceType), null);
                }
                return this._type;
            }
                        
            set
            {
                if (this._type != value)
                {
                    DataObjectImpl.SetValue(this, TypeProperty, value, null, ref this._type);
                }
            }
        }
        /// <summary>
        /// Gets the associated metadata flags.
        /// </summary>
        public DataPropertyFlags Flags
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
        /// Returns the type for this member.
        /// </summary>
        public override DataMemberType MemberType { get { return DataMemberType.Property; } }
        internal int GlobalIndex { get { return this._globalIndex; } }
        #endregion Public Properties...

        #region Public Static Methods...
        /// <summary>
        /// Creates a new instance of the <see cref="DataProperty"/> class.
        /// </summary>
        /// <param name="ownerDataType">DataType (meta-information definition) instance the property is associated with.</param>
        /// <param name="name">Property name.</param>
        /// <param name="instanceType">CLR type of property values.</param>
        /// <param name="defaultValue">Default value, or special value instance <see cref="UnknownDefaultValue"/>.</param>
        /// <param name="flags">Property behavior flags.</param>
        public static DataProperty Create(DataType ownerDataType, string name, Type instanceType, object defaultValue = null, DataPropertyFlags flags = DataPropertyFlags.None) 
        {
            return new DataProperty(ownerDataType, name, instanceType, null, defaultValue, flags);
        }
        /// <summary>
        /// Creates a new instance of the <see cref="DataProperty"/> class.
        /// </summary>
        /// <param name="ownerDataType">DataType (meta-information definition) instance the property is associated with.</param>
        /// <param name="name">Property name.</param>
        /// <param name="dataType">Data type of property values.</param>
        /// <param name="defaultValue">Default value, or special value instance <see cref="UnknownDefaultValue"/>.</param>
        /// <param name="flags">Property behavior flags.</param>
        public static DataProperty Create(DataType ownerDataType, string name, DataType dataType, object defaultValue = null, DataPropertyFlags flags = DataPropertyFlags.None) 
        {
            return new DataProperty(ownerDataType, name, dataType.InstanceType, dataType, defaultValue, flags);
        }
        /// <summary>
        /// Creates a new instance of the <see cref="DataProperty"/> class.
        /// </summary>
        /// <param name="ownerDataType">DataType (meta-information definition) instance the property is associated with.</param>
        /// <param name="name">Property name.</param>
        /// <param name="instanceType">CLR type of property values.</param>
        /// <param name="defaultValue">Default value, or special value instance <see cref="UnknownDefaultValue"/>.</param>
        /// <param name="flags">Property behavior flags.</param>
        /// <param name="validate">The validate.</param>
        /// <exception cref="System.ArgumentException">This constructor overload can only be used for properties marked with <see cref="DataPropertyFlags.Extension"/> flag.</exception>
        public static DataProperty Create<TValue>(DataType ownerDataType, string name, Type instanceType, object defaultValue, DataPropertyFlags flags, Action<DataObject, TValue> validate) 
        {
            if (null != validate)
            {
                return new DataPropertyValidateExtension<TValue>(ownerDataType, name, instanceType, null, defaultValue, flags, validate);
            }
            return Create(ownerDataType, name, instanceType, defaultValue, flags);
        }
        /// <summary>
        /// Creates a new instance of the <see cref="DataProperty"/> class.
        /// </summary>
        /// <param name="ownerDataType">DataType (meta-information definition) instance the property is associated with.</param>
        /// <param name="name">Property name.</param>
        /// <param name="dataType">Data type of property values.</param>
        /// <param name="defaultValue">Default value, or special value instance <see cref="UnknownDefaultValue"/>.</param>
        /// <param name="flags">Property behavior flags.</param>
        /// <param name="validate">The validate.</param>
        /// <exception cref="System.ArgumentException">This constructor overload can only be used for properties marked with <see cref="DataPropertyFlags.Extension"/> flag.</exception>
        public static DataProperty Create<TValue>(DataType ownerDataType, string name, DataType dataType, object defaultValue, DataPropertyFlags flags, Action<DataObject, TValue> validate) 
        {
            if (null != validate)
            {
                return new DataPropertyValidateExtension<TValue>(ownerDataType, name, dataType.InstanceType, dataType, defaultValue, flags, validate);
            }
            return Create(ownerDataType, name, dataType, defaultValue, flags);
        }
        #endregion Public Static Methods...

        #region Public Methods...
        /// <summary>
        /// Gets the value of this property on an object.
        /// </summary>
        /// <param name="obj">An object to get property value from.</param>
        /// <returns>Current property value on the object.</returns>
        public object GetValue(DataObject obj)
        {
            return this.GetValue(obj, true);
        }
        /// <summary>
        /// Gets the value of this property on an object.
        /// </summary>
        /// <param name="obj">An object to get property value from.</param>
        /// <param name="createDefaultInstance">Indicates whether automatically create a default value for sub-objects and collections if not currently set.</param>
        /// <returns>Current property value on the object.</returns>
        public object GetValue(DataObject obj, bool createDefaultInstance)
        {
            return obj.InvokeGetValue(this, createDefaultInstance);
        }
        /// <summary>
        /// Converts the value of the given property to a <see cref="String"/> value.
        /// </summary>
        /// <param name="obj">Object to convert value to string of.</param>
        /// <returns>String representation of the <paramref name="obj"/> property value.</returns>
        public string GetValueAsString(DataObject obj)
        {
            return this.GetValueAsString(obj, true);
        }
        /// <summary>
        /// Converts the value of the given property to a <see cref="String"/> value.
        /// </summary>
        /// <param name="obj">Object to convert value to string of.</param>
        /// <param name="createDefaultInstance">Indicates whether automatically create a default value for sub-objects and collections if not currently set.</param>
        /// <returns>String representation of the <paramref name="obj"/> property value.</returns>
        public string GetValueAsString(DataObject obj, bool createDefaultInstance)
        {
            if (null == this.Type.Serializer)
                throw new ArgumentException(SR.PropertyNotSerializableCannotGetItAsString(this.Name, this.Type.Name));
            return this.Type.Serializer.ObjectToString(this.Type, this.GetValue(obj, createDefaultInstance));
        }
        /// <summary>
        /// Sets the value of the given property on an object to its default value, either specified by <see cref="DefaultValue"/> and <see cref="Flags"/> properties during creation of this <see cref="DataProperty"/> or supplied by deriving class.
        /// </summary>
        /// <param name="obj">Object to set property value on.</param>
        public void SetDefaultValue(DataObject obj)
        {
            obj.InvokeSetValue(this, this.DefaultValue);
        }
        /// <summary>
        /// Sets the value of the given property on an object.
        /// </summary>
        /// <param name="obj">Object to set property value on.</param>
        /// <param name="value">New value of the property.</param>
        public void SetValue(DataObject obj, object value)
        {
            obj.InvokeSetValue(this, value);
        }
        /// <summary>
        /// Converts the property value from a string and sets the property value on an object. 
        /// </summary>
        /// <param name="obj">Object that has this property string value set on.</param>
        /// <param name="value">String representation of the property value.</param>
        public void SetValueFromString(DataObject obj, string value)
        {
            if (null == this.Type.Serializer)
                throw new ArgumentException(SR.PropertyNotSerializableCannotBeSetFromString(this.Name, this.Type.Name));
            this.SetValue(obj, this.Type.Serializer.ObjectFromString(this.Type, value));
        }
        /// <summary>
        /// Gets a value indicating whether the property is containing default value (has not been set).
        /// </summary>
        /// <param name="obj">Object instance to check.</param>
        /// <returns><c>true</c> if the property value is default, <c>false</c> if set.</returns>
        public bool HasDefaultValue(DataObject obj)
        {
            return obj.InvokeHasDefaultValue(this);
        }
        /// <summary>
        /// Resets the value of this property to the default one.
        /// </summary>
        /// <param name="obj">Object that has the property which should be reset.</param>
        public void Reset(DataObject obj)
        {
            obj.InvokeReset(this);
        }
        /// <summary>
        /// Returns member name.
        /// </summary>
        /// <returns>Name of the member.</returns>
        public override string ToString()
        {
            return this.Name;
        }
        #endregion Public Methods...
    }
}
