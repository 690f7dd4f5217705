using System;

using Infragistics.Models.Data.Serialization;


namespace Infragistics.Models.Data
{
	/// <summary>
	/// For internal use only. Do not use directly.
	/// </summary>
	[CLSCompliant( false )]
	public class DataPrimitiveTypeSerializer : DataSerializer
	{
		/// <summary>
		/// Converts the specified string into a value of the specified type using the serializer of the data type instance.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public override object ObjectFromString( DataType type, string value )
		{
			return DataType.DataTypeInstance.Serializer.ObjectFromString( type, value );
		}

		/// <summary>
		/// Returns the value of the specified <see cref="DataPrimitiveType"/> as a string.
		/// </summary>
		/// <returns></returns>
		///
		/// <exception cref="ArgumentException"/>
		public override string ObjectToString( DataType type, object obj )
		{
			return DataType.DataTypeInstance.Serializer.ObjectToString( type, obj );
		}

		/// <summary>
		/// Converts the specified string into a value of the specified type using the serializer of the data type instance.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="value"></param>
		/// <param name="context"></param>
		/// <returns></returns>
		public override object ObjectFromString( DataType type, string value, IDataSerializationContext context )
		{
			return DataType.DataTypeInstance.Serializer.ObjectFromString( type, value, context );
		}

		/// <summary>
		/// Returns the value of the specified <see cref="DataPrimitiveType"/> as a string.
		/// </summary>
		/// <returns></returns>
		/// 
		/// <exception cref="ArgumentException"/>
		public override string ObjectToString( DataType type, object obj, IDataSerializationContext context )
		{
			return DataType.DataTypeInstance.Serializer.ObjectToString( type, obj, context );
		}
	} 
}
