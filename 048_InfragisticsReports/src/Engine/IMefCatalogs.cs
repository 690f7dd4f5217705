/*
 * Disposable engine service exposing three MEF catalogs (system, user and report) plus a settable
 * report assembly.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Reflection;
using Infragistics.Reports.Expressions;

namespace Infragistics.Reports.Engine
{
	internal partial interface IMefCatalogs : IEngineService, IDisposable
	{
	    ComposablePartCatalog SystemCatalog { get; }
        ComposablePartCatalog UserCatalog { get; }
        ComposablePartCatalog ReportCatalog { get; }

		Assembly ReportAssembly { get; set; }
	}
}
