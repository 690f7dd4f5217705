// Written for the missing DataSourceLocalDataProvider of this assembly: the provider that LocalDataSource
// resolves when no DataProvider is set. It reads a local collection by index, reads item properties through
// TypeDescriptor, builds the schema from the item type and forwards collection changes to its UpdateNotifier.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Infragistics.Controls.DataSource
{
	/// <summary>
	/// Provides the items of a local collection to a data source.
	/// </summary>
	public class DataSourceLocalDataProvider : IDataSourceLocalDataProvider
	{
		private IEnumerable _itemsSource;
		private IList _items;
		private IDataSourceSchema _actualSchema;
		private bool _refreshQueued;
		private readonly SortDescriptionCollection _sortDescriptions = new SortDescriptionCollection();
		private readonly FilterExpressionCollection _filterExpressions = new FilterExpressionCollection();

		public IDataSourceDataProviderUpdateNotifier UpdateNotifier { get; set; }

		public IDataSourceExecutionContext ExecutionContext { get; set; }

		public bool DeferAutoRefresh { get; set; }

		public string[] PropertiesRequested { get; set; }

		/// <summary>
		/// The indexes this provider notifies are the indexes in the items source.
		/// </summary>
		public bool NotifyUsingSourceIndexes
		{
			get { return true; }
		}

		public SortDescriptionCollection SortDescriptions
		{
			get { return _sortDescriptions; }
		}

		public FilterExpressionCollection FilterExpressions
		{
			get { return _filterExpressions; }
		}

		public event EventHandler<DataSourceDataProviderSchemaChangedEventArgs> SchemaChanged;

		public IDataSourceSchema ActualSchema
		{
			get { return _actualSchema; }
		}

		public int ActualCount
		{
			get { return _items == null ? 0 : _items.Count; }
		}

		/// <summary>
		/// Gets or sets the collection of items. A collection that is not an IList is read into a list, again on
		/// each of its changes.
		/// </summary>
		public IEnumerable ItemsSource
		{
			get
			{
				return _itemsSource;
			}
			set
			{
				INotifyCollectionChanged oldSource = _itemsSource as INotifyCollectionChanged;
				if (oldSource != null)
				{
					oldSource.CollectionChanged -= this.ItemsSource_CollectionChanged;
				}

				_itemsSource = value;
				this.ReadItems();

				INotifyCollectionChanged newSource = _itemsSource as INotifyCollectionChanged;
				if (newSource != null)
				{
					newSource.CollectionChanged += this.ItemsSource_CollectionChanged;
				}

				this.QueueAutoRefresh();
			}
		}

		private void ReadItems()
		{
			_items = _itemsSource as IList;
			if (_items == null && _itemsSource != null)
			{
				_items = new ArrayList(_itemsSource.Cast<object>().ToArray());
			}
		}

		public object GetItemAtIndex(int index)
		{
			if (_items == null || index < 0 || index >= _items.Count)
			{
				return null;
			}

			return _items[index];
		}

		public int IndexOfItem(object item)
		{
			return _items == null ? -1 : _items.IndexOf(item);
		}

		public object GetItemValue(object item, string valueName)
		{
			if (item == null || valueName == null)
			{
				return null;
			}

			PropertyDescriptor property = TypeDescriptor.GetProperties(item)[valueName];
			return property == null ? null : property.GetValue(item);
		}

		private void ItemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (!(_itemsSource is IList))
			{
				this.ReadItems();
			}

			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					for (int i = 0; i < e.NewItems.Count; i++)
					{
						this.NotifyInsertItem(e.NewStartingIndex + i, e.NewItems[i]);
					}
					break;
				case NotifyCollectionChangedAction.Remove:
					for (int i = 0; i < e.OldItems.Count; i++)
					{
						this.NotifyRemoveItem(e.OldStartingIndex, e.OldItems[i]);
					}
					break;
				case NotifyCollectionChangedAction.Replace:
					for (int i = 0; i < e.NewItems.Count; i++)
					{
						this.NotifySetItem(e.NewStartingIndex + i, e.OldItems[i], e.NewItems[i]);
					}
					break;
				case NotifyCollectionChangedAction.Move:
					for (int i = 0; i < e.OldItems.Count; i++)
					{
						this.NotifyRemoveItem(e.OldStartingIndex, e.OldItems[i]);
						this.NotifyInsertItem(e.NewStartingIndex + i, e.OldItems[i]);
					}
					break;
				default:
					this.NotifyClearItems();
					break;
			}

			// The first items of a list whose item type is not known give the schema.
			if (_actualSchema == null || e.Action == NotifyCollectionChangedAction.Reset)
			{
				this.QueueAutoRefresh();
			}
		}

		public void NotifySetItem(int index, object oldItem, object newItem)
		{
			if (this.UpdateNotifier != null)
			{
				this.UpdateNotifier.NotifySetItem(index, oldItem, newItem);
			}
		}

		public void NotifyClearItems()
		{
			if (this.UpdateNotifier != null)
			{
				this.UpdateNotifier.NotifyClearItems();
			}
		}

		public void NotifyInsertItem(int index, object newItem)
		{
			if (this.UpdateNotifier != null)
			{
				this.UpdateNotifier.NotifyInsertItem(index, newItem);
			}
		}

		public void NotifyRemoveItem(int index, object oldItem)
		{
			if (this.UpdateNotifier != null)
			{
				this.UpdateNotifier.NotifyRemoveItem(index, oldItem);
			}
		}

		public void QueueAutoRefresh()
		{
			if (this.DeferAutoRefresh || _refreshQueued || this.ExecutionContext == null)
			{
				return;
			}

			_refreshQueued = true;
			this.ExecutionContext.EnqueueAction(this.DoRefresh);
		}

		private void DoRefresh()
		{
			if (this.DeferAutoRefresh || !_refreshQueued)
			{
				_refreshQueued = false;
				return;
			}

			this.Refresh();
		}

		public void FlushAutoRefresh()
		{
			this.DoRefresh();
		}

		/// <summary>
		/// Reads the items again and builds the schema; SchemaChanged is raised when it differs from the last one.
		/// </summary>
		public void Refresh()
		{
			_refreshQueued = false;
			if (!(_itemsSource is IList))
			{
				this.ReadItems();
			}

			IDataSourceSchema schema = this.CreateSchema();
			if (DataSourceSchema.AreSame(schema, _actualSchema))
			{
				return;
			}

			_actualSchema = schema;
			if (this.SchemaChanged != null)
			{
				this.SchemaChanged(this, new DataSourceDataProviderSchemaChangedEventArgs(schema, this.ActualCount));
			}
		}

		private Type GetItemType()
		{
			if (_itemsSource == null)
			{
				return null;
			}

			foreach (Type type in _itemsSource.GetType().GetInterfaces())
			{
				if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>) && type.GetGenericArguments()[0] != typeof(object))
				{
					return type.GetGenericArguments()[0];
				}
			}

			object first = this.GetItemAtIndex(0);
			return first == null ? null : first.GetType();
		}

		private IDataSourceSchema CreateSchema()
		{
			Type itemType = this.GetItemType();
			if (itemType == null)
			{
				return null;
			}

			List<string> names = new List<string>();
			List<string> key = new List<string>();
			foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(itemType))
			{
				names.Add(property.Name);
				if (property.Attributes[typeof(KeyAttribute)] != null)
				{
					key.Add(property.Name);
				}
			}

			return new DataSourceSchema(names.ToArray(), key.Count > 0 ? key.ToArray() : null);
		}
	}

	/// <summary>
	/// The schema of a local data provider: property names and the properties marked as key.
	/// </summary>
	internal class DataSourceSchema : IDataSourceSchema
	{
		public DataSourceSchema(string[] propertyNames, string[] primaryKey)
		{
			this.PropertyNames = propertyNames;
			this.PrimaryKey = primaryKey;
		}

		public string[] PropertyNames { get; private set; }

		public string[] PrimaryKey { get; private set; }

		internal static bool AreSame(IDataSourceSchema a, IDataSourceSchema b)
		{
			if (a == null || b == null)
			{
				return a == b;
			}

			return SameNames(a.PropertyNames, b.PropertyNames) && SameNames(a.PrimaryKey, b.PrimaryKey);
		}

		private static bool SameNames(string[] a, string[] b)
		{
			if (a == null || b == null)
			{
				return a == b;
			}

			return a.SequenceEqual(b);
		}
	}
}
