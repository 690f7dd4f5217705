using System;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Linq;
using System.Reflection;
using Infragistics.Reports;
using Infragistics.Reports.Engine;
using Xunit;

// Building the catalog makes Mono fail type loads, which has crashed the test host when another
// test loaded the same assembly's types at the same time; the tests of this assembly run one by one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Reports.Tests
{
	public class StorageTests
	{
		// Mono has no WPF, so the assembly catalog the engine builds over the Reports assembly fails
		// on its WPF controls and colour fields. None of those types exports a part, so the service
		// model is handed, through the configuration's preconfigured services, a catalog of the
		// types that MEF can read.
		private sealed class ReadableTypesCatalogs : IMefCatalogs
		{
			private static readonly ComposablePartCatalog Types = new TypeCatalog(ReadableTypes());

			private static Type[] ReadableTypes()
			{
				Type[] types;
				try { types = typeof(Report).Assembly.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				return types.Where(t =>
				{
					try { new TypeCatalog(t).Parts.ToList(); return true; }
					catch (TypeLoadException) { return false; }
				}).ToArray();
			}

			public ComposablePartCatalog SystemCatalog { get { return Types; } }
			public ComposablePartCatalog UserCatalog { get { return new AggregateCatalog(); } }
			public ComposablePartCatalog ReportCatalog { get { return new AggregateCatalog(); } }
			public Assembly ReportAssembly { get; set; }
			public void Dispose() { }
		}

		internal static IServiceModelManager OpenServiceModel(string sessionId, bool restore)
		{
			var configuration = new ServiceModelConfiguration { EngineMode = EngineMode.ReportServer, SessionId = sessionId, SessionRestoreRequired = restore };
			configuration.PreconfigureService<IMefCatalogs>(new ReadableTypesCatalogs(), false);
			return ServiceModelBuilder.Setup(configuration);
		}

		private static IReportStorage OpenSession(string sessionId, bool restore)
		{
			return OpenServiceModel(sessionId, restore).GetService<IReportStorage, StorageTests>();
		}

		private sealed class DisposableService : IEngineService, IDisposable
		{
			public bool Disposed;
			public void Dispose() { this.Disposed = true; }
		}

		[Fact]
		public void DisposingTheServiceModelDisposesItsServices()
		{
			var service = new DisposableService();
			var configuration = new ServiceModelConfiguration { EngineMode = EngineMode.ReportServer, SessionId = Guid.NewGuid().ToString() };
			configuration.PreconfigureService<IMefCatalogs>(new ReadableTypesCatalogs(), false);
			configuration.PreconfigureService(service, false);
			var serviceModel = ServiceModelBuilder.Setup(configuration);
			serviceModel.GetService<IReportStorage, StorageTests>().CleanupCurrentSession();

			serviceModel.Dispose();

			Assert.True(service.Disposed);
		}

		[Fact]
		public void SessionIsRestoredByAnotherServiceModelUntilItIsCleanedUp()
		{
			var sessionId = Guid.NewGuid().ToString();
			var first = OpenSession(sessionId, false);
			first.Save("PAGES", "PAGE", 2, "second page");
			first.TurnOn("PROCESSING_FINISHED");

			var restored = OpenSession(sessionId, true);
			Assert.Equal("second page", restored.Restore<string>("PAGES", "PAGE", 2));
			Assert.True(restored.IsTurnedOn("PROCESSING_FINISHED"));

			restored.CleanupCurrentSession();
			Assert.Throws<SessionExpiredException>(() => OpenSession(sessionId, true));
		}
	}
}
