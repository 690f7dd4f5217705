// Stands in for small pieces of the report model that no file of the first commit holds: model
// interfaces, the validator and format attributes the model classes carry, the field DisplayName
// attribute of the enums, the model namespace constant, custom report items and RenderResult.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Models.Data;

namespace Infragistics.Reports
{
	/// <summary>A read-only view of a collection that reports its changes.</summary>
	internal interface IReadOnlyObservableCollection<T> : IEnumerable<T>
	{
		event EventHandler<DataCollectionChangedEventArgs> CollectionChanged;
	}

	/// <summary>An element the exporters render.</summary>
	internal interface IRenderableElement
	{
	}

	/// <summary>Marks the scopes that repeat their content per data item.</summary>
	internal interface IIterator
	{
	}

	/// <summary>A rule on the value of a model property (named by ModelPropertyValidatorAttribute).</summary>
	internal abstract class ModelPropertyValidator
	{
	}

	internal class ColorValidator : ModelPropertyValidator { }
	internal class NotNegativeMeasureValidator : ModelPropertyValidator { }
	internal class PositiveMeasureValidator : ModelPropertyValidator { }
	internal class NotNegativeThicknessValidator : ModelPropertyValidator { }
	internal class MarginWidthValidator : ModelPropertyValidator { }
	internal class MarginHeightValidator : ModelPropertyValidator { }

	/// <summary>Names the validator of a model property.</summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
	internal class ModelPropertyValidatorAttribute : Attribute
	{
		public ModelPropertyValidatorAttribute(Type validatorType) { this.ValidatorType = validatorType; }
		public Type ValidatorType { get; private set; }
	}

	/// <summary>Names the property that holds the format of a bound property's value.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	internal class FormatPropertyAttribute : Attribute
	{
		public FormatPropertyAttribute(string formatPropertyName) { this.FormatPropertyName = formatPropertyName; }
		public string FormatPropertyName { get; private set; }
	}

	/// <summary>The display text of an enum field (operator tokens, unit suffixes).</summary>
	[AttributeUsage(AttributeTargets.Field)]
	internal sealed class DisplayNameAttribute : Attribute
	{
		public DisplayNameAttribute(string displayName) { this.DisplayName = displayName; }
		public string DisplayName { get; private set; }
	}

	/// <summary>An expandable converter for the model's composite values in property grids.</summary>
	internal class ExpandableObjectGeneralConverter : ExpandableObjectConverter
	{
	}

	/// <summary>The CLR (and data type) namespace of the report model.</summary>
	internal static class Namespace
	{
		public const string Name = "Infragistics.Reports";
	}

	/// <summary>A report item whose rendering a plug-in supplies.</summary>
	internal class CustomReportItem : ReportItem
	{
		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "CustomReportItem", DataTypeKind.Class, typeof(CustomReportItem), typeof(ReportItem), null, t => new CustomReportItem());
		public override DataType GetDataType() { return DataTypeInstance; }
	}

	/// <summary>A property of a custom report item.</summary>
	internal class CustomReportItemProperty : DataObject
	{
		public static new readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "CustomReportItemProperty", DataTypeKind.Class, typeof(CustomReportItemProperty), typeof(DataObject), null, t => new CustomReportItemProperty());
		public override DataType GetDataType() { return DataTypeInstance; }
	}
}

namespace Infragistics.Reports.Output
{
	/// <summary>What a renderer returns for an element.</summary>
	internal class RenderResult
	{
	}
}
