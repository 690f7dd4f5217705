// Written for the missing local data source engine of this assembly (Implementation.LocalDataSource), the engine
// behind the public LocalDataSource: it holds the items source, resolves its data provider and reads items
// through it.
using System.Collections;

namespace Infragistics.Controls.DataSource.Implementation
{
	[WidgetAttribute()]
	internal class LocalDataSource : BaseDataSource
	{
		internal const string ItemsSourcePropertyName = "ItemsSource";
		internal const string DataProviderPropertyName = "DataProvider";
		internal const string ActualDataProviderPropertyName = "ActualDataProvider";
		private IEnumerable _itemsSource;
		private IDataSourceLocalDataProvider _dataProvider;
		private IDataSourceLocalDataProvider _actualDataProvider;

		/// <summary>
		/// The public object standing for this engine; it resolves the provider when none is set.
		/// </summary>
		internal IExternalLocalDataSource ExternalLocalDataSource { get; set; }

		/// <summary>
		/// Gets or sets the collection of items.
		/// </summary>
		public IEnumerable ItemsSource
		{
			get
			{
				return _itemsSource;
			}
			set
			{
				IEnumerable oldValue = _itemsSource;
				_itemsSource = value;
				if ((object)oldValue != (object)_itemsSource)
				{
					this.OnPropertyUpdated(LocalDataSource.ItemsSourcePropertyName, oldValue, _itemsSource);
				}
			}
		}

		/// <summary>
		/// Gets or sets the provider chosen by the user.
		/// </summary>
		public IDataSourceLocalDataProvider DataProvider
		{
			get
			{
				return _dataProvider;
			}
			set
			{
				IDataSourceLocalDataProvider oldValue = _dataProvider;
				_dataProvider = value;
				if ((object)oldValue != (object)_dataProvider)
				{
					this.OnPropertyUpdated(LocalDataSource.DataProviderPropertyName, oldValue, _dataProvider);
				}
			}
		}

		/// <summary>
		/// Gets the provider in use: DataProvider, or the resolved one when that is null.
		/// </summary>
		public IDataSourceLocalDataProvider ActualDataProvider
		{
			get
			{
				return _actualDataProvider;
			}
			set
			{
				IDataSourceLocalDataProvider oldValue = _actualDataProvider;
				_actualDataProvider = value;
				if ((object)oldValue != (object)_actualDataProvider)
				{
					this.OnPropertyUpdated(LocalDataSource.ActualDataProviderPropertyName, oldValue, _actualDataProvider);
				}
			}
		}

		protected override IDataSourceDataProvider ActualBaseDataProvider
		{
			get
			{
				return _actualDataProvider;
			}
		}

		public override bool IsItemIndexLookupSupported
		{
			get
			{
				return true;
			}
		}

		public override bool IsKeyIndexLookupSupported
		{
			get
			{
				return true;
			}
		}

		private IDataSourceLocalDataProvider ResolveDataProvider()
		{
			if (this.ExternalLocalDataSource != null)
			{
				return this.ExternalLocalDataSource.ResolveDataProvider();
			}

			return new DataSourceLocalDataProvider();
		}

		protected override void PropertyUpdatedOverride(string propertyName, object oldValue, object newValue)
		{
			// The base attaches a new ActualDataProvider (notifier, schema event, context, sort and filter sync)
			// and queues a refresh before the items are handed to it below.
			base.PropertyUpdatedOverride(propertyName, oldValue, newValue);

			switch (propertyName)
			{
				case LocalDataSource.DataProviderPropertyName:
					this.ActualDataProvider = this.DataProvider != null ? this.DataProvider : this.ResolveDataProvider();
					break;
				case LocalDataSource.ItemsSourcePropertyName:
					if (this.ActualDataProvider == null)
					{
						this.ActualDataProvider = this.ResolveDataProvider();
					}
					else
					{
						this.ActualDataProvider.ItemsSource = this.ItemsSource;
					}
					break;
				case LocalDataSource.ActualDataProviderPropertyName:
					IDataSourceLocalDataProvider oldProvider = (IDataSourceLocalDataProvider)oldValue;
					if (oldProvider != null)
					{
						oldProvider.ItemsSource = null;
					}
					if (_actualDataProvider != null)
					{
						_actualDataProvider.ItemsSource = this.ItemsSource;
					}
					break;
			}
		}

		public override object GetItemAtIndex(int index)
		{
			if (_actualDataProvider == null)
			{
				return null;
			}

			return _actualDataProvider.GetItemAtIndex(index);
		}

		public override object GetItemPropertyAtIndex(int index, string valueName)
		{
			object item = this.GetItemAtIndex(index);
			if (item == null)
			{
				return null;
			}

			return this.GetItemProperty(item, valueName);
		}

		public override int IndexOfItem(object item)
		{
			if (_actualDataProvider == null)
			{
				return -1;
			}

			return _actualDataProvider.IndexOfItem(item);
		}

		/// <summary>
		/// Finds the first item whose ActualPrimaryKey values equal the key.
		/// </summary>
		public override int IndexOfKey(object[] key)
		{
			string[] pk = this.ActualPrimaryKey;
			if (_actualDataProvider == null || pk == null || key == null || key.Length != pk.Length)
			{
				return -1;
			}

			object[] itemKey = new object[pk.Length];
			int count = _actualDataProvider.ActualCount;
			for (int i = 0; i < count; i++)
			{
				this.GetPrimaryKeyValue(_actualDataProvider.GetItemAtIndex(i), itemKey);
				bool match = true;
				for (int p = 0; p < pk.Length && match; p++)
				{
					match = object.Equals(itemKey[p], key[p]);
				}

				if (match)
				{
					return i;
				}
			}

			return -1;
		}
	}
}
