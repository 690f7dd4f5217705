// Stands in for definition-model types of the report that no file of the first commit holds (Report,
// data sources, queries, parameters, page sections, versions and small model pieces); written from
// their callers. Collections are DataCollections owned by the object, as in the generated model.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Infragistics.Models.Data;
using Infragistics.Reports.Engine;

namespace Infragistics.Reports
{
	/// <summary>The report definition: sections, data sources, parameters and page settings.</summary>
	internal class Report : ReportItem
	{
		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "Report", DataTypeKind.Class, typeof(Report), typeof(ReportItem), null, t => new Report());

		public Report()
		{
			this.Sections = new DataCollection<SectionElement>(this, null);
			this.DataSources = new DataCollection<DataSource>(this, null);
			this.Parameters = new DataCollection<Parameter>(this, null);
			this.PageSettings = new PageSettings();
		}

		public DataCollection<SectionElement> Sections { get; private set; }
		public DataCollection<DataSource> DataSources { get; private set; }
		public DataCollection<Parameter> Parameters { get; private set; }
		public PageSettings PageSettings { get; set; }
		public Margin Margin { get; set; }
		public DesignTimeSettings DesignTimeSettings { get; set; }
		public Color PageContentBackground { get; set; }

		public override DataType GetDataType() { return DataTypeInstance; }
	}

	/// <summary>Settings of the design surface the report was laid out on.</summary>
	internal class DesignTimeSettings : DataObject
	{
		public static new readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports", "DesignTimeSettings", Infragistics.Models.Data.DataTypeKind.Class, typeof(DesignTimeSettings), typeof(DataObject), null, t => new DesignTimeSettings());
		public override Infragistics.Models.Data.DataType GetDataType() { return DataTypeInstance; }
		public Measure DesignSurfaceWidth { get; set; }
	}

	/// <summary>Where a report's data comes from.</summary>
	internal abstract class DataSource : DataObject
	{
		public static new readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports", "DataSource", Infragistics.Models.Data.DataTypeKind.Class, typeof(DataSource), typeof(DataObject), null, Infragistics.Models.Data.DataObjectImpl.ThrowCreateInstanceNotSupported);
		public override Infragistics.Models.Data.DataType GetDataType() { return DataTypeInstance; }
		protected DataSource()
		{
			this.Name = string.Empty;
			this.Parameters = new DataCollection<DataSourceParameter>(this, null);
			this.Fields = new DataCollection<Field>(this, null);
		}

		public string Name { get; set; }
		public DataCollection<DataSourceParameter> Parameters { get; private set; }
		public DataCollection<Field> Fields { get; private set; }

		/// <summary>True when the other data source has the same configuration.</summary>
		internal virtual bool Unchanged(object obj)
		{
			var other = obj as DataSource;
			return other != null && other.GetType() == this.GetType() && other.Name == this.Name;
		}
	}

	/// <summary>A data source that calls a method of a CLR type.</summary>
	internal class ObjectDataSource : DataSource
	{
		public static new readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports", "ObjectDataSource", Infragistics.Models.Data.DataTypeKind.Class, typeof(ObjectDataSource), typeof(DataSource), null, t => new ObjectDataSource());
		public override Infragistics.Models.Data.DataType GetDataType() { return DataTypeInstance; }
		public string InvocationType { get; set; }
		public string InvocationMethod { get; set; }
	}

	/// <summary>A named, typed value passed to a data source.</summary>
	internal class DataSourceParameter : DataObject
	{
		public static new readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports", "DataSourceParameter", Infragistics.Models.Data.DataTypeKind.Class, typeof(DataSourceParameter), typeof(DataObject), null, t => new DataSourceParameter());
		public override Infragistics.Models.Data.DataType GetDataType() { return DataTypeInstance; }
		public string Name { get; set; }
		public string Type { get; set; }
		public string Value { get; set; }

		public DataSourceParameter Clone()
		{
			return new DataSourceParameter { Name = this.Name, Type = this.Type, Value = this.Value };
		}
	}

	/// <summary>A field a data source provides.</summary>
	internal class Field : DataObject
	{
		public static new readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports", "Field", Infragistics.Models.Data.DataTypeKind.Class, typeof(Field), typeof(DataObject), null, t => new Field());
		public override Infragistics.Models.Data.DataType GetDataType() { return DataTypeInstance; }
		public string Name { get; set; }
		public string Type { get; set; }

		public Field Clone()
		{
			return new Field { Name = this.Name, Type = this.Type };
		}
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
	internal class Query : DataObject
	{
		public static new readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports", "Query", Infragistics.Models.Data.DataTypeKind.Class, typeof(Query), typeof(DataObject), null, t => new Query());
		public override Infragistics.Models.Data.DataType GetDataType() { return DataTypeInstance; }
		public Query()
		{
			this.CommandText = string.Empty;
		}

		public string CommandText { get; set; }
		public int Timeout { get; set; }

		public Query Clone()
		{
			return new Query { CommandText = this.CommandText, Timeout = this.Timeout };
		}

		internal bool Unchanged(Query other)
		{
			return other != null && other.CommandText == this.CommandText && other.Timeout == this.Timeout;
		}
	}

	/// <summary>A filter expression of a data region.</summary>
	internal class Filter : DataObject
	{
		public static new readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports", "Filter", Infragistics.Models.Data.DataTypeKind.Class, typeof(Filter), typeof(DataObject), null, t => new Filter());
		public override Infragistics.Models.Data.DataType GetDataType() { return DataTypeInstance; }
		public string FilterExpression { get; set; }
	}

	/// <summary>A report parameter as the definition declares it.</summary>
	internal partial class Parameter : DataObject
	{
		public static new readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports", "Parameter", Infragistics.Models.Data.DataTypeKind.Class, typeof(Parameter), typeof(DataObject), null, t => new Parameter());
		public override Infragistics.Models.Data.DataType GetDataType() { return DataTypeInstance; }
		public Parameter()
		{
			this.Name = string.Empty;
			this.DataType = typeof(string);
		}

		public string Name { get; set; }
		public string DisplayName { get; set; }
		public Type DataType { get; set; }
		public string DefaultValue { get; set; }
		public bool Nullable { get; set; }
		public bool AllowBlank { get; set; }
		public bool Hidden { get; set; }
		public ValidValues ValidValues { get; set; }
	}

	/// <summary>The values a parameter may take: a list or a data source.</summary>
	internal class ValidValues : DataObject
	{
		public static new readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports", "ValidValues", Infragistics.Models.Data.DataTypeKind.Class, typeof(ValidValues), typeof(DataObject), null, t => new ValidValues());
		public override Infragistics.Models.Data.DataType GetDataType() { return DataTypeInstance; }
		public ValidValues()
		{
			this.ParameterValues = new DataCollection<ParameterValidValue>(this, null);
		}

		public DataCollection<ParameterValidValue> ParameterValues { get; private set; }
		public ParameterDataSourceReference DataSourceReference { get; set; }
	}

	/// <summary>A value a parameter may take and the label shown for it; a value starting with '=' is an expression.</summary>
	internal class ParameterValidValue : DataObject
	{
		public static new readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports", "ParameterValidValue", Infragistics.Models.Data.DataTypeKind.Class, typeof(ParameterValidValue), typeof(DataObject), null, t => new ParameterValidValue());
		public override Infragistics.Models.Data.DataType GetDataType() { return DataTypeInstance; }
		public string Value { get; set; }
		public string Label { get; set; }
	}

	/// <summary>The data source that supplies a parameter's values and labels.</summary>
	internal class ParameterDataSourceReference : DataObject
	{
		public static new readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports", "ParameterDataSourceReference", Infragistics.Models.Data.DataTypeKind.Class, typeof(ParameterDataSourceReference), typeof(DataObject), null, t => new ParameterDataSourceReference());
		public override Infragistics.Models.Data.DataType GetDataType() { return DataTypeInstance; }
		public string DataSourceName { get; set; }
		public string ValueMember { get; set; }
		public string LabelMember { get; set; }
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
	internal class CustomProperty : DataObject
	{
		public static new readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports", "CustomProperty", Infragistics.Models.Data.DataTypeKind.Class, typeof(CustomProperty), typeof(DataObject), null, t => new CustomProperty());
		public override Infragistics.Models.Data.DataType GetDataType() { return DataTypeInstance; }
		public string Name { get; set; }
		public string Value { get; set; }
	}

	/// <summary>The validation state kept on a report item.</summary>
	internal class ValidationState : DataObject
	{
		public static new readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports", "ValidationState", Infragistics.Models.Data.DataTypeKind.Class, typeof(ValidationState), typeof(DataObject), null, t => new ValidationState());
		public override Infragistics.Models.Data.DataType GetDataType() { return DataTypeInstance; }
		public bool IsValid { get; set; }
	}

	internal class ColumnSeries : Series
	{
		public static new readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports", "ColumnSeries", Infragistics.Models.Data.DataTypeKind.Class, typeof(ColumnSeries), typeof(Series), null, t => new ColumnSeries());
		public override Infragistics.Models.Data.DataType GetDataType() { return DataTypeInstance; }
		public string ValueMemberPath { get; set; }
	}

	internal class FinancialPriceSeries : Series
	{
		public static new readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports", "FinancialPriceSeries", Infragistics.Models.Data.DataTypeKind.Class, typeof(FinancialPriceSeries), typeof(Series), null, t => new FinancialPriceSeries());
		public override Infragistics.Models.Data.DataType GetDataType() { return DataTypeInstance; }
		public string OpenMemberPath { get; set; }
		public string HighMemberPath { get; set; }
		public string LowMemberPath { get; set; }
		public string CloseMemberPath { get; set; }
	}
}

namespace Infragistics.Reports.Engine
{
	/// <summary>A parameter of a report being processed: the definition's settings with the chosen and available values.</summary>
	internal class Parameter
	{
		private readonly List<Parameter> _childParameters = new List<Parameter>();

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

		public static IEnumerable<object> GetParameterSelectedValuesList(Type dataType, string values)
		{
			return Infragistics.Reports.Parameter.GetParameterSelectedValuesList(dataType, values);
		}

		public static void NormalizeDateParameters(IEnumerable<Infragistics.Reports.Parameter> definitions, IDictionary<string, string> values)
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
