using System;

using Infragistics.Models.Data;

namespace Infragistics.Reports.Instance {
	using System.CodeDom.Compiler;

	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class BindingValue : DataObject {

		private string _name;
		private string _type;
		private object _value;



		public BindingValue()
		{
			this.Initialize();

		}

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection) {
			collection.Capacity = 3;
			collection.Add(NameProperty);
			collection.Add(TypeProperty);
			collection.Add(ValueProperty);
		}
		public static readonly DataType DataTypeInstance = new DataType("Infragistics.Reports.Instance", "BindingValue", DataTypeKind.Object, typeof(BindingValue), typeof(DataObject), null, delegate( DataType t ) {
		return new BindingValue();
	}, LoadTypeMembers, null);

		public override DataType GetDataType() {
			return DataTypeInstance;
		}



		protected override void WriteValues(Infragistics.Models.Data.Serialization.IDataPropertyWriter writer) {
			writer.WriteString(NameProperty, this._name);
			writer.WriteString(TypeProperty, this._type);
			writer.WriteObject(ValueProperty, this._value);
		
			base.WriteValues(writer);
		}



		protected override object GetValue(Infragistics.Models.Data.DataProperty prop, bool createDefaultInstance)
		{
			switch(prop.Name.Length)
			{
			case 4:{
				if (prop == NameProperty)
				{
					return this.Name;
				}
				if (prop == TypeProperty)
				{
					return this.Type;
				}
				}
				break;
			case 5:{
				if (prop == ValueProperty)
				{
					return this.Value;
				}
				}
				break;
			}

			return base.GetValue(prop, createDefaultInstance);
		}

		protected override void SetValue(Infragistics.Models.Data.DataProperty prop, object value)
		{
			switch(prop.Name.Length)
			{
			case 4:{
				if (prop == NameProperty)
				{
					this.Name = (string)value;
					return ;
				}
				if (prop == TypeProperty)
				{
					this.Type = (string)value;
					return ;
				}
				}
				break;
			case 5:{
				if (prop == ValueProperty)
				{
					this.Value = value;
					return ;
				}
				}
				break;
			}
			base.SetValue(prop, value);
		}
		private void Initialize(){
			
			this.Name = string.Empty;
			this.Type = string.Empty;
		}
		/// <summary>
		/// Gets or sets value of 'Name' property associated with this instance.
		/// </summary>
		public string Name {
			get {
				return this._name;
			}
			set {
				if ( this._name != value ) {
					Infragistics.Models.Data.DataObjectImpl.ValidateStringValue( value, "Name" );

					Infragistics.Models.Data.DataObjectImpl.SetValue(this, NameProperty, value, null, ref this._name);
				}
			}
		}
		/// <summary>
		/// Gets or sets value of 'Type' property associated with this instance.
		/// </summary>
		public string Type {
			get {
				return this._type;
			}
			set {
				if ( this._type != value ) {
					Infragistics.Models.Data.DataObjectImpl.ValidateStringValue( value, "Type" );

					Infragistics.Models.Data.DataObjectImpl.SetValue(this, TypeProperty, value, null, ref this._type);
				}
			}
		}
		/// <summary>
		/// Gets or sets value of 'Value' property associated with this instance.
		/// </summary>
		public object Value {
			get {
				return this._value;
			}
			set {
				if ( this._value != value ) {

					Infragistics.Models.Data.DataObjectImpl.SetObjectValue(this, ValueProperty, value, null, ref this._value);
				}
			}
		}

		public static readonly DataProperty NameProperty = DataProperty.Create(DataTypeInstance, "Name", typeof(string), string.Empty);
		public static readonly DataProperty TypeProperty = DataProperty.Create(DataTypeInstance, "Type", typeof(string), string.Empty);
		public static readonly DataProperty ValueProperty = DataProperty.Create(DataTypeInstance, "Value", typeof(object), null);
	}
}
