/*
 * Holds the flat items source a flat-data cube is built from and raises ItemsSourceChanged when
 * that source is replaced or its collection changes. The static constructor registers, in the OLAP
 * container and keyed by this settings type, the part compositions used to resolve the view model,
 * data provider, filter view model and measure view model. Setting ItemsSource runs the
 * dependency-property callback, which moves the CollectionChanged subscription from the old source
 * to the new one. The event is raised only when handlers exist and the current source yields at
 * least one item.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows;
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Base;

namespace Infragistics.Olap.FlatData
{
    /// <summary>
    /// Represents connection settings needed for connecting to flat data source. This data is not handled as a serializable, 
    /// therefore you should not, for example, attempt to save a tabular report configuration to a disk and load it at a later session.
    /// </summary>
    public class FlatDataConnectionSettings : DependencyObject, IFlatDataConnectionSettings
    {
        #region Dependency properties

        /// <summary>
        /// Gets or sets the enumerable data source based on which the cube is built.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource",
            typeof(IEnumerable), typeof(FlatDataConnectionSettings), new PropertyMetadata(OnItemsSourceChanged));


        #endregion

        #region Ctor, IoC registrations

        /// <summary>
        /// Runs once, before the type is first used, so the registrations exist before any resolve
        /// keyed by this type.
        /// </summary>
        static FlatDataConnectionSettings()
        {
            // register for IOlapViewModel
            OlapComposition fromSourceComp = new OlapComposition();
            fromSourceComp.AddOlapPart<FlatDataSource>(typeof(IDataProvider));
            fromSourceComp.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings));
            fromSourceComp.AddOlapPart<FlatDataConnectionSettings>();
            OlapContainer<IOlapViewModel>.Instance.Register(typeof(FlatDataConnectionSettings), fromSourceComp);

            // register for IDataProvider

            OlapComposition fromProviderComp = new OlapComposition();
            fromProviderComp.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings),
                typeof(System.Collections.Generic.Dictionary<ICube, CubeMetadata>),
                typeof(System.Collections.Generic.List<HierarchyDescriptor>));
            fromProviderComp.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings));
            fromProviderComp.AddOlapPart<FlatDataConnectionSettings>();
            OlapContainer<IDataProvider>.Instance.Register(typeof(FlatDataConnectionSettings), fromProviderComp);


            // register for IFilterViewModel
            OlapComposition filterViewModelComp = new OlapComposition();
            // The parameter types listed here follow the order of arguments that
            // FlatDataSource.CreateFilterViewModel passes to Resolve.
            filterViewModelComp.AddOlapPart<FilterViewModelBase>(typeof(IDataProvider), typeof(ICube), typeof(IHierarchy), typeof(bool));
            filterViewModelComp.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings),
                typeof(System.Collections.Generic.Dictionary<ICube, CubeMetadata>),
                typeof(System.Collections.Generic.List<HierarchyDescriptor>));
            filterViewModelComp.AddOlapPart<FlatDataConnectionSettings>();
            filterViewModelComp.AddOlapPart<Cube>();
            filterViewModelComp.AddOlapPart<Hierarchy>();
            OlapContainer<IFilterViewModel>.Instance.Register(typeof(FlatDataConnectionSettings), filterViewModelComp);

            // register for IMeasureViewModel
            OlapComposition measureViewModelComp = new OlapComposition();
            // The parameter types listed here follow the order of arguments that
            // FlatDataSource.CreateMeasureViewModel passes to Resolve.
            measureViewModelComp.AddOlapPart<BaseMeasureViewModel>(typeof(IOlapViewModel), typeof(IDataProvider), typeof(ICube), typeof(IMeasure));
            measureViewModelComp.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings));
            measureViewModelComp.AddOlapPart<FlatDataConnectionSettings>();
            measureViewModelComp.AddOlapPart<Cube>();
            measureViewModelComp.AddOlapPart<Measure>();
            OlapContainer<IMeasureViewModel>.Instance.Register(typeof(FlatDataConnectionSettings), measureViewModelComp);
        }
        #endregion

        #region ItemsSourceChanged

        /// <summary>
        /// This event occurs when the source of data has changed.
        /// </summary>
        public event EventHandler<EventArgs> ItemsSourceChanged;

        #endregion // ItemsSourceChanged

        #region Methods

        #region Public

        /// <summary>
        /// Gets or sets the enumerable data source based on which the cube is built.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        #endregion // Public

        #region Private
        /// <summary>
        /// Static callback for ItemsSourceProperty; it forwards the old and new values to the
        /// instance that changed.
        /// </summary>
        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var connSettings = d as FlatDataConnectionSettings;
            if (connSettings != null)
                connSettings.OnItemsSourceChangedImpl(e.NewValue, e.OldValue);
        }

        /// <summary>
        /// Raised for any add, remove, reset or other change, but only while the source still
        /// yields an item. Emptying the collection therefore raises nothing.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (ItemsSourceChanged != null && ItemsSource.GetEnumerator().MoveNext())
                ItemsSourceChanged(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Handles both null and non-notifying values, since only INotifyCollectionChanged sources
        /// get a subscription.
        /// </summary>
        private void OnItemsSourceChangedImpl(object newValue, object oldValue)
        {
            var newIncc = newValue as INotifyCollectionChanged;
            var oldIncc = oldValue as INotifyCollectionChanged;

            // Detaching from the replaced collection keeps its later changes from raising
            // ItemsSourceChanged on this instance.
            if (oldIncc != null)
                oldIncc.CollectionChanged -= OnCollectionChanged;

            if (newIncc != null)
                newIncc.CollectionChanged += OnCollectionChanged;

            // Assigning an empty ObservableCollection raises nothing here. When its first item is
            // added, OnCollectionChanged raises the event.
            if (ItemsSourceChanged != null && ItemsSource != null && ItemsSource.GetEnumerator().MoveNext())
                ItemsSourceChanged(this, System.EventArgs.Empty);
        }

        #endregion // Private

        #endregion // Methods
    }
}
