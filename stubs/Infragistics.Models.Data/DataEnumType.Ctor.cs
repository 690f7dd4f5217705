// The constructor of DataEnumType that its callers (DataProxyEnumType, DataPrimitiveEnumType and the
// generated enum types) use but no file of the first commit holds.
using System;

namespace Infragistics.Models.Data
{
	public partial class DataEnumType
	{
		public DataEnumType(string ns, string name, Type instanceType, Func<DataType, object> createInstanceFunc, bool flags)
			: base(ns, name, DataTypeKind.PrimitiveType, instanceType, null, null, createInstanceFunc, null,
				flags ? (Serialization.DataSerializer)DataEnumFlagsSerializer.Instance : DataEnumSerializer.Instance)
		{
			_flags = flags;
		}
	}
}
