using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Infragistics.Models.Data
{
	/// <summary>
	/// Data proxy property reference type class.
	/// </summary>
	/// <typeparam name="TTargetType">Specifies the target type.</typeparam>
	/// <typeparam name="TValue">Specifies the value.</typeparam>
	internal class DataProxyPropertyReferenceType<TTargetType, TValue> : DataProxyProperty<TTargetType>, IDataProxyReferenceProperty<TTargetType>, IDataProxyMemberProperty
	{
		private static readonly MethodInfo _GetTarget = typeof(IDataProxy<TTargetType>).GetProperty("Target").GetGetMethod();
		private PropertyInfo _propertyInfo;
		private Func<IDataProxy<TTargetType>, TValue> _getHandler;
		private Action<IDataProxy<TTargetType>, TValue> _setHandler;

		#region Methods

		#region Initialize
		/// <summary>
		/// Initializes the property.
		/// </summary>
		/// <param name="ownerDataType">Specifies the owner data type.</param>
		/// <param name="property">Specifies the property.</param>
		/// <param name="type">Specifies the type.</param>
		public void Initialize(DataType ownerDataType, PropertyInfo property, DataType type)
		{
			Initialize(ownerDataType, property, type, null, null);
		}

		/// <summary>
		/// Initializes the property.
		/// </summary>
		/// <param name="ownerDataType">Specifies the owner data type.</param>
		/// <param name="property">Specifies the property.</param>
		/// <param name="type">Specifies the type.</param>
		/// <param name="getHandler">Specifies the get handler.</param>
		/// <param name="setHandler">Specifies the set handler.</param>
		public void Initialize(DataType ownerDataType, PropertyInfo property, DataType type, Func<IDataProxy<TTargetType>, TValue> getHandler, Action<IDataProxy<TTargetType>, TValue> setHandler)
		{
			Initialize(ownerDataType, property.Name, type, type.DefaultValueObject, DataPropertyFlags.None);

			_propertyInfo = property;
			_getHandler = getHandler;
			_setHandler = setHandler;
		}
		#endregion Initialize

		#region IDataProxyReferenceProperty
		/// <summary>
		/// Gets proxy value.
		/// </summary>
		/// <param name="obj">Specifies the object.</param>
		object IDataProxyReferenceProperty<TTargetType>.GetProxyValue(IDataProxy<TTargetType> obj)
		{
			if (_getHandler == null)
				BuildGetHandler();

			return GetProxyFromValue(obj, _getHandler(obj));
		}

		/// <summary>
		/// Sets the proxy value.
		/// </summary>
		/// <param name="obj">Specifies the object.</param>
		/// <param name="value">Specifies the value.</param>
		void IDataProxyReferenceProperty<TTargetType>.SetProxyValue(IDataProxy<TTargetType> obj, object value)
		{
			if (_setHandler == null)
				BuildSetHandler();

			_setHandler(obj, (TValue)GetValueFromProxy(obj, value));
		}

		#endregion IDataProxyReferenceProperty

		#region DataProxyProperty<TTargetType>
		#region GetProxyValue
		internal override object GetProxyValue(DataObjectProxy<TTargetType> obj)
		{
			if (_getHandler == null)
				BuildGetHandler();

			return GetProxyFromValue(obj, _getHandler(obj));
		}
		#endregion GetProxyValue

		#region SetProxyValue
		internal override void SetProxyValue(DataObjectProxy<TTargetType> obj, object value)
		{
			if (_setHandler == null)
				BuildSetHandler();

			_setHandler(obj, (TValue)GetValueFromProxy(obj, value));
		}
		#endregion SetProxyValue
		#endregion DataProxyProperty<TTargetType>
		#endregion Methods

		#region Private Methods

		#region BuildGetHandler
		private void BuildGetHandler()
		{
			MethodInfo getMethod = _propertyInfo.GetGetMethod(true);
			var method = new DynamicMethod("DynamicGet", typeof(TValue), new Type[] { typeof(IDataProxy<TTargetType>) });
			ILGenerator gen = method.GetILGenerator();
			gen.Emit(OpCodes.Ldarg_0);
			gen.Emit(OpCodes.Callvirt, _GetTarget);
			// A non-virtual call to the getter; the DynamicMethod has no owner type and keeps
			// visibility checks, unlike the value-type variant.
			gen.Emit(OpCodes.Call, getMethod);
			gen.Emit(OpCodes.Ret);

			_getHandler = (Func<IDataProxy<TTargetType>, TValue>)method.CreateDelegate(typeof(Func<IDataProxy<TTargetType>, TValue>));
		}
		#endregion BuildGetHandler

		#region BuildSetHandler
		private void BuildSetHandler()
		{
			MethodInfo setMethod = _propertyInfo.GetSetMethod(true);

			var method = new DynamicMethod("DynamicSet", typeof(void),
				new Type[] { typeof(IDataProxy<TTargetType>), typeof(TValue) });
			ILGenerator gen = method.GetILGenerator();
			gen.Emit(OpCodes.Ldarg_0);
			gen.Emit(OpCodes.Callvirt, _GetTarget);
			gen.Emit(OpCodes.Ldarg_1);
			// Callvirt on the target includes a null check, so a null target throws
			// NullReferenceException instead of running the setter with a null receiver.
			gen.Emit(OpCodes.Callvirt, setMethod);
			gen.Emit(OpCodes.Ret);

			_setHandler = (Action<IDataProxy<TTargetType>, TValue>)method.CreateDelegate(typeof(Action<IDataProxy<TTargetType>, TValue>));
		}
		#endregion BuildSetHandler
		#endregion Private Methods
	}
}
