using System.Collections.Generic;

using Infragistics.Controls.DataSource.Implementation;
using System.Windows;
using System.ComponentModel;

namespace Infragistics.Controls.DataSource
{
	/// <summary>
	/// Provides a public interface to the <see cref="Infragistics.Controls.DataSource.Implementation.LocalDataSource"/>.
	/// </summary>
	public class LocalDataSource : BaseDataSource, IExternalLocalDataSource, System.Collections.IEnumerable
	{
		/// <summary>
		/// The same object that the base class holds in _BaseDataSourceImplementation, typed as the
		/// local engine. It is assigned only after the base constructor has finished.
		/// </summary>
		private Infragistics.Controls.DataSource.Implementation.LocalDataSource _LocalDataSourceImplementation;

		/// <summary>
		/// Instantiates a new instance of the <see cref="LocalDataSource"/> class.
		/// </summary>
		public LocalDataSource() : this(new Infragistics.Controls.DataSource.Implementation.LocalDataSource()) { }

		/// <summary>
		/// Hides the base Implementation for code in this class only. Base-class code keeps reading
		/// its own field, which refers to the same object.
		/// </summary>
		internal new Infragistics.Controls.DataSource.Implementation.LocalDataSource Implementation
		{
			get
			{
				return _LocalDataSourceImplementation;
			}
			
		}

		/// <summary>
		/// The base constructor runs first. It attaches the base mirroring and runs
		/// OnCreateBaseDataSource before _LocalDataSourceImplementation is assigned, so local
		/// property changes the engine raises during that phase are not mirrored.
		/// </summary>
		internal LocalDataSource(Infragistics.Controls.DataSource.Implementation.LocalDataSource LocalDataSourceImpl) : base(LocalDataSourceImpl)
		{
			_LocalDataSourceImplementation = LocalDataSourceImpl;
			if (_LocalDataSourceImplementation != null)
			{
				// A second PropertyChanged subscription on the same engine, alongside the two from
				// the base class. Each handler filters on its own property names.
				_LocalDataSourceImplementation.PropertyChanged += new PropertyChangedEventHandler(_LocalDataSourceImplementation_PropertyChanged);
			}
			// Called after the field is assigned, because OnCreateLocalDataSource reads the hiding
			// Implementation property.
			this.OnCreateLocalDataSource();
		}


		/// <summary>
		/// A guard separate from the base one. Local callbacks set only this name, so a local write
		/// does not suppress mirroring of base properties, and the reverse holds too.
		/// </summary>
		internal string LocalDataSourceCurrentlyWritingPropertyName
		{
			get;
			set;
		}

		#region Dependency Properties

		/// <summary>
		/// Identifies the <see cref="LocalDataSource.DataProvider"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DataProviderProperty = DependencyProperty.Register("DataProvider", typeof(IDataSourceLocalDataProvider), typeof(LocalDataSource), new PropertyMetadata((IDataSourceLocalDataProvider)null, DataProvider_Changed));


		/// <summary>
		/// Identifies the <see cref="LocalDataSource.ActualDataProvider"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ActualDataProviderProperty = DependencyProperty.Register("ActualDataProvider", typeof(IDataSourceLocalDataProvider), typeof(LocalDataSource), new PropertyMetadata((IDataSourceLocalDataProvider)null, ActualDataProvider_Changed));


		/// <summary>
		/// Identifies the <see cref="LocalDataSource.ItemsSource"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(System.Collections.IEnumerable), typeof(LocalDataSource), new PropertyMetadata((System.Collections.IEnumerable)null, ItemsSource_Changed));


		/// <summary>
		/// Identifies the <see cref="LocalDataSource.IsItemIndexLookupSupported"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsItemIndexLookupSupportedProperty = DependencyProperty.Register("IsItemIndexLookupSupported", typeof(bool), typeof(LocalDataSource), new PropertyMetadata((bool)false));


		/// <summary>
		/// Identifies the <see cref="LocalDataSource.IsKeyIndexLookupSupported"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsKeyIndexLookupSupportedProperty = DependencyProperty.Register("IsKeyIndexLookupSupported", typeof(bool), typeof(LocalDataSource), new PropertyMetadata((bool)false));

		#endregion	// Dependency Properties

		#region Properties

		#region DataProvider
		/// <summary>
		/// Gets or sets which <see cref="IDataSourceLocalDataProvider"/> to use to provide data for this <see cref="LocalDataSource"/>.
		/// </summary>
		/// <remarks>
		/// 	<para class="body">The <b>DataProvider</b> property holds the <see cref="IDataSourceLocalDataProvider"/> to use to discover how to retrieve data from this object's <see cref="ItemsSource"/>.</para>
		///		  
		/// </remarks>

		public IDataSourceLocalDataProvider DataProvider
		{
			get
			{
				return (IDataSourceLocalDataProvider)GetValue(DataProviderProperty);

			}
			set
			{
				SetValue(DataProviderProperty, value);
			}
		}
		#endregion //DataProvider

		#region ActualDataProvider
		/// <summary>
		/// Gets which <see cref="IDataSourceLocalDataProvider"/> to use to provide data for this <see cref="LocalDataSource"/>.
		/// </summary>
		/// <remarks>
		/// 	<para class="body">The <b>ActualDataProvider</b> property holds the <see cref="IDataSourceLocalDataProvider"/> that's in use to discover how to retrieve data from this object's <see cref="ItemsSource"/>. This is either defined by the user or discovered by querying the <see cref="LocalDataSource.ResolveDataProvider"/> method.</para>
		///		  
		/// </remarks>

		public IDataSourceLocalDataProvider ActualDataProvider
		{
			get
			{
				return (IDataSourceLocalDataProvider)GetValue(ActualDataProviderProperty);

			}
			internal set
			{
				SetValue(ActualDataProviderProperty, value);
			}
		}
		#endregion //ActualDataProvider

		#region ItemsSource
		/// <summary>
		/// Gets or sets an object that is a data collection used to generate the content of the data source.
		/// </summary>
		/// <remarks>
		/// 	<para class="body">The <b>ItemsSource</b> property contains a collection of .NET objects.</para>
		///		  
		/// </remarks>
		public System.Collections.IEnumerable ItemsSource
		{
			get
			{
				return (System.Collections.IEnumerable)GetValue(ItemsSourceProperty);

			}
			set
			{
				SetValue(ItemsSourceProperty, value);
			}
		}
		#endregion //ItemsSource

		#region IsItemIndexLookupSupported
		/// <summary>
		/// Gets whether this data source can perform reverse lookups by supplying the object to find instead of an index.
		/// </summary>
		/// <remarks>
		/// <para class="body">The <b>IsItemIndexLookupSupported</b> property specifies whether this <see cref="LocalDataSource"/> can supply an index in response to a request for data containing a reference to the object instead of the index.</para>
		///		  
		/// </remarks>
		public new bool IsItemIndexLookupSupported
		{
			// Hides the base property, which reads the engine. This one returns the base value.
			get
			{
				return base.IsItemIndexLookupSupported;

			}
		}
		#endregion //IsItemIndexLookupSupported

		#region IsKeyIndexLookupSupported
		/// <summary>
		/// Gets whether this data source can perform reverse lookups by supplying the primary key instead of an index.
		/// </summary>
		/// <remarks>
		/// <para class="body">The <b>IsKeyIndexLookupSupported</b> property specifies whether this <see cref="LocalDataSource"/> can supply an index in response to a request for data containing the item's primary key instead of the index.</para>
		///		  
		/// </remarks>
		public new bool IsKeyIndexLookupSupported
		{
			get
			{
				return base.IsKeyIndexLookupSupported;

			}
		}
		#endregion //IsKeyIndexLookupSupported

		#endregion

		#region Property Changed Callbacks
		/// <summary>
		/// The same guard pattern as the base callbacks, applied to the local-only properties.
		/// </summary>
		private static void DataProvider_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			LocalDataSource dataSource = (LocalDataSource)sender;
			dataSource.LocalDataSourceCurrentlyWritingPropertyName = "DataProvider";
			dataSource._LocalDataSourceImplementation.DataProvider = (IDataSourceLocalDataProvider)e.NewValue;
			dataSource.LocalDataSourceCurrentlyWritingPropertyName = null;
		}

		private static void ActualDataProvider_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			LocalDataSource dataSource = (LocalDataSource)sender;
			dataSource.LocalDataSourceCurrentlyWritingPropertyName = "ActualDataProvider";
			dataSource._LocalDataSourceImplementation.ActualDataProvider = (IDataSourceLocalDataProvider)e.NewValue;
			dataSource.LocalDataSourceCurrentlyWritingPropertyName = null;
		}

		/// <summary>
		/// Handing the engine a new collection goes through here, so any data reload the engine
		/// performs starts from this assignment.
		/// </summary>
		private static void ItemsSource_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			LocalDataSource dataSource = (LocalDataSource)sender;
			dataSource.LocalDataSourceCurrentlyWritingPropertyName = "ItemsSource";
			dataSource._LocalDataSourceImplementation.ItemsSource = (System.Collections.IEnumerable)e.NewValue;
			dataSource.LocalDataSourceCurrentlyWritingPropertyName = null;
		}

		/// <summary>
		/// Mirrors engine-side changes to DataProvider, ActualDataProvider and ItemsSource back
		/// into the dependency properties. Base property names fall to the default case and are
		/// handled by the base handler.
		/// </summary>
		private void _LocalDataSourceImplementation_PropertyChanged(object sender, PropertyChangedEventArgs args)
		{



			string propertyName = args.PropertyName;

			// Compares against the local guard only. A base property being written at the same
			// moment does not block a local name.
			if (propertyName == this.LocalDataSourceCurrentlyWritingPropertyName)
			{
				return;
			}

			switch (propertyName)
			{
				case "DataProvider":
					DataProvider = _LocalDataSourceImplementation.DataProvider;
					break;
				case "ActualDataProvider":
					ActualDataProvider = _LocalDataSourceImplementation.ActualDataProvider;
					break;
				case "ItemsSource":
					ItemsSource = _LocalDataSourceImplementation.ItemsSource;
					break;
				default:
					break;
			}
		}
		#endregion

		/// <summary>
		/// Retrieves the data item object at the specified zero-based index in the data collection.
		/// </summary>
		/// <param name="index">The index of the object to return.</param>
		/// <returns>The data item object.</returns>
		public override object GetItemAtIndex(int index)
		{
			// Calls the local engine directly instead of base.GetItemAtIndex. Both refer to the
			// same object, but this call is dispatched through the local engine's type.
			return _LocalDataSourceImplementation.GetItemAtIndex(index);
		}
		/// <summary>
		/// Retrieves the property from a specific index in the data collection.
		/// </summary>
		/// <param name="index">The index of the item.</param>
		/// <param name="valueName">The name of the property within the item object.</param>
		/// <returns>The object which is the property value.</returns>
		public override object GetItemPropertyAtIndex(int index, string valueName)
		{
			return _LocalDataSourceImplementation.GetItemPropertyAtIndex(index, valueName);
		}
		/// <summary>
		/// Returns the index for a specified data item object in the data collection.
		/// </summary>
		/// <param name="item">A data item object to locate.</param>
		/// <returns>The zero-based index of the located item.</returns>
		public override int IndexOfItem(object item)
		{
			return _LocalDataSourceImplementation.IndexOfItem(item);
		}
		/// <summary>
		/// Returns the index for a specified data item object in the data collection.
		/// </summary>
		/// <param name="key">The values that match the <see cref="BaseDataSource.PrimaryKey"/> of an item.</param>
		/// <returns>The zero-based index of the located item.</returns>
		public override int IndexOfKey(object[] key)
		{
			return _LocalDataSourceImplementation.IndexOfKey(key);
		}

		#region Methods

		private void OnCreateLocalDataSource()
		{
			// Registers this wrapper as the engine's local counterpart, through which
			// ResolveDataProvider is reachable via IExternalLocalDataSource.
			this.Implementation.ExternalLocalDataSource = this;
		}

		#endregion


		#region IExternalLocalDataSource Members

		/// <summary>
		/// Returns the <see cref="IDataSourceLocalDataProvider"/> used when no <see cref="DataProvider"/> is set.
		/// </summary>
		/// <returns>A new data provider.</returns>
		public IDataSourceLocalDataProvider ResolveDataProvider()
		{
			return new DataSourceLocalDataProvider();
		}

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Returns an enumerator over the items of this data source, from the first up to <see cref="BaseDataSource.ActualCount"/>.
		/// </summary>
		/// <returns>An enumerator over the data items.</returns>
		public System.Collections.IEnumerator GetEnumerator()
		{
			// ActualCount is re-read on every pass. If the count changes during enumeration, the
			// loop follows the new value. For example, dropping from 5 to 3 after two items ends
			// the loop after index 2.
			for (int i = 0; i < ActualCount; i++)
			{
				// Goes through the virtual GetItemAtIndex, so a subclass override decides what
				// each step yields.
				yield return GetItemAtIndex(i);
			}
		}

		#endregion
	}
}
