using System;
using System.CodeDom.Compiler;
using System.Linq;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Serialization;

namespace Infragistics.Reports
{
	// A class for accessing SQL-based data.
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class SqlDataSource : DataSource
	{
		// The cached value of property DisplayConnectionString
		private string _displayConnectionString;

		// The cached value of property ConnectionName
		private string _connectionName;

		// The cached value of property ConnectionString
		private string _connectionString;

		// The cached value of property DataProvider
		private string _dataProvider;

		// The cached value of property ConnectionLocation
		private ConnectionLocation _connectionLocation;

		// The cached value of property Query
		private Query _query;

		// Called when we need to determine if this data source configuration differs from the saved configuration.
		internal override bool Unchanged(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			SqlDataSource other = obj as SqlDataSource;
			if ((object)other == null)
			{
				return false;
			}
			var unchanged = Name.Equals(other.Name, StringComparison.InvariantCulture);
			unchanged &= ConnectionLocation.Equals(other.ConnectionLocation);
			unchanged &= ConnectionName.Equals(other.ConnectionName, StringComparison.Ordinal);
			unchanged &= ConnectionString.Equals(other.ConnectionString, StringComparison.Ordinal);
			unchanged &= DataProvider.Equals(other.DataProvider, StringComparison.Ordinal);
			unchanged &= DisplayConnectionString.Equals(other.DisplayConnectionString, StringComparison.Ordinal);
			unchanged &= Query.Unchanged(other.Query);
			unchanged &= Parameters.SequenceEqual(other.Parameters, new DataSourceParameterComparer());
			unchanged &= Fields.SequenceEqual(other.Fields, new FieldComparer());
			return unchanged;
		}

		// Creates a copy of this instance.
		internal SqlDataSource Clone()
		{
			var dataSource = new SqlDataSource
			{
				Name = Name,
				ConnectionLocation = ConnectionLocation,
				ConnectionName = ConnectionName,
				ConnectionString = ConnectionString,
				DataProvider = DataProvider,
				DisplayConnectionString = DisplayConnectionString,
				Query = Query.Clone()
			};
			foreach (var parameter in Parameters)
			{
				dataSource.Parameters.Add(parameter.Clone());
			}
			foreach (var field in Fields)
			{
				dataSource.Fields.Add(field.Clone());
			}
			return dataSource;
		}

		// Initializes a new instance.
		public SqlDataSource()
		{
			this.Initialize();
		}

		// Declares the member properties and methods for the type.
		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Capacity = 6;
			collection.Add(DisplayConnectionStringProperty);
			collection.Add(ConnectionNameProperty);
			collection.Add(ConnectionStringProperty);
			collection.Add(DataProviderProperty);
			collection.Add(ConnectionLocationProperty);
			collection.Add(QueryProperty);
		}

		// Retrieves the Infragistics.Reports.SqlDataSource data type instance.
		public override DataType GetDataType()
		{
			return DataTypeInstance;
		}

		// Saves the state of the object to the specified writer.
		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteString(DisplayConnectionStringProperty, _displayConnectionString);
			writer.WriteString(ConnectionNameProperty, _connectionName);
			writer.WriteString(ConnectionStringProperty, _connectionString);
			writer.WriteString(DataProviderProperty, _dataProvider);
			writer.WriteEnum(ConnectionLocationProperty, (int)_connectionLocation, ConnectionLocationDataType.Instance.Flags);
			writer.WriteDataObject(QueryProperty, _query);
			base.WriteValues(writer);
		}

		// Called when a property value is requested.
		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			switch (prop.Name.Length)
			{
				case 16:
					if ((prop == ConnectionStringProperty))
					{
						return this.ConnectionString;
					}
					return base.GetValue(prop, createDefaultInstance);
				case 12:
					if ((prop == DataProviderProperty))
					{
						return this.DataProvider;
					}
					return base.GetValue(prop, createDefaultInstance);
				case 23:
					if ((prop == DisplayConnectionStringProperty))
					{
						return this.DisplayConnectionString;
					}
					return base.GetValue(prop, createDefaultInstance);
				case 5:
					if ((prop == QueryProperty))
					{
						return this.Query;
					}
					return base.GetValue(prop, createDefaultInstance);
				case 14:
					if ((prop == ConnectionNameProperty))
					{
						return this.ConnectionName;
					}
					return base.GetValue(prop, createDefaultInstance);
				case 18:
					if ((prop == ConnectionLocationProperty))
					{
						return this.ConnectionLocation;
					}
					return base.GetValue(prop, createDefaultInstance);
			}
			return base.GetValue(prop, createDefaultInstance);
		}

		// Called when a property value is assigned.
		protected override void SetValue(DataProperty prop, object value)
		{
			switch (prop.Name.Length)
			{
				case 16:
					if ((prop == ConnectionStringProperty))
					{
						this.ConnectionString = ((string)(value));
						return;
					}
					base.SetValue(prop, value);
					return;
				case 12:
					if ((prop == DataProviderProperty))
					{
						this.DataProvider = ((string)(value));
						return;
					}
					base.SetValue(prop, value);
					return;
				case 23:
					if ((prop == DisplayConnectionStringProperty))
					{
						this.DisplayConnectionString = ((string)(value));
						return;
					}
					base.SetValue(prop, value);
					return;
				case 5:
					if ((prop == QueryProperty))
					{
						this.Query = ((Query)(value));
						return;
					}
					base.SetValue(prop, value);
					return;
				case 14:
					if ((prop == ConnectionNameProperty))
					{
						this.ConnectionName = ((string)(value));
						return;
					}
					base.SetValue(prop, value);
					return;
				case 18:
					if ((prop == ConnectionLocationProperty))
					{
						this.ConnectionLocation = ((ConnectionLocation)(value));
						return;
					}
					base.SetValue(prop, value);
					return;
			}
			base.SetValue(prop, value);
		}

		// Initializes properties to default values.
		private void Initialize()
		{
			this.DisplayConnectionString = string.Empty;
			this.ConnectionName = string.Empty;
			this.ConnectionString = string.Empty;
			this.DataProvider = string.Empty;
		}

		public string DisplayConnectionString
		{
			get
			{
				return _displayConnectionString;
			}
			set
			{
				if (_displayConnectionString != value)
				{
					DataObjectImpl.ValidateStringValue(value, "DisplayConnectionString");
					DataObjectImpl.SetValue<string>(this, DisplayConnectionStringProperty, value, null, ref _displayConnectionString);
				}
			}
		}

		public string ConnectionName
		{
			get
			{
				return _connectionName;
			}
			set
			{
				if (_connectionName != value)
				{
					DataObjectImpl.ValidateStringValue(value, "ConnectionName");
					DataObjectImpl.SetValue<string>(this, ConnectionNameProperty, value, null, ref _connectionName);
				}
			}
		}

		public string ConnectionString
		{
			get
			{
				return _connectionString;
			}
			set
			{
				if (_connectionString != value)
				{
					DataObjectImpl.ValidateStringValue(value, "ConnectionString");
					DataObjectImpl.SetValue<string>(this, ConnectionStringProperty, value, null, ref _connectionString);
				}
			}
		}

		public string DataProvider
		{
			get
			{
				return _dataProvider;
			}
			set
			{
				if (_dataProvider != value)
				{
					DataObjectImpl.ValidateStringValue(value, "DataProvider");
					DataObjectImpl.SetValue<string>(this, DataProviderProperty, value, null, ref _dataProvider);
				}
			}
		}

		public ConnectionLocation ConnectionLocation
		{
			get
			{
				return _connectionLocation;
			}
			set
			{
				if (_connectionLocation != value)
				{
					DataObjectImpl.SetValue<ConnectionLocation>(this, ConnectionLocationProperty, value, null, ref _connectionLocation);
				}
			}
		}

		public Query Query
		{
			get
			{
				return _query;
			}
			set
			{
				if ((object)_query != (object)value)
				{
					DataObjectImpl.SetDataObjectValue<Query>(this, QueryProperty, value, null, ref _query);
				}
			}
		}

		public static readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "SqlDataSource", DataTypeKind.Class, typeof(SqlDataSource), typeof(DataSource), null, t => new SqlDataSource(), LoadTypeMembers, null);
		public static readonly DataProperty DisplayConnectionStringProperty = DataProperty.Create(DataTypeInstance, "DisplayConnectionString", typeof(string), string.Empty, DataPropertyFlags.None);
		public static readonly DataProperty ConnectionNameProperty = DataProperty.Create(DataTypeInstance, "ConnectionName", typeof(string), string.Empty, DataPropertyFlags.None);
		public static readonly DataProperty ConnectionStringProperty = DataProperty.Create(DataTypeInstance, "ConnectionString", typeof(string), string.Empty, DataPropertyFlags.None);
		public static readonly DataProperty DataProviderProperty = DataProperty.Create(DataTypeInstance, "DataProvider", typeof(string), string.Empty, DataPropertyFlags.None);
		public static readonly DataProperty ConnectionLocationProperty = DataProperty.Create(DataTypeInstance, "ConnectionLocation", ConnectionLocationDataType.Instance, 0, DataPropertyFlags.None);
		public static readonly DataProperty QueryProperty = DataProperty.Create(DataTypeInstance, "Query", typeof(Query), null, DataPropertyFlags.None);
	}

	// Describes broad categories of report content.
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class SummarySection : SectionBase
	{
		// Initializes a new instance.
		public SummarySection()
		{
		}

		// Retrieves the Infragistics.Reports.SummarySection data type instance.
		public override DataType GetDataType()
		{
			return DataTypeInstance;
		}

		public static readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "SummarySection", DataTypeKind.Class, typeof(SummarySection), typeof(SectionBase), null, t => new SummarySection(), null, null);
	}

	// Describes broad categories of report content.
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class SummaryFooterSection : SummarySection
	{
		// Initializes a new instance.
		public SummaryFooterSection()
		{
		}

		// Retrieves the Infragistics.Reports.SummaryFooterSection data type instance.
		public override DataType GetDataType()
		{
			return DataTypeInstance;
		}

		public static readonly new DataType DataTypeInstance = new DataType("Infragistics.Reports", "SummaryFooterSection", DataTypeKind.Class, typeof(SummaryFooterSection), typeof(SummarySection), null, t => new SummaryFooterSection(), null, null);
	}

	// Describes broad categories of report content.
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class SummaryHeaderSection : SummarySection
	{
		// Initializes a new instance.
		public SummaryHeaderSection()
		{
		}

		// Retrieves the Infragistics.Reports.SummaryHeaderSection data type instance.
		public override DataType GetDataType()
		{
			return DataTypeInstance;
		}

		public static readonly new DataType DataTypeInstance = new DataType("Infragistics.Reports", "SummaryHeaderSection", DataTypeKind.Class, typeof(SummaryHeaderSection), typeof(SummarySection), null, t => new SummaryHeaderSection(), null, null);
	}
}
