/*
 * Registers, once before this type is first used, the sets of types the library's containers
 * compose for an ADOMD source, and holds the settings that AdomdCommand reads. The static
 * constructor fills four OlapContainer registries, each keyed by typeof(AdomdConnectionSettings),
 * so lookups by this settings type resolve the ADOMD data provider, connection and settings along
 * with the view-model part for that container. AdomdCommand reads only ConnectionString from these
 * settings, opening a new ADOMD connection with it for every query.
 */
using System;
using System.ComponentModel;
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Xmla;
using Infragistics.Olap.Xmla;

namespace Infragistics.Olap.Adomd
{
  /// <summary>
  /// Represents a connection to an Adomd provider.
  /// </summary>
  public class AdomdConnectionSettings : IConnectionSettings
  {
    //Needed for Serialization
    /// <summary>
    /// Creates an instance of the AdomdConnectionSettings class.
    /// </summary>
    public AdomdConnectionSettings()
    {
    }
    //Shared registration for all platforms
    static AdomdConnectionSettings()
    {
      // Each AddOlapPart call pairs a type with the types passed after it, which match its
      // constructor parameters as AdomdConnection(IConnectionSettings) shows, so the chain runs
      // data source, provider, connection, settings.
      OlapComposition dataSourceComposition = new OlapComposition();
      dataSourceComposition.AddOlapPart<AdomdDataSource>(typeof(IDataProvider));
      dataSourceComposition.AddOlapPart<AdomdDataProvider>(typeof(IOlapConnection));
      dataSourceComposition.AddOlapPart<AdomdConnection>(typeof(IConnectionSettings));
      dataSourceComposition.AddOlapPart<AdomdConnectionSettings>();
      OlapContainer<IOlapViewModel>.Instance.Register(typeof(AdomdConnectionSettings), dataSourceComposition);

      OlapComposition dataProviderComposition = new OlapComposition();
      dataProviderComposition.AddOlapPart<AdomdDataProvider>(typeof(IOlapConnection));
      dataProviderComposition.AddOlapPart<AdomdConnection>(typeof(IConnectionSettings));
      dataProviderComposition.AddOlapPart<AdomdConnectionSettings>();
      OlapContainer<IDataProvider>.Instance.Register(typeof(AdomdConnectionSettings), dataProviderComposition);

      OlapComposition filterViewModelComposition = new OlapComposition();
      // The filter view model also takes a cube and a hierarchy, so the base Cube and Hierarchy
      // types are registered alongside the ADOMD chain.
      filterViewModelComposition.AddOlapPart<FilterViewModelBase>(typeof(IDataProvider), typeof(ICube), typeof(IHierarchy), typeof(bool));
      filterViewModelComposition.AddOlapPart<AdomdDataProvider>(typeof(IOlapConnection));
      filterViewModelComposition.AddOlapPart<AdomdConnection>(typeof(IConnectionSettings));
      filterViewModelComposition.AddOlapPart<AdomdConnectionSettings>();
      filterViewModelComposition.AddOlapPart<Infragistics.Olap.Data.Base.Cube>();
      filterViewModelComposition.AddOlapPart<Infragistics.Olap.Data.Base.Hierarchy>();
      OlapContainer<IFilterViewModel>.Instance.Register(typeof(AdomdConnectionSettings), filterViewModelComposition);

      OlapComposition measureViewModelComposition = new OlapComposition();
      // The measure view model takes a view model, a cube and a measure, so the base Cube and
      // Measure types are added to this composition.
      measureViewModelComposition.AddOlapPart<BaseMeasureViewModel>(typeof(IOlapViewModel), typeof(IDataProvider), typeof(ICube), typeof(IMeasure));
      measureViewModelComposition.AddOlapPart<AdomdDataProvider>(typeof(IOlapConnection));
      measureViewModelComposition.AddOlapPart<AdomdConnection>(typeof(IConnectionSettings));
      measureViewModelComposition.AddOlapPart<AdomdConnectionSettings>();
      measureViewModelComposition.AddOlapPart<Infragistics.Olap.Data.Base.Cube>();
      measureViewModelComposition.AddOlapPart<Infragistics.Olap.Data.Base.Measure>();
      OlapContainer<IMeasureViewModel>.Instance.Register(typeof(AdomdConnectionSettings), measureViewModelComposition);   
    }
    /// <summary>
    /// Gets or sets the URL of the server to which the request is to be sent.
    /// </summary>
    [TypeConverter(typeof(UriTypeConverter))]
    public Uri ServerUrl { get; set; }
    /// <summary>
    /// The CatalogName  of the Xmla source to use as the default Cube name
    /// </summary>
    public string CatalogName { get; set; }

    /// <summary>
    /// AdomdCommand passes this value as it is to a new ADOMD.NET connection for every query, so it
    /// must hold a complete ADOMD connection string.
    /// </summary>
    public string ConnectionString { get; set; }

  }
}
