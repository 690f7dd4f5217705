using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Infragistics.Reports.Logging;

namespace Infragistics.Reports.Engine
{
	/// <summary>
	/// Composition service
	/// </summary>
	[EngineService(typeof (IServiceModelManager))]
	internal class ServiceModelManager : IServiceModelManager
	{
		private static readonly ILogger Logger = LogManager.GetLogger("Engine");
		private readonly IServiceModelResolver _serviceResolver;
		private readonly IDictionary<Type, IEngineService> _registeredServices = new Dictionary<Type, IEngineService>();

		/// <summary>
		/// Initializes a new instance of the <see cref="ServiceModelManager"/> class.
		/// </summary>
		/// <param name="serviceResolver">Resolver for engine service discoverer</param>
		internal ServiceModelManager(IServiceModelResolver serviceResolver) 
		{
			_serviceResolver = serviceResolver;
		}

		/// <summary>
		/// Registers the service by type
		/// </summary>
		/// <param name="engineService">The engine service.</param>
		/// <param name="serviceType">Type of service to be registered.</param>
		public void RegisterService(IEngineService engineService, Type serviceType)
		{
			// A type check comes before the lock, so a mismatched registration throws without
			// touching the dictionary.
			DataContract.NotNull(engineService, "engineService");
			DataContract.NotNull(serviceType, "serviceType");
			if(!serviceType.IsInstanceOfType(engineService))
			{
				Logger.ErrorFormatted("[ServiceModelManager] Invalid service registration: [{0}] for [{1}]", engineService.GetType(), serviceType);
				throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture, "Invalid service registration: [{0}] for [{1}]", engineService.GetType(), serviceType));
			}
			
			// Reads and writes of the registry happen under this lock; registering again for the
			// same type replaces the earlier instance.
			lock(_registeredServices)
			{
				Logger.InfoFormatted("[ServiceModelManager] Service registration: [{0}] for [{1}]", engineService.GetType().FullName, serviceType.FullName);				
				_registeredServices[serviceType] = engineService;
			}
		}

		/// <summary>
		/// Registers the service.
		/// </summary>
		/// <typeparam name="TService">Type of service to be registered.</typeparam>
		/// <param name="engineService">Engine service.</param>
		public void RegisterService<TService>(TService engineService) where TService : IEngineService
		{
			this.RegisterService(engineService, typeof(TService));
		}
		/// <summary>
		/// Gets the service.
		/// </summary>
		/// <typeparam name="TService">Type of service to get.</typeparam>
		/// <typeparam name="TConsumer">Type service consumer.</typeparam>
		/// <returns>
		/// The service.
		/// </returns>
		public TService GetService<TService, TConsumer>() where TService : IEngineService
		{
			if (!ValidConsumer(typeof(TService), typeof(TConsumer)))
			{
				Logger.ErrorFormatted("[ServiceModelManager] No grants to access service: [{0}] from [{1}]", typeof(TService), typeof(TConsumer));
				throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture, "No grants to access service: [{0}] from [{1}]", typeof(TService), typeof(TConsumer)));
			}
			
			// Resolution and registration run inside one lock, so concurrent first requests for a
			// type resolve it only once.
			lock (_registeredServices)
			{
				if (!_registeredServices.ContainsKey(typeof (TService)))
				{
					TService service;
					if(!_serviceResolver.Resolve(out service))
					{
						Logger.ErrorFormatted("[ServiceModelManager] Unavailable service: [{0}]", typeof(TService));
						throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture, "Unavailable service: [{0}]", typeof(TService)));
					}
					// The lock is re-entered here on the same thread, which C# monitors allow.
					this.RegisterService(service);
				}
				var serviceToReturn = (TService)_registeredServices[typeof (TService)];
				Logger.InfoFormatted("[ServiceModelManager] Service retrived: [{0}] for request [{1}] from [{2}]", serviceToReturn.GetType(), typeof(TService), typeof(TConsumer));
				return serviceToReturn;
			}
		}

		/// <summary>
		/// Disposes registered service objects
		/// </summary>
		public void Dispose()
		{
			// Only instances implementing IDisposable are disposed; this runs without taking the
			// lock. The manager is registered in itself as IServiceModelManager, so it is skipped.
			foreach (var disposable in _registeredServices.Values.Where(service => service != this).OfType<IDisposable>())
			{
				disposable.Dispose();
			}
			_registeredServices.Clear();
		}

		#region Private Methods
		/// <summary>
		/// Every consumer is accepted; only the null arguments are rejected.
		/// </summary>
		private static Boolean ValidConsumer(Type serviceType, Type consumerType)
		{
			DataContract.NotNull(serviceType, "serviceType");
			DataContract.NotNull(consumerType, "consumerType");
			return true;
		}

		#endregion
	}
}
