namespace Infragistics.Reports
{
	using System;
	using System.Windows;
	using System.ComponentModel.DataAnnotations;
	using System.Diagnostics.CodeAnalysis;
	using System.Xml.Serialization;
	using System.CodeDom.Compiler;
	using Infragistics.Models.Data;
	using Infragistics.Models.Data.Serialization;
	using DataObject = Infragistics.Models.Data.DataObject;
	using DataType = Infragistics.Models.Data.DataType;
	
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class Binding: DataObject
	{
		public static readonly DataType DataTypeInstance = new DataType(
			"Infragistics.Reports", 
			"Binding", 
			DataTypeKind.Class, 
			typeof(Infragistics.Reports.Binding),
			typeof(DataObject),
			null,
			(_type) => { return new Binding(); }, 
			LoadTypeMembers, 
			null);

		public static readonly DataProperty SourceProperty = DataProperty.Create(
				DataTypeInstance, 
				"Source", 
				typeof(string), 
				string.Empty);

		public static readonly DataProperty TargetProperty = DataProperty.Create(
				DataTypeInstance, 
				"Target", 
				typeof(string), 
				string.Empty);

		public static readonly DataProperty ModeProperty = DataProperty.Create(
				DataTypeInstance, 
				"Mode", 
				BindingModeDataType.Instance, 
				BindingMode.OnlyOnce);

		public static readonly DataProperty ExpressionExtensionProperty = DataProperty.Create(
				DataTypeInstance, 
				"Expression", 
				typeof(object), 
				null, 
				(DataPropertyFlags)(DataPropertyFlags.IsNotSerializable | 
				DataPropertyFlags.IsInherited | 
				DataPropertyFlags.IsExtension));

		public Binding() { this.Initialize(); }

		private string _source;
		private string _target;
		private BindingMode _mode;

		public static object GetExpression(DataObject obj)
		{
			return ExpressionExtensionProperty.GetValue(obj);
		}

		public static void SetExpression(DataObject obj, object value)
		{
			ExpressionExtensionProperty.SetValue(obj, value);
		}

		private static void LoadTypeMembers(DataType type, DataCollection<Infragistics.Models.Data.DataMember> collection)
		{
			collection.Capacity = 4;
			collection.Add(SourceProperty);
			collection.Add(TargetProperty);
			collection.Add(ModeProperty);
			collection.Add(ExpressionExtensionProperty);
		}
		public override DataType GetDataType() 
		{ 
			return DataTypeInstance; 
		}
		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteString(SourceProperty, _source); 
			writer.WriteString(TargetProperty, _target); 
			writer.WriteEnum(ModeProperty, (int)_mode, Infragistics.Reports.BindingModeDataType.Instance.Flags); 
			base.WriteValues(writer);
		}
		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			switch(prop.Name.Length)
			{
				case 4: 
					if(prop == ModeProperty)
					{
						return this.Mode; 
					}
				break;
				case 6: 
					if(prop == SourceProperty)
					{
						return this.Source; 
					}
					if(prop == TargetProperty)
					{
						return this.Target; 
					}
				break;
			}
			return base.GetValue(prop, createDefaultInstance);
		}
		protected override void SetValue(DataProperty prop, object value)
		{
			switch(prop.Name.Length)
			{
				case 4: 
					if(prop == ModeProperty)
					{
						this.Mode = (BindingMode)value; return; 
					}
				break;
				case 6: 
					if(prop == SourceProperty)
					{
						this.Source = (string)value; return; 
					}
					if(prop == TargetProperty)
					{
						this.Target = (string)value; return; 
					}
				break;
			}
			base.SetValue(prop, value);
		}
		private void Initialize()
		{
			this.Source = string.Empty; 
			this.Target = string.Empty; 
		}
		public string Source 
		{ 
			get 
			{ 
				return _source; 
			} 
			set 
			{ 
				if (_source != value) 
				{ 
					DataObjectImpl.ValidateStringValue(value, SourceProperty.Name);
					DataObjectImpl.SetValue(this, SourceProperty, value, null, ref _source); 
				} 
			} 
		}
		public string Target 
		{ 
			get 
			{ 
				return _target; 
			} 
			set 
			{ 
				if (_target != value) 
				{ 
					DataObjectImpl.ValidateStringValue(value, TargetProperty.Name);
					DataObjectImpl.SetValue(this, TargetProperty, value, null, ref _target); 
				} 
			} 
		}
		public BindingMode Mode 
		{ 
			get 
			{ 
				return _mode; 
			} 
			set 
			{ 
				if (_mode != value) 
				{ 
					DataObjectImpl.SetValue(this, ModeProperty, value, null, ref _mode); 
				} 
			} 
		}
	}
}
