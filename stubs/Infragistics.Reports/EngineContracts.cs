// Stands in for engine contracts of the reports assembly that no file of the first commit holds;
// each interface carries the members its implementers in the first commit expose and callers use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Infragistics.Models.Data;
using Infragistics.Reports.Client;
using Infragistics.Reports.Controls;
using Infragistics.Reports.Engine.Data;
using IRI = Infragistics.Reports.Instance;

namespace Infragistics.Reports.Expressions
{
	/// <summary>Visitor of the expression tree: an enter and a leave call per node type.</summary>
	internal interface IExpressionVisitor
	{
		void VisitEnter(IntegerLiteral expression);
		void VisitLeave(IntegerLiteral expression);
		void VisitEnter(DoubleLiteral expression);
		void VisitLeave(DoubleLiteral expression);
		void VisitEnter(BooleanLiteral expression);
		void VisitLeave(BooleanLiteral expression);
		void VisitEnter(IdentifierLiteral expression);
		void VisitLeave(IdentifierLiteral expression);
		void VisitEnter(ContextExpression expression);
		void VisitLeave(ContextExpression expression);
		void VisitEnter(CharacterLiteral expression);
		void VisitLeave(CharacterLiteral expression);
		void VisitEnter(StringLiteral expression);
		void VisitLeave(StringLiteral expression);
		void VisitEnter(FunctionCallExpression expression);
		void VisitLeave(FunctionCallExpression expression);
		void VisitEnter(ArgumentList expression);
		void VisitLeave(ArgumentList expression);
		void VisitEnter(NegationExpression expression);
		void VisitLeave(NegationExpression expression);
		void VisitEnter(MemberAccessExpression expression);
		void VisitLeave(MemberAccessExpression expression);
		void VisitEnter(EqualExpression expression);
		void VisitLeave(EqualExpression expression);
		void VisitEnter(DifferentExpression expression);
		void VisitLeave(DifferentExpression expression);
		void VisitEnter(EqualOrGreaterThanExpression expression);
		void VisitLeave(EqualOrGreaterThanExpression expression);
		void VisitEnter(EqualOrLessThanExpression expression);
		void VisitLeave(EqualOrLessThanExpression expression);
		void VisitEnter(GreaterThanExpression expression);
		void VisitLeave(GreaterThanExpression expression);
		void VisitEnter(LessThanExpression expression);
		void VisitLeave(LessThanExpression expression);
		void VisitEnter(AddExpression expression);
		void VisitLeave(AddExpression expression);
		void VisitEnter(SubstractExpression expression);
		void VisitLeave(SubstractExpression expression);
		void VisitEnter(MultiplyExpression expression);
		void VisitLeave(MultiplyExpression expression);
		void VisitEnter(DivideExpression expression);
		void VisitLeave(DivideExpression expression);
		void VisitEnter(ModulusExpression expression);
		void VisitLeave(ModulusExpression expression);
		void VisitEnter(AndExpression expression);
		void VisitLeave(AndExpression expression);
		void VisitEnter(OrExpression expression);
		void VisitLeave(OrExpression expression);
		void VisitEnter(XorExpression expression);
		void VisitLeave(XorExpression expression);
		void VisitEnter(LeftShiftExpression expression);
		void VisitLeave(LeftShiftExpression expression);
		void VisitEnter(RightShiftExpression expression);
		void VisitLeave(RightShiftExpression expression);
		void VisitEnter(LikeExpression expression);
		void VisitLeave(LikeExpression expression);
		void VisitEnter(IsExpression expression);
		void VisitLeave(IsExpression expression);
		void VisitEnter(NotExpression expression);
		void VisitLeave(NotExpression expression);
	}
}

namespace Infragistics.Reports.Engine
{
	using Infragistics.Reports.Instance;

	/// <summary>Marks the services the engine composes (MEF parts).</summary>
	public interface IEngineService
	{
	}

	internal interface IReportItemDepthInfo
	{
		int Depth { get; }
		int Step { get; }
		IList<IList<ReportItem>> FootersByDepth { get; }
		IList<IList<ReportItem>> SummaryFootersByDepth { get; }
		IList<ReportItem> CurrentDepthFooters { get; }
		IList<ReportItem> CurrentDepthSummaryFooters { get; }
		IList<int> FootersDepth { get; }
		void PushCurrentFooters();
		void PopCurrentFooters();
	}

	internal interface IReportDepthInfo : IReportItemDepthInfo
	{
		bool IsPageHeaderSection(ReportItem section, Action<ReportItem> acceptHeader);
	}

	internal interface IDataStoreRequirements
	{
		DataStoreRequirement[] GetDataRequirements();
	}

	internal interface IDataStoreLoader
	{
		void LoadDataRequirements(IRI.ReportItem reportItem, IDictionary<string, IEnumerable> dataPerRequirement);
	}

	internal interface IReportProcessingCallbacks
	{
		void ReportProcessorPageAvailable(object sender, PageAvailableEventArgs e);
		void ReportProcessorCancelProcessingCompleted(object sender, ReportProcessorEventArgs e);
		void ReportProcessorProcessReportCompleted(object sender, ReportProcessorEventArgs e);
		void ReportProcessorProcessReportStarted(object sender, ReportProcessorEventArgs e);
		void ReportProcessorRepaginationCompleted(object sender, ReportProcessorEventArgs e);
	}

	internal interface IReportExporter
	{
		IReportExporter Export(IBitmapRenderingService bitmapRenderingService, Stream targetStream, string renderingFormat, ExportCallback callback, IEnumerable<EmbeddedFont> embeddedFonts, int totalPages);
		void CancelExport(IReportExporter exporter);
	}

	internal interface IReportExporterEventsNotifier
	{
		bool Canceled { get; }
		void NotifyExportProgress(int elementsProcessed, int totalElements, bool isSaving);
		void NotifyExportWarning(Exception warning);
	}
}

namespace Infragistics.Reports.Engine.Data
{
	internal interface IReportDataProvider
	{
		IEnumerable Execute();
		IEnumerable Execute(long recordsToFetch);
	}

	internal interface IDataSerializer
	{
		void Serialize(Stream targetStream, IReportDataSource reportDataSource, ICollection<string> requiredFields);
		IEnumerable Deserialize(Stream serializedData);
	}
}

namespace Infragistics.Reports.Engine
{
	/// <summary>The control model manager is itself an engine service.</summary>
	internal partial interface IControlModelManager : IEngineService
	{
	}
}
