using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Infragistics.Models.Data
{
	/// <summary>
	/// Data proxy property value type class.
	/// </summary>
	/// <typeparam name="TTargetType">Specifies the target type.</typeparam>
	/// <typeparam name="TValue">Specifies the value type.</typeparam>
	internal class DataProxyPropertyValueType<TTargetType, TValue> : DataProxyProperty<TTargetType>, IDataObjectProxyTargetModifier<TTargetType, TValue>, IDataProxyMemberProperty
	{
		//Note: This is used for scenarios where the target type is a struct...

		private static readonly MethodInfo _GetTarget = typeof(IDataProxy<TTargetType>).GetProperty("Target").GetGetMethod();
		private PropertyInfo _propertyInfo;
		private Func<IDataProxy<TTargetType>, TValue> _getHandler;
		private Action<IDataProxy<TTargetType>, TValue> _setHandler;
		private SetPropertyDelegate _setDelegate;

		internal delegate void SetPropertyDelegate(ref TTargetType target, TValue value);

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

		#region IDataObjectProxyTargetModifier<TTargetType, TValue>.ModifyProxyTarget
		void IDataObjectProxyTargetModifier<TTargetType, TValue>.ModifyProxyTarget(ref TTargetType proxyTarget, TValue value)
		{
			if (_setDelegate == null)
				BuildSetDelegate();

			// Writes through a ref to the struct held by the proxy. A plain setter call would
			// change only a copy.
			_setDelegate.Invoke(ref proxyTarget, value);
		}
		#endregion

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
			{
				// The value is unwrapped through GetValueFromProxy before it reaches the target
				// modifier.
				obj.ModifyProxyTarget(this, (TValue)GetValueFromProxy(obj, value));
			}
			else
			{
				_setHandler(obj, (TValue)GetValueFromProxy(obj, value));
			}
		}
		#endregion SetProxyValue
		#endregion Methods

		#region Private Methods
		#region BuildGetHandler
		private void BuildGetHandler()
		{
			MethodInfo getMethod = _propertyInfo.GetGetMethod(true);

			var method = new DynamicMethod("DynamicGet", typeof(TValue),
				new Type[] { typeof(IDataProxy<TTargetType>) }, typeof(DataProxyPropertyValueType<TTargetType, TValue>), false);
			ILGenerator gen = method.GetILGenerator();
			// The target is copied into a local so its address can be taken, because a struct
			// instance getter needs a managed pointer as its receiver.
			gen.DeclareLocal(typeof(TTargetType));
			gen.Emit(OpCodes.Ldarg_0);
			gen.Emit(OpCodes.Callvirt, _GetTarget);
			gen.Emit(OpCodes.Stloc_0);
			gen.Emit(OpCodes.Ldloca_S, (byte)0);
			gen.Emit(OpCodes.Call, getMethod);
			gen.Emit(OpCodes.Ret);

			_getHandler = (Func<IDataProxy<TTargetType>, TValue>)method.CreateDelegate(typeof(Func<IDataProxy<TTargetType>, TValue>));
		}
		#endregion BuildGetHandler

		#region BuildSetDelegate
		private void BuildSetDelegate()
		{
			MethodInfo setMethod = _propertyInfo.GetSetMethod(true);

			var method = new DynamicMethod("DynamicSet", typeof(void),
				new Type[] { typeof(TTargetType).MakeByRefType(), typeof(TValue) }, typeof(DataProxyPropertyValueType<TTargetType, TValue>), true);
			ILGenerator gen = method.GetILGenerator();
			gen.Emit(OpCodes.Ldarg_0);
			gen.Emit(OpCodes.Ldarg_1);
			gen.Emit(OpCodes.Call, setMethod);
			gen.Emit(OpCodes.Ret);

			_setDelegate = (SetPropertyDelegate)method.CreateDelegate(typeof(SetPropertyDelegate));
		}
		#endregion BuildSetDelegate

		#endregion Private Methods
	}
}
