/*
 * Shared static helpers that proxy objects call to build their properties, read and write values
 * through property objects, and track modification. A write reads the current value, compares it
 * with object.Equals, stores the new value, records the property as changed, then raises change
 * notification. Parent tracking links the two sides: a child proxy keeps an array of (property,
 * parent) references, and the parent keeps an array of (property, child) references, so
 * modification can be pushed up to parents through MarkParentsModified. Both arrays start with one
 * slot, double when full, and reuse emptied slots.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Models.Data
{
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	internal static class DataProxyImpl
	{
		/// <summary>
		/// Shared sentinel stored as a silent value for a property when it is written; the boolean
		/// result of that store decides whether the whole proxy is marked modified.
		/// </summary>
		internal static readonly object ValueChangedToken = new object();

		public static DataProperty CreateProperty<TTargetType, TValue>(DataProxyType ownerType, int index, string name, DataType type, Func<IDataProxy<TTargetType>, TValue> getHandler, Action<IDataProxy<TTargetType>, TValue> setHandler)
		{
			DataProxyProperty<TTargetType> property;

			// Struct targets get a property that can write back through the proxy's target
			// modifier; class targets get one that calls the getter and setter on the target
			// itself.
			if (ownerType.IsProxyValueType)
			{
				property = new DataProxyPropertyValueType<TTargetType, TValue>();
				((DataProxyPropertyValueType<TTargetType, TValue>)property).Initialize(ownerType, ownerType.TargetType.GetProperty(name), type, getHandler, setHandler);

				// The property also fills slot index of the owner type's generated properties,
				// which LoadInstanceProperties later matches by name instead of building its own
				// property object.
				ownerType.SetGeneratedProperties(index, property);
			}
			else
			{
				property = new DataProxyPropertyReferenceType<TTargetType, TValue>();
				((DataProxyPropertyReferenceType<TTargetType, TValue>)property).Initialize(ownerType, ownerType.TargetType.GetProperty(name), type, getHandler, setHandler);

				ownerType.SetGeneratedProperties(index, property);
			}

			return property;
		}

		public static void Initialize(IDataProxy proxy, DataProxyType type, bool newValue)
		{
			// Only newly created proxies are cached here; RegisterProxyInCache also skips
			// value-type proxies.
			if (newValue)
			{
				DataProxyMapper.RegisterProxyInCache(proxy, type);
			}
		}

		#region Public Methods

		#region GetValue

		public static object GetValue<TTargetType>(DataObjectProxy<TTargetType> obj, DataProxyProperty<TTargetType> property)
		{
			return property.GetProxyValue(obj);
		}

		public static void SetValue<TTargetType>(DataObjectProxy<TTargetType> obj, DataProxyProperty<TTargetType> property, object value)
		{
			// The old value is read through the property, so a child is compared in its proxy
			// form. If the values are equal, nothing is stored, marked or notified. For example,
			// setting "a" over an equal "a" does nothing.
			var oldValue = property.GetProxyValue(obj);
			if (!object.Equals(oldValue, value))
			{
				property.SetProxyValue(obj, value);
				MarkProxyPropertyModified(obj, property);
				obj.NotifyPropertyChanged(property, oldValue, value);
			}
		}

		public static object GetValue<TTargetType>(DataObjectProxy<TTargetType> obj, IDataProxyReferenceProperty<TTargetType> property)
		{
			return property.GetProxyValue(obj);
		}

		public static void SetValue<TTargetType>(DataObjectProxy<TTargetType> obj, IDataProxyReferenceProperty<TTargetType> property, object value)
		{
			var oldValue = property.GetProxyValue(obj);
			if (!object.Equals(oldValue, value))
			{
				property.SetProxyValue(obj, value);
				// The interface property is also a DataProperty, and modification tracking and
				// notification are keyed on that.
				var prop = property as DataProperty;
				MarkProxyPropertyModified(obj, prop);
				obj.NotifyPropertyChanged(prop, oldValue, value);
			}
		}

		public static object GetValue<TTargetType>(DataObjectProxy<TTargetType> obj, IDataProxyExtensionProperty property)
		{
			return property.GetProxyValue(obj);
		}

		public static void SetValue<TTargetType>(DataObjectProxy<TTargetType> obj, IDataProxyExtensionProperty property, object value)
		{
			var oldValue = property.GetProxyValue(obj);
			if (!object.Equals(oldValue, value))
			{
				property.SetProxyValue(obj, value);
				var prop = property as DataProperty;
				MarkProxyPropertyModified(obj, prop);
				obj.NotifyPropertyChanged(prop, oldValue, value);
			}
		}
		#endregion GetValue

		#region MarkProxyPropertyModified
		public static void MarkProxyPropertyModified<TTargetType>(DataObjectProxy<TTargetType> obj, DataProperty property)
		{
			// The proxy is only marked modified when the silent store reports a change.
			if (obj.SetSilentValueInternal(property, ValueChangedToken))
			{
				obj.MarkModified();
			}
		}
		#endregion MarkProxyPropertyModified

		#region MarkParentsModified
		public static void MarkParentsModified(DataProxyReference[] parents)
		{
			if (parents != null)
			{
				for (int i = 0; i < parents.Length; i++)
				{
					IDataProxy proxy = parents[i].Object;
					// Slots cleared by UnregisterParentProxy have a null Object and are skipped;
					// each remaining parent is told which of its properties holds this child.
					if (proxy != null)
					{
						proxy.MarkProxyPropertyModified(parents[i].Property);
					}
				}
			}
		}
		#endregion MarkParentsModified

		#region RegisterParentProxy

		/// <summary>
		/// Registers a parent proxy.
		/// </summary>
		/// <param name="parent">Parent proxy.</param>
		/// <param name="parentProperty">Specifies the parent property.</param>
		/// <param name="obj">Object proxy.</param>
		/// <param name="parents">Parents.</param>
		public static bool RegisterParentProxy(IDataProxy parent, DataProperty parentProperty, IDataProxy obj, ref DataProxyReference[] parents)
		{
			// If the child already has pending changes, the new parent is marked modified at once.
			if (obj.IsModified)
			{
				parent.MarkModified();
			}

			if (parents == null)
			{
				parents = new DataProxyReference[1];
				parents[0] = new DataProxyReference(parentProperty, parent);
				// True whenever a parent is added. The caller uses this to record the
				// reverse link through RegisterGetProxyFromProperty.
				return true;
			}

			// If this exact parent and property pair is already present, nothing is added and the
			// result is false. Otherwise the first cleared slot is remembered for reuse.
			int unassignedIndex = -1;
			for (int i = 0; i < parents.Length; i++)
			{
				if (object.ReferenceEquals(parents[i].Object, parent) && object.ReferenceEquals(parents[i].Property, parentProperty))
				{
					return false;
				}
				else if (parents[i].Object == null && unassignedIndex == -1)
				{
					unassignedIndex = i;
				}
			}

			if (unassignedIndex == -1)
			{
				//copy
				unassignedIndex = parents.Length;

				// No free slot, so the array doubles. For example, a full array of length 2
				// becomes length 4, the new entry goes to index 2, and index 3 stays empty for
				// later use.
				var newValues = new DataProxyReference[parents.Length * 2];
				Array.Copy(parents, newValues, parents.Length);
				parents = newValues;
			}

			parents[unassignedIndex] = new DataProxyReference(parentProperty, parent);
			return true;
		}
		#endregion RegisterParentProxy

		#region UnregisterParentProxy

		/// <summary>
		/// Unregisters a parent proxy.
		/// </summary>
		/// <param name="parent">Parent proxy.</param>
		/// <param name="parentProperty">Specifies the parent property.</param>
		/// <param name="parents">Parents.</param>
		public static void UnregisterParentProxy(IDataProxy parent, DataProperty parentProperty, ref DataProxyReference[] parents)
		{
			if (parents != null)
			{
				for (int i = 0; i < parents.Length; i++)
				{
					if (object.ReferenceEquals(parents[i].Object, parent) && ReferenceEquals(parents[i].Property, parentProperty))
					{
						// Only Object is cleared and the array keeps its length, so
						// RegisterParentProxy can reuse the slot.
						parents[i].Object = null;
						return;
					}
				}
			}
		}
		#endregion UnregisterParentProxy


		#region RegisterGetProxyFromProperty

		/// <summary>
		/// Registers a parent proxy.
		/// </summary>
		/// <param name="value">Parent proxy.</param>
		/// <param name="property">Specifies the parent property.</param>
		/// <param name="proxy">Object proxy.</param>
		/// <param name="propertyValues">Property values.</param>
		public static bool RegisterGetProxyFromProperty(IDataProxy value, DataProperty property, IDataProxy proxy, ref DataProxyReference[] propertyValues)
		{
			// One entry per property of the owning proxy, pointing to the child proxy currently
			// returned for that property.
			if (propertyValues == null)
			{
				propertyValues = new DataProxyReference[1];
				propertyValues[0] = new DataProxyReference(property, value);
				return true;
			}

			int unassignedIndex = -1;
			for (int i = 0; i < propertyValues.Length; i++)
			{
				if (object.ReferenceEquals(propertyValues[i].Property, property))
				{
					// A different child now fills this property, so the previous child drops this
					// proxy as a parent and the slot is repointed. The result is false either way,
					// because no new slot was used.
					if (!object.ReferenceEquals(propertyValues[i].Object, value))
					{
						propertyValues[i].Object.UnregisterParentProxy(proxy, property);
						propertyValues[i].Object = value;
					}

					return false;
				}
				else if (propertyValues[i].Property == null)
				{
					unassignedIndex = i;
					break;
				}
			}

			if (unassignedIndex == -1)
			{
				//copy
				unassignedIndex = propertyValues.Length;

				// Grows by doubling, in the same way as RegisterParentProxy.
				var newValues = new DataProxyReference[propertyValues.Length * 2];
				Array.Copy(propertyValues, newValues, propertyValues.Length);
				propertyValues = newValues;
			}

			propertyValues[unassignedIndex] = new DataProxyReference(property, value);
			return true;
		}
		#endregion RegisterGetProxyFromProperty
		#endregion
	}
}
