using System;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Models.Data;

namespace Infragistics.Reports
{
	internal struct Measure {}
	internal class Report : DataObject {}
	internal abstract class DataSource : DataObject {}
	internal class ObjectDataSource : DataSource {}
	internal class Parameter : DataObject {}
	internal class ParameterValue : DataObject {}
	internal class Filter : DataObject {}
	internal class Query : DataObject {}
	internal class Language : DataObject {}
	internal class EmbeddedFont {}
	internal class DataSourceValue {}
	internal class CustomProperty : DataObject {}
	internal class CustomReportItemProperty : DataObject {}
	internal enum ValidationState { Valid }
	internal class ReportVersion {}
	internal abstract class PageSection : SectionBase {}
	internal class PageHeaderSection : PageSection {}
	internal class PageFooterSection : PageSection {}
	internal interface IReadOnlyObservableCollection<T> : IEnumerable<T> {}
	internal interface IRenderableElement {}
	internal interface IIterator {}
	internal abstract class ModelPropertyValidator {}
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)] internal class ModelPropertyValidatorAttribute : Attribute {}
	internal class ColorValidator : ModelPropertyValidator {}
	internal class NotNegativeMeasureValidator : ModelPropertyValidator {}
	internal class PositiveMeasureValidator : ModelPropertyValidator {}
	internal class NotNegativeThicknessValidator : ModelPropertyValidator {}
	internal class MarginWidthValidator : ModelPropertyValidator {}
	internal class MarginHeightValidator : ModelPropertyValidator {}
	[AttributeUsage(AttributeTargets.All)] internal class FormatPropertyAttribute : Attribute {}
	internal class ExpandableObjectGeneralConverter : ExpandableObjectConverter {}
	internal class ThicknessConverter : TypeConverter {}
	internal class ColorConverter : TypeConverter {}
	internal static class DataContract {}
	internal class CustomReportItem : ReportItem {}
	[AttributeUsage(AttributeTargets.Field)] internal sealed class DisplayNameAttribute : Attribute { public DisplayNameAttribute(string displayName) { DisplayName = displayName; } public string DisplayName { get; private set; } }
}
namespace Infragistics.Reports.Instance
{
	internal class Page : DataObject {}
	internal class Section : ReportItem {}
	internal class Table : ReportItem {}
	internal class TableRecord : ReportItem {}
	internal class TableRecordField : ReportItem {}
}
namespace Infragistics.Reports.Engine
{
	internal class Rectangle {}
	internal class EngineException : Exception {}
	internal class InternalEngineException : Exception {}
	internal class ConnectionStringData {}
	internal class PageAvailableEventArgs : EventArgs {}
	internal class FragmentAvailableEventArgs : EventArgs {}
	internal class FinishedControlInfo {}
	internal class ExportCallback {}
	internal interface IDocument {}
	internal interface IRenderingSurfaceMetadata {}
}
namespace Infragistics.Reports.Engine.Data
{
	internal static class PropertyNameHelper {}
}
namespace Infragistics.Reports.Client
{
	internal class PageSettingsData {}
	internal class ReportSource {}
	internal class ReportProcessorEventArgs : EventArgs {}
}
namespace Infragistics.Reports.Expressions
{
	internal class ErrorManager {}
	internal class Token {}
	internal class ExpressionError {}
	internal class CultureResolver {}
}
namespace Infragistics.Reports.Output
{
	internal class RenderResult {}
}
namespace Infragistics.Reports.Engine
{
	internal class Parameter {}
}
