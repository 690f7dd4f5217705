namespace Infragistics.Reports
{
	using System.Windows;
	using System.ComponentModel.DataAnnotations;
	using System.Diagnostics.CodeAnalysis;
	using System.Xml.Serialization;
	using System.CodeDom.Compiler;
	using Infragistics.Models.Data;
	using Infragistics.Models.Data.Serialization;
	using DataType = Infragistics.Models.Data.DataType;
	
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class CategoryDateTimeXAxis : Axis
	{
		public static readonly DataType DataTypeInstance = new DataType(
			"Infragistics.Reports", 
			"CategoryDateTimeXAxis", 
			DataTypeKind.Class, 
			typeof(Infragistics.Reports.CategoryDateTimeXAxis),
			typeof(Axis),
			null,
			(_type) => { return new CategoryDateTimeXAxis(); }, 
			LoadTypeMembers, 
			null);

		public static readonly DataProperty DateTimeMemberPathProperty = DataProperty.Create(
				DataTypeInstance, 
				"DateTimeMemberPath", 
				typeof(string), 
				string.Empty);

		private string _dateTimeMemberPath;

		public CategoryDateTimeXAxis() { this.Initialize(); }

		private static void LoadTypeMembers(DataType type, DataCollection<Infragistics.Models.Data.DataMember> collection)
		{
			collection.Capacity = 1;
			collection.Add(DateTimeMemberPathProperty);
		}
		public override DataType GetDataType() 
		{ 
			return DataTypeInstance; 
		}
		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteString(DateTimeMemberPathProperty, _dateTimeMemberPath); 
			base.WriteValues(writer);
		}
		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			var len = prop.Name.Length;
			if (len == 18)
			{
				if (prop == DateTimeMemberPathProperty)
				{
					return this.DateTimeMemberPath; 
				}
			}
			return base.GetValue(prop, createDefaultInstance);
		}
		protected override void SetValue(DataProperty prop, object value)
		{
			var len = prop.Name.Length;
			if (len == 18)
			{
				if (prop == DateTimeMemberPathProperty)
				{
					this.DateTimeMemberPath = (string)value; return; 
				}
			}
			base.SetValue(prop, value);
		}
		private void Initialize()
		{
			this.DateTimeMemberPath = string.Empty; 
		}
		public string DateTimeMemberPath 
		{ 
			get 
			{ 
				return _dateTimeMemberPath; 
			} 
			set 
			{ 
				if (_dateTimeMemberPath != value) 
				{ 
					DataObjectImpl.ValidateStringValue(value, DateTimeMemberPathProperty.Name);
					DataObjectImpl.SetValue(this, DateTimeMemberPathProperty, value, null, ref _dateTimeMemberPath); 
				} 
			} 
		}
	}
}
