// Written for the missing contracts of this assembly (Infragistics.Controls.DataSource): the data-source,
// provider, notifier, execution-context and schema interfaces, and the schema-changed delegate and args
// that BaseDataSource, LocalDataSource and their engine (Implementation/) use.
using System;
using System.Collections;

namespace Infragistics.Controls.DataSource
{
	/// <summary>
	/// Receives item change notifications: set, clear, insert and remove.
	/// </summary>
	public interface ISupportsDataChangeNotifications
	{
		void NotifySetItem(int index, object oldItem, object newItem);
		void NotifyClearItems();
		void NotifyInsertItem(int index, object newItem);
		void NotifyRemoveItem(int index, object oldItem);
	}

	/// <summary>
	/// Told by a data source about changes of its items.
	/// </summary>
	public interface IDataSourceUpdateNotifier : ISupportsDataChangeNotifications
	{
	}

	/// <summary>
	/// Told by a data provider about changes of its items; the data source hands it to its provider.
	/// </summary>
	public interface IDataSourceDataProviderUpdateNotifier : ISupportsDataChangeNotifications
	{
	}

	/// <summary>
	/// Runs the actions of a data source and its provider on the thread they belong to.
	/// </summary>
	public interface IDataSourceExecutionContext
	{
		/// <summary>Runs the action now when on the right thread, else as soon as possible there.</summary>
		void Execute(Action action);

		/// <summary>Runs the action later, after what is already queued.</summary>
		void EnqueueAction(Action action);
	}

	/// <summary>
	/// Describes the data items of a data source.
	/// </summary>
	public interface IDataSourceSchema
	{
		/// <summary>The names of the item properties.</summary>
		string[] PropertyNames { get; }

		/// <summary>The names of the properties that make up the primary key, or null.</summary>
		string[] PrimaryKey { get; }
	}

	/// <summary>
	/// A data source whose count of items is known.
	/// </summary>
	public interface IDataSourceSupportsCount
	{
		int ActualCount { get; }
	}

	/// <summary>
	/// A data source whose items are reached by index.
	/// </summary>
	public interface IDataSourceSupportsIndexedAccess
	{
		object GetItemAtIndex(int index);
		object GetItemPropertyAtIndex(int index, string valueName);
		bool IsPlaceholderItem(int index);
	}

	/// <summary>
	/// Describes a section of the data of a data source.
	/// </summary>
	public interface ISectionInformation
	{
	}

	/// <summary>
	/// A data source: its schema, its refresh queue and its lookups.
	/// </summary>
	public interface IDataSource
	{
		IDataSourceSchema ActualSchema { get; }
		IDataSourceExecutionContext ExecutionContext { get; set; }
		IDataSourceUpdateNotifier UpdateNotifier { get; set; }
		bool DeferAutoRefresh { get; set; }
		string[] PrimaryKey { get; set; }
		string[] ActualPrimaryKey { get; }
		SortDescriptionCollection SortDescriptions { get; }
		FilterExpressionCollection FilterExpressions { get; }
		event DataSourceSchemaChangedHandler SchemaChanged;
		void QueueAutoRefresh();
		void FlushAutoRefresh();
		void Refresh();
		object GetItemProperty(object item, string propertyName);
		int IndexOfItem(object item);
		int IndexOfKey(object[] key);
	}

	/// <summary>
	/// The object that reads the data behind a data source.
	/// </summary>
	public interface IDataSourceDataProvider
	{
		IDataSourceSchema ActualSchema { get; }
		int ActualCount { get; }
		IDataSourceDataProviderUpdateNotifier UpdateNotifier { get; set; }
		IDataSourceExecutionContext ExecutionContext { get; set; }
		bool DeferAutoRefresh { get; set; }
		string[] PropertiesRequested { get; set; }
		bool NotifyUsingSourceIndexes { get; }
		SortDescriptionCollection SortDescriptions { get; }
		FilterExpressionCollection FilterExpressions { get; }
		event EventHandler<DataSourceDataProviderSchemaChangedEventArgs> SchemaChanged;
		object GetItemValue(object item, string valueName);
		void NotifySetItem(int index, object oldItem, object newItem);
		void NotifyClearItems();
		void NotifyInsertItem(int index, object newItem);
		void NotifyRemoveItem(int index, object oldItem);
		void QueueAutoRefresh();
		void FlushAutoRefresh();
		void Refresh();
	}

	/// <summary>
	/// A data provider over a local collection of items.
	/// </summary>
	public interface IDataSourceLocalDataProvider : IDataSourceDataProvider
	{
		IEnumerable ItemsSource { get; set; }
		object GetItemAtIndex(int index);
		int IndexOfItem(object item);
	}

	/// <summary>
	/// The public object that stands for a data source engine.
	/// </summary>
	public interface IExternalDataSource
	{
	}

	/// <summary>
	/// The public object that stands for a local data source engine.
	/// </summary>
	public interface IExternalLocalDataSource
	{
		IDataSourceLocalDataProvider ResolveDataProvider();
	}

	/// <summary>
	/// Handles the SchemaChanged event of a data source.
	/// </summary>
	public delegate void DataSourceSchemaChangedHandler(object sender, DataSourceSchemaChangedEventArgs args);

	/// <summary>
	/// The new schema and count of a data source.
	/// </summary>
	public class DataSourceSchemaChangedEventArgs : EventArgs
	{
		public DataSourceSchemaChangedEventArgs(IDataSourceSchema schema, int count)
		{
			this.Schema = schema;
			this.Count = count;
		}

		public IDataSourceSchema Schema { get; private set; }

		public int Count { get; private set; }
	}

	/// <summary>
	/// The new schema and count of a data provider.
	/// </summary>
	public class DataSourceDataProviderSchemaChangedEventArgs : EventArgs
	{
		public DataSourceDataProviderSchemaChangedEventArgs(IDataSourceSchema schema, int count)
		{
			this.Schema = schema;
			this.Count = count;
		}

		public IDataSourceSchema Schema { get; private set; }

		public int Count { get; private set; }
	}
}
