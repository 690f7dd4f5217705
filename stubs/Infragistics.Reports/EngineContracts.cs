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
	/// <summary>Visitor of the expression tree: the nodes call VisitEnter and VisitLeave through IVisitor of their own type.</summary>
	internal interface IExpressionVisitor :
		IVisitor<IntegerLiteral>,
		IVisitor<DoubleLiteral>,
		IVisitor<BooleanLiteral>,
		IVisitor<IdentifierLiteral>,
		IVisitor<ContextExpression>,
		IVisitor<CharacterLiteral>,
		IVisitor<StringLiteral>,
		IVisitor<FunctionCallExpression>,
		IVisitor<ArgumentList>,
		IVisitor<NegationExpression>,
		IVisitor<MemberAccessExpression>,
		IVisitor<EqualExpression>,
		IVisitor<DifferentExpression>,
		IVisitor<EqualOrGreaterThanExpression>,
		IVisitor<EqualOrLessThanExpression>,
		IVisitor<GreaterThanExpression>,
		IVisitor<LessThanExpression>,
		IVisitor<AddExpression>,
		IVisitor<SubstractExpression>,
		IVisitor<MultiplyExpression>,
		IVisitor<DivideExpression>,
		IVisitor<ModulusExpression>,
		IVisitor<AndExpression>,
		IVisitor<OrExpression>,
		IVisitor<XorExpression>,
		IVisitor<LeftShiftExpression>,
		IVisitor<RightShiftExpression>,
		IVisitor<LikeExpression>,
		IVisitor<IsExpression>,
		IVisitor<NotExpression>
	{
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
