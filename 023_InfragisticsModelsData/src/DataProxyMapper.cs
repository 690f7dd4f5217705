using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;


namespace Infragistics.Models.Data
{
	/// <summary>
	/// Data proxy mapper class.
	/// </summary>
	public static class DataProxyMapper
	{
		private static readonly WeakHashtable<object, IDataProxy> _ProxyCache = new WeakHashtable<object, IDataProxy>(true);
		
		/// <summary>
		/// Identifies the ProxyCache attached property which can be used to cache the proxy instance to a dependency object
		/// </summary>
		public static readonly DependencyProperty ProxyCacheProperty = DependencyProperty.RegisterAttached("ProxyCache", typeof(object), typeof(IDataProxy), null);

		#region Methods

		/// <summary>
		/// Gets a proxy from a value.
		/// </summary>
		/// <typeparam name="T">Specifies the type.</typeparam>
		/// <param name="value">Specified the value.</param>
		public static IDataProxy<T> GetProxy<T>(T value)
		{
			return GetProxy(value, null);
		}

		/// <summary>
		/// Gets a proxy from a value.
		/// </summary>
		/// <typeparam name="T">Specifies the type.</typeparam>
		/// <param name="value">Specified the value.</param>
		/// <param name="proxyType">Specifies the proxy type.</param>
		public static IDataProxy<T> GetProxy<T>(T value, DataProxyType proxyType)
		{
			if (value == null)
				return null;

			// The whole lookup and create runs under one lock, so two threads cannot create two
			// proxies for the same target.
			lock (_ProxyCache)
			{
				var depObj = value as DependencyObject;

				// An unsealed DependencyObject keeps its proxy in an attached property; every
				// other reference value goes through the weak table.
				if (depObj != null && !depObj.IsSealed)
				{
					var proxy = depObj.GetValue(ProxyCacheProperty);
					if (proxy != null)
					{
						return proxy as IDataProxy<T>;
					}
				}
				else
				{
					IDataProxy pObj;
					if (_ProxyCache.TryGetValue(value, out pObj))
					{
						return pObj as IDataProxy<T>;
					}
				}

				var type = value.GetType();
				if (proxyType == null)
				{
					proxyType = DataTypeCatalog.GetProxyDataType(type) as DataProxyType;
				}

				if (proxyType != null)
				{
					// Boxed value types have no stable identity, so each call creates a new proxy
					// and nothing is cached.
					if (proxyType.IsProxyValueType)
					{
						if (type == typeof(T))
						{
							return new DataObjectProxy<T>(proxyType, value, false);
						}
						else
						{
							IDataProxy proxyObj = proxyType.CreateProxy(value);
							var proxy = proxyObj as IDataProxy<T>;
							return proxy;
						}
					}
					else
					{
						IDataProxy proxy = proxyType.CreateProxy(value);
						RegisterProxyInCache(proxy, proxyType);

						var v = proxy as IDataProxy<T>;
						return v;
					}
				}
				else
				{
					// Thrown when the catalog gives no proxy type for the runtime type.
					throw new InvalidOperationException(SR.ValueDoesntNeedProxy(value.GetType().FullName));
				}
			}
		}

		/// <summary>
		/// Gets the target from a proxy.
		/// </summary>
		/// <typeparam name="T">Specifies the target type.</typeparam>
		/// <param name="proxy">Specifies the proxy.</param>
		public static T GetTarget<T>(IDataProxy proxy)
		{
			return (T)proxy.TargetObject;
		}

		/// <summary>
		/// Gets the target from a proxy.
		/// </summary>
		/// <typeparam name="T">Specifies the target type.</typeparam>
		/// <param name="proxy">Specifies the proxy.</param>
		public static T GetTarget<T>(IDataProxy<T> proxy)
		{
			return proxy.Target;
		}
		#endregion Methods		

		internal static void RegisterProxyInCache(IDataProxy value, DataProxyType proxyType)
		{
			// Value-type targets are never cached, matching GetProxy.
			if (proxyType.IsProxyValueType)
				return;

			object o = value.TargetObject;
			var depObj = o as DependencyObject;
			if (depObj != null && !depObj.IsSealed)
			{
				depObj.SetValue(ProxyCacheProperty, value);
			}
			else
			{
				// Add here assumes no entry exists yet. GetProxy checks the table under its lock
				// before calling this.
				_ProxyCache.Add(o, value);
			}
		}
	}
}
