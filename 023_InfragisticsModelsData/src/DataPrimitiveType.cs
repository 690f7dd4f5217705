using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Models;
using Infragistics.Models.Data.Serialization;

namespace Infragistics.Models.Data {
    
    [GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
    public abstract class DataPrimitiveType : DataType {
        private class PrimitiveSerializer : DataSerializer {
            
            private readonly DataPrimitiveType _primitiveType;
            
            public PrimitiveSerializer(DataPrimitiveType primitiveType) {
                _primitiveType = primitiveType;
            }
            
            public override object ObjectFromString(DataType type, string value) {
                return _primitiveType.ConvertObjectFromString(value);
            }
            
            public override string ObjectToString(DataType type, object obj) {
                return _primitiveType.ConvertObjectToString(obj);
            }
            
            public override object ObjectFromString(DataType type, string value, IDataSerializationContext context) {
                return _primitiveType.ConvertObjectFromString(value, context);
            }
            
            public override string ObjectToString(DataType type, object obj, IDataSerializationContext context) {
                return _primitiveType.ConvertObjectToString(obj, context);
            }
        }
        
        public static readonly DataType DataTypeInstance = new DataType("Infragistics.Models.Data", "DataPrimitiveType", DataTypeKind.CompositeType, typeof(DataPrimitiveType), typeof(DataType), null, new Func<DataType, object>(DataObjectImpl.ThrowCreateInstanceNotSupported), null, new DataPrimitiveTypeSerializer());
        
        protected DataPrimitiveType(Type instanceType, Func<DataType, object> createInstanceFunc) : 
                base(string.Empty, string.Empty, DataTypeKind.PrimitiveType, instanceType, ((instanceType == typeof(object)) ? (null) : (typeof(object))), null, null, null, null) {
            Type thisType = GetType();
            string newNs = thisType.Namespace;
            string newName = thisType.Name;
            if (newName.EndsWith("DataType")) {
                newName = newName.Substring(0, (newName.Length - "DataType".Length));
            }
            this.InternalInitialize(newNs, newName, createInstanceFunc, null, new PrimitiveSerializer(this));
        }

        #region Abstract Methods
        
        protected abstract object ObjectFromString(string str);
        
        protected abstract string ObjectToString(object obj);
        #endregion //Abstract Methods
        
        public object ConvertObjectFromString(string value) {
            return ObjectFromString(value);
        }
        
        public string ConvertObjectToString(object obj) {
            return ObjectToString(obj);
        }
        
        public object ConvertObjectFromString(string value, IDataSerializationContext context) {
            return ObjectFromString(value, context);
        }
        
        public string ConvertObjectToString(object obj, IDataSerializationContext context) {
            return ObjectToString(obj, context);
        }
        
        internal static int CountValues(string part) {
            if ((part.Length == 0)) {
                return 0;
            }
            int count = 1;
            int depth = 0;
            for (int o = 0; (o < part.Length); o = (o + 1)) {
                char t = part[o];
                switch (t) {
                    case '\\':
                        break;
                    case '[':
                        depth = (depth + 1);
                        break;
                    case ']':
                        depth = (depth - 1);
                        break;
                    case ',':
                        if ((depth == 0)) {
                            count = (count + 1);
                        }
                        break;
                    default:
                        break;
                }
            }
            return count;
        }
        
        internal static string ReadPart(string value, ref int i) {
            if ((i >= value.Length)) {
                return null;
            }
            int start = i;
            int depth = 0;
            while ((i < value.Length)) {
                char c = value[i];
                bool endOfPart = false;
                switch (c) {
                    case '\\':
                        break;
                    case '[':
                        depth = (depth + 1);
                        break;
                    case ']':
                        if ((depth == 0)) {
                            endOfPart = true;
                        }
                        else {
                            depth = depth - 1;
                        }
                        break;
                    case ';':
                        if ((depth == 0)) {
                            endOfPart = true;
                        }
                        break;
                    default:
                        break;
                }
                if (endOfPart) {
                    break;
                }
                i = i + 1;
            }
            string result = value.Substring(start, (i - start));
            i = i + 1;
            return result;
        }
        
        protected virtual object ObjectFromString(string str, IDataSerializationContext context) {
            return this.ObjectFromString(str);
        }
        
        protected virtual string ObjectToString(object obj, IDataSerializationContext context) {
            return this.ObjectToString(obj);
        }
        
        public override DataType GetDataType() {
            return DataTypeInstance;
        }
    }
    
    /// <summary>
    /// Abstract data type base class that represents a primitive type and specifies a value for all instances of the type.
    /// </summary>
    public abstract class DataPrimitiveType<T> : DataPrimitiveType {
        
        private readonly T _defaultValue;
        
        /// <summary>
        /// Initializes a new instance of the DataPrimitiveType class.
        /// </summary>
        protected DataPrimitiveType() : 
                this(default(T)) {
        }

        /// <summary>
        /// Initializes a new instance of the DataPrimitiveType class.
        /// </summary>
        protected DataPrimitiveType(T defaultValue) : 
                base(typeof(T), new Func<DataType, object>(CreateInstance)) {
            this._defaultValue = defaultValue;
        }

        #region Abstract Methods
        
        protected abstract T ValueFromString(string str);
        
        protected abstract string ValueToString(T value);
        #endregion //Abstract Methods
        
        /// <summary>
        /// Gets the default value of the primitive type.
        /// </summary>
        public T DefaultValue {
            get {
                return _defaultValue;
            }
        }
        
        /// <summary>
        /// Gets the value of the DefaultValue property as an object.
        /// </summary>
        public override object DefaultValueObject {
            get {
                return _defaultValue;
            }
        }
        
        /// <summary>
        /// Converts an object to an instance of <typeparamref name="T"/>.
        /// </summary>
        public virtual T ConvertFromObject(object value) {
            return ((T)(value));
        }
        
        /// <summary>
        /// Converts a string to an instance of <typeparamref name="T"/>.
        /// </summary>
        public T ConvertFromString(string value) {
            return ValueFromString(value);
        }
        
        /// <summary>
        /// Converts an object to a string.
        /// </summary>
        public string ConvertToString(T value) {
            return ValueToString(value);
        }
        
        public override IComparer GetComparer() {
            return Comparer<T>.Default;
        }
        
        protected override object ObjectFromString(string str) {
            return ValueFromString(str);
        }
        
        protected override string ObjectToString(object obj) {
            return ValueToString(ConvertFromObject(obj));
        }
        
        protected override object ObjectFromString(string str, IDataSerializationContext context) {
            return ValueFromString(str, context);
        }
        
        protected override string ObjectToString(object obj, IDataSerializationContext context) {
            return ValueToString(ConvertFromObject(obj), context);
        }
        
        protected virtual string ValueToString(T value, IDataSerializationContext context) {
            return ValueToString(value);
        }
        
        protected virtual T ValueFromString(string str, IDataSerializationContext context) {
            return ValueFromString(str);
        }
        
        private static object CreateInstance(DataType dataType) {
            return ((DataPrimitiveType<T>)(dataType))._defaultValue;
        }
    }
}
