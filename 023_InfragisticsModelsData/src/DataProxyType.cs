/*
 * Describes a proxy over a plain CLR type. It holds the target type, a factory that wraps an
 * existing value, and optional pre-generated property objects, and it passes LoadMembers to the
 * base constructor as its member loader. Create picks a collection builder or an object builder
 * and closes it over the target type with reflection, so the factory lambdas work with T directly.
 * Member loading first adds public instance properties. Each one uses the generated property
 * registered through SetGeneratedProperties when the names match, or else a reflection-built one.
 * Then it adds attached-style extension properties, found as static DependencyProperty fields with
 * matching Get and Set methods.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace Infragistics.Models.Data
{
	/// <summary>
	/// Data proxy type class.
	/// </summary>
	public class DataProxyType : DataType
	{
		private readonly Type _targetType;
		/// <summary>
		/// Wraps an existing target value in a proxy; CreateProxy uses it.
		/// </summary>
		private readonly Func<DataProxyType, object, IDataProxy> _createInstanceFromValueFunc;
		/// <summary>
		/// Sized by generatedPropertyCount and filled through SetGeneratedProperties.
		/// LoadInstanceProperties reads the Name of every slot, so all slots must be filled before
		/// members load; afterward the array is set to null.
		/// </summary>
		private DataProperty[] _generatedProperties;

		/// <summary>
		/// Basic data proxy type constructor.
		/// </summary>
		/// <param name="targetType">Specifies the type of proxy.</param>
		/// <param name="instanceType">Specifies the instance type of proxy.</param>
		/// <param name="createInstanceFunc">Specifies the create instance function.</param>
		/// <param name="createInstanceFromValueFunc">Specifies the create instance from value function.</param>
		/// <param name="generatedPropertyCount">Specifies the generated property count.</param>
		protected internal DataProxyType(Type targetType, Type instanceType, Func<DataType, object> createInstanceFunc, Func<DataProxyType, object, IDataProxy> createInstanceFromValueFunc, int generatedPropertyCount)
			: base(targetType.Namespace, targetType.Name, DataTypeKind.CompositeType, instanceType, targetType.BaseType, null, createInstanceFunc, LoadMembers, null)
		{
			// Throws ArgumentException for DataObject itself and for any of its subclasses.
			if (targetType.IsSubclassOf(typeof(DataObject)) || targetType == typeof(DataObject))
			{
				throw new ArgumentException(SR.ProxyCannotBeDefinedOverADataObject(targetType.FullName, typeof(DataObject).Name));
			}

			_targetType = targetType;
			_generatedProperties = new DataProperty[generatedPropertyCount];
			_createInstanceFromValueFunc = createInstanceFromValueFunc;
		}

		#region Methods

		/// <summary>
		/// Create a new data proxy type.
		/// </summary>
		/// <param name="targetType">Target type.</param>
		/// <param name="generatedPropertyCount">Generated property count.</param>
		public static DataProxyType Create(Type targetType, int generatedPropertyCount = 0)
		{
			// IList is tested with IsAssignableFrom. For example, List<int> gets the collection
			// builder, while a type with only ICollection<T> gets the object builder. The builder
			// is closed over the target type, so its factories can use typeof(T) and casts to T.
			DataObjectProxyTypeBuilder builder = typeof(IList).IsAssignableFrom(targetType) ?
				(DataObjectProxyTypeBuilder)Activator.CreateInstance(typeof(DataObjectProxyCollectionTypeBuilder<>).MakeGenericType(targetType)) :
				(DataObjectProxyTypeBuilder)Activator.CreateInstance(typeof(DataObjectProxyTypeBuilder<>).MakeGenericType(targetType));

			return builder.Build(generatedPropertyCount);
		}

		/// <summary>
		/// Create a new data proxy type.
		/// </summary>
		/// <param name="targetType">Target type.</param>
		/// <param name="instanceType">Instance type.</param>
		/// <param name="createInstanceFunc">Create instance function.</param>
		/// <param name="createProxyInstanceWithValueFunc">Create instance function with value.</param>
		/// <param name="generatedPropertyCount">Generated property count.</param>
		public static DataProxyType Create(Type targetType, Type instanceType, Func<DataType, object> createInstanceFunc, Func<DataProxyType, object, IDataProxy> createProxyInstanceWithValueFunc, int generatedPropertyCount)
		{
			// Enum targets are rejected here; DataProxyEnumType.Create builds enum proxies.
			if (targetType.IsEnum)
			{
				throw new ArgumentException(SR.ProxyEnumCannotBeCreateHere(targetType.FullName));
			}

			return IsCollectionType(targetType)
				? new DataProxyCollectionType(targetType, instanceType, createInstanceFunc, createProxyInstanceWithValueFunc, generatedPropertyCount) as DataProxyType
				: new DataProxyType(targetType, instanceType, createInstanceFunc, createProxyInstanceWithValueFunc, generatedPropertyCount);
		}

		internal IDataProxy CreateProxy(object value)
		{
			// The built-in builders wrap the value with a false flag, which
			// CreateInstanceCollection and the new-instance factory set to true.
			return _createInstanceFromValueFunc(this, value);
		}

		internal void SetGeneratedProperties(int index, DataProperty property)
		{
			// index must be from 0 to generatedPropertyCount minus 1, and the call must come
			// before members load, because the array is dropped after that.
			_generatedProperties[index] = property;
		}

		#endregion Methods

		#region Properties

		#region IsProxy

		/// <summary>
		/// Gets if the data type is a proxy.
		/// </summary>
		public override bool IsProxy
		{
			get { return true; }
		}
		#endregion IsProxy

		#region IsProxyValueType
		/// <summary>
		/// Gets if the proxy is a value type.
		/// </summary>
		public bool IsProxyValueType
		{
			// Struct targets get value-type property objects, and DataProxyMapper does not cache
			// their proxies.
			get { return _targetType.IsValueType; }
		}
		#endregion IsProxyValueType

		#region TargetType
		/// <summary>
		/// Gets the target type of the proxy.
		/// </summary>
		public Type TargetType
		{
			get { return _targetType; }
		}
		#endregion TargetType

		#endregion Properties

		#region Private Methods

		#region IsCollectionType
		private static bool IsCollectionType(Type type)
		{
			var intfs = type.GetInterfaces();
			var ilist = typeof(IList);
			// Only the non-generic IList counts, as an exact interface match. For example,
			// Collection<T> gives true and HashSet<T> gives false.
			for (int i = 0; i < intfs.Length; i++)
			{
				if (intfs[i] == ilist)
					return true;
			}

			return false;
		}
		#endregion IsCollectionType

		#region LoadExtensionProperties
		private static void LoadExtensionProperties(DataType type, DataCollection<DataMember> collection)
		{
			var proxyType = (DataProxyType)type;

			//load any properties defined locally as static properties
			FieldInfo[] fields = proxyType._targetType.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.GetField);
			if (fields.Length > 0)
			{
				var extensionType = typeof(DataProxyExtensionProperty<,>);
				MethodInfo[] methods = null;
				
				for (int i = 0; i < fields.Length; i++)
				{
					var field = fields[i];
					var fieldName = field.Name;

					// A field qualifies when it is a DependencyProperty whose name ends in
					// "Property". For example, RowHeightProperty gives the name RowHeight. Then
					// GetRowHeight with one parameter is required, and SetRowHeight with two is
					// optional, so setMethod may stay null and the property is read-only.
					if (field.FieldType == typeof(DependencyProperty) && fieldName.EndsWith("Property", StringComparison.Ordinal))
					{
						// The method list is fetched once, and only when the first qualifying
						// field appears.
						if (methods == null)
							methods = proxyType._targetType.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.InvokeMethod);

						string name = field.Name.Substring(0, fieldName.Length - "Property".Length);

						MethodInfo getMethod = null;
						var getter = "Get" + name;
						for (int j = 0; j < methods.Length; j++)
						{
							var method = methods[j];
							if (method.Name == getter && method.GetParameters().Length == 1)
							{
								getMethod = method;
								break;
							}
						}

						if (getMethod != null)
						{
							MethodInfo setMethod = null;
							var setter = "Set" + name;
							for (int j = 0; j < methods.Length; j++)
							{
								var method = methods[j];
								if (method.Name == setter && method.GetParameters().Length == 2)
								{
									setMethod = method;
									break;
								}
							}

							var fieldValue = (DependencyProperty)field.GetValue(null);
							var propertyType = DataTypeCatalog.GetDataType(getMethod.ReturnType, true);
							// The extension property is closed over the proxy instance type and
							// the getter's return type, and its data type comes from that return
							// type.
							var genType = extensionType.MakeGenericType(proxyType.InstanceType, getMethod.ReturnType);
							var property = (IDataProxyExtensionProperty)Activator.CreateInstance(genType);
							property.Initialize(type, name, fieldValue, getMethod, setMethod, propertyType);
							collection.Add(property as DataProperty);
						}
					}
				}
			}
		}
		#endregion LoadExtensionProperties

		#region LoadInstanceProperties
		private static void LoadInstanceProperties(DataType type, DataCollection<DataMember> collection)
		{
			var proxyType = (DataProxyType)type;

			// Public instance properties, including inherited ones, in the order reflection
			// returns them.
			PropertyInfo[] properties = proxyType._targetType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty);
			if (properties.Length > 0)
			{
				Type attrType = proxyType._targetType.IsValueType ? typeof(DataProxyPropertyValueType<,>) : typeof(DataProxyPropertyReferenceType<,>);

				for (int i = 0; i < properties.Length; i++)
				{
					var property = properties[i];
					DataProperty propertyObj = null;

					if (proxyType._generatedProperties != null)
					{
						// The first generated property with the same name is used.
						for (int j = 0; j < proxyType._generatedProperties.Length; j++)
						{
							if (proxyType._generatedProperties[j].Name == property.Name)
							{
								propertyObj = proxyType._generatedProperties[j];
								break;
							}
						}
					}

					if (propertyObj == null)
					{
						// With no generated match, the property object is built by reflection,
						// closed over the target type and the property type, and given the
						// catalog's data type for that property type.
						var genType = attrType.MakeGenericType(proxyType._targetType, property.PropertyType);
						var member = (IDataProxyMemberProperty)Activator.CreateInstance(genType);

						DataType memberType = DataTypeCatalog.GetDataType(property.PropertyType, true);
						member.Initialize(type, property, memberType);
						propertyObj = member as DataProperty;
					}

					collection.Add(propertyObj);
				}
			}

			// Released after the first load; SetGeneratedProperties must run before this point.
			proxyType._generatedProperties = null;
		}
		#endregion LoadInstanceProperties

		#region LoadMembers
		private static void LoadMembers(DataType type, DataCollection<DataMember> collection)
		{
			// Instance properties come before extension properties in the member collection.
			LoadInstanceProperties(type, collection);
			LoadExtensionProperties(type, collection);
		}
		#endregion LoadMembers

		#region CreateCollectionInstance
		private static object CreateCollectionInstance<T>(DataType type) where T : IList
		{
			// T needs a public parameterless constructor. The true flag marks a proxy over a new
			// instance, while CreateCollectionInstanceFromValue passes false for a wrapped value.
			return new DataProxyCollection<T>((T)Activator.CreateInstance(typeof(T)), (DataProxyType)type, true);
		}
		#endregion CreateCollectionInstance

		#region CreateCollectionInstanceFromValue
		private static IDataProxy CreateCollectionInstanceFromValue<T>(DataProxyType type, object value) where T : IList
		{
			return new DataProxyCollection<T>((T)value, type, false);
		}
		#endregion CreateCollectionInstanceFromValue

		#endregion Private Methods

		#region DataObjectProxyTypeBuilder
		/// <summary>
		/// The non-generic base lets Create call Build on a builder made through MakeGenericType
		/// without knowing T.
		/// </summary>
		private abstract class DataObjectProxyTypeBuilder
		{
			public abstract DataProxyType Build(int generatedPropertyCount);
		}
		#endregion DataObjectProxyTypeBuilder

		#region DataObjectProxyTypeBuilder<T>
		private class DataObjectProxyTypeBuilder<T> : DataObjectProxyTypeBuilder
		{
			public override DataProxyType Build(int generatedPropertyCount)
			{
				// The new-instance factory creates a T through Activator and flags it true; the
				// from-value factory casts the given value to T and flags it false.
				return new DataProxyType(typeof(T), typeof(DataObjectProxy<T>),
					t => new DataObjectProxy<T>((DataProxyType)t, (T)Activator.CreateInstance(typeof(T)), true),
					(t, v) => new DataObjectProxy<T>(t, (T)v, false),
					generatedPropertyCount);
			}
		}
		#endregion DataObjectProxyTypeBuilder<T>

		#region DataObjectProxyCollectionTypeBuilder<T>
		private class DataObjectProxyCollectionTypeBuilder<T> : DataObjectProxyTypeBuilder where T : IList
		{
			public override DataProxyType Build(int generatedPropertyCount)
			{
				// Produces a DataProxyCollectionType, so ItemType and IsCollection come from the
				// collection subclass.
				return new DataProxyCollectionType(typeof(T), typeof(DataProxyCollection<T>),
					CreateCollectionInstance<T>,
					CreateCollectionInstanceFromValue<T>,
					generatedPropertyCount);
			}
		}
		#endregion DataObjectProxyCollectionTypeBuilder<T>
	}
}
