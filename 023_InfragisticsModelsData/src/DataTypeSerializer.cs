/*
 * Converts a DataType to its assembly-qualified name and back, resolving names through
 * DataTypeCatalog.GetDataType. Neither method uses its type argument.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Models.Data.Serialization;


namespace Infragistics.Models.Data
{
    [CLSCompliant(false)]
	public class DataTypeSerializer : DataSerializer
	{
		#region Methods
		#region Public

		#region ObjectFromString

		public override object ObjectFromString(DataType type, string value)
		{
			return DataTypeCatalog.GetDataType(value, true, true);
		}
		#endregion //ObjectFromString

		#region ObjectToString

		public override string ObjectToString(DataType type, object obj)
		{
			// Any obj that is not a DataType makes this cast throw InvalidCastException.
			DataType dt = (DataType)obj;
			return dt.AssemblyQualifiedName;
		}

		#endregion //ObjectToString

		#endregion //Public
		#endregion //Methods
	}
}
