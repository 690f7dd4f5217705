// Stands in for definition-model types of the report that no file of the first commit holds (Report,
// data sources, queries, parameters, page sections, versions and small model pieces); written from
// their callers in the form of the generated model classes (Report_Models.cs), so that a report
// definition reads from and writes to XML through the data model.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Serialization;
using Infragistics.Reports.Engine;

namespace Infragistics.Reports
{
	/// <summary>The report definition: sections, data sources, parameters and page settings.</summary>
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class Report : ReportItem
	{
		private string _version;
		private PageSettings _pageSettings;
		private Margin _margin;
		private DesignTimeSettings _designTimeSettings;
		private Color _pageContentBackground;
		private DataCollection<DataSource> _dataSources;
		private DataCollection<Parameter> _parameters;
		private DataCollection<SectionElement> _sections;

		public Report()
		{
			this.Initialize();
		}

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Capacity = 8;
			collection.Add(VersionProperty);
			collection.Add(PageSettingsProperty);
			collection.Add(MarginProperty);
			collection.Add(DesignTimeSettingsProperty);
			collection.Add(PageContentBackgroundProperty);
			collection.Add(DataSourcesProperty);
			collection.Add(ParametersProperty);
			collection.Add(SectionsProperty);
		}

		public override DataType GetDataType() { return DataTypeInstance; }

		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteString(VersionProperty, _version);
			writer.WriteDataObject(PageSettingsProperty, _pageSettings);
			writer.WriteDataObject(MarginProperty, _margin);
			writer.WriteDataObject(DesignTimeSettingsProperty, _designTimeSettings);
			writer.WriteObject(PageContentBackgroundProperty, _pageContentBackground);
			if (_dataSources != null) writer.WriteDataObject(DataSourcesProperty, _dataSources);
			if (_parameters != null) writer.WriteDataObject(ParametersProperty, _parameters);
			if (_sections != null) writer.WriteDataObject(SectionsProperty, _sections);
			base.WriteValues(writer);
		}

		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			if (prop == VersionProperty) return this.Version;
			if (prop == PageSettingsProperty) return this.PageSettings;
			if (prop == MarginProperty) return this.Margin;
			if (prop == DesignTimeSettingsProperty) return this.DesignTimeSettings;
			if (prop == PageContentBackgroundProperty) return this.PageContentBackground;
			if (prop == DataSourcesProperty) return this.DataSources;
			if (prop == ParametersProperty) return this.Parameters;
			if (prop == SectionsProperty) return this.Sections;
			return base.GetValue(prop, createDefaultInstance);
		}

		protected override void SetValue(DataProperty prop, object value)
		{
			if (prop == VersionProperty) { this.Version = (string)value; return; }
			if (prop == PageSettingsProperty) { this.PageSettings = (PageSettings)value; return; }
			if (prop == MarginProperty) { this.Margin = (Margin)value; return; }
			if (prop == DesignTimeSettingsProperty) { this.DesignTimeSettings = (DesignTimeSettings)value; return; }
			if (prop == PageContentBackgroundProperty) { this.PageContentBackground = (Color)value; return; }
			if (prop == DataSourcesProperty) DataObjectImpl.ThrowCannotSetCollectionProperty("DataSources");
			if (prop == ParametersProperty) DataObjectImpl.ThrowCannotSetCollectionProperty("Parameters");
			if (prop == SectionsProperty) DataObjectImpl.ThrowCannotSetCollectionProperty("Sections");
			base.SetValue(prop, value);
		}

		private void Initialize()
		{
			this.Version = ReportVersion.CurrentVersion.ToString();
			this.PageSettings = new PageSettings();
		}

		public string Version
		{
			get { return _version; }
			set { if (_version != value) DataObjectImpl.SetValue<string>(this, VersionProperty, value, null, ref _version); }
		}

		public PageSettings PageSettings
		{
			get { return _pageSettings; }
			set { if ((object)_pageSettings != (object)value) DataObjectImpl.SetDataObjectValue<PageSettings>(this, PageSettingsProperty, value, null, ref _pageSettings); }
		}

		public Margin Margin
		{
			get { return _margin; }
			set { if ((object)_margin != (object)value) DataObjectImpl.SetDataObjectValue<Margin>(this, MarginProperty, value, null, ref _margin); }
		}

		public DesignTimeSettings DesignTimeSettings
		{
			get { return _designTimeSettings; }
			set { if ((object)_designTimeSettings != (object)value) DataObjectImpl.SetDataObjectValue<DesignTimeSettings>(this, DesignTimeSettingsProperty, value, null, ref _designTimeSettings); }
		}

		[ModelPropertyValidator(typeof(ColorValidator))]
		public Color PageContentBackground
		{
			get { return _pageContentBackground; }
			set { if (_pageContentBackground != value) DataObjectImpl.SetValue<Color>(this, PageContentBackgroundProperty, value, null, ref _pageContentBackground); }
		}

		public DataCollection<DataSource> DataSources
		{
			get
			{
				if (_dataSources == null)
				{
					_dataSources = new DataCollection<DataSource>(this, DataSourcesProperty);
					DataObjectImpl.NotifyCollectionCreated(this, DataSourcesProperty, _dataSources);
				}
				return _dataSources;
			}
		}

		public DataCollection<Parameter> Parameters
		{
			get
			{
				if (_parameters == null)
				{
					_parameters = new DataCollection<Parameter>(this, ParametersProperty);
					DataObjectImpl.NotifyCollectionCreated(this, ParametersProperty, _parameters);
				}
				return _parameters;
			}
		}

		public DataCollection<SectionElement> Sections
		{
			get
			{
				if (_sections == null)
				{
					_sections = new DataCollection<SectionElement>(this, SectionsProperty);
					DataObjectImpl.NotifyCollectionCreated(this, SectionsProperty, _sections);
				}
				return _sections;
			}
		}

		public IEnumerable<EmbeddedImage> EmbeddedImages { get; set; }

		/// <summary>The processed pages the viewer shows for this report (bound by the viewer's ReportContent).</summary>
		public List<Infragistics.Reports.Instance.Page> Pages { get; set; }

		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "Report", DataTypeKind.Class, typeof(Report), typeof(ReportItem), null, t => new Report(), LoadTypeMembers, null);
		public static readonly DataProperty VersionProperty = DataProperty.Create(DataTypeInstance, "Version", typeof(string), null, DataPropertyFlags.None);
		public static readonly DataProperty PageSettingsProperty = DataProperty.Create(DataTypeInstance, "PageSettings", typeof(PageSettings), null, DataPropertyFlags.None);
		public static readonly DataProperty MarginProperty = DataProperty.Create(DataTypeInstance, "Margin", typeof(Margin), null, DataPropertyFlags.None);
		public static readonly DataProperty DesignTimeSettingsProperty = DataProperty.Create(DataTypeInstance, "DesignTimeSettings", typeof(DesignTimeSettings), null, DataPropertyFlags.None);
		public static readonly DataProperty PageContentBackgroundProperty = DataProperty.Create(DataTypeInstance, "PageContentBackground", ColorDataType.Instance, default(Color), DataPropertyFlags.None);
		public static readonly DataProperty DataSourcesProperty = DataProperty.Create(DataTypeInstance, "DataSources", typeof(DataCollection<DataSource>), null, DataPropertyFlags.None);
		public static readonly DataProperty ParametersProperty = DataProperty.Create(DataTypeInstance, "Parameters", typeof(DataCollection<Parameter>), null, DataPropertyFlags.None);
		public static readonly DataProperty SectionsProperty = DataProperty.Create(DataTypeInstance, "Sections", typeof(DataCollection<SectionElement>), null, DataPropertyFlags.None);
	}

	/// <summary>Settings of the design surface the report was laid out on.</summary>
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class DesignTimeSettings : DataObject
	{
		private Measure _designSurfaceWidth;

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Capacity = 1;
			collection.Add(DesignSurfaceWidthProperty);
		}

		public override DataType GetDataType() { return DataTypeInstance; }

		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteObject(DesignSurfaceWidthProperty, _designSurfaceWidth);
			base.WriteValues(writer);
		}

		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			if (prop == DesignSurfaceWidthProperty) return this.DesignSurfaceWidth;
			return base.GetValue(prop, createDefaultInstance);
		}

		protected override void SetValue(DataProperty prop, object value)
		{
			if (prop == DesignSurfaceWidthProperty) { this.DesignSurfaceWidth = (Measure)value; return; }
			base.SetValue(prop, value);
		}

		public Measure DesignSurfaceWidth
		{
			get { return _designSurfaceWidth; }
			set { if (_designSurfaceWidth != value) DataObjectImpl.SetValue<Measure>(this, DesignSurfaceWidthProperty, value, null, ref _designSurfaceWidth); }
		}

		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "DesignTimeSettings", DataTypeKind.Class, typeof(DesignTimeSettings), typeof(DataObject), null, t => new DesignTimeSettings(), LoadTypeMembers, null);
		public static readonly DataProperty DesignSurfaceWidthProperty = DataProperty.Create(DataTypeInstance, "DesignSurfaceWidth", MeasureDataType.Instance, default(Measure), DataPropertyFlags.None);
	}

	/// <summary>Where a report's data comes from.</summary>
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal abstract class DataSource : DataObject
	{
		private string _name;
		private DataCollection<DataSourceParameter> _parameters;
		private DataCollection<Field> _fields;

		protected DataSource()
		{
			this.Initialize();
		}

		/// <summary>True when the other data source has the same configuration.</summary>
		internal virtual bool Unchanged(object obj)
		{
			var other = obj as DataSource;
			return other != null && other.GetType() == this.GetType() && other.Name == this.Name;
		}

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Capacity = 3;
			collection.Add(NameProperty);
			collection.Add(ParametersProperty);
			collection.Add(FieldsProperty);
		}

		public override DataType GetDataType() { return DataTypeInstance; }

		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteString(NameProperty, _name);
			if (_parameters != null) writer.WriteDataObject(ParametersProperty, _parameters);
			if (_fields != null) writer.WriteDataObject(FieldsProperty, _fields);
			base.WriteValues(writer);
		}

		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			if (prop == NameProperty) return this.Name;
			if (prop == ParametersProperty) return this.Parameters;
			if (prop == FieldsProperty) return this.Fields;
			return base.GetValue(prop, createDefaultInstance);
		}

		protected override void SetValue(DataProperty prop, object value)
		{
			if (prop == NameProperty) { this.Name = (string)value; return; }
			if (prop == ParametersProperty) DataObjectImpl.ThrowCannotSetCollectionProperty("Parameters");
			if (prop == FieldsProperty) DataObjectImpl.ThrowCannotSetCollectionProperty("Fields");
			base.SetValue(prop, value);
		}

		private void Initialize()
		{
			this.Name = string.Empty;
		}

		public string Name
		{
			get { return _name; }
			set
			{
				if (_name != value)
				{
					DataObjectImpl.ValidateStringValue(value, "Name");
					DataObjectImpl.SetValue<string>(this, NameProperty, value, null, ref _name);
				}
			}
		}

		public DataCollection<DataSourceParameter> Parameters
		{
			get
			{
				if (_parameters == null)
				{
					_parameters = new DataCollection<DataSourceParameter>(this, ParametersProperty);
					DataObjectImpl.NotifyCollectionCreated(this, ParametersProperty, _parameters);
				}
				return _parameters;
			}
		}

		public DataCollection<Field> Fields
		{
			get
			{
				if (_fields == null)
				{
					_fields = new DataCollection<Field>(this, FieldsProperty);
					DataObjectImpl.NotifyCollectionCreated(this, FieldsProperty, _fields);
				}
				return _fields;
			}
		}

		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "DataSource", DataTypeKind.Class, typeof(DataSource), typeof(DataObject), null, DataObjectImpl.ThrowCreateInstanceNotSupported, LoadTypeMembers, null);
		public static readonly DataProperty NameProperty = DataProperty.Create(DataTypeInstance, "Name", typeof(string), string.Empty, DataPropertyFlags.None);
		public static readonly DataProperty ParametersProperty = DataProperty.Create(DataTypeInstance, "Parameters", typeof(DataCollection<DataSourceParameter>), null, DataPropertyFlags.None);
		public static readonly DataProperty FieldsProperty = DataProperty.Create(DataTypeInstance, "Fields", typeof(DataCollection<Field>), null, DataPropertyFlags.None);
	}

	/// <summary>A data source that calls a method of a CLR type.</summary>
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class ObjectDataSource : DataSource
	{
		private string _invocationType;
		private string _invocationMethod;

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Capacity = 2;
			collection.Add(InvocationTypeProperty);
			collection.Add(InvocationMethodProperty);
		}

		public override DataType GetDataType() { return DataTypeInstance; }

		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteString(InvocationTypeProperty, _invocationType);
			writer.WriteString(InvocationMethodProperty, _invocationMethod);
			base.WriteValues(writer);
		}

		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			if (prop == InvocationTypeProperty) return this.InvocationType;
			if (prop == InvocationMethodProperty) return this.InvocationMethod;
			return base.GetValue(prop, createDefaultInstance);
		}

		protected override void SetValue(DataProperty prop, object value)
		{
			if (prop == InvocationTypeProperty) { this.InvocationType = (string)value; return; }
			if (prop == InvocationMethodProperty) { this.InvocationMethod = (string)value; return; }
			base.SetValue(prop, value);
		}

		public string InvocationType
		{
			get { return _invocationType; }
			set { if (_invocationType != value) DataObjectImpl.SetValue<string>(this, InvocationTypeProperty, value, null, ref _invocationType); }
		}

		public string InvocationMethod
		{
			get { return _invocationMethod; }
			set { if (_invocationMethod != value) DataObjectImpl.SetValue<string>(this, InvocationMethodProperty, value, null, ref _invocationMethod); }
		}

		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "ObjectDataSource", DataTypeKind.Class, typeof(ObjectDataSource), typeof(DataSource), null, t => new ObjectDataSource(), LoadTypeMembers, null);
		public static readonly DataProperty InvocationTypeProperty = DataProperty.Create(DataTypeInstance, "InvocationType", typeof(string), null, DataPropertyFlags.None);
		public static readonly DataProperty InvocationMethodProperty = DataProperty.Create(DataTypeInstance, "InvocationMethod", typeof(string), null, DataPropertyFlags.None);
	}

	/// <summary>A named, typed value passed to a data source.</summary>
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class DataSourceParameter : DataObject
	{
		private string _name;
		private string _type;
		private string _value;

		public DataSourceParameter Clone()
		{
			return new DataSourceParameter { Name = this.Name, Type = this.Type, Value = this.Value };
		}

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Capacity = 3;
			collection.Add(NameProperty);
			collection.Add(TypeProperty);
			collection.Add(ValueProperty);
		}

		public override DataType GetDataType() { return DataTypeInstance; }

		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteString(NameProperty, _name);
			writer.WriteString(TypeProperty, _type);
			writer.WriteString(ValueProperty, _value);
			base.WriteValues(writer);
		}

		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			if (prop == NameProperty) return this.Name;
			if (prop == TypeProperty) return this.Type;
			if (prop == ValueProperty) return this.Value;
			return base.GetValue(prop, createDefaultInstance);
		}

		protected override void SetValue(DataProperty prop, object value)
		{
			if (prop == NameProperty) { this.Name = (string)value; return; }
			if (prop == TypeProperty) { this.Type = (string)value; return; }
			if (prop == ValueProperty) { this.Value = (string)value; return; }
			base.SetValue(prop, value);
		}

		public string Name
		{
			get { return _name; }
			set { if (_name != value) DataObjectImpl.SetValue<string>(this, NameProperty, value, null, ref _name); }
		}

		public string Type
		{
			get { return _type; }
			set { if (_type != value) DataObjectImpl.SetValue<string>(this, TypeProperty, value, null, ref _type); }
		}

		public string Value
		{
			get { return _value; }
			set { if (_value != value) DataObjectImpl.SetValue<string>(this, ValueProperty, value, null, ref _value); }
		}

		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "DataSourceParameter", DataTypeKind.Class, typeof(DataSourceParameter), typeof(DataObject), null, t => new DataSourceParameter(), LoadTypeMembers, null);
		public static readonly DataProperty NameProperty = DataProperty.Create(DataTypeInstance, "Name", typeof(string), null, DataPropertyFlags.None);
		public static readonly DataProperty TypeProperty = DataProperty.Create(DataTypeInstance, "Type", typeof(string), null, DataPropertyFlags.None);
		public static readonly DataProperty ValueProperty = DataProperty.Create(DataTypeInstance, "Value", typeof(string), null, DataPropertyFlags.None);
	}

	/// <summary>A field a data source provides.</summary>
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class Field : DataObject
	{
		private string _name;
		private string _type;

		public Field Clone()
		{
			return new Field { Name = this.Name, Type = this.Type };
		}

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Capacity = 2;
			collection.Add(NameProperty);
			collection.Add(TypeProperty);
		}

		public override DataType GetDataType() { return DataTypeInstance; }

		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteString(NameProperty, _name);
			writer.WriteString(TypeProperty, _type);
			base.WriteValues(writer);
		}

		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			if (prop == NameProperty) return this.Name;
			if (prop == TypeProperty) return this.Type;
			return base.GetValue(prop, createDefaultInstance);
		}

		protected override void SetValue(DataProperty prop, object value)
		{
			if (prop == NameProperty) { this.Name = (string)value; return; }
			if (prop == TypeProperty) { this.Type = (string)value; return; }
			base.SetValue(prop, value);
		}

		public string Name
		{
			get { return _name; }
			set { if (_name != value) DataObjectImpl.SetValue<string>(this, NameProperty, value, null, ref _name); }
		}

		public string Type
		{
			get { return _type; }
			set { if (_type != value) DataObjectImpl.SetValue<string>(this, TypeProperty, value, null, ref _type); }
		}

		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "Field", DataTypeKind.Class, typeof(Field), typeof(DataObject), null, t => new Field(), LoadTypeMembers, null);
		public static readonly DataProperty NameProperty = DataProperty.Create(DataTypeInstance, "Name", typeof(string), null, DataPropertyFlags.None);
		public static readonly DataProperty TypeProperty = DataProperty.Create(DataTypeInstance, "Type", typeof(string), null, DataPropertyFlags.None);
	}

	internal class DataSourceParameterComparer : IEqualityComparer<DataSourceParameter>
	{
		public bool Equals(DataSourceParameter x, DataSourceParameter y) { return x.Name == y.Name && x.Type == y.Type && x.Value == y.Value; }
		public int GetHashCode(DataSourceParameter obj) { return (obj.Name ?? string.Empty).GetHashCode(); }
	}

	internal class FieldComparer : IEqualityComparer<Field>
	{
		public bool Equals(Field x, Field y) { return x.Name == y.Name && x.Type == y.Type; }
		public int GetHashCode(Field obj) { return (obj.Name ?? string.Empty).GetHashCode(); }
	}

	/// <summary>The command of an SQL data source.</summary>
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class Query : DataObject
	{
		private string _commandText;
		private int _timeout;

		public Query()
		{
			this.Initialize();
		}

		public Query Clone()
		{
			return new Query { CommandText = this.CommandText, Timeout = this.Timeout };
		}

		internal bool Unchanged(Query other)
		{
			return other != null && other.CommandText == this.CommandText && other.Timeout == this.Timeout;
		}

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Capacity = 2;
			collection.Add(CommandTextProperty);
			collection.Add(TimeoutProperty);
		}

		public override DataType GetDataType() { return DataTypeInstance; }

		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteString(CommandTextProperty, _commandText);
			writer.WriteInt(TimeoutProperty, _timeout);
			base.WriteValues(writer);
		}

		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			if (prop == CommandTextProperty) return this.CommandText;
			if (prop == TimeoutProperty) return this.Timeout;
			return base.GetValue(prop, createDefaultInstance);
		}

		protected override void SetValue(DataProperty prop, object value)
		{
			if (prop == CommandTextProperty) { this.CommandText = (string)value; return; }
			if (prop == TimeoutProperty) { this.Timeout = (int)value; return; }
			base.SetValue(prop, value);
		}

		private void Initialize()
		{
			this.CommandText = string.Empty;
		}

		public string CommandText
		{
			get { return _commandText; }
			set { if (_commandText != value) DataObjectImpl.SetValue<string>(this, CommandTextProperty, value, null, ref _commandText); }
		}

		public int Timeout
		{
			get { return _timeout; }
			set { if (_timeout != value) DataObjectImpl.SetValue<int>(this, TimeoutProperty, value, null, ref _timeout); }
		}

		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "Query", DataTypeKind.Class, typeof(Query), typeof(DataObject), null, t => new Query(), LoadTypeMembers, null);
		public static readonly DataProperty CommandTextProperty = DataProperty.Create(DataTypeInstance, "CommandText", typeof(string), string.Empty, DataPropertyFlags.None);
		public static readonly DataProperty TimeoutProperty = DataProperty.Create(DataTypeInstance, "Timeout", typeof(int), 0, DataPropertyFlags.None);
	}

	/// <summary>A filter expression of a data region.</summary>
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class Filter : DataObject
	{
		private string _filterExpression;

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Capacity = 1;
			collection.Add(FilterExpressionProperty);
		}

		public override DataType GetDataType() { return DataTypeInstance; }

		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteString(FilterExpressionProperty, _filterExpression);
			base.WriteValues(writer);
		}

		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			if (prop == FilterExpressionProperty) return this.FilterExpression;
			return base.GetValue(prop, createDefaultInstance);
		}

		protected override void SetValue(DataProperty prop, object value)
		{
			if (prop == FilterExpressionProperty) { this.FilterExpression = (string)value; return; }
			base.SetValue(prop, value);
		}

		public string FilterExpression
		{
			get { return _filterExpression; }
			set { if (_filterExpression != value) DataObjectImpl.SetValue<string>(this, FilterExpressionProperty, value, null, ref _filterExpression); }
		}

		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "Filter", DataTypeKind.Class, typeof(Filter), typeof(DataObject), null, t => new Filter(), LoadTypeMembers, null);
		public static readonly DataProperty FilterExpressionProperty = DataProperty.Create(DataTypeInstance, "FilterExpression", typeof(string), null, DataPropertyFlags.None);
	}

	/// <summary>A report parameter as the definition declares it.</summary>
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal partial class Parameter : DataObject
	{
		private string _name;
		private string _displayName;
		private Type _dataType;
		private string _defaultValue;
		private bool _nullable;
		private bool _allowBlank;
		private bool _hidden;
		private ValidValues _validValues;

		public Parameter()
		{
			this.Initialize();
		}

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Capacity = 8;
			collection.Add(NameProperty);
			collection.Add(DisplayNameProperty);
			collection.Add(DataTypeProperty);
			collection.Add(DefaultValueProperty);
			collection.Add(NullableProperty);
			collection.Add(AllowBlankProperty);
			collection.Add(HiddenProperty);
			collection.Add(ValidValuesProperty);
		}

		public override DataType GetDataType() { return DataTypeInstance; }

		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteString(NameProperty, _name);
			writer.WriteString(DisplayNameProperty, _displayName);
			writer.WriteObject(DataTypeProperty, _dataType);
			writer.WriteString(DefaultValueProperty, _defaultValue);
			writer.WriteBool(NullableProperty, _nullable);
			writer.WriteBool(AllowBlankProperty, _allowBlank);
			writer.WriteBool(HiddenProperty, _hidden);
			writer.WriteDataObject(ValidValuesProperty, _validValues);
			base.WriteValues(writer);
		}

		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			if (prop == NameProperty) return this.Name;
			if (prop == DisplayNameProperty) return this.DisplayName;
			if (prop == DataTypeProperty) return this.DataType;
			if (prop == DefaultValueProperty) return this.DefaultValue;
			if (prop == NullableProperty) return this.Nullable;
			if (prop == AllowBlankProperty) return this.AllowBlank;
			if (prop == HiddenProperty) return this.Hidden;
			if (prop == ValidValuesProperty) return this.ValidValues;
			return base.GetValue(prop, createDefaultInstance);
		}

		protected override void SetValue(DataProperty prop, object value)
		{
			if (prop == NameProperty) { this.Name = (string)value; return; }
			if (prop == DisplayNameProperty) { this.DisplayName = (string)value; return; }
			if (prop == DataTypeProperty) { this.DataType = (Type)value; return; }
			if (prop == DefaultValueProperty) { this.DefaultValue = (string)value; return; }
			if (prop == NullableProperty) { this.Nullable = (bool)value; return; }
			if (prop == AllowBlankProperty) { this.AllowBlank = (bool)value; return; }
			if (prop == HiddenProperty) { this.Hidden = (bool)value; return; }
			if (prop == ValidValuesProperty) { this.ValidValues = (ValidValues)value; return; }
			base.SetValue(prop, value);
		}

		private void Initialize()
		{
			this.Name = string.Empty;
			this.DataType = typeof(string);
		}

		public string Name
		{
			get { return _name; }
			set { if (_name != value) DataObjectImpl.SetValue<string>(this, NameProperty, value, null, ref _name); }
		}

		public string DisplayName
		{
			get { return _displayName; }
			set { if (_displayName != value) DataObjectImpl.SetValue<string>(this, DisplayNameProperty, value, null, ref _displayName); }
		}

		public Type DataType
		{
			get { return _dataType; }
			set { if (_dataType != value) DataObjectImpl.SetValue<Type>(this, DataTypeProperty, value, null, ref _dataType); }
		}

		public string DefaultValue
		{
			get { return _defaultValue; }
			set { if (_defaultValue != value) DataObjectImpl.SetValue<string>(this, DefaultValueProperty, value, null, ref _defaultValue); }
		}

		public bool Nullable
		{
			get { return _nullable; }
			set { if (_nullable != value) DataObjectImpl.SetValue<bool>(this, NullableProperty, value, null, ref _nullable); }
		}

		public bool AllowBlank
		{
			get { return _allowBlank; }
			set { if (_allowBlank != value) DataObjectImpl.SetValue<bool>(this, AllowBlankProperty, value, null, ref _allowBlank); }
		}

		public bool Hidden
		{
			get { return _hidden; }
			set { if (_hidden != value) DataObjectImpl.SetValue<bool>(this, HiddenProperty, value, null, ref _hidden); }
		}

		public ValidValues ValidValues
		{
			get { return _validValues; }
			set { if ((object)_validValues != (object)value) DataObjectImpl.SetDataObjectValue<ValidValues>(this, ValidValuesProperty, value, null, ref _validValues); }
		}

		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "Parameter", DataTypeKind.Class, typeof(Parameter), typeof(DataObject), null, t => new Parameter(), LoadTypeMembers, null);
		public static readonly DataProperty NameProperty = DataProperty.Create(DataTypeInstance, "Name", typeof(string), string.Empty, DataPropertyFlags.None);
		public static readonly DataProperty DisplayNameProperty = DataProperty.Create(DataTypeInstance, "DisplayName", typeof(string), null, DataPropertyFlags.None);
		public static readonly DataProperty DataTypeProperty = DataProperty.Create(DataTypeInstance, "DataType", typeof(Type), typeof(string), DataPropertyFlags.None);
		public static readonly DataProperty DefaultValueProperty = DataProperty.Create(DataTypeInstance, "DefaultValue", typeof(string), null, DataPropertyFlags.None);
		public static readonly DataProperty NullableProperty = DataProperty.Create(DataTypeInstance, "Nullable", typeof(bool), false, DataPropertyFlags.None);
		public static readonly DataProperty AllowBlankProperty = DataProperty.Create(DataTypeInstance, "AllowBlank", typeof(bool), false, DataPropertyFlags.None);
		public static readonly DataProperty HiddenProperty = DataProperty.Create(DataTypeInstance, "Hidden", typeof(bool), false, DataPropertyFlags.None);
		public static readonly DataProperty ValidValuesProperty = DataProperty.Create(DataTypeInstance, "ValidValues", typeof(ValidValues), null, DataPropertyFlags.None);
	}

	/// <summary>The values a parameter may take: a list or a data source.</summary>
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class ValidValues : DataObject
	{
		private DataCollection<ParameterValidValue> _parameterValues;
		private ParameterDataSourceReference _dataSourceReference;

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Capacity = 2;
			collection.Add(ParameterValuesProperty);
			collection.Add(DataSourceReferenceProperty);
		}

		public override DataType GetDataType() { return DataTypeInstance; }

		protected override void WriteValues(IDataPropertyWriter writer)
		{
			if (_parameterValues != null) writer.WriteDataObject(ParameterValuesProperty, _parameterValues);
			writer.WriteDataObject(DataSourceReferenceProperty, _dataSourceReference);
			base.WriteValues(writer);
		}

		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			if (prop == ParameterValuesProperty) return this.ParameterValues;
			if (prop == DataSourceReferenceProperty) return this.DataSourceReference;
			return base.GetValue(prop, createDefaultInstance);
		}

		protected override void SetValue(DataProperty prop, object value)
		{
			if (prop == ParameterValuesProperty) DataObjectImpl.ThrowCannotSetCollectionProperty("ParameterValues");
			if (prop == DataSourceReferenceProperty) { this.DataSourceReference = (ParameterDataSourceReference)value; return; }
			base.SetValue(prop, value);
		}

		public DataCollection<ParameterValidValue> ParameterValues
		{
			get
			{
				if (_parameterValues == null)
				{
					_parameterValues = new DataCollection<ParameterValidValue>(this, ParameterValuesProperty);
					DataObjectImpl.NotifyCollectionCreated(this, ParameterValuesProperty, _parameterValues);
				}
				return _parameterValues;
			}
		}

		public ParameterDataSourceReference DataSourceReference
		{
			get { return _dataSourceReference; }
			set { if ((object)_dataSourceReference != (object)value) DataObjectImpl.SetDataObjectValue<ParameterDataSourceReference>(this, DataSourceReferenceProperty, value, null, ref _dataSourceReference); }
		}

		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "ValidValues", DataTypeKind.Class, typeof(ValidValues), typeof(DataObject), null, t => new ValidValues(), LoadTypeMembers, null);
		public static readonly DataProperty ParameterValuesProperty = DataProperty.Create(DataTypeInstance, "ParameterValues", typeof(DataCollection<ParameterValidValue>), null, DataPropertyFlags.None);
		public static readonly DataProperty DataSourceReferenceProperty = DataProperty.Create(DataTypeInstance, "DataSourceReference", typeof(ParameterDataSourceReference), null, DataPropertyFlags.None);
	}

	/// <summary>A value a parameter may take and the label shown for it; a value starting with '=' is an expression.</summary>
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class ParameterValidValue : DataObject
	{
		private string _value;
		private string _label;

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Capacity = 2;
			collection.Add(ValueProperty);
			collection.Add(LabelProperty);
		}

		public override DataType GetDataType() { return DataTypeInstance; }

		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteString(ValueProperty, _value);
			writer.WriteString(LabelProperty, _label);
			base.WriteValues(writer);
		}

		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			if (prop == ValueProperty) return this.Value;
			if (prop == LabelProperty) return this.Label;
			return base.GetValue(prop, createDefaultInstance);
		}

		protected override void SetValue(DataProperty prop, object value)
		{
			if (prop == ValueProperty) { this.Value = (string)value; return; }
			if (prop == LabelProperty) { this.Label = (string)value; return; }
			base.SetValue(prop, value);
		}

		public string Value
		{
			get { return _value; }
			set { if (_value != value) DataObjectImpl.SetValue<string>(this, ValueProperty, value, null, ref _value); }
		}

		public string Label
		{
			get { return _label; }
			set { if (_label != value) DataObjectImpl.SetValue<string>(this, LabelProperty, value, null, ref _label); }
		}

		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "ParameterValidValue", DataTypeKind.Class, typeof(ParameterValidValue), typeof(DataObject), null, t => new ParameterValidValue(), LoadTypeMembers, null);
		public static readonly DataProperty ValueProperty = DataProperty.Create(DataTypeInstance, "Value", typeof(string), null, DataPropertyFlags.None);
		public static readonly DataProperty LabelProperty = DataProperty.Create(DataTypeInstance, "Label", typeof(string), null, DataPropertyFlags.None);
	}

	/// <summary>The data source that supplies a parameter's values and labels.</summary>
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class ParameterDataSourceReference : DataObject
	{
		private string _dataSourceName;
		private string _valueMember;
		private string _labelMember;

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Capacity = 3;
			collection.Add(DataSourceNameProperty);
			collection.Add(ValueMemberProperty);
			collection.Add(LabelMemberProperty);
		}

		public override DataType GetDataType() { return DataTypeInstance; }

		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteString(DataSourceNameProperty, _dataSourceName);
			writer.WriteString(ValueMemberProperty, _valueMember);
			writer.WriteString(LabelMemberProperty, _labelMember);
			base.WriteValues(writer);
		}

		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			if (prop == DataSourceNameProperty) return this.DataSourceName;
			if (prop == ValueMemberProperty) return this.ValueMember;
			if (prop == LabelMemberProperty) return this.LabelMember;
			return base.GetValue(prop, createDefaultInstance);
		}

		protected override void SetValue(DataProperty prop, object value)
		{
			if (prop == DataSourceNameProperty) { this.DataSourceName = (string)value; return; }
			if (prop == ValueMemberProperty) { this.ValueMember = (string)value; return; }
			if (prop == LabelMemberProperty) { this.LabelMember = (string)value; return; }
			base.SetValue(prop, value);
		}

		public string DataSourceName
		{
			get { return _dataSourceName; }
			set { if (_dataSourceName != value) DataObjectImpl.SetValue<string>(this, DataSourceNameProperty, value, null, ref _dataSourceName); }
		}

		public string ValueMember
		{
			get { return _valueMember; }
			set { if (_valueMember != value) DataObjectImpl.SetValue<string>(this, ValueMemberProperty, value, null, ref _valueMember); }
		}

		public string LabelMember
		{
			get { return _labelMember; }
			set { if (_labelMember != value) DataObjectImpl.SetValue<string>(this, LabelMemberProperty, value, null, ref _labelMember); }
		}

		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "ParameterDataSourceReference", DataTypeKind.Class, typeof(ParameterDataSourceReference), typeof(DataObject), null, t => new ParameterDataSourceReference(), LoadTypeMembers, null);
		public static readonly DataProperty DataSourceNameProperty = DataProperty.Create(DataTypeInstance, "DataSourceName", typeof(string), null, DataPropertyFlags.None);
		public static readonly DataProperty ValueMemberProperty = DataProperty.Create(DataTypeInstance, "ValueMember", typeof(string), null, DataPropertyFlags.None);
		public static readonly DataProperty LabelMemberProperty = DataProperty.Create(DataTypeInstance, "LabelMember", typeof(string), null, DataPropertyFlags.None);
	}

	/// <summary>A named parameter value, as handed to data source providers and exporters.</summary>
	public class ParameterValue
	{
		public string Name { get; set; }
		public object Value { get; set; }
	}

	/// <summary>A value given to an exporter for a data source.</summary>
	public class DataSourceValue
	{
		public string Name { get; set; }
		public object Value { get; set; }
	}

	/// <summary>An image embedded into a report definition.</summary>
	public class EmbeddedImage
	{
		public string Name { get; set; }
		public byte[] Data { get; set; }
	}

	/// <summary>A font embedded into exported documents.</summary>
	public class EmbeddedFont
	{
		public string Name { get; set; }
		public byte[] Data { get; set; }
	}

	/// <summary>A culture name of a localizable item.</summary>
	internal class Language
	{
		public Language(string value)
		{
			this.Value = value;
		}

		public string Value { get; private set; }

		public string DisplayValue
		{
			get
			{
				try { return CultureInfo.GetCultureInfo(this.Value).DisplayName; }
				catch (CultureNotFoundException) { return this.Value; }
			}
		}

		public override string ToString() { return this.Value; }
	}

	/// <summary>The format version of a saved report, "major.minor".</summary>
	internal sealed class ReportVersion : IComparable<ReportVersion>, IEquatable<ReportVersion>
	{
		public static readonly ReportVersion CurrentVersion = new ReportVersion(1, 6);

		public ReportVersion(int major, int minor)
		{
			this.Major = major;
			this.Minor = minor;
		}

		public int Major { get; private set; }
		public int Minor { get; private set; }

		public static ReportVersion Parse(string value)
		{
			string[] parts = value.Split('.');
			return new ReportVersion(int.Parse(parts[0], CultureInfo.InvariantCulture), parts.Length > 1 ? int.Parse(parts[1], CultureInfo.InvariantCulture) : 0);
		}

		public int CompareTo(ReportVersion other)
		{
			return this.Major != other.Major ? this.Major.CompareTo(other.Major) : this.Minor.CompareTo(other.Minor);
		}

		public bool Equals(ReportVersion other) { return other != null && other.Major == this.Major && other.Minor == this.Minor; }
		public override bool Equals(object obj) { return this.Equals(obj as ReportVersion); }
		public override int GetHashCode() { return this.Major * 1000 + this.Minor; }
		public override string ToString() { return this.Major.ToString(CultureInfo.InvariantCulture) + "." + this.Minor.ToString(CultureInfo.InvariantCulture); }

		public static bool operator <(ReportVersion a, ReportVersion b) { return a.CompareTo(b) < 0; }
		public static bool operator >(ReportVersion a, ReportVersion b) { return a.CompareTo(b) > 0; }
	}

	/// <summary>Sections repeated on every page.</summary>
	internal abstract class PageSection : SectionBase
	{
	}

	internal class PageHeaderSection : PageSection
	{
		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "PageHeaderSection", DataTypeKind.Complex, typeof(PageHeaderSection), typeof(SectionBase), null, t => new PageHeaderSection());
		public override DataType GetDataType() { return DataTypeInstance; }
	}

	internal class PageFooterSection : PageSection
	{
		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "PageFooterSection", DataTypeKind.Complex, typeof(PageFooterSection), typeof(SectionBase), null, t => new PageFooterSection());
		public override DataType GetDataType() { return DataTypeInstance; }
	}

	/// <summary>A name/value property an item carries for custom use.</summary>
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class CustomProperty : DataObject
	{
		private string _name;
		private string _value;

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Capacity = 2;
			collection.Add(NameProperty);
			collection.Add(ValueProperty);
		}

		public override DataType GetDataType() { return DataTypeInstance; }

		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteString(NameProperty, _name);
			writer.WriteString(ValueProperty, _value);
			base.WriteValues(writer);
		}

		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			if (prop == NameProperty) return this.Name;
			if (prop == ValueProperty) return this.Value;
			return base.GetValue(prop, createDefaultInstance);
		}

		protected override void SetValue(DataProperty prop, object value)
		{
			if (prop == NameProperty) { this.Name = (string)value; return; }
			if (prop == ValueProperty) { this.Value = (string)value; return; }
			base.SetValue(prop, value);
		}

		public string Name
		{
			get { return _name; }
			set { if (_name != value) DataObjectImpl.SetValue<string>(this, NameProperty, value, null, ref _name); }
		}

		public string Value
		{
			get { return _value; }
			set { if (_value != value) DataObjectImpl.SetValue<string>(this, ValueProperty, value, null, ref _value); }
		}

		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "CustomProperty", DataTypeKind.Class, typeof(CustomProperty), typeof(DataObject), null, t => new CustomProperty(), LoadTypeMembers, null);
		public static readonly DataProperty NameProperty = DataProperty.Create(DataTypeInstance, "Name", typeof(string), null, DataPropertyFlags.None);
		public static readonly DataProperty ValueProperty = DataProperty.Create(DataTypeInstance, "Value", typeof(string), null, DataPropertyFlags.None);
	}

	/// <summary>A column series of a chart.</summary>
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class ColumnSeries : Series
	{
		private string _valueMemberPath;

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Capacity = 1;
			collection.Add(ValueMemberPathProperty);
		}

		public override DataType GetDataType() { return DataTypeInstance; }

		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteString(ValueMemberPathProperty, _valueMemberPath);
			base.WriteValues(writer);
		}

		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			if (prop == ValueMemberPathProperty) return this.ValueMemberPath;
			return base.GetValue(prop, createDefaultInstance);
		}

		protected override void SetValue(DataProperty prop, object value)
		{
			if (prop == ValueMemberPathProperty) { this.ValueMemberPath = (string)value; return; }
			base.SetValue(prop, value);
		}

		public string ValueMemberPath
		{
			get { return _valueMemberPath; }
			set { if (_valueMemberPath != value) DataObjectImpl.SetValue<string>(this, ValueMemberPathProperty, value, null, ref _valueMemberPath); }
		}

		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "ColumnSeries", DataTypeKind.Class, typeof(ColumnSeries), typeof(Series), null, t => new ColumnSeries(), LoadTypeMembers, null);
		public static readonly DataProperty ValueMemberPathProperty = DataProperty.Create(DataTypeInstance, "ValueMemberPath", typeof(string), null, DataPropertyFlags.None);
	}

	/// <summary>A price series (open, high, low, close) of a chart.</summary>
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class FinancialPriceSeries : Series
	{
		private string _openMemberPath;
		private string _highMemberPath;
		private string _lowMemberPath;
		private string _closeMemberPath;

		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Capacity = 4;
			collection.Add(OpenMemberPathProperty);
			collection.Add(HighMemberPathProperty);
			collection.Add(LowMemberPathProperty);
			collection.Add(CloseMemberPathProperty);
		}

		public override DataType GetDataType() { return DataTypeInstance; }

		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteString(OpenMemberPathProperty, _openMemberPath);
			writer.WriteString(HighMemberPathProperty, _highMemberPath);
			writer.WriteString(LowMemberPathProperty, _lowMemberPath);
			writer.WriteString(CloseMemberPathProperty, _closeMemberPath);
			base.WriteValues(writer);
		}

		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			if (prop == OpenMemberPathProperty) return this.OpenMemberPath;
			if (prop == HighMemberPathProperty) return this.HighMemberPath;
			if (prop == LowMemberPathProperty) return this.LowMemberPath;
			if (prop == CloseMemberPathProperty) return this.CloseMemberPath;
			return base.GetValue(prop, createDefaultInstance);
		}

		protected override void SetValue(DataProperty prop, object value)
		{
			if (prop == OpenMemberPathProperty) { this.OpenMemberPath = (string)value; return; }
			if (prop == HighMemberPathProperty) { this.HighMemberPath = (string)value; return; }
			if (prop == LowMemberPathProperty) { this.LowMemberPath = (string)value; return; }
			if (prop == CloseMemberPathProperty) { this.CloseMemberPath = (string)value; return; }
			base.SetValue(prop, value);
		}

		public string OpenMemberPath
		{
			get { return _openMemberPath; }
			set { if (_openMemberPath != value) DataObjectImpl.SetValue<string>(this, OpenMemberPathProperty, value, null, ref _openMemberPath); }
		}

		public string HighMemberPath
		{
			get { return _highMemberPath; }
			set { if (_highMemberPath != value) DataObjectImpl.SetValue<string>(this, HighMemberPathProperty, value, null, ref _highMemberPath); }
		}

		public string LowMemberPath
		{
			get { return _lowMemberPath; }
			set { if (_lowMemberPath != value) DataObjectImpl.SetValue<string>(this, LowMemberPathProperty, value, null, ref _lowMemberPath); }
		}

		public string CloseMemberPath
		{
			get { return _closeMemberPath; }
			set { if (_closeMemberPath != value) DataObjectImpl.SetValue<string>(this, CloseMemberPathProperty, value, null, ref _closeMemberPath); }
		}

		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "FinancialPriceSeries", DataTypeKind.Class, typeof(FinancialPriceSeries), typeof(Series), null, t => new FinancialPriceSeries(), LoadTypeMembers, null);
		public static readonly DataProperty OpenMemberPathProperty = DataProperty.Create(DataTypeInstance, "OpenMemberPath", typeof(string), null, DataPropertyFlags.None);
		public static readonly DataProperty HighMemberPathProperty = DataProperty.Create(DataTypeInstance, "HighMemberPath", typeof(string), null, DataPropertyFlags.None);
		public static readonly DataProperty LowMemberPathProperty = DataProperty.Create(DataTypeInstance, "LowMemberPath", typeof(string), null, DataPropertyFlags.None);
		public static readonly DataProperty CloseMemberPathProperty = DataProperty.Create(DataTypeInstance, "CloseMemberPath", typeof(string), null, DataPropertyFlags.None);
	}

	/// <summary>The validation state kept on a report item.</summary>
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class ValidationState : DataObject
	{
		public override DataType GetDataType() { return DataTypeInstance; }

		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "ValidationState", DataTypeKind.Class, typeof(ValidationState), typeof(DataObject), null, t => new ValidationState(), null, null);
	}
}

namespace Infragistics.Reports.Engine
{
	/// <summary>A parameter of a report being processed: the definition's settings with the chosen and available values.</summary>
	public class Parameter
	{
		private readonly List<Parameter> _childParameters = new List<Parameter>();

		public List<Parameter> ChildParameters { get { return _childParameters; } }
		public bool Visited { get; set; }

		public string Name { get; set; }
		public string DisplayName { get; set; }
		public Type ParameterType { get; set; }
		public bool Nullable { get; set; }
		public bool AllowBlank { get; set; }
		public bool Hidden { get; set; }
		public bool Disabled { get; set; }
		public string DefaultValue { get; set; }
		public IEnumerable<object> SelectedValues { get; set; }
		public List<ParameterValuePair> AvailableValues { get; private set; }

		public void AddAvailableValue(ParameterValuePair pair)
		{
			if (this.AvailableValues == null)
				this.AvailableValues = new List<ParameterValuePair>();
			this.AvailableValues.Add(pair);
		}

		public bool ContainsChildParameter(Parameter parameter) { return _childParameters.Contains(parameter); }

		public void AddChildParameter(Parameter parameter) { _childParameters.Add(parameter); }

		public static bool ParameterIsChild(Parameter parameter, IEnumerable<Parameter> parameters)
		{
			return parameters.Any(p => p.ContainsChildParameter(parameter));
		}

		public static IEnumerable<object> GetParameterSelectedValuesList(Type dataType, string values)
		{
			return Infragistics.Reports.Parameter.GetParameterSelectedValuesList(dataType, values);
		}

		internal static void NormalizeDateParameters(IEnumerable<Infragistics.Reports.Parameter> definitions, IDictionary<string, string> values)
		{
			Infragistics.Reports.Parameter.NormalizeDateParameters(definitions, values);
		}
	}

	/// <summary>A value of a parameter with the label shown for it.</summary>
	[Serializable]
	public class ParameterValuePair
	{
		public string Label { get; set; }
		public object Value { get; set; }
	}
}
