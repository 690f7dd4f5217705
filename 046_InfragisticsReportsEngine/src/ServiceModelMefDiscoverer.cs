using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;

namespace Infragistics.Reports.Engine
{
	/// <summary>
	/// Discover service using Mef pattern
	/// </summary>
	[EngineService(typeof (IServiceModelDiscoverer))]
	internal class ServiceModelMefDiscoverer : IServiceModelDiscoverer
	{
		private readonly CompositionContainer _container;

		/// <summary>
		/// Initializes a new instance of the <see cref="ServiceModelMefDiscoverer"/> class.
		/// </summary>
		/// <param name="mefCatalogs">The MEF catalogs.</param>
		internal ServiceModelMefDiscoverer(IMefCatalogs mefCatalogs)
		{
			// The container is built from the system catalog alone, so only services exported
			// there can be discovered.
			_container = new CompositionContainer(mefCatalogs.SystemCatalog);
		}

		/// <summary>
		/// Filled by ComposeParts in Initialize, so it stays null until Initialize has been called.
		/// </summary>
		[ImportMany]
		internal IEnumerable<Lazy<IEngineService, IEngineServiceMetadataView>> Services
		{
			get;
			set;
		}

		/// <summary>
		/// Initializes lazy composition.
		/// </summary>
		/// <param name="serviceModel">Service model for resolving dependencies.</param>
		public void Initialize(IServiceModelManager serviceModel)
		{
			try
			{
				// The manager is exported before composition, so discovered services that import
				// it receive this instance.
				_container.ComposeExportedValue(serviceModel);
				_container.ComposeParts(this);
			}
			catch (System.Reflection.ReflectionTypeLoadException rtle)
			{
				// The deepest inner exception is rethrown so the real load failure is reported;
				// doing so loses the original stack trace.
				Exception exception = rtle.InnerException ?? rtle;
				//We get If he original exception is hidden in inner exceptions.
				while(exception.InnerException != null)
				{
					exception = exception.InnerException;
				}
				throw exception;
			}
		}

		/// <summary>
		/// Discovers the service by type.
		/// </summary>
		/// <typeparam name="TService">Type of service to be discovered</typeparam>
		/// <returns>Discovered services.</returns>
		public IEnumerable<Lazy<TService, IEngineServiceMetadataView>> Discover<TService>()
		{
            // Filtering on metadata alone does not create services; a service is built only when a
            // result's Value is read.
            return Services.Where(s => s.Metadata.ServiceType == typeof(TService)).Select(
                s => new Lazy<TService, IEngineServiceMetadataView>(() => (TService)s.Value, s.Metadata));
		}

		/// <summary>
		/// Releases all resources used by the <see cref="ServiceModelMefDiscoverer"/> object.
		/// </summary>
		public void Dispose()
		{
			_container.Dispose();
		}
	}
}
