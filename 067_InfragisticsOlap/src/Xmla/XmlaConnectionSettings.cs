/*
 * Carries the server address and WCF binding for an XMLA connection, and registers how XMLA
 * objects are composed for several kinds of consumer. The static constructor files one composition
 * in each of four containers (view model, data provider, filter view model, measure view model),
 * all keyed by this settings type. Each composition chains the same parts: settings feed a
 * connection, the connection feeds an XmlaDataProvider, and the larger ones add the cube,
 * hierarchy or measure and the view model on top. The instance itself only stores ServerUri and a
 * lazily built binding.
 */
using System;
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Xmla;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Infragistics.Olap.Xmla
{
    /// <summary>
    /// Connection settigs for Xmla
    /// </summary>
    public class XmlaConnectionSettings : IConnectionSettings
    {
        /// <summary>
        /// Runs once, before first use of this type, so the four registrations exist before
        /// anything resolves XMLA parts through these containers; each AddOlapPart call names a
        /// part and the types passed in with it.
        /// </summary>
        static XmlaConnectionSettings()
        {
            var c1 = new OlapComposition();
            c1.AddOlapPart<XmlaDataSource>(typeof(IDataProvider));
            c1.AddOlapPart<XmlaDataProvider>(typeof(IOlapConnection));
            c1.AddOlapPart<XmlaConnection>(typeof(IConnectionSettings));
            c1.AddOlapPart<XmlaConnectionSettings>();
            OlapContainer<IOlapViewModel>.Instance.Register(typeof(XmlaConnectionSettings), c1);

            var c2 = new OlapComposition();
            c2.AddOlapPart<XmlaDataProvider>(typeof(IOlapConnection));
            c2.AddOlapPart<XmlaConnection>(typeof(IConnectionSettings));
            c2.AddOlapPart<XmlaConnectionSettings>();
            OlapContainer<IDataProvider>.Instance.Register(typeof(XmlaConnectionSettings), c2);

            var c3 = new OlapComposition();
            // The filter composition adds the view model with its provider, cube, hierarchy and
            // bool types, plus the SQL Analysis Services 2008 cube and hierarchy parts.
            c3.AddOlapPart<FilterViewModelBase>(typeof(IDataProvider), typeof(ICube), typeof(IHierarchy), typeof(bool));
            c3.AddOlapPart<XmlaDataProvider>(typeof(IOlapConnection));
            c3.AddOlapPart<XmlaConnection>(typeof(IConnectionSettings));
            c3.AddOlapPart<XmlaConnectionSettings>();
            c3.AddOlapPart<Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Cube>();
            c3.AddOlapPart<Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Hierarchy>();
            OlapContainer<IFilterViewModel>.Instance.Register(typeof(XmlaConnectionSettings), c3);
           
          
            var c5 = new OlapComposition();
            // The measure composition adds a view model with its view model, provider, cube and
            // measure types, plus the 2008 cube and measure parts.
            c5.AddOlapPart<BaseMeasureViewModel>(typeof(IOlapViewModel), typeof(IDataProvider), typeof(ICube), typeof(IMeasure));
            c5.AddOlapPart<XmlaDataProvider>(typeof(IOlapConnection));
            c5.AddOlapPart<XmlaConnection>(typeof(IConnectionSettings));
            c5.AddOlapPart<XmlaConnectionSettings>();
            c5.AddOlapPart<Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Cube>();
            c5.AddOlapPart<Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Measure>();
            OlapContainer<IMeasureViewModel>.Instance.Register(typeof(XmlaConnectionSettings), c5);

        }

        /// <summary>
        /// Instantiate new Settings
        /// </summary>
        public XmlaConnectionSettings()
        {
        }

        /// <summary>
        /// Gets or sets the server URI
        /// </summary>
        [TypeConverter(typeof(UriTypeConverter))]
        public Uri ServerUri
        {
            get;
            set;
        }



        private Binding _clientBinding;
        ///<summary>
        ///Gets or sets the client binding
        ///</summary>
        public Binding HttpBinding
        {
            get
            {
                // Builds a BasicHttpBinding only on first read when none was set, with buffer and
                // message size limits at int.MaxValue so large results are not refused; the same
                // instance is returned later, and setting null makes the next read build a fresh
                // one.
                if (_clientBinding == null)
                    _clientBinding = new BasicHttpBinding()
                    {
                        MaxBufferSize = int.MaxValue,
                        MaxReceivedMessageSize = int.MaxValue,
                        Namespace = "test"
                    };
                return _clientBinding;
            }
            set
            {
                _clientBinding = value;
            }
        }
    }
}
