/*
 * Read-mostly engine service describing the loaded report: its data document, definition, assembly
 * and name, its data sources, its report header, body and footer sections, its page header and
 * footer sections, and page geometry as settings, margins, per-side margin values, report and
 * content sizes and content background. PageSettings is the only settable member, and
 * SaveInStorage is its one void method.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Infragistics.Models.Data;
using Infragistics.Reports.Expressions;

namespace Infragistics.Reports.Engine
{
	/// <summary>
	/// Interface representing a report model manager.
	/// </summary>
	internal partial interface IReportModelManager : IEngineService
	{
		Infragistics.Models.Data.DataDocument ReportDocument { get; }

		Report ReportDefinition { get; }

		Assembly ReportAssembly { get; }

		String ReportName { get; }

		[SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes", MessageId = "Infragistics.Models.Data.DataCollection`1[Infragistics.Reports.ReportDataSource]", Justification = "Will be looked at later.")]
		IEnumerable<DataSource> ReportDataSources { get; }

		/// <summary>
		/// Finds one of ReportDataSources from a name string.
		/// </summary>
		DataSource GetDataSourceByName(String dataSourceName);

		/// <summary>
		/// Gives the data context that applies to a hierarchy item, as a ParseResult from the
		/// expressions layer.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Method not complex.")]
		ParseResult GetEffectiveDataContext(IHierarchy item);
		
		SectionBase ReportHeader { get; }

		SectionBase ReportFooter { get; }

		SectionBase ReportBody { get; }

		PageSection PageHeader { get; }
		
		PageSection PageFooter { get; }

		PageSettings PageSettings { get; set; }

		Margin Margins { get; }

		Double TopMargin { get; }

		Double BottomMargin { get; }

		Double LeftMargin { get; }

		Double RightMargin { get; }

		Double ReportWidth { get; }

		Double ContentWidth { get; }

		Double ContentHeight { get; }

		Color ContentBackground { get; }

		void SaveInStorage();
	}
}
