/*
 * Picks one implementation for a requested service type. It asks the discoverer for every
 * candidate exported under that type and keeps the first one whose engine-mode metadata matches
 * the current configuration. It then creates that candidate through its Lazy value, unwrapping
 * composition failures so callers see the underlying exception. When nothing matches, it logs an
 * error and returns false with a default value.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Infragistics.Reports.Logging;
using Infragistics.Reports.Engine;

namespace Infragistics.Reports.Engine
{
	/// <summary>
	/// Model Resolver implementation. Resolves service instances based on configuration and discovered exported services
	/// </summary>
	[EngineService(typeof(IServiceModelResolver))]
	internal class ServiceModelResolver : IServiceModelResolver
	{
		private static readonly ILogger Logger = LogManager.GetLogger("Engine");
		private readonly IServiceModelConfiguration _serviceModelConfiguration;
		private readonly IServiceModelDiscoverer _serviceModelDiscoverer;
		/// <summary>
		/// Initializes a new instance of the <see cref="ServiceModelResolver"/> class.
		/// </summary>
		/// <param name="configuration">Configuration for a service</param>
		/// <param name="discoverer">Discoverer for a service</param>
		internal ServiceModelResolver(IServiceModelConfiguration configuration, IServiceModelDiscoverer discoverer)
		{
			DataContract.NotNull(configuration, "configuration");
			DataContract.NotNull(discoverer, "discoverer");
			_serviceModelConfiguration = configuration;
			_serviceModelDiscoverer = discoverer;
		}

		/// <summary>
		/// Resolves selected service instance.
		/// </summary>
		/// <typeparam name="TService">Type of service instance to resolve</typeparam>
		/// <param name="service">Found service</param>
		/// <returns>
		/// <c>True</c> service found; otherwise, <c>False</c>.
		/// </returns>
		public Boolean Resolve<TService>(out TService service)
		{
			// ToList materializes the discovered candidates so that Any and FirstOrDefault do not
			// each enumerate the query.
			var services = _serviceModelDiscoverer.Discover<TService>().ToList();
			if(services.Any())
			{
				// Discovery order decides ties: with a candidate marked All and one marked Preview
				// while the configured mode is Preview, whichever the discoverer yields first
				// wins.
				var resolvedService = services.FirstOrDefault(this.Apply);
				if(resolvedService != null)
				{
					try
					{
						// Reading Value runs the composition of the chosen part, so construction
						// errors surface here as a CompositionException.
						service = resolvedService.Value;
					}
					catch(CompositionException compEx)
					{
						System.ComponentModel.Composition.CompositionException iCompositionException = compEx;
						System.ComponentModel.Composition.Primitives.ComposablePartException composablePartException = null;
						// Follows the first error of each nested CompositionException until a
						// ComposablePartException appears, then rethrows that exception's inner
						// exception; if none is found, the original is rethrown.
						while(iCompositionException != null && composablePartException == null)
						{
							composablePartException = iCompositionException.Errors[0].Exception as System.ComponentModel.Composition.Primitives.ComposablePartException;
							iCompositionException = iCompositionException.Errors[0].Exception as System.ComponentModel.Composition.CompositionException;
						}

						if(composablePartException != null)
						{
							throw composablePartException.InnerException;
						}
						else
						{
							throw;
						}
					}
					Logger.InfoFormatted("[ServiceModelResolver] Resolved service [{0}]: [{1}]", typeof(TService), service.GetType() );
					return true;
				}
			}
			Logger.ErrorFormatted("[ServiceModelResolver] Can't resolve service [{0}]", typeof(TService));
			service = default(TService);
			return false;
		}

		#region Private

		private Boolean Apply<T>(Lazy<T, IEngineServiceMetadataView> s)
		{
			// Metadata values outside the listed cases fall through to false, so such services are
			// never selected.
			switch ((EngineMode)s.Metadata.EngineMode)
			{
				case EngineMode.All: 
					return true;
				case EngineMode.Build: 
					return _serviceModelConfiguration.EngineMode == EngineMode.Build;
				case EngineMode.Preview: 
					return _serviceModelConfiguration.EngineMode == EngineMode.Preview;
				case EngineMode.ReportServer:
					return _serviceModelConfiguration.EngineMode == EngineMode.ReportServer;
				// The Silverlight and DotNet cases match on the configuration's platform flags
				// rather than on its EngineMode.
				case EngineMode.Silverlight: 
					return _serviceModelConfiguration.IsSilverlight;
				case EngineMode.DotNet: 
					return _serviceModelConfiguration.IsDotNet;
			}
			return false;
		}
		#endregion

	}
}
