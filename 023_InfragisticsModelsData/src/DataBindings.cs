using System;
using System.CodeDom.Compiler;
using System.Windows;
using Infragistics.Models;
using Infragistics.Models.Data.Serialization;
using Infragistics.Models.Data.Bindings;

namespace Infragistics.Models.Data {
    /// <summary>
    /// DataBindings class.
    /// </summary>
    [GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
    public class DataBindings : DataMember {
        
        private Func<DataBindingGroup> _getBindings;
        
        private Type _sourceType;
        
        private Type _targetType;
        
        /// <summary>
        /// Initializes a new instance of the DataBindings class.
        /// </summary>
        /// <param name="ownerDataType">The owner data type of the member.</param>
        /// <param name="name">The name of the member.</param>
        /// <param name="sourceType">The source type of the bindings.</param>
        /// <param name="targetType">The target type of the bindings.</param>
        /// <param name="getBindings">The function that returns the binding group.</param>
        public DataBindings(DataType ownerDataType, string name, Type sourceType, Type targetType, Func<DataBindingGroup> getBindings) : 
                base(ownerDataType, name) {
            this.Initialize(ownerDataType, name, sourceType, targetType, getBindings);
        }
        
        /// <summary>
        /// The DataTypeInstance of the DataBindings type.
        /// </summary>
        public static readonly DataType DataTypeInstance = new DataType("Infragistics.Models.Data", "DataBindings", DataTypeKind.CompositeType, typeof(DataBindings), typeof(DataMember), null, ((Func<DataType, object>)((t) => {
            return new DataBindings();
        }
        )), new Action<DataType, DataCollection<DataMember>>(LoadTypeMembers), null);
        
        /// <summary>
        /// LocalDataProperty class for information relating to the SourceType property.
        /// </summary>
        public static readonly DataProperty SourceTypeProperty = DataProperty.Create(DataTypeInstance, "SourceType", typeof(Type), ((object)(null)), DataPropertyFlags.None);
        
        /// <summary>
        /// LocalDataProperty class for information relating to the TargetType property.
        /// </summary>
        public static readonly DataProperty TargetTypeProperty = DataProperty.Create(DataTypeInstance, "TargetType", typeof(Type), ((object)(null)), DataPropertyFlags.None);
        
        public override DataMemberType MemberType {
            get {
                return DataMemberType.Bindings;
            }
        }
        
        public DataBindingGroup GetBindings() {
            return _getBindings();
        }
        
        private void Initialize(DataType ownerDataType, string name, Type sourceType, Type targetType, Func<DataBindingGroup> getBindings) {
            this.InitializeMember(ownerDataType, name);
            this._sourceType = sourceType;
            this._targetType = targetType;
            this._getBindings = getBindings;
        }

        public DataBindings() {
        }
        private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection) {
            collection.Capacity = 2;
            collection.Add(SourceTypeProperty);
            collection.Add(TargetTypeProperty);
        }
        public override DataType GetDataType() {
            return DataTypeInstance;
        }
        protected override void WriteValues(IDataPropertyWriter writer) {
            writer.WriteObject(SourceTypeProperty, this._sourceType);
            writer.WriteObject(TargetTypeProperty, this._targetType);
            base.WriteValues(writer);
        }
        protected override object GetValue(DataProperty prop, bool createDefaultInstance) {
            int propNameLength = prop.Name.Length;
            if ((propNameLength == 10)) {
                if ((prop == SourceTypeProperty)) {
                    return SourceType;
                }
                if ((prop == TargetTypeProperty)) {
                    return TargetType;
                }
            }
            return base.GetValue(prop, createDefaultInstance);
        }
        protected override void SetValue(DataProperty prop, object value) {
            int propNameLength = prop.Name.Length;
            if ((propNameLength == 10)) {
                if ((prop == SourceTypeProperty)) {
                    this.SourceType = ((Type)(value));
                    return ;
                }
                if ((prop == TargetTypeProperty)) {
                    this.TargetType = ((Type)(value));
                    return ;
                }
            }
            base.SetValue(prop, value);
        }
        public Type SourceType {
            get {
                return this._sourceType;
            }
            set {
                if ((this._sourceType != value)) {
                    DataObjectImpl.SetValue(this, SourceTypeProperty, value, null, ref this._sourceType);
                }
            }
        }
        public Type TargetType {
            get {
                return this._targetType;
            }
            set {
                if ((this._targetType != value)) {
                    DataObjectImpl.SetValue(this, TargetTypeProperty, value, null, ref this._targetType);
                }
            }
        }
    }
}
