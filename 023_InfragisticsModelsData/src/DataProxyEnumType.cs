using System;
using System.Globalization;
using System.Reflection;

namespace Infragistics.Models.Data
{
	/// <summary>
	/// Data proxy enum type class.
	/// </summary>
	public class DataProxyEnumType : DataEnumType
	{
		/// <summary>
		/// Data proxy enum type constructor.
		/// </summary>
		/// <param name="ns">Specifies the namespace.</param>
		/// <param name="name">Specifies the name.</param>
		/// <param name="instanceType">Specifies the instance type.</param>
		/// <param name="createInstanceFunc">Specifies the creaate instance function.</param>
		/// <param name="flags">Specifies the Flags attribute.</param>
		private DataProxyEnumType(string ns, string name, Type instanceType, Func<DataType, object> createInstanceFunc, bool flags) : base(ns, name, instanceType, createInstanceFunc, flags)
		{
			// The flag is passed to the base constructor and also assigned here.
			this.Flags = flags;
		}

		#region IsProxy
		/// <summary>
		/// Gets if the type is a proxy type.
		/// </summary>
		public override bool IsProxy
		{
			get { return true; }
		}
		#endregion IsProxy

		#region Methods

		/// <summary>
		/// Creates a new proxy enum type.
		/// </summary>
		/// <param name="type">Specifies the type.</param>
		public static DataProxyEnumType Create(Type type)
		{
			object[] attrs = type.GetCustomAttributes(typeof(FlagsAttribute), false);
			bool flags = attrs != null && attrs.Length > 0;
			// The instance factory returns a boxed int 0, not a value of the enum type itself.
			return new DataProxyEnumType(type.Namespace, type.Name, type, t => 0, flags);
		}

		/// <summary>
		/// On load values.
		/// </summary>
		/// <param name="collection">Specifies the collection.</param>
		protected override void OnLoadValues(DataCollection<DataEnumValue> collection)
		{
			// The parameterless GetFields returns public static and instance fields. For an enum
			// this is the literals plus value__, which is special-name and so filtered out below.
			FieldInfo[] fields = this.InstanceType.GetFields();
			for (int i = 0; i < fields.Length; i++)
			{
				FieldInfo field = fields[i];
				if (!field.IsSpecialName)
				{
					DataEnumValue enumValue = new DataEnumValue
					{
						Name = field.Name,
						Value = Convert.ToInt32(field.GetValue(this.InstanceType), CultureInfo.InvariantCulture)
					};
					this.Values.Add(enumValue);
				}
			}
		}
		#endregion Methods
	}
}
