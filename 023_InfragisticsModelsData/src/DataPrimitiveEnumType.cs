using System;
using System.Globalization;
using System.Reflection;


namespace Infragistics.Models.Data
{
	#region DataPrimitiveEnumType<T> Class

	/// <summary> 
	/// A <see cref="DataType"/> that represents enum data types. Will automatically read in
	/// values of an enum type and create <see cref="DataEnumValue"/>s for each value.
	///</summary>
	///<remarks>
	///<para class="body">
	///<b>Remarks:</b> This type will use the System.Converter class to convert the Enum value
	///into an integer value.  This class is used to automatically create a DataType class for 
	///standard enums.  If you need a more complicated enum type, then use the DataEnumType class
	///and provide your own event handler for the LoadValues event.  Because a DataEnumValue provides
	///a Name and an Integer value, your LoadValues event handler can even convert an actual enum into
	///a DataEnumType.
	///</para>
	///</remarks>
	///<example>
	///<para class="body">
	///<b>Example:</b> Given an enum like:
	///</para>
	///<code>
	/// public enum NetworkType
	/// {
	///		Intranet = 0,
	///		Extranet = 1,
	///		Internet = 3,
	/// }
	///	</code>
	/// <para class="body">
	///	To turn the enum into a Data Type, you would need to write code like
	///	</para>
	///<code>
	///		DataType type = new DataPrimitiveEnumType&lt;NetworkType&gt;(@"DataEnums");
	/// 	DataTypeProvider.Default.AddType(type);
	/// </code>
	/// <para class="body">
	///	This would create a new DataType called <i>DataEnums.NetworkType</i>
	///	</para>
	///</example>
	public class DataPrimitiveEnumType<T> : DataEnumType
	{
		#region Constructor

		/// <param name="dataType"> The dataType used to determine the System.Type</param>
		public DataPrimitiveEnumType( Type dataType ) : base( dataType.Namespace, typeof( T ).Name, typeof( T ),
															     new Func<DataType, object>( t => { return Activator.CreateInstance( typeof( T ) ); } ),
																 CheckIsFlags() )
			
        {
		}

		#endregion  // Constructor

		#region Overrides

		/// <summary> Loads in the enum values </summary>
		/// <param name="collection"> The collection passed in to load with the DataEnumValue items</param>
		protected override void OnLoadValues( DataCollection<DataEnumValue> collection )
		{
			// GetFields returns public fields only; for an enum these are the value__ backing
			// field, which IsSpecialName filters out, and the static members.
			FieldInfo[] fieldInfos = InstanceType.GetFields();

			foreach ( FieldInfo fieldInfo in fieldInfos )
			{
				if( !fieldInfo.IsSpecialName )
				{
					DataEnumValue newEnumValue = new DataEnumValue()
					{
						Name = fieldInfo.Name,
						Value = Convert.ToInt32( fieldInfo.GetValue( InstanceType ), System.Globalization.CultureInfo.InvariantCulture ),
					};

					Values.Add( newEnumValue );
				}
			}	
		}

		#endregion // Overrides

		#region Methods

		private static bool CheckIsFlags()
		{
		    // Only a Flags attribute declared directly on T counts.
		    object[] obj = typeof( T ).GetCustomAttributes( typeof( FlagsAttribute ), false );
			return obj.Length > 0;
		}

		#endregion // Methods
	}
	#endregion // DataPrimitiveEnumType<T> Class
}
