using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
namespace Infragistics.Controls.DataSource.Implementation
{
    [WidgetAttribute()]
    internal abstract class BaseDataSource : IDataSource, ISupportsDataChangeNotifications, IDataSourceSupportsIndexedAccess, IDataSourceSupportsCount, INotifyPropertyChanged
    {
        internal const string ActualBaseDataProviderPropertyName = "ActualBaseDataProvider";
        internal const string ActualSchemaPropertyName = "ActualSchema";
        internal const string ActualCountPropertyName = "ActualCount";
        internal const string FirstVisibleIndexRequestedPropertyName = "FirstVisibleIndexRequested";
        internal const string LastVisibleIndexRequestedPropertyName = "LastVisibleIndexRequested";
        internal const string UpdateNotifierPropertyName = "UpdateNotifier";
        internal const string ExecutionContextPropertyName = "ExecutionContext";
        internal const string DeferAutoRefreshPropertyName = "DeferAutoRefresh";
        internal const string PrimaryKeyPropertyName = "PrimaryKey";
        internal const string ActualPrimaryKeyPropertyName = "ActualPrimaryKey";
        internal const string PropertiesRequestedPropertyName = "PropertiesRequested";
        internal const string NotifyUsingSourceIndexesPropertyName = "NotifyUsingSourceIndexes";
        private SortDescriptionCollection _sortDescriptions = null;
        private FilterExpressionCollection _filterExpressions = null;
        private IDataSourceDataProvider _actualBaseDataProvider = null;
        private IDataSourceSchema _actualSchema = null;
        private int _actualCount = 0;
        private int _firstVisibleIndexRequested = 0;
        private int _lastVisibleIndexRequested = 0;
        private IDataSourceUpdateNotifier _updateNotifier = null;
        private ISectionInformation[] defaultSectionInformation = null;
        private PropertyChangedEventHandler PropertyChangedEvent;
        private IDataSourceDataProviderUpdateNotifier _dataProviderUpdateNotifier = null;
        private IDataSourceExecutionContext _executionContext = null;
        private DataSourceSchemaChangedHandler SchemaChangedEvent;
        private bool _isInitializing = false;
        private bool _deferAutoRefresh = false;
        private string[] _primaryKey = default(string[]);
        private string[] _actualPrimaryKey = default(string[]);
        private string[] _propertiesRequested = default(string[]);
        private bool _notifyUsingSourceIndexes = false;
        private bool _schemaDirty = false;
        /// <summary>
        /// Set only when a DoRefreshInternal call has been enqueued and cleared when it runs, so
        /// repeated change requests before it runs collapse into one refresh.
        /// </summary>
        internal bool _autoRefreshQueued = false;
        /// <summary>
        /// Creates an instance of the BaseDataSource class
        /// </summary>
        public BaseDataSource() : base()
        {
            // Created once per instance and handed to every provider that becomes current, so
            // provider notifications are routed back into this instance's On*Item methods.
            this._dataProviderUpdateNotifier = new DefaultDataSourceDataProviderUpdateNotifier(this);
            this._sortDescriptions = new SortDescriptionCollection();
            // Any add, remove or reset on the sort collection queues a refresh, and nothing is
            // queued while DeferAutoRefresh is true.
            this._sortDescriptions.AddListener(SortDescriptions_CollectionChanged);
            this._filterExpressions = new FilterExpressionCollection();
            this._filterExpressions.AddListener(FilterExpressions_CollectionChanged);
        }

        private void SortDescriptions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnSortDescriptionsChanged(e);
        }

        private void FilterExpressions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnFilterExpressionsChanged(e);
        }

        protected virtual void OnSortDescriptionsChanged(NotifyCollectionChangedEventArgs args)
        {
            this.QueueAutoRefresh();
        }

        protected virtual void OnFilterExpressionsChanged(NotifyCollectionChangedEventArgs args)
        {
            this.QueueAutoRefresh();
        }

        /// <summary>
        /// Queries whether the item at a particular index is a placeholder item.
        /// This may be due to the base data provider being unimplemented, or due
        /// to the data item at the requested index not having been requested.
        /// </summary>
        /// <param name="index">a data item index</param>
        /// <returns>a Boolean indicating whether the item at a specific index is a
        /// placeholder item</returns>
        public virtual bool IsPlaceholderItem(int index)
        {
            return false;
        }

        /// <summary>
        /// The externally-exposed version of the backing data source
        /// </summary>
        protected internal object ExternalObject { get; set; }

        protected internal object ExternalDataSource { get; set; }

        /// <summary>
        /// Gets the actual schema of the data source.
        /// </summary>
        public IDataSourceSchema ActualSchema
        {
            get
            {
                return _actualSchema;
            }

            internal set
            {
                IDataSourceSchema oldValue = _actualSchema;
                _actualSchema = value;
                // Compared by reference, so a different schema object with the same content still
                // raises a notification.
                if ((object)oldValue != (object)_actualSchema)
                {
                    this.OnPropertyUpdated(BaseDataSource.ActualSchemaPropertyName, oldValue, _actualSchema);
                }

            }
        }

        /// <summary>
        /// Gets the count of the data items in the data source.
        /// </summary>
        public int ActualCount
        {
            get
            {
                return _actualCount;
            }

            internal set
            {
                int oldValue = _actualCount;
                _actualCount = value;
                if (oldValue != _actualCount)
                {
                    this.OnPropertyUpdated(BaseDataSource.ActualCountPropertyName, oldValue, _actualCount);
                }

            }
        }

        /// <summary>
        /// Gets or sets the first index in the data source which the underlying component wants to access.
        /// This value is provided by the requesting component and is used for optimization.
        /// </summary>
        [JAVASuppressWidgetMemberAttribute()]
        public int FirstVisibleIndexRequested { get
            {
                return _firstVisibleIndexRequested;
            }
            set
            {
                int oldValue = _firstVisibleIndexRequested;

                _firstVisibleIndexRequested = value;
                if (oldValue != _firstVisibleIndexRequested)
                {
                    this.OnPropertyUpdated(BaseDataSource.FirstVisibleIndexRequestedPropertyName, oldValue, _firstVisibleIndexRequested);
                }
            }
        }

        /// <summary>
        /// Gets or sets the last  index in the data source which the underlying component wants to access.
        /// This value is provided by the requesting component and is used for optimization.
        /// </summary>
        [JAVASuppressWidgetMemberAttribute()]
        public int LastVisibleIndexRequested { get
            {
                return _lastVisibleIndexRequested;
            }
            set
            {
                int oldValue = _lastVisibleIndexRequested;

                _lastVisibleIndexRequested = value;
                if (oldValue != _lastVisibleIndexRequested)
                {
                    this.OnPropertyUpdated(BaseDataSource.LastVisibleIndexRequestedPropertyName, oldValue, _lastVisibleIndexRequested);
                }
            }
        }

        /// <summary>
        /// Gets or sets the data source update notifier.
        /// </summary>
        [JAVASuppressWidgetMemberAttribute()]
        public IDataSourceUpdateNotifier UpdateNotifier { get
            {
                return _updateNotifier;
            }
            set
            {
                IDataSourceUpdateNotifier oldValue = _updateNotifier;
                _updateNotifier = value;
                // Compared by reference, so assigning the same notifier again raises nothing.
                if ((object)oldValue != (object)_updateNotifier)
                {
                    this.OnPropertyUpdated(BaseDataSource.UpdateNotifierPropertyName, oldValue, _updateNotifier);
                }
            }
        }

        /// <summary>
        /// Gets the item at a particular index.
        /// </summary>
        public virtual object GetItemAtIndex(int index)
        {
            return null;
        }

        /// <summary>
        /// Gets the value of a specific data property from a specific data item.
        /// </summary>
        /// <param name="item">a data item</param>
        /// <param name="propertyName">the name of a data property</param>
        /// <returns>the value of the data property</returns>
        public virtual object GetItemProperty(object item, string propertyName)
        {
            if (this.ActualBaseDataProvider != null)
            {
                return this.ActualBaseDataProvider.GetItemValue(item, propertyName);
            }

            return null;
        }

        /// <summary>
        /// Gets the value of a specific data property at a specific data index.
        /// </summary>
        /// <param name="index">a data index</param>
        /// <param name="valueName">the name of a data property</param>
        /// <returns>the value of the data property</returns>
        public virtual object GetItemPropertyAtIndex(int index, string valueName)
        {
            return null;
        }

        /// <summary>
        /// Indicates whether the result of FullSectionInformation will incure a load of all data.
        /// </summary>
        [SuppressWidgetMemberAttribute()]
        public virtual bool FullSectionInformationWillForceLoad
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Occurs when a property is updated.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler h;
                h = this.PropertyChangedEvent;
                PropertyChangedEventHandler h2;
                do
                {
                    h2 = h;
                    // Lock-free subscribe: the combined delegate is stored only if the field still
                    // holds the value that was read, otherwise the loop retries against the newer
                    // value so concurrent adds are not lost.
                    h = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, (PropertyChangedEventHandler)System.Delegate.Combine(h2, value), h);
                } while ((object)h != (object)h2);

            }
            remove
            {
                PropertyChangedEventHandler h;
                h = this.PropertyChangedEvent;
                PropertyChangedEventHandler h2;
                do
                {
                    h2 = h;
                    // Same compare-and-retry loop as add, so a concurrent add or remove is not
                    // overwritten by this removal.
                    h = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, (PropertyChangedEventHandler)System.Delegate.Remove(h2, value), h);
                } while ((object)h != (object)h2);

            }
        }

        protected void OnPropertyUpdated(string propertyName, object oldValue, object newValue)
        {
            // PropertyChanged subscribers run before PropertyUpdatedOverride, so they see the new
            // value before dependent state such as ActualPrimaryKey is recomputed.
            if (this.PropertyChangedEvent != null)
            {
                this.PropertyChangedEvent(this, new PropertyChangedEventArgs(propertyName));
            }
            this.PropertyUpdatedOverride(propertyName, oldValue, newValue);
        }

        protected virtual void PropertyUpdatedOverride(string propertyName, object oldValue, object newValue)
        {
            string pN = propertyName;
            if (pN == PrimaryKeyPropertyName)
            {
                // Setting PrimaryKey always replaces ActualPrimaryKey, including with null.
                // RefreshInternal fills it from the schema only while PrimaryKey is null.
                this.ActualPrimaryKey = this.PrimaryKey;
            }
            else if (pN == ActualPrimaryKeyPropertyName)
            {
                this.OnActualPrimaryKeyChanged((string[])oldValue, (string[])newValue);
            }
            else if (pN == ExecutionContextPropertyName)
            {
                // Specify the context for this BaseDataSource and enqueue a
                // refresh action
                if (this.ActualBaseDataProvider != null)
                {
                    this.ActualBaseDataProvider.ExecutionContext = this.ExecutionContext;
                }

                // The refresh runs on the new context, or nothing is enqueued when the new context
                // is null.
                this.QueueAutoRefresh();
            }
            else if (pN == LastVisibleIndexRequestedPropertyName || pN == FirstVisibleIndexRequestedPropertyName)
            {
                this.OnRequestedVisibleRangeChanged();
            }
            else if (pN == "ActualDataProvider")
            {
                this.OnActualDataProviderChanged(oldValue, newValue);
            }
            else if (pN == DeferAutoRefreshPropertyName)
            {
                if (this.ActualBaseDataProvider != null)
                {
                    this.ActualBaseDataProvider.DeferAutoRefresh = this.DeferAutoRefresh;
                }

                // Only the switch back to false queues a refresh, so any changes collected while
                // deferred are applied once.
                if ((bool)newValue == false)
                {
                    this.QueueAutoRefresh();
                }

            }
            else if (pN == PropertiesRequestedPropertyName)
            {
                if (this.ActualBaseDataProvider != null)
                {
                    this.ActualBaseDataProvider.PropertiesRequested = this.PropertiesRequested;
                }

            }

        }

        protected void OnActualPrimaryKeyChanged(string[] oldValue, string[] newValue)
        {
            this.OnActualPrimaryKeyChangedOverrride(oldValue, newValue);
        }

        protected virtual void OnActualPrimaryKeyChangedOverrride(string[] oldValue, string[] newValue)
        {
        }

        /// <summary>
        /// Indicates whether the data provider is virtual.
        /// </summary>
        [SuppressWidgetMemberAttribute()]
        public virtual bool IsVirtual
        {
            get
            {
                return false;
            }
        }

        protected IDataSourceDataProviderUpdateNotifier DataProviderUpdateNotifier
        {
            get
            {
                return this._dataProviderUpdateNotifier;
            }
        }

        /// <summary>
        /// Gets the actual data provider of the data source.
        /// </summary>
        protected abstract IDataSourceDataProvider ActualBaseDataProvider
        {
            get;
        }

        protected void OnActualDataProviderChanged(object oldValue, object newValue)
        {
            IDataSourceDataProvider oldProvider = (IDataSourceDataProvider)oldValue;
            IDataSourceDataProvider newProvider = (IDataSourceDataProvider)newValue;

            // The old provider is detached before the new one is attached, so it can no longer
            // report item changes through this source's notifier.
            if (oldProvider != null)
            {
                // Detach the old provider from the update notifier.
                oldProvider.UpdateNotifier = null;
            }

            if (newProvider != null)
            {
                // Attach the new provider to our update notifier. This allows the
                // provider to notify when the underlying data has changed.
                newProvider.UpdateNotifier = this._dataProviderUpdateNotifier;
            }

            // Update events
            if (oldProvider != null)
            {
                oldProvider.SchemaChanged -= this.BaseDataProvider_SchemaChanged;
            }

            if (newProvider != null)
            {
                newProvider.SchemaChanged += this.BaseDataProvider_SchemaChanged;

                // Specify the context for the new provider.
                newProvider.ExecutionContext = this.ExecutionContext;

                // Specify for the IDataSource whether the provider uses indexes
                // that correspond to the source item indexes.
                this.NotifyUsingSourceIndexes = this.ActualBaseDataProvider.NotifyUsingSourceIndexes;
            }
            else
            {
                // Without a provider, notifications are not treated as using source indexes.
                this.NotifyUsingSourceIndexes = false;
            }

            // Connect the sort, filter collections
            if (oldProvider != null)
            {
                this.SortDescriptions.SyncTarget = null;
                this.FilterExpressions.SyncTarget = null;
            }

            if (newProvider != null)
            {
                this.SortDescriptions.SyncTarget = newProvider.SortDescriptions;
                this.FilterExpressions.SyncTarget = newProvider.FilterExpressions;

                // A null request is not pushed, so the new provider keeps its own setting in that
                // case.
                if (this.PropertiesRequested != null)
                {
                    newProvider.PropertiesRequested = this.PropertiesRequested;
                }
            }

            // Perform a refresh with the new values.
            this.QueueAutoRefresh();
        }

        protected virtual void OnRequestedVisibleRangeChanged()
        {
        }

        /// <summary>
        /// Gets or sets the execution context.
        /// </summary>
        public IDataSourceExecutionContext ExecutionContext { get
            {
                return _executionContext;
            }
            set
            {
                IDataSourceExecutionContext oldValue = _executionContext;
                _executionContext = value;
                if ((object)_executionContext != (object)oldValue)
                {
                    this.OnPropertyUpdated(BaseDataSource.ExecutionContextPropertyName, oldValue, _executionContext);
                }
            }
        }

        /// <summary>
        /// Occurs when the schema changes.
        /// </summary>
        public event DataSourceSchemaChangedHandler SchemaChanged
        {
            add
            {
                DataSourceSchemaChangedHandler h;
                h = this.SchemaChangedEvent;
                DataSourceSchemaChangedHandler h2;
                do
                {
                    h2 = h;
                    h = System.Threading.Interlocked.CompareExchange(ref this.SchemaChangedEvent, (DataSourceSchemaChangedHandler)System.Delegate.Combine(h2, value), h);
                } while ((object)h != (object)h2);

            }
            remove
            {
                DataSourceSchemaChangedHandler h;
                h = this.SchemaChangedEvent;
                DataSourceSchemaChangedHandler h2;
                do
                {
                    h2 = h;
                    h = System.Threading.Interlocked.CompareExchange(ref this.SchemaChangedEvent, (DataSourceSchemaChangedHandler)System.Delegate.Remove(h2, value), h);
                } while ((object)h != (object)h2);

            }
        }

        /// <summary>
        /// Returns a Boolean indicating whether the data source is in a state where it can be initialized.
        /// </summary>
        /// <returns>Whether the data source is in a state where it can be initialized</returns>
        protected virtual bool CanInitialize()
        {
            // Both an execution context and a provider are needed, because refreshes are enqueued
            // on the context and read from the provider.
            if (this._executionContext != null && this.ActualBaseDataProvider != null)
            {
                return true;
            }

            return false;
        }

        protected bool IsInitializing
        {
            get
            {
                return this._isInitializing;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether sorting is supported.
        /// </summary>
        [SuppressWidgetMemberAttribute()]
        public virtual bool IsSortingSupported
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether filtering is supported.
        /// </summary>
        [SuppressWidgetMemberAttribute()]
        public virtual bool IsFilteringSupported
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the collection of sort descriptions.
        /// </summary>
        [SuppressWidgetMemberAttribute()]
        public SortDescriptionCollection SortDescriptions
        {
            get
            {
                return this._sortDescriptions;
            }
        }

        /// <summary>
        /// Gets the collection of filter expressions.
        /// </summary>
        [SuppressWidgetMemberAttribute()]
        public FilterExpressionCollection FilterExpressions
        {
            get
            {
                return this._filterExpressions;
            }
        }

        /// <summary>
        /// Gets or sets whether refreshes and events should be queued until 
        /// this property is set to false.
        /// </summary>
        [JAVASuppressWidgetMemberAttribute()]
        public bool DeferAutoRefresh { get
            {
                return _deferAutoRefresh;
            }
            set
            {
                bool oldValue = _deferAutoRefresh;
                _deferAutoRefresh = value;
                if (_deferAutoRefresh != oldValue)
                {
                    this.OnPropertyUpdated(BaseDataSource.DeferAutoRefreshPropertyName, oldValue, _deferAutoRefresh);
                }
            }
        }

        /// <summary>
        /// Gets or sets the names of the primary key properties for this data source instance.  
        /// This can be a single Id property name, or multiple property names that define a
        /// composite primary key.
        /// </summary>
        [JAVASuppressWidgetMemberAttribute()]
        public string[] PrimaryKey { get
            {
                return _primaryKey;
            }
            set
            {
                string[] oldValue = _primaryKey;
                _primaryKey = value;
                // Compared by reference, so an array with the same names still counts as a change
                // and resets ActualPrimaryKey.
                if (_primaryKey != oldValue)
                {
                    this.OnPropertyUpdated(BaseDataSource.PrimaryKeyPropertyName, oldValue, _primaryKey);
                }
            }
        }

        /// <summary>
        /// Gets the match for the <see cref="PrimaryKey"/> property against the schema.
        /// </summary>
        [SuppressWidgetMemberAttribute()]
        public string[] ActualPrimaryKey { get
            {
                return _actualPrimaryKey;
            }
            internal set
            {
                string[] oldValue = _actualPrimaryKey;
                _actualPrimaryKey = value;
                if (_actualPrimaryKey != oldValue)
                {
                    this.OnPropertyUpdated(BaseDataSource.ActualPrimaryKeyPropertyName, oldValue, _actualPrimaryKey);
                }
            }
        }

        /// <summary>
        /// Gets or sets the properties whose values are desired. The data source may contain more properties,
        /// and all of them may be used for other purposes. setting this value so that only properties that
        /// are requested by client code are populated may increase performance.
        /// </summary>
        [JAVASuppressWidgetMemberAttribute()]
        public string[] PropertiesRequested { get
            {
                return _propertiesRequested;
            }
            set
            {
                string[] oldValue = _propertiesRequested;
                _propertiesRequested = value;
                if (_propertiesRequested != oldValue)
                {
                    this.OnPropertyUpdated(BaseDataSource.PropertiesRequestedPropertyName, oldValue, _propertiesRequested);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this data source notifies using source indices.
        /// </summary>
        [SuppressWidgetMemberAttribute()]
        public bool NotifyUsingSourceIndexes { get
            {
                return _notifyUsingSourceIndexes;
            }
            internal set
            {
                bool oldValue = _notifyUsingSourceIndexes;
                _notifyUsingSourceIndexes = value;
                if (_notifyUsingSourceIndexes != oldValue)
                {
                    this.OnPropertyUpdated(BaseDataSource.NotifyUsingSourceIndexesPropertyName, oldValue, _notifyUsingSourceIndexes);
                }
            }
        }

        [SuppressWidgetMemberAttribute()]
        public virtual bool IsItemIndexLookupSupported
        {
            get
            {
                return false;
            }
        }

        [SuppressWidgetMemberAttribute()]
        public virtual bool IsKeyIndexLookupSupported
        {
            get
            {
                return false;
            }
        }

        protected virtual void InitializeOverride()
        {
        }

        private void BaseDataProvider_SchemaChanged(object sender, DataSourceDataProviderSchemaChangedEventArgs args)
        {
            // The handler body runs on the execution context. While deferred, QueueAutoRefresh
            // does nothing, so the schema and count from the event are applied and announced right
            // away. Otherwise the dirty flag makes the queued refresh raise SchemaChanged.
            this.ExecutionContext.Execute(() => { this._schemaDirty = true; this.QueueAutoRefresh(); if (this.DeferAutoRefresh) { this.ActualSchema = args.Schema; this.ActualCount = args.Count; NotifySchemaChanged(); } });
        }

        private void NotifySchemaChanged()
        {
            if (this.SchemaChangedEvent != null)
            {
                this.SchemaChangedEvent(this, new DataSourceSchemaChangedEventArgs(this.ActualSchema, this.ActualCount));
            }
        }

        protected internal void OnSetItem(int index, object oldItem, object newItem)
        {
            this.OnSetItemOverride(index, oldItem, newItem);
        }

        protected internal virtual void OnBroadcastSetItem(int index, object oldItem, object newItem)
        {
            if (this.UpdateNotifier != null)
            {
                this.UpdateNotifier.NotifySetItem(index, oldItem, newItem);
            }
        }

        protected internal virtual void OnSetItemOverride(int index, object oldItem, object newItem)
        {
            if (this.ActualBaseDataProvider != null)
            {
                // The count is synced from the provider before the change is forwarded, so
                // listeners read the count after the change.
                this.ActualCount = this.ActualBaseDataProvider.ActualCount;
            }

            this.OnBroadcastSetItem(index, oldItem, newItem);
        }

        protected internal void OnClearItems()
        {
            this.OnClearItemsOverride();
        }

        protected internal virtual void OnBroadcastClearItems()
        {
            if (this.UpdateNotifier != null)
            {
                this.UpdateNotifier.NotifyClearItems();
            }
        }

        protected internal virtual void OnClearItemsOverride()
        {
            if (this.ActualBaseDataProvider != null)
            {
                // Same order as for a set: the count is updated first, then listeners are told the
                // list was cleared.
                this.ActualCount = this.ActualBaseDataProvider.ActualCount;
            }

            this.OnBroadcastClearItems();
        }

        protected internal void OnInsertItem(int index, object newItem)
        {
            this.OnInsertItemOverride(index, newItem);
        }

        protected internal virtual void OnBroadcastInsertItem(int index, object newItem)
        {
            if (this.UpdateNotifier != null)
            {
                this.UpdateNotifier.NotifyInsertItem(index, newItem);
            }
        }

        protected internal virtual void OnInsertItemOverride(int index, object newItem)
        {
            if (this.ActualBaseDataProvider != null)
            {
                // The count is updated before listeners are told so they see the count after the
                // insert.
                this.ActualCount = this.ActualBaseDataProvider.ActualCount;
            }

            this.OnBroadcastInsertItem(index, newItem);
        }

        protected internal void OnRemoveItem(int index, object oldItem)
        {
            this.OnRemoveItemOverride(index, oldItem);
        }

        protected internal virtual void OnBroadcastRemoveItem(int index, object oldItem)
        {
            if (this.UpdateNotifier != null)
            {
                this.UpdateNotifier.NotifyRemoveItem(index, oldItem);
            }
        }

        protected internal virtual void OnRemoveItemOverride(int index, object oldItem)
        {
            if (this.ActualBaseDataProvider != null)
            {
                // The count is updated before listeners are told so they see the count after the
                // remove.
                this.ActualCount = this.ActualBaseDataProvider.ActualCount;
            }

            this.OnBroadcastRemoveItem(index, oldItem);
        }

        /// <summary>
        /// Incoming change from outside: it goes down to the provider, and comes back up through
        /// the provider update notifier as OnSetItem.
        /// </summary>
        public void NotifySetItem(int index, object oldItem, object newItem)
        {
            // Notify the actual data provider of the change.
            if (this.ActualBaseDataProvider != null)
            {
                this.ActualBaseDataProvider.NotifySetItem(index, oldItem, newItem);
            }
        }

        public void NotifyClearItems()
        {
            // Notify the actual data provider of the change.
            if (this.ActualBaseDataProvider != null)
            {
                this.ActualBaseDataProvider.NotifyClearItems();
            }
        }

        public void NotifyInsertItem(int index, object newItem)
        {
            // Notify the actual data provider of the change.
            if (this.ActualBaseDataProvider != null)
            {
                this.ActualBaseDataProvider.NotifyInsertItem(index, newItem);
            }
        }

        public void NotifyRemoveItem(int index, object oldItem)
        {
            // Notify the actual data provider of the change.
            if (this.ActualBaseDataProvider != null)
            {
                this.ActualBaseDataProvider.NotifyRemoveItem(index, oldItem);
            }
        }

        public void QueueAutoRefresh()
        {
            // While deferred, nothing is queued and the provider is not asked to queue either.
            // Setting DeferAutoRefresh to false queues the refresh later.
            if (this.DeferAutoRefresh)
            {
                return;
            }

            if (this.ActualBaseDataProvider != null)
            {
                // The provider is asked to queue every time, even when this source already has a
                // refresh pending.
                this.ActualBaseDataProvider.QueueAutoRefresh();
            }

            if (this._autoRefreshQueued == true)
            {
                return;
            }

            // With no execution context nothing is enqueued and the flag stays false, so a later
            // call can still queue a refresh.
            if (this.ExecutionContext != null)
            {
                this._autoRefreshQueued = true;
                this.ExecutionContext.EnqueueAction(this.DoRefreshInternal);
            }

        }

        internal void DoRefreshInternal()
        {
            // Clears the flag while deferred so that a refresh can be queued again once deferral
            // ends.
            if (this.DeferAutoRefresh)
            {
                this._autoRefreshQueued = false;
                return;
            }

            if (this.ActualBaseDataProvider != null)
            {
                // The provider is flushed first, so the schema and count read in RefreshInternal
                // are current.
                this.ActualBaseDataProvider.FlushAutoRefresh();
            }

            // The early return happens after the provider flush, so FlushAutoRefresh with nothing
            // pending here still flushes the provider but skips RefreshInternal.
            if (this._autoRefreshQueued == false)
            {
                return;
            }

            this._autoRefreshQueued = false;
            this.RefreshInternal();
        }

        internal void RefreshInternal()
        {
            // Update actual schema from the actual data provider.
            if (this.ActualBaseDataProvider != null)
            {
                this.ActualSchema = this.ActualBaseDataProvider.ActualSchema;
                this.ActualCount = this.ActualBaseDataProvider.ActualCount;
            }

            // Compute the actual primary key from the schema.
            if (this.ActualSchema != null && this.PrimaryKey == null)
            {
                this.ActualPrimaryKey = this.ActualSchema.PrimaryKey;
            }

            // Perform any additional refresh behaviors for this data source.
            this.RefreshInternalOverride();

            // Notify schema changed if necessary.
            if (this._schemaDirty == true)
            {
                // The flag is cleared before raising the event, so a refresh triggered by a
                // handler does not raise it again for the same change.
                this._schemaDirty = false;
                this.NotifySchemaChanged();
            }

        }

        protected virtual void RefreshInternalOverride()
        {
        }

        /// <summary>
        /// Immediately performs any queued actions.
        /// </summary>
        public void FlushAutoRefresh()
        {
            this.DoRefreshInternal();
        }

        /// <summary>
        /// Refreshes the data provider and populates the output data.
        /// </summary>
        public void Refresh()
        {
            // Perform refresh on actual data provider.
            if (this.ActualBaseDataProvider != null)
            {
                // Unlike FlushAutoRefresh, this always refreshes, whether or not DeferAutoRefresh
                // is set or a refresh is queued, and leaves _autoRefreshQueued as it is.
                this.ActualBaseDataProvider.Refresh();
            }

            this.RefreshInternal();
        }

        public virtual int IndexOfItem(object item)
        {
            return -1;
        }

        /// <summary>
        /// Gets the index of a data item for a key comprised of one or more property values.
        /// </summary>
        /// <param name="key">the key values</param>
        /// <returns>the index of the data item for the key, or -1 if it is not found</returns>
        [JAVASuppressWidgetMemberAttribute()]
        public virtual int IndexOfKey(object[] key)
        {
            return -1;
        }

        /// <summary>
        /// Fills key with the item's primary key values, one per name in ActualPrimaryKey. key must
        /// hold at least ActualPrimaryKey.Length slots. It is left untouched when there is no key
        /// or no provider.
        /// </summary>
        protected virtual void GetPrimaryKeyValue(object item, object[] key)
        {
            string[] pk = this.ActualPrimaryKey;

            if (pk == null || pk.Length < 1)
            {
                return;
            }

            if (this.ActualBaseDataProvider == null)
            {
                return;
            }

            for (var p = 0; p < pk.Length; p++)
            {
                key[p] = this.ActualBaseDataProvider.GetItemValue(item, pk[p]);
            }
        }
    }
}
