using System;
using System.Windows;

using Infragistics.Controls.DataSource.Implementation;
using System.ComponentModel;



namespace Infragistics.Controls.DataSource
{
	/// <summary>
	/// Provides a public interface to the <see cref="Infragistics.Controls.DataSource.Implementation.BaseDataSource"/>.
	/// </summary>
	public class BaseDataSource : DependencyObject, IDataSource, ISupportsDataChangeNotifications, IDataSourceSupportsIndexedAccess, IDataSourceSupportsCount, IExternalDataSource
	{
		/// <summary>
		/// Holds the engine this wrapper mirrors. It is set once in the constructor, and every
		/// property callback and forwarding method dereferences it.
		/// </summary>
		private Infragistics.Controls.DataSource.Implementation.BaseDataSource _BaseDataSourceImplementation;


		/// <summary>
		/// This is non-virtual. LocalDataSource hides it with "new", so code in this class always
		/// gets the base field, even on a LocalDataSource instance.
		/// </summary>
		internal Infragistics.Controls.DataSource.Implementation.BaseDataSource Implementation
		{
			get
			{
				return _BaseDataSourceImplementation;
			}
			
		}

		/// <summary>
		/// The implementation is effectively required. The null check only guards the event
		/// subscription, and OnCreateBaseDataSource uses Implementation without a check.
		/// </summary>
		internal BaseDataSource(Infragistics.Controls.DataSource.Implementation.BaseDataSource BaseDataSourceImpl)
		{
			_BaseDataSourceImplementation = BaseDataSourceImpl;
			if (_BaseDataSourceImplementation != null)
			{
				// This handler is attached before OnCreateBaseDataSource runs. Any PropertyChanged
				// the engine raises while being configured there is therefore already copied back
				// into the dependency properties.
				_BaseDataSourceImplementation.PropertyChanged += new PropertyChangedEventHandler(_BaseDataSourceImplementation_PropertyChanged);
			}
			// Links the engine back to this wrapper and gives it a dispatcher-based execution
			// context. This must come after the field is assigned, because it reads
			// Implementation.
			this.OnCreateBaseDataSource();
		}


		/// <summary>
		/// Re-entrancy guard for two-way syncing. A property callback stores the name it is writing
		/// to the engine, so the engine's PropertyChanged for that same name is not copied back. It
		/// holds one name, not a stack: a nested write of another property resets it to null when
		/// that write finishes.
		/// </summary>
		internal string BaseDataSourceCurrentlyWritingPropertyName
		{
			get;
			set;
		}

		#region Dependency Properties

		/// <summary>
		/// Identifies the <see cref="BaseDataSource.ActualSchema"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ActualSchemaProperty = DependencyProperty.Register("ActualSchema", typeof(IDataSourceSchema), typeof(BaseDataSource), new PropertyMetadata((IDataSourceSchema)null, ActualSchema_Changed));


		/// <summary>
		/// Identifies the <see cref="BaseDataSource.ActualCount"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ActualCountProperty = DependencyProperty.Register("ActualCount", typeof(int), typeof(BaseDataSource), new PropertyMetadata((int)0, ActualCount_Changed));


		/// <summary>
		/// Identifies the <see cref="BaseDataSource.FirstVisibleIndexRequested"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FirstVisibleIndexRequestedProperty = DependencyProperty.Register("FirstVisibleIndexRequested", typeof(int), typeof(BaseDataSource), new PropertyMetadata((int)0, FirstVisibleIndexRequested_Changed));


		/// <summary>
		/// Identifies the <see cref="BaseDataSource.LastVisibleIndexRequested"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LastVisibleIndexRequestedProperty = DependencyProperty.Register("LastVisibleIndexRequested", typeof(int), typeof(BaseDataSource), new PropertyMetadata((int)0, LastVisibleIndexRequested_Changed));


		/// <summary>
		/// Identifies the <see cref="BaseDataSource.UpdateNotifier"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty UpdateNotifierProperty = DependencyProperty.Register("UpdateNotifier", typeof(IDataSourceUpdateNotifier), typeof(BaseDataSource), new PropertyMetadata((IDataSourceUpdateNotifier)null, UpdateNotifier_Changed));


		/// <summary>
		/// Identifies the <see cref="BaseDataSource.ExecutionContext"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ExecutionContextProperty = DependencyProperty.Register("ExecutionContext", typeof(IDataSourceExecutionContext), typeof(BaseDataSource), new PropertyMetadata((IDataSourceExecutionContext)null, ExecutionContext_Changed));


		/// <summary>
		/// Identifies the <see cref="BaseDataSource.DeferAutoRefresh"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DeferAutoRefreshProperty = DependencyProperty.Register("DeferAutoRefresh", typeof(bool), typeof(BaseDataSource), new PropertyMetadata((bool)false, DeferAutoRefresh_Changed));


		/// <summary>
		/// Identifies the <see cref="BaseDataSource.PrimaryKey"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty PrimaryKeyProperty = DependencyProperty.Register("PrimaryKey", typeof(string[]), typeof(BaseDataSource), new PropertyMetadata((string[])null, PrimaryKey_Changed));


		/// <summary>
		/// Identifies the <see cref="BaseDataSource.PropertiesRequested"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty PropertiesRequestedProperty = DependencyProperty.Register("PropertiesRequested", typeof(string[]), typeof(BaseDataSource), new PropertyMetadata((string[])null, PropertiesRequested_Changed));


		/// <summary>
		/// Identifies the <see cref="BaseDataSource.NotifyUsingSourceIndexes"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty NotifyUsingSourceIndexesProperty = DependencyProperty.Register("NotifyUsingSourceIndexes", typeof(bool), typeof(BaseDataSource), new PropertyMetadata((bool)false));


		/// <summary>
		/// Identifies the <see cref="BaseDataSource.ActualPrimaryKey"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ActualPrimaryKeyProperty = DependencyProperty.Register("ActualPrimaryKey", typeof(string[]), typeof(BaseDataSource), new PropertyMetadata((string[])null));

		#endregion	// Dependency Properties

		#region Properties

		#region ActualSchema
		/// <summary>
		/// Get the object which describes the schema of the data source.
		/// </summary>
		/// <remarks>
		/// 	<para class="body">The <b>ActualSchema</b> property gets the object that describes the structure of the data source's data. For a database, the <b>ActualSchema</b> property is the collection of tables, the collections of rows in each table, and the collections of columns in each row. For Web services, the <b>ActualSchema</b> is the service description of the methods and the hierarchy of complex data returned by each method. </para>
		///		  
		/// </remarks>
		public IDataSourceSchema ActualSchema
		{
			get
			{
				return (IDataSourceSchema)GetValue(ActualSchemaProperty);

			}
			internal set
			{
				SetValue(ActualSchemaProperty, value);
			}
		}
		#endregion //ActualSchema

		#region ActualCount
		/// <summary>
		/// Gets the number of rows returned by the data source.
		/// </summary>
		/// <remarks>
		/// 	<para class="body">The <b>ActualCount</b> property represents either the number of rows currently loaded, or the number of rows the server reports to contain. If a full section of data is available for the entire data source, the <b>ActualCount</b> value is the number of rows currently loaded. From that point on, the value remains the number of loaded rows until records are removed. In a situation where the data source is only configured to load a portion of the available data, and when no full section is specified, the <b>ActualCount</b> value represents the count as reported by the server. This value is NOT guaranteed to be accurate, particularly in a scenario where the server manages a large data set that is in flux. Moreover, in this configuration, the value begins as the number of loaded rows and updates as the dataset is incrementally supplied. 
		/// </para>
		///		  
		/// </remarks>
		public int ActualCount
		{
			get
			{
				return (int)GetValue(ActualCountProperty);

			}
			internal set
			{
				SetValue(ActualCountProperty, value);
			}
		}
		#endregion //ActualCount

		#region FirstVisibleIndexRequested
		/// <summary>
		/// Gets or sets the user visible index for the start of the requested section.
		/// </summary>
		/// <remarks>
		/// 	<para class="body">The <b>FirstVisibleIndexRequested</b> property represents the index of the first record required. This index is based on the current filter and sort condition defined for this data source. This property is used in conjunction with the <see cref="BaseDataSource.LastVisibleIndexRequested"/> property to define the range of records to display. As the values of the properties change, the control will request data from the source in order to satisfy the loading condition. This series of actions happens asynchronously, and the property values will populate shortly after they are set. 
		/// </para>
		///	<para class="body">Is Independent: <i>true</i></para>		  
		/// </remarks>
		public int FirstVisibleIndexRequested
		{
			get
			{
				return (int)GetValue(FirstVisibleIndexRequestedProperty);

			}
			set
			{
				SetValue(FirstVisibleIndexRequestedProperty, value);
			}
		}
		#endregion //FirstVisibleIndexRequested

		#region LastVisibleIndexRequested
		/// <summary>
		/// Gets or sets the user visible index for the end of the requested section.
		/// </summary>
		/// <remarks>
		/// 	<para class="body">The <b>LastVisibleIndexRequested</b> property represents the index of the last record required. This index is based on the current filter and sort condition defined for this data source. This property is used in conjunction with the <see cref="BaseDataSource.FirstVisibleIndexRequested"/> property to define the range of records to display. As the values of the properties change, the control will request data from the source in order to satisfy the loading condition. This series of actions happens asynchronously, and the property values will populate shortly after they are set. 
		/// </para>
		///	<para class="body">Is Independent: <i>true</i></para>		  
		/// </remarks>
		public int LastVisibleIndexRequested
		{
			get
			{
				return (int)GetValue(LastVisibleIndexRequestedProperty);

			}
			set
			{
				SetValue(LastVisibleIndexRequestedProperty, value);
			}
		}
		#endregion //LastVisibleIndexRequested

		#region UpdateNotifier
		/// <summary>
		/// Gets or sets an object which notifies the data source about updates. This is typically provided by the view.
		/// </summary>
		/// <remarks>
		/// 	<para class="body">The <b>UpdateNotifier</b> property sets the object that gets update notifications from the view, i.e. a <see cref="XamDataPresenter"/> or <see cref="XamDataTree"/>.</para>
		///		  
		/// </remarks>
		public IDataSourceUpdateNotifier UpdateNotifier
		{
			get
			{
				return (IDataSourceUpdateNotifier)GetValue(UpdateNotifierProperty);

			}
			set
			{
				SetValue(UpdateNotifierProperty, value);
			}
		}
		#endregion //UpdateNotifier

		#region ExecutionContext
		/// <summary>
		/// Gets or sets an object which manages the execution of asynchronous methods.
		/// </summary>
		/// <remarks>
		/// 	<para class="body">The <b>ExecutionContext</b> property sets the object for asyhcronous method execution control. This property is internal to the data source implementation.</para>
		///		  
		/// </remarks>
		public IDataSourceExecutionContext ExecutionContext
		{
			get
			{
				return (IDataSourceExecutionContext)GetValue(ExecutionContextProperty);

			}
			set
			{
				SetValue(ExecutionContextProperty, value);
			}
		}
		#endregion //ExecutionContext

		#region DeferAutoRefresh
		/// <summary>
		/// Gets or sets whether the data source must be explicitly committed to the server as a common transaction.
		/// </summary>
		/// <remarks>
		/// 	<para class="body">The <b>DeferAutoRefresh</b> property determines if the data source is to single an Update immediately when the source record is modified. The default value is false, which means the source is updated as each record changes. When the property is set to true, modified records are kept until an explicit call to the <see cref="BaseDataSource.FlushAutoRefresh"/> method is called. </para>
		///		  
		/// </remarks>
		public bool DeferAutoRefresh
		{
			get
			{
				return (bool)GetValue(DeferAutoRefreshProperty);

			}
			set
			{
				SetValue(DeferAutoRefreshProperty, value);
			}
		}
		#endregion //DeferAutoRefresh

		#region PrimaryKey
		/// <summary>
		/// Gets or sets the preferred primary key of the data source.
		/// </summary>
		/// <remarks>
		/// <para class="body">Normally, <see cref="BaseDataSource"/> determines its own primary key based on individual data record's <see cref="System.ComponentModel.INotifyPropertyChanged"/> implementation, database, or other means. However, that process is either unreliable or not possible. So <b>PrimaryKey</b> provides a vehicle by which you can define which column or columns contain data that will always be unique. <see cref="BaseDataSource"/> sorts the columns to make sure it's consistent. <see cref="BaseDataSource"/> uses whichever primary key it determines in this manner. If the columns you set for the <b>PrimaryKey</b> do not exist, then the <b>PrimaryKey</b> is IGNORED and <see cref="BaseDataSource"/> uses the one it discovers. You should set the <b>PrimaryKey</b> at run time, because otherwise it will be empty.</para>
		///<para class="body">Is Independent: <i>false</i></para>
		///		  
		/// </remarks>  
		public string[] PrimaryKey
		{
			get
			{
				return (string[])GetValue(PrimaryKeyProperty);

			}
			set
			{
				SetValue(PrimaryKeyProperty, value);
			}
		}
		#endregion //PrimaryKey

		#region PropertiesRequested
		/// <summary>
		/// Gets or sets the list of item properties required by the consumer.
		/// </summary>
		/// <remarks>
		/// <para class="body">The <b>PropertiesRequested</b> property allows you to restrict the items that are available in the <see cref="BaseDataSource"/>. Having all columns available is useful for a number of reasons, and in many cases, having more columns is better. But to have more columns means that a large amount of data can be pulled down with each query, unnecessarily. To limit the download and the corresponding memory usage, use the <b>PropertiesRequested</b>  property to define which columns you need. The setting is not deterministic, meaning that this does not guarantee what columns will be available.</para>
		///<para class="body">Is Independent: <i>false</i></para>
		///		  
		/// </remarks>
		public string[] PropertiesRequested
		{
			get
			{
				return (string[])GetValue(PropertiesRequestedProperty);

			}
			set
			{
				SetValue(PropertiesRequestedProperty, value);
			}
		}
		#endregion //PropertiesRequested

		#endregion

		#region Property Changed Callbacks
		/// <summary>
		/// Every callback below follows the same three steps: set the guard name, push the new
		/// value into the engine, then clear the guard. Without the guard, the engine's echo of the
		/// change would call the dependency property setter again from inside its own change
		/// notification.
		/// </summary>
		private static void ActualSchema_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			BaseDataSource dataSource = (BaseDataSource)sender;
			// The name string must match exactly what the engine raises in PropertyChanged.
			// Otherwise the echo is not suppressed.
			dataSource.BaseDataSourceCurrentlyWritingPropertyName = "ActualSchema";
			// This runs for values set internally too, such as ActualSchema and ActualCount, so a
			// value mirrored in from the engine is written back to it once. The guard in the
			// handler stops that write from looping.
			dataSource._BaseDataSourceImplementation.ActualSchema = (IDataSourceSchema)e.NewValue;
			// Cleared afterwards, so a later engine-originated change to the same property is
			// mirrored again.
			dataSource.BaseDataSourceCurrentlyWritingPropertyName = null;
		}

		/// <summary>
		/// ActualCount has an internal setter only. External code cannot write it, but the engine
		/// receives every value this property takes.
		/// </summary>
		private static void ActualCount_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			BaseDataSource dataSource = (BaseDataSource)sender;
			dataSource.BaseDataSourceCurrentlyWritingPropertyName = "ActualCount";
			dataSource._BaseDataSourceImplementation.ActualCount = (int)e.NewValue;
			dataSource.BaseDataSourceCurrentlyWritingPropertyName = null;
		}

		private static void FirstVisibleIndexRequested_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			BaseDataSource dataSource = (BaseDataSource)sender;
			dataSource.BaseDataSourceCurrentlyWritingPropertyName = "FirstVisibleIndexRequested";
			dataSource._BaseDataSourceImplementation.FirstVisibleIndexRequested = (int)e.NewValue;
			dataSource.BaseDataSourceCurrentlyWritingPropertyName = null;
		}

		private static void LastVisibleIndexRequested_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			BaseDataSource dataSource = (BaseDataSource)sender;
			dataSource.BaseDataSourceCurrentlyWritingPropertyName = "LastVisibleIndexRequested";
			dataSource._BaseDataSourceImplementation.LastVisibleIndexRequested = (int)e.NewValue;
			dataSource.BaseDataSourceCurrentlyWritingPropertyName = null;
		}

		private static void UpdateNotifier_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			BaseDataSource dataSource = (BaseDataSource)sender;
			dataSource.BaseDataSourceCurrentlyWritingPropertyName = "UpdateNotifier";
			dataSource._BaseDataSourceImplementation.UpdateNotifier = (IDataSourceUpdateNotifier)e.NewValue;
			dataSource.BaseDataSourceCurrentlyWritingPropertyName = null;
		}

		private static void ExecutionContext_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			BaseDataSource dataSource = (BaseDataSource)sender;
			dataSource.BaseDataSourceCurrentlyWritingPropertyName = "ExecutionContext";
			dataSource._BaseDataSourceImplementation.ExecutionContext = (IDataSourceExecutionContext)e.NewValue;
			dataSource.BaseDataSourceCurrentlyWritingPropertyName = null;
		}

		private static void DeferAutoRefresh_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			BaseDataSource dataSource = (BaseDataSource)sender;
			dataSource.BaseDataSourceCurrentlyWritingPropertyName = "DeferAutoRefresh";
			dataSource._BaseDataSourceImplementation.DeferAutoRefresh = (bool)e.NewValue;
			dataSource.BaseDataSourceCurrentlyWritingPropertyName = null;
		}

		private static void PrimaryKey_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			BaseDataSource dataSource = (BaseDataSource)sender;
			dataSource.BaseDataSourceCurrentlyWritingPropertyName = "PrimaryKey";
			dataSource._BaseDataSourceImplementation.PrimaryKey = (string[])e.NewValue;
			dataSource.BaseDataSourceCurrentlyWritingPropertyName = null;
		}

		private static void PropertiesRequested_Changed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			BaseDataSource dataSource = (BaseDataSource)sender;
			dataSource.BaseDataSourceCurrentlyWritingPropertyName = "PropertiesRequested";
			dataSource._BaseDataSourceImplementation.PropertiesRequested = (string[])e.NewValue;
			dataSource.BaseDataSourceCurrentlyWritingPropertyName = null;
		}

		/// <summary>
		/// Engine to wrapper direction. A change the engine makes on its own is copied into the
		/// matching dependency property, which in turn fires that property's callback and pushes
		/// the same value back under the guard.
		/// </summary>
		private void _BaseDataSourceImplementation_PropertyChanged(object sender, PropertyChangedEventArgs args)
		{



			string propertyName = args.PropertyName;

			// Skips only the property currently being pushed from this side. Changes the engine
			// raises for other properties during that push are still mirrored.
			if (propertyName == this.BaseDataSourceCurrentlyWritingPropertyName)
			{
				return;
			}

			// Only the names listed here are mirrored. Other engine property names are ignored,
			// apart from the two handled in Implementation_PropertyChanged.
			switch (propertyName)
			{
				case "ActualSchema":
					// Assigning through the property setter, rather than the engine field, is what
					// keeps bindings on ActualSchema notified.
					ActualSchema = _BaseDataSourceImplementation.ActualSchema;
					break;
				case "ActualCount":
					ActualCount = _BaseDataSourceImplementation.ActualCount;
					break;
				case "FirstVisibleIndexRequested":
					FirstVisibleIndexRequested = _BaseDataSourceImplementation.FirstVisibleIndexRequested;
					break;
				case "LastVisibleIndexRequested":
					LastVisibleIndexRequested = _BaseDataSourceImplementation.LastVisibleIndexRequested;
					break;
				case "UpdateNotifier":
					UpdateNotifier = _BaseDataSourceImplementation.UpdateNotifier;
					break;
				case "ExecutionContext":
					ExecutionContext = _BaseDataSourceImplementation.ExecutionContext;
					break;
				case "DeferAutoRefresh":
					DeferAutoRefresh = _BaseDataSourceImplementation.DeferAutoRefresh;
					break;
				case "PrimaryKey":
					PrimaryKey = _BaseDataSourceImplementation.PrimaryKey;
					break;
				case "PropertiesRequested":
					PropertiesRequested = _BaseDataSourceImplementation.PropertiesRequested;
					break;
				// Unknown names fall through silently, so a new engine property needs a case added
				// here to become bindable.
				default:
					break;
			}
		}
		#endregion

		/// <summary>
		/// Sends the item modified in this <see cref="IDataSource"/> to the server.
		/// </summary>
		/// <remarks>
		/// <para class="body">This method sends the item edits to the server. If the <see cref="BaseDataSource.DeferAutoRefresh"/> property is set to false (default), then each modified item is sent immediately. If the  <see cref="BaseDataSource.DeferAutoRefresh"/> is set to true, then all edits are sent in a single batch after this method is called.</para>
		///		  
		/// </remarks>
		public virtual void FlushAutoRefresh()
		{
			// The methods below forward straight to the engine. Subclasses may override them, as
			// LocalDataSource does for the lookup and index methods.
			_BaseDataSourceImplementation.FlushAutoRefresh();
		}
		/// <summary>
		/// Forces a refresh of the local data from the server.
		/// </summary>
		/// <remarks>
		/// <para class="body">This method queries the server and loads the data locally. Note that this is only to be used when the desire is to throw away all local data and begin to accumulate it all over again. If the data on the server has changed, refreshing the data source causes the data source to reload all data based on the current loading settings. This regenerates the <see cref="IDataSourceSchema"/> and also generates a change to the <see cref="BaseDataSource.ActualCount"/> property along with any other associated reset notifications.</para>
		///		  
		/// </remarks>
		public virtual void Refresh()
		{
			_BaseDataSourceImplementation.Refresh();
		}
		/// <summary>
		/// Returns the index of an item object, whether it's loaded or not.
		/// </summary>
		/// <param name="item">A particular item.</param>
		/// <returns>The index of this item within the data collection.</returns>
		/// <remarks>
		/// <para class="body">This method is often used in conjunction with a synchronous call to <see cref="BaseDataSource.IsPlaceholderItem"/> and/or <see cref="BaseDataSource.GetItemAtIndex"/> in order to determine if the item has been loaded. If not, the implementation can request the item be loaded.</para>
		///		  
		/// </remarks>
		public virtual int IndexOfItem(object item)
		{
			return _BaseDataSourceImplementation.IndexOfItem(item);
		}

		/// <summary>
		/// Returns the index of a specific item whether it has been loaded or not.
		/// </summary>
		/// <param name="key">The values which identify the <see cref="BaseDataSource.PrimaryKey"/>.</param>
		/// <returns>The index of this item within the data collection.</returns>
		/// <remarks>
		/// <para class="body">This method is often used in conjunction with a synchronous call to <see cref="BaseDataSource.IsPlaceholderItem"/> and/or <see cref="BaseDataSource.GetItemAtIndex"/> in order to determine if the item has been loaded. If not, the implementation can request the item be loaded.</para>
		///		  
		/// </remarks>
		public virtual int IndexOfKey(object[] key)
		{
			return _BaseDataSourceImplementation.IndexOfKey(key);
		}
		/// <summary>
		/// Gets a value indicating whether the item at the specified index is a placeholder, and if so, attempts to load the item at that index or nearby indexes.
		/// </summary>
		/// <param name="index">Zero-based index of the item.</param>
		/// <returns>True, if the item at the specified index is a placeholder. If the item is loaded, it returns false.</returns>
		/// <remarks>
		/// <para class="body">This method is often used in conjunction with <see cref="BaseDataSource.IndexOfItem"/> and/or <see cref="BaseDataSource.GetItemAtIndex"/> in order to determine if the item has been loaded or needs to be loaded. In order to reduce memory use, only the current dataset is loaded into the <see cref="BaseDataSource"/>. The <b>IsPlaceholderItem</b> method checks to determine if the item object to the supplied index is actually loaded, and if not, it automatically queues it for retrieval from the server, thereby updating the object to the actual item.</para>
		///<para class="body">The <b>IsPlaceholderItem</b> method's primary purpose is to provide a methodology for showing a placeholder object in the absence of the actual object. The <see cref="BaseDataSource"/> automatically provides a placeholder for any item added. The <b>IsPlaceholderItem</b> method checks to determine if the item object to the supplied index is actually loaded, and if not, it automatically queues it for retrieval from the server, thereby updating the object to the actual item.</para>
		///<para class="body">	In the majority of situations, items in an <see cref="BaseDataSource"/> will not be placeholder objects. This is because the default behavior  is to queue query requests such that they don't overlap, but instead, are different ranges in the data set. This reduces the amount of data when the user is jumping around an object. </para>		  
		/// </remarks>
		public virtual bool IsPlaceholderItem(int index)
		{
			return _BaseDataSourceImplementation.IsPlaceholderItem(index);
		}
		/// <summary>
		/// Gets the item at the specified index.
		/// </summary>
		/// <param name="index">Zero-based index of the item</param>
		/// <returns>The item at the specified index.</returns>
		/// <remarks>
		/// <para class="body">This method will retrieve the item at the specified index. If that item is not loaded, the method will automatically request that it be loaded. This operation is synchronous.</para>
		///		  
		/// </remarks>
		public virtual object GetItemAtIndex(int index)
		{
			return _BaseDataSourceImplementation.GetItemAtIndex(index);
		}
		/// <summary>
		/// Returns the property value from the supplied data item.
		/// </summary>
		/// <param name="item">The data item containing the property.</param>
		/// <param name="propertyName">The property name on the item.</param>
		/// <returns>The value of named property.</returns>
		/// <remarks>
		/// <para class="body">The <b>GetItemProperty</b> method returns the specific property value requested. Note that this method begins from a data item object - and is not dependent on the item returned from the <see cref="BaseDataSource.GetItemAtIndex"/> call. If the column is not requested because of the <see cref="BaseDataSource.PropertiesRequested"/> property, the method will return null. </para>
		///		  
		/// </remarks>
		public virtual object GetItemProperty(object item, string propertyName)
		{
			return _BaseDataSourceImplementation.GetItemProperty(item, propertyName);
		}

		/// <summary>
		/// Returns the property value from an item at the specified index.
		/// </summary>
		/// <param name="index">Zero-based index of the item containing the property.</param>
		/// <param name="valueName">Name if the value.</param>
		/// <returns>The value of the specified property.</returns>
		/// <remarks>
		/// <para class="body">The <b>GetItemPropertyAtIndex</b> method returns the specific property value requested from the data item at the specified index. The method, if specifying a column that was not requested by means of the <see cref="BaseDataSource.PropertiesRequested"/> property, will return null. 		</para>
		///		  
		/// </remarks>
		public virtual object GetItemPropertyAtIndex(int index, string valueName)
		{
			return _BaseDataSourceImplementation.GetItemPropertyAtIndex(index, valueName);
		}
		/// <summary>
		/// Notify that an existing item has been replaced at the specified index.
		/// </summary>
		/// <param name="index">Zero-based index of the item.</param>
		/// <param name="oldItem">Item which was replaced.</param>
		/// <param name="newItem">Item, which has been set.</param>
		/// <remarks>
		/// <para class="body">The <b>NotifySetItem</b> method is a way to alert the data source that something has changed without using the user interface or by means of <see cref="INotifyPropertyChanged"/>. There are<i>Notify</i> methods for each action. These methods are critical for certain non-standard behaviors such as swapping; however, these methods must be used carefully since the designer will not automatically know that changes have been made. Use the <see cref="BaseDataSource.Refresh"/> method to reset the entire data source and proceed.</para>
		///		  
		/// </remarks>
		public virtual void NotifySetItem(int index, object oldItem, object newItem)
		{
			_BaseDataSourceImplementation.NotifySetItem(index, oldItem, newItem);
		}
		/// <summary>
		/// Notify that all items have been removed.
		/// </summary>
		/// <remarks>
		/// <para class="body">The <b>NotifyClearItems</b> method is a way to alert the data source that something has changed without using the user interface or by means of <see cref="INotifyPropertyChanged"/>. There are<i>Notify</i> methods for each action. These methods are critical for certain non-standard behaviors such as swapping; however, these methods must be used carefully since the designer will not automatically know that changes have been made. Use the <see cref="BaseDataSource.Refresh"/> method to reset the entire data source and proceed.</para>
		///		  
		/// </remarks>
		public virtual void NotifyClearItems()
		{
			_BaseDataSourceImplementation.NotifyClearItems();
		}
		/// <summary>
		/// Notify that a new item has been inserted at the specified index.
		/// </summary>
		/// <param name="index">Zero-based index of the item.</param>
		/// <param name="newItem">Item, which has been set.</param>
		/// <remarks>
		/// <para class="body">The <b>NotifyInsertItem</b> method is a way to alert the data source that something has changed without using the user interface or by means of <see cref="INotifyPropertyChanged"/>. There are<i>Notify</i> methods for each action. These methods are critical for certain non-standard behaviors such as swapping; however, these methods must be used carefully since the designer will not automatically know that changes have been made. Use the <see cref="BaseDataSource.Refresh"/> method to reset the entire data source and proceed.</para>
		///		  
		/// </remarks>
		public virtual void NotifyInsertItem(int index, object newItem)
		{
			_BaseDataSourceImplementation.NotifyInsertItem(index, newItem);
		}
		/// <summary>
		/// Notify that an item has been removed at the specified index.
		/// </summary>
		/// <param name="index">Zero-based index of the item which has been removed.</param>
		/// <param name="oldItem">Item which has been removed.</param>
		/// <remarks>
		/// <para class="body">The <b>NotifyRemoveItem</b> method is a way to alert the data source that something has changed without using the user interface or by means of <see cref="INotifyPropertyChanged"/>. There are<i>Notify</i> methods for each action. These methods are critical for certain non-standard behaviors such as swapping; however, these methods must be used carefully since the designer will not automatically know that changes have been made. Use the <see cref="BaseDataSource.Refresh"/> method to reset the entire data source and proceed.</para>
		///		  
		/// </remarks>
		public virtual void NotifyRemoveItem(int index, object oldItem)
		{
			_BaseDataSourceImplementation.NotifyRemoveItem(index, oldItem);
		}
		/// <summary>
		/// Causes a resend of all modified data to the data source.
		/// </summary>
		/// <remarks>
		/// <para class="body">This method provides external access to the same action the <see cref="BaseDataSource.FlushAutoRefresh"/> method uses to send update, insert, and delete information to the data source. This method can only transmit changed data for instances in which the <see cref="BaseDataSource.DeferAutoRefresh"/> property is set to <i>true</i>.</para>
		///		  
		/// </remarks>
		public virtual void QueueAutoRefresh()
		{
			_BaseDataSourceImplementation.QueueAutoRefresh();
		}

		#region Not for Silverlight - THIS REGION USED FOR ALL XAML VERSIONS

		/// <summary>
		/// Returns a Boolean which describes whether data sections of this object force full resections of the data source.
		/// </summary>
		public bool FullSectionInformationWillForceLoad
		{
			get
			{
				// Read-only pass-through. It is not a dependency property, so bindings get no
				// change notification for it.
				return this.Implementation.FullSectionInformationWillForceLoad;
			}
		}

		#endregion	// Not for Silverlight

		#region Methods

		/// <summary>
		/// Runs from the constructor after the PropertyChanged mirror handler is attached. The
		/// engine receives this wrapper both as its external object and as its external data
		/// source.
		/// </summary>
		private void OnCreateBaseDataSource()
		{
			this.Implementation.ExternalObject = this;
			this.Implementation.ExternalDataSource = this;
			// The context is built on this object's Dispatcher, that is, the thread that created
			// the wrapper. The assignment goes directly to the engine, and any resulting
			// PropertyChanged is mirrored into the ExecutionContext dependency property by the
			// handler attached earlier.
			this.Implementation.ExecutionContext = new XamlDispatcherDataSourceExecutionContext(this.Dispatcher);

			// A second subscription to the same event. It handles the two read-only properties
			// that have no write-back callback, so they need no guard.
			this.Implementation.PropertyChanged += new PropertyChangedEventHandler(Implementation_PropertyChanged);
		}

		/// <summary>
		/// NotifyUsingSourceIndexes and ActualPrimaryKey have no property-changed callbacks.
		/// Setting them here only updates the bindable value and never writes back to the engine.
		/// </summary>
		private void Implementation_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "NotifyUsingSourceIndexes":
					this.NotifyUsingSourceIndexes = this.Implementation.NotifyUsingSourceIndexes;
					break;
				case "ActualPrimaryKey":
					this.ActualPrimaryKey = this.Implementation.ActualPrimaryKey;
					break;
			}
		}

		#endregion	// Methods


		/// <summary>
		/// Gets or sets whether the existing <see cref="BaseDataSource.ActualCount"/> property contains the accurate count of items, or whether to ignore that quantity and use the size of the internal array to display information.
		/// </summary>
		/// <remarks>
		/// <para class="body">The <see cref="BaseDataSource.ActualCount"/> represents both the total count of available items and the overall size of the internal cache. Some scenarios can break this assumption since the internal cache can be larger than the actual count. When this property is set to true, the size of the internal cache is used to provide the actual count of items.</para>
		/// </remarks>
		public bool NotifyUsingSourceIndexes
		{
			get
			{
				return (bool)GetValue(NotifyUsingSourceIndexesProperty);
			}
			internal set
			{
				SetValue(NotifyUsingSourceIndexesProperty, value);
			}
		}

		/// <summary>
		/// Backing delegate for SchemaChanged. The engine is subscribed only while this is
		/// non-null.
		/// </summary>
		private DataSourceSchemaChangedHandler _schemaChanged;

		/// <summary>
		/// Gets the primary key that's in use by the implementation.
		/// </summary>
		/// <remarks>
		/// The data source checks the fields within the owned data to locate a primary key by consulting the <see cref="BaseDataSource.PrimaryKey"/> property and then the delegate which discovers the value for each item.
		/// </remarks>
		public string[] ActualPrimaryKey
		{
			get
			{
				return (string[])GetValue(ActualPrimaryKeyProperty);
			}
			internal set
			{
				SetValue(ActualPrimaryKeyProperty, value);
			}
		}

		/// <summary>
		/// Occurs when the schema has changed. This event exists to facilitate external control of the source code generation process.
		/// </summary>
		public event DataSourceSchemaChangedHandler SchemaChanged
		{
			// Subscribes to the engine lazily. The engine handler is attached only when the first
			// subscriber arrives, so the engine never holds more than one handler from this
			// wrapper.
			add
			{
				// Records whether the list was empty before this add. Adding null leaves it null,
				// and then nothing is attached.
				bool performedAdd = _schemaChanged == null;
				_schemaChanged += value;
				if (_schemaChanged != null && performedAdd)
				{
					this.Implementation.SchemaChanged += new DataSourceSchemaChangedHandler(Implementation_SchemaChanged);
				}
			}
			remove
			{
				// Records whether there were subscribers before this remove. Removing from an
				// already empty list must not detach from the engine a second time.
				bool hadHandlers = _schemaChanged != null;
				_schemaChanged -= value;
				// Detaches only when the last subscriber is gone. A fresh delegate instance is
				// enough to remove the handler, because delegate equality compares target and
				// method.
				if (_schemaChanged == null)
				{
					if (hadHandlers)
					{
						this.Implementation.SchemaChanged -= new DataSourceSchemaChangedHandler(Implementation_SchemaChanged);
					}
				}
			}
		}

		/// <summary>
		/// Re-raises the engine's event with this wrapper as the sender. The engine is therefore
		/// never exposed as the sender to subscribers.
		/// </summary>
		private void Implementation_SchemaChanged(object sender, DataSourceSchemaChangedEventArgs args)
		{
			if (_schemaChanged != null)
			{
				_schemaChanged(this, args);
			}
		}

		/// <summary>
		/// Returns a Boolean which describes whether the data source is virtual.
		/// </summary>
		public bool IsVirtual
		{
			get
			{
				return this.Implementation.IsVirtual;
			}
		}

		/// <summary>
		/// Returns a Boolean which describes whether this data source supports sorting.
		/// </summary>
		public bool IsSortingSupported
		{
			get
			{
				return this.Implementation.IsSortingSupported;
			}
		}

		/// <summary>
		/// Returns a Boolean which describes whether this data source supports the <see cref="BaseDataSource.IndexOfItem"/> method.
		/// </summary>
		public bool IsItemIndexLookupSupported
		{
			get
			{
				return this.Implementation.IsItemIndexLookupSupported;
			}
		}

		/// <summary>
		/// Returns a Boolean which describes whether this data source supports the <see cref="BaseDataSource.IndexOfKey"/> method.
		/// </summary>
		public bool IsKeyIndexLookupSupported
		{
			get
			{
				return this.Implementation.IsKeyIndexLookupSupported;
			}
		}

		/// <summary>
		/// Returns the sort descriptions that constrain the view of the data contained by the data source.
		/// </summary>
		public SortDescriptionCollection SortDescriptions
		{
			get
			{
				// The engine's live collection is returned, not a copy taken here, so changes made
				// through it act on the engine directly.
				return this.Implementation.SortDescriptions;
			}
		}

		/// <summary>
		/// Returns a Boolean which describes whether this data source supports filtering.
		/// </summary>
		public bool IsFilteringSupported
		{
			get
			{
				return this.Implementation.IsFilteringSupported;
			}
		}

		/// <summary>
		/// Returns the filter expressions that constrain the view of the data contained by the data source.
		/// </summary>
		public FilterExpressionCollection FilterExpressions
		{
			get
			{
				// As with SortDescriptions, this is the engine's own collection.
				return this.Implementation.FilterExpressions;
			}
		}


	}
}
