using System;
using System.Collections.Generic;

namespace Infragistics.Models.Data
{
	/// <summary>
	/// Data proxy collection type class.
	/// </summary>
	public class DataProxyCollectionType : DataProxyType
	{
		private DataType _itemType;

		/// <summary>
		/// Basic data proxy collection type constructor.
		/// </summary>
		/// <param name="type">Specifies the type of the proxy.</param>
		/// <param name="instanceType">Specifies the instance type of proxy.</param>
		/// <param name="createInstanceFunc">Specifies the create instance function.</param>
		/// <param name="createInstanceFromValueFunc">Specifies the create instance from value function.</param>
		/// <param name="generatedPropertyCount">Specifies the generated property count.</param>
		internal DataProxyCollectionType(Type type, Type instanceType, Func<DataType, object> createInstanceFunc, Func<DataProxyType, object, IDataProxy> createInstanceFromValueFunc, int generatedPropertyCount) :
			base(type, instanceType, createInstanceFunc, createInstanceFromValueFunc, generatedPropertyCount)
		{
		}

		#region Properties

		#region ItemType
		/// <summary>
		/// Gets the type of items.
		/// </summary>
		public override DataType ItemType
		{
			// Computed once and cached. For a type that implements no
			// ICollection<T>, it falls back to Object.
			get
			{
				if (_itemType == null)
				{
					_itemType = DataBuiltInTypes.Object;
					var intfs = TargetType.GetInterfaces();
					for (int i = 0; i < intfs.Length; i++)
					{
						// No break here, so if more than one ICollection<T> is implemented,
						// the last one in interface order wins.
						if (intfs[i].IsGenericType && intfs[i].GetGenericTypeDefinition() == typeof(ICollection<>))
						{
							_itemType = DataTypeCatalog.GetDataType(intfs[i].GetGenericArguments()[0], true);
						}
					}
				}

				return _itemType;
			}
		}
		#endregion ItemType


		#region IsCollection
		/// <summary>
		/// Gets whether the type is a collection.
		/// </summary>
		public override bool IsCollection
		{
			get { return true; }
		}
		#endregion IsCollection
		#endregion Properties
	}
}
