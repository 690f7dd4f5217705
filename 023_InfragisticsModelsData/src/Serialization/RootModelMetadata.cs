using System;

namespace Infragistics.Models.Data.Serialization 
{
	[global::System.CodeDom.Compiler.GeneratedCode( "Infragistics.Models.Data.Language", "1.0.0.0" )]
	public class RootModelMetadata : DataObject
	{
		#region Type Information
		#region GetDataType
		public override DataType GetDataType()
		{
			return DataTypeInstance;
		}
		#endregion //GetDataType

		#region DataTypeInstance
		/// <summary>
		/// Gets the metadata about the <see cref="RootModelMetadata"/> type.
		/// </summary>
		public readonly static DataType DataTypeInstance = new DataType(				"Infragistics.Models.Data.Serialization", "RootModelMetadata", DataTypeKind.CompositeType, typeof(RootModelMetadata), typeof(DataObject), null, ( DataType t ) => new RootModelMetadata(), LoadTypeMembers, null );
		#endregion //DataTypeInstance
		#region LoadTypeMembers
		/// <summary>
		/// Loads the collection containing metadata about each property in the type.
		/// </summary>
		/// <param name="type">The metadata about the RootModelMetadata type.</param>
		/// <param name="collection">
		/// The collection that needs to have the <see cref="DataMember"/> instances added to it.
		/// </param>
		private static void LoadTypeMembers( DataType type, DataCollection<DataMember> collection )
		{
			// The two Add calls below set the member order: Version, then Name.
			collection.Capacity = 2;

			collection.Add( VersionProperty );

			collection.Add( NameProperty );

		}
		#endregion //LoadTypeMembers
		#endregion //Type Information

		#region Constructor
		/// <summary>
		/// Instantiates a new instance of the <see cref="RootModelMetadata"/> type.
		/// </summary>
		public RootModelMetadata()
		{
			this.Initialize();
		}
		#endregion //Constructor

		#region Properties
		#region Explicit Properties
		#region Version
		private string _version;

		/// <seealso cref="VersionProperty"/>
		public string Version
		{
			get
			{
				return _version;
			}
			set
			{
				// Assigning an equal value is ignored, so no change notification is raised.
				if ( _version != value )
				{
					DataObjectImpl.ValidateStringValue( value, "Version" );
					DataObjectImpl.SetValue( this, VersionProperty, value, (Action<string, string>)null, ref _version );
				}
			}
		}

		/// <summary>
		/// Identifies the <see cref="Version"/> <see cref="DataProperty"/>.
		/// </summary>
		/// <seealso cref="Version"/>
		public static readonly DataProperty VersionProperty = DataProperty.Create( DataTypeInstance, "Version", typeof(string), string.Empty, DataPropertyFlags.None );
		#endregion //Version

		#region Name
		private string _name;

		/// <seealso cref="NameProperty"/>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				if ( _name != value )
				{
					DataObjectImpl.ValidateStringValue( value, "Name" );
					DataObjectImpl.SetValue( this, NameProperty, value, (Action<string, string>)null, ref _name );
				}
			}
		}

		/// <summary>
		/// Identifies the <see cref="Name"/> <see cref="DataProperty"/>.
		/// </summary>
		/// <seealso cref="Name"/>
		public static readonly DataProperty NameProperty = DataProperty.Create( DataTypeInstance, "Name", typeof(string), string.Empty, DataPropertyFlags.None );
		#endregion //Name		
		#endregion //Explicit Properties
		#endregion //Properties

		#region Data Object Overrides
		#region WriteValues
		protected override void WriteValues( IDataPropertyWriter writer )
		{
			// The values are written in the same order the members are registered, Version then
			// Name.
			writer.WriteString( VersionProperty, _version );

			writer.WriteString( NameProperty, _name );


			base.WriteValues( writer );
		}
		#endregion //WriteValues
		#region GetValue
		protected override object GetValue( DataProperty prop, bool createDefaultInstance )
		{
			// Names are grouped by length: "Version" has 7 characters and "Name" has 4. A new
			// property whose name has the same length needs its own check inside the same case.
			switch ( prop.Name.Length )
			{
				case 7:
					if ( prop == VersionProperty )
						return this.Version;
					break;

				case 4:
					if ( prop == NameProperty )
						return this.Name;
					break;


			}

			return base.GetValue( prop, createDefaultInstance );
		}
		#endregion //GetValue

		#region SetValue
		protected override void SetValue( DataProperty prop, object value )
		{
			switch ( prop.Name.Length )
			{
				case 7:
					if ( prop == VersionProperty )
						this.Version = (string)value;
					else
						goto default;
					break;

				case 4:
					// Any property of length 4 that is not Name goes to the base class through the
					// default case.
					if ( prop == NameProperty )
						this.Name = (string)value;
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
		/// Initializes the <see cref="RootModelMetadata"/> type.
		/// </summary>
		private void Initialize()
		{
			// Both values are set through the setters, so Version and Name are never null after
			// construction.
			this.Version = string.Empty;
			this.Name = string.Empty;

		}
		#endregion //Initialization 
		#endregion //Private Methods
		#endregion //Methods
	}
}
