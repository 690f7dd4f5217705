using System;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Models.Data;

namespace Infragistics.Reports
{
	internal class CustomReportItemProperty : DataObject
	{
		public static new readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports", "CustomReportItemProperty", Infragistics.Models.Data.DataTypeKind.Class, typeof(CustomReportItemProperty), typeof(DataObject), null, t => new CustomReportItemProperty());
		public override Infragistics.Models.Data.DataType GetDataType() { return DataTypeInstance; }
	}
	internal interface IReadOnlyObservableCollection<T> : IEnumerable<T> {}
	internal interface IRenderableElement {}
	internal interface IIterator {}
	internal abstract class ModelPropertyValidator {}
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)] internal class ModelPropertyValidatorAttribute : Attribute { public ModelPropertyValidatorAttribute(Type validatorType) { ValidatorType = validatorType; } public Type ValidatorType { get; private set; } }
	internal class ColorValidator : ModelPropertyValidator {}
	internal class NotNegativeMeasureValidator : ModelPropertyValidator {}
	internal class PositiveMeasureValidator : ModelPropertyValidator {}
	internal class NotNegativeThicknessValidator : ModelPropertyValidator {}
	internal class MarginWidthValidator : ModelPropertyValidator {}
	internal class MarginHeightValidator : ModelPropertyValidator {}
	[AttributeUsage(AttributeTargets.Property)] internal class FormatPropertyAttribute : Attribute { public FormatPropertyAttribute(string formatPropertyName) { FormatPropertyName = formatPropertyName; } public string FormatPropertyName { get; private set; } }
	internal class ExpandableObjectGeneralConverter : ExpandableObjectConverter {}
	internal static class Namespace { public const string Name = "Infragistics.Reports"; }
	internal class CustomReportItem : ReportItem
	{
		public static new readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports", "CustomReportItem", Infragistics.Models.Data.DataTypeKind.Class, typeof(CustomReportItem), typeof(ReportItem), null, t => new CustomReportItem());
		public override Infragistics.Models.Data.DataType GetDataType() { return DataTypeInstance; }
	}
	[AttributeUsage(AttributeTargets.Field)] internal sealed class DisplayNameAttribute : Attribute { public DisplayNameAttribute(string displayName) { DisplayName = displayName; } public string DisplayName { get; private set; } }
}
namespace Infragistics.Reports.Engine
{
}
namespace Infragistics.Reports.Engine.Data
{
}
namespace Infragistics.Reports.Client
{
}
namespace Infragistics.Reports.Expressions
{
}
namespace Infragistics.Reports.Output
{
	internal class RenderResult {}
}
