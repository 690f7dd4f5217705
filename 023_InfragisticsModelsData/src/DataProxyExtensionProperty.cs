using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows;
using Infragistics.Models.Data;


namespace Infragistics.Models.Data
{
    internal class DataProxyExtensionProperty<TTargetType, TValue> : DataProxyProperty<TTargetType>, IDataProxyExtensionProperty
    {
        MethodInfo _getMethod;
        MethodInfo _setMethod;
		Func<object, TValue> _getHandler;
		Action<object, TValue> _setHandler;

        public void Initialize(DataType ownerDataType, string name, DependencyProperty property,
            MethodInfo getMethod, MethodInfo setMethod, DataType type)
        {
			// Default value comes from the property's metadata for the owner's target type, and
			// falls back to the data type's default when no metadata exists.
			PropertyMetadata metadata = property.GetMetadata(((DataProxyType)ownerDataType).TargetType);
			object defaultValue = metadata != null ? metadata.DefaultValue : type.DefaultValueObject;
            this.Initialize(ownerDataType, name, type, defaultValue, DataPropertyFlags.Extension);

            _getMethod = getMethod;
            _setMethod = setMethod;
        }

		/// <summary>
		/// Sets the value of the property on the target object to reflect the specified proxy value.
		/// </summary>
		/// <param name="proxy">The data proxy instance to set the property on.</param>
		/// <param name="value">The value to set on the proxy.</param>
		public void SetProxyValue(IDataProxy proxy, object value)
		{
			// The setter delegate is emitted on first use and reused on later calls.
			if (_setHandler == null)
				this.BuildSetHandler();

			// The proxy value is converted first and then cast to TValue, so a conversion yielding
			// another type throws InvalidCastException.
			_setHandler(proxy.TargetObject, (TValue)this.GetValueFromProxy(proxy, value));
		}

		/// <summary>
		/// Gets the value of the property on the target object as a proxy value.
		/// </summary>
		/// <param name="proxy">The data proxy instance to get the proxy value from.</param>
		/// <returns>The value of the property.</returns>
		public object GetProxyValue(IDataProxy proxy)
		{
			if (_getHandler == null)
				this.BuildGetHandler();

			return this.GetProxyFromValue(proxy, _getHandler(proxy.TargetObject));
		}

		internal override object GetProxyValue(DataObjectProxy<TTargetType> obj)
		{
			return this.GetProxyValue((IDataProxy)obj);
		}

		internal override void SetProxyValue(DataObjectProxy<TTargetType> obj, object value)
		{
			this.SetProxyValue((IDataProxy)obj, value);
		}

		/// <summary>
		/// Parameter lists are shared by every instance of the same closed generic type.
		/// </summary>
		static readonly Type[] _GetArgs = new Type[] { typeof(object) };
		static readonly Type[] _SetArgs = new Type[] { typeof(object), typeof(TValue) };

		/// <summary>
		/// Emits the equivalent of "return getMethod((Target)arg)". The get method must be static
		/// and take the target as its first parameter.
		/// </summary>
		private void BuildGetHandler()
		{
			ParameterInfo[] getMethodParams = _getMethod.GetParameters();
			Type targetObjectType = getMethodParams[0].ParameterType;

			DynamicMethod dynamicGetMethod = new DynamicMethod("DynamicGet", typeof(TValue), _GetArgs);

			ILGenerator ilGenerator = dynamicGetMethod.GetILGenerator();

			ilGenerator.Emit(OpCodes.Ldarg_0);
			// Throws InvalidCastException when the target object is not of the accessor's
			// parameter type.
			ilGenerator.Emit(OpCodes.Castclass, targetObjectType);

			ilGenerator.Emit(OpCodes.Call, _getMethod);
			ilGenerator.Emit(OpCodes.Ret);

			_getHandler = (Func<object, TValue>)dynamicGetMethod.CreateDelegate(typeof(Func<object, TValue>));
		}

		/// <summary>
		/// The target type comes from the get method, so the set method must take that same first
		/// parameter type, followed by TValue.
		/// </summary>
		private void BuildSetHandler()
		{
			ParameterInfo[] getMethodParams = _getMethod.GetParameters();
			Type targetObjectType = getMethodParams[0].ParameterType;

			DynamicMethod dynamicSetMethod = new DynamicMethod("DynamicSet", typeof(void), _SetArgs);

			ILGenerator ilGenerator = dynamicSetMethod.GetILGenerator();

			ilGenerator.Emit(OpCodes.Ldarg_0);
			ilGenerator.Emit(OpCodes.Castclass, targetObjectType);
			
			ilGenerator.Emit(OpCodes.Ldarg_1);
			ilGenerator.Emit(OpCodes.Call, _setMethod);
			ilGenerator.Emit(OpCodes.Ret);

			_setHandler = (Action<object, TValue>)dynamicSetMethod.CreateDelegate(typeof(Action<object, TValue>));
		}
    }
}
