using System;

namespace Infragistics.Models.Data.Serialization 
{
	[global::System.CodeDom.Compiler.GeneratedCode( "Infragistics.Models.Data.Language", "1.0.0.0" )]
	public class SerializationMetadata : DataObject
	{
		#region Type Information
		#region GetDataType
		public override DataType GetDataType()
		{
			// This returns the same static DataType for every instance.
			return DataTypeInstance;
		}
		#endregion //GetDataType

		#region DataTypeInstance
		/// <summary>
		/// Gets the metadata about the <see cref="SerializationMetadata"/> type.
		/// </summary>
		public readonly static DataType DataTypeInstance = new DataType(				"Infragistics.Models.Data.Serialization", "SerializationMetadata", DataTypeKind.CompositeType, typeof(SerializationMetadata), typeof(DataObject), null, ( DataType t ) => new SerializationMetadata(), LoadTypeMembers, null );
		#endregion //DataTypeInstance
		#region LoadTypeMembers
		/// <summary>
		/// Loads the collection containing metadata about each property in the type.
		/// </summary>
		/// <param name="type">The metadata about the SerializationMetadata type.</param>
		/// <param name="collection">
		/// The collection that needs to have the <see cref="DataMember"/> instances added to it.
		/// </param>
		private static void LoadTypeMembers( DataType type, DataCollection<DataMember> collection )
		{
			// This type has exactly one data member, so the capacity matches the single Add below.
			collection.Capacity = 1;

			collection.Add( ContentProperty );

		}
		#endregion //LoadTypeMembers
		#endregion //Type Information

		#region Constructor
		/// <summary>
		/// Instantiates a new instance of the <see cref="SerializationMetadata"/> type.
		/// </summary>
		public SerializationMetadata()
		{
			this.Initialize();
		}
		#endregion //Constructor

		#region Properties

		#region Public Properties
		#region Content
		private string _content;

		/// <seealso cref="ContentProperty"/>
		public string Content
		{
			get
			{
				return _content;
			}
			set
			{
				// Assigning an equal value does nothing, so no validation and no change
				// notification happen.
				if ( _content != value )
				{
					DataObjectImpl.ValidateStringValue( value, "Content" );
					DataObjectImpl.SetValue( this, ContentProperty, value, (Action<string, string>)null, ref _content );
				}
			}
		}

		/// <summary>
		/// Identifies the <see cref="Content"/> <see cref="DataProperty"/>.
		/// </summary>
		/// <seealso cref="Content"/>
		public static readonly DataProperty ContentProperty = DataProperty.Create( DataTypeInstance, "Content", typeof(string), string.Empty, DataPropertyFlags.None );
		#endregion //Content
		#endregion //Public Properties
		#endregion //Properties

		#region Data Object Overrides
		#region WriteValues
		protected override void WriteValues( IDataPropertyWriter writer )
		{
			writer.WriteString( ContentProperty, _content );


			base.WriteValues( writer );
		}
		#endregion //WriteValues
		#region GetValue
		protected override object GetValue( DataProperty prop, bool createDefaultInstance )
		{
			// The switch on name length is a quick pre-filter; "Content" has 7 characters, and the
			// reference comparison makes the final decision.
			switch ( prop.Name.Length )
			{
				case 7:
					if ( prop == ContentProperty )
						return this.Content;
					break;


			}

			// Any property not matched above is handled by the base class.
			return base.GetValue( prop, createDefaultInstance );
		}
		#endregion //GetValue

		#region SetValue
		protected override void SetValue( DataProperty prop, object value )
		{
			switch ( prop.Name.Length )
			{
				case 7:
					// A cast to string fails for values of any other type.
					if ( prop == ContentProperty )
						this.Content = (string)value;
					else
						goto default;
					break;


				default:
					base.SetValue( prop, value );
					break;
			}
		}
		#endregion //SetValue
		#endregion //Data Object Overrides

		#region Methods

		#region Public Methods
		#endregion //Public Methods

		#region Private Methods
		#region Initialization 
		/// <summary>
		/// Initializes the <see cref="SerializationMetadata"/> type.
		/// </summary>
		private void Initialize()
		{
			// This runs through the property setter, so a new instance starts with an empty string
			// rather than null.
			this.Content = string.Empty;

		}
		#endregion //Initialization 
		#endregion //Private Methods
		#endregion //Methods
	}
}
