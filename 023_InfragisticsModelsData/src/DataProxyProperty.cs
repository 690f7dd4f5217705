using System;
using System.Windows;

namespace Infragistics.Models.Data
{
	/// <summary>
	/// Data proxy property.
	/// </summary>
	public abstract class DataProxyProperty<TTargetType> : DataProperty
	{
		#region GetProxyValue

		internal abstract object GetProxyValue(DataObjectProxy<TTargetType> obj);

		internal abstract void SetProxyValue(DataObjectProxy<TTargetType> obj, object value);
		#endregion GetProxyValue

		#region GetProxyFromValue
		/// <summary>
		/// Gets the proxy from value.
		/// </summary>
		/// <param name="proxy">Specifies the proxy.</param>
		/// <param name="value">Specifies the value.</param>
		protected object GetProxyFromValue(IDataProxy proxy, object value)
		{
			// Nulls, non-proxy types and enums pass through unchanged; everything else is returned
			// wrapped in its cached proxy.
			if (value == null || !Type.IsProxy || Type.IsEnumType)
				return value;

			IDataProxy valueProxy = DataProxyMapper.GetProxy(value, Type as DataProxyType);
			// Links the child to this owner so a child modification marks the owner. The reverse
			// link is recorded whenever this owner is a new parent of the child.
			if (valueProxy.RegisterParentProxy(proxy, this))
			{
				proxy.RegisterGetProxyFromProperty(valueProxy, this);
			}

			return valueProxy;
		}
		#endregion GetProxyFromValue

		#region GetValueFromProxy
		/// <summary>
		/// Gets the value from a proxy.
		/// </summary>
		/// <param name="proxy">Specifies the proxy.</param>
		/// <param name="value">Specifies the value.</param>
		protected object GetValueFromProxy(IDataProxy proxy, object value)
		{
			if (value == null || !Type.IsProxy || Type.IsEnumType)
				return value;

			// Values set through a proxied property are expected to arrive as proxies already; the
			// cast throws otherwise.
			IDataProxy valueProxy = (IDataProxy)value;
			if (valueProxy.RegisterParentProxy(proxy, this))
			{
				proxy.RegisterGetProxyFromProperty(valueProxy, this);
			}

			return valueProxy.TargetObject;
		}
		#endregion GetValueFromProxy
	}
}
