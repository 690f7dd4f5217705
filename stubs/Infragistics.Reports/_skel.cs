using System;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Models.Data;

namespace Infragistics.Reports
{
	internal struct Measure {}
	internal class Report : ReportItem {}
	internal abstract class DataSource : DataObject { internal virtual bool Unchanged(object obj) { return false; } }
	internal class ObjectDataSource : DataSource {}
	internal class Parameter : DataObject {}
	public class ParameterValue {}
	internal class Filter : DataObject {}
	internal class Query : DataObject {}
	internal class Language : DataObject {}
	public class EmbeddedFont {}
	public class DataSourceValue {}
	internal class CustomProperty : DataObject {}
	internal class CustomReportItemProperty : DataObject {}
	internal class ValidationState : DataObject {}
	internal class ReportVersion {}
	internal abstract class PageSection : SectionBase {}
	internal class PageHeaderSection : PageSection {}
	internal class PageFooterSection : PageSection {}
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
	[AttributeUsage(AttributeTargets.Property)] internal class FormatPropertyAttribute : Attribute { public FormatPropertyAttribute(string propertyName) { PropertyName = propertyName; } public string PropertyName { get; private set; } }
	internal class ExpandableObjectGeneralConverter : ExpandableObjectConverter {}
	internal class ThicknessConverter : TypeConverter {}
	internal class ColorConverter : TypeConverter {}
	internal static class DataContract {}
	internal class CustomReportItem : ReportItem {}
	[AttributeUsage(AttributeTargets.Field)] internal sealed class DisplayNameAttribute : Attribute { public DisplayNameAttribute(string displayName) { DisplayName = displayName; } public string DisplayName { get; private set; } }
}
namespace Infragistics.Reports.Instance
{
	internal class Page : ReportItem { public override Infragistics.Reports.ReportItem RelatedReportItem { get { return null; } } public override ReportItem CreateNewEmptyReportItemBasedOn() { return new Page(); } public override void Process(IPostProcessor visitor) { visitor.PostProcessReportItem(this); } }
	internal class Section : ReportItem { public override Infragistics.Reports.ReportItem RelatedReportItem { get { return null; } } public override ReportItem CreateNewEmptyReportItemBasedOn() { return new Section(); } public override void Process(IPostProcessor visitor) { visitor.PostProcessReportItem(this); } }
	internal class Table : ReportItem { public override Infragistics.Reports.ReportItem RelatedReportItem { get { return null; } } public override ReportItem CreateNewEmptyReportItemBasedOn() { return new Table(); } public override void Process(IPostProcessor visitor) { visitor.PostProcessReportItem(this); } }
	internal class TableRecord : ReportItem { public override Infragistics.Reports.ReportItem RelatedReportItem { get { return null; } } public override ReportItem CreateNewEmptyReportItemBasedOn() { return new TableRecord(); } public override void Process(IPostProcessor visitor) { visitor.PostProcessReportItem(this); } }
	internal class TableRecordField : ReportItem { public override Infragistics.Reports.ReportItem RelatedReportItem { get { return null; } } public override ReportItem CreateNewEmptyReportItemBasedOn() { return new TableRecordField(); } public override void Process(IPostProcessor visitor) { visitor.PostProcessReportItem(this); } }
}
namespace Infragistics.Reports.Engine
{
	internal class Rectangle {}
	public class EngineException : Exception {}
	public class InternalEngineException : Exception {}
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
	internal class PropertyNameHelper {}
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
