/*
 * Talks to an XMLA server through SOAP Discover requests and turns the returned rowsets into the
 * OLAP object model of databases, cubes, measures, measure groups, dimensions, hierarchies, levels
 * and members; it also builds query axes from the pivot view models. Each load method asks the
 * connection for a new SOAP client, subscribes one completion handler and sends a Discover whose
 * restriction list names the catalog and cube. The object to fill travels as the async user state
 * and comes back in the completion arguments, where the handler reads rows from the xml-analysis
 * rowset namespace, adds objects through base-class helpers and raises the matching completed
 * event. Dimensions load as a chain of three requests: dimensions, then hierarchies, then levels.
 * The static query half walks filter-member trees recursively to decide which members each row,
 * column and slicer axis includes or excludes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Base;
using Infragistics.Olap.Data.Xmla;
using Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008;
using SqlAnalysisServices2008 = Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008;
using QueryAxis = Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.QueryAxis;
using QueryMemberSet = Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.QueryMemberSet;
using QueryMeasureSet = Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.QueryMeasureSet;

namespace Infragistics.Olap.Xmla
{
    /// <summary>
    /// Class implements the Xml for Analysis (XMLA) protocol.
    /// The data provider uses the connection that is in charge of obtaining
    /// data from the specific data supplier.
    /// </summary>
    public class XmlaDataProvider : DataProviderBase
    {
        /// <summary>
        /// Set once in the constructor by an as cast, so it is null when the supplied connection is
        /// not an XmlaConnection; ConnectionSettings, Connection and every load method read it.
        /// </summary>
        private readonly XmlaConnection _xmlaConnection;

        /// <summary>
        /// XMLA schema rowset request types and column names: the request types go into
        /// Discover.RequestType, and the column names serve both as restriction element names and
        /// as element names read from each returned row.
        /// </summary>
        const string SchemaCatalogsStringConstant = "DBSCHEMA_CATALOGS";
        const string SchemaCubesStringConstant = "MDSCHEMA_CUBES";
        const string RestrictionListStringConstant = "RestrictionList";
        const string CatalogNameStringConstant = "CATALOG_NAME";
        const string SchemaNameStringConstant = "SCHEMA_NAME";
        const string RowStringConstant = "row";
        const string CubeNameStringConstant = "CUBE_NAME";
        const string CubeCaptionStringConstant = "CUBE_CAPTION";
        const string DescriptionStringConstant = "DESCRIPTION";
        const string CubeTypeStringConstant = "CUBE_TYPE";
        const string LastDataUpdateStringConstant = "LAST_DATA_UPDATE";
        const string LastSchemaUpdateStringConstant = "LAST_SCHEMA_UPDATE";

        /// <summary>
        /// Values of the CUBE_TYPE column compared in the cubes handler; any other value, including
        /// a missing one, maps to CubeType.LinkCube.
        /// </summary>
        const string CubeStringConstant = "CUBE";
        const string DimensionStringConstant = "DIMENSION";

        const string SchemaDimensionsStringConstant = "MDSCHEMA_DIMENSIONS";
        const string SchemaMeasureGroupsStringConstant = "MDSCHEMA_MEASUREGROUPS";
        const string MeasureGroupNameStringConstant = "MEASUREGROUP_NAME";
        const string MeasureGroupCaptionStringConstant = "MEASUREGROUP_CAPTION";
        const string SchemaMeasureGroupDimensionsStringConstant = "MDSCHEMA_MEASUREGROUP_DIMENSIONS";
        const string DimensionNameStringConstant = "DIMENSION_NAME";
        const string DimensionUniqueNameStringConstant = "DIMENSION_UNIQUE_NAME";
        const string DimensionCaptionStringConstant = "DIMENSION_CAPTION";

        const string SchemaMeasuresStringConstant = "MDSCHEMA_MEASURES";
        const string MeasureNameStringConstant = "MEASURE_NAME";
        const string MeasureUniqueNameStringConstant = "MEASURE_UNIQUE_NAME";
        const string MeasureCaptionStringConstant = "MEASURE_CAPTION";
        const string MeasureAggregatorStringConstant = "MEASURE_AGGREGATOR";
        const string DimensionTypeStringConstant = "DIMENSION_TYPE";

        const string SchemaHierarchiesStringConstant = "MDSCHEMA_HIERARCHIES";
        const string HierarchyNameStringConstant = "HIERARCHY_NAME";
        const string HierarchyUniqueNameStringConstant = "HIERARCHY_UNIQUE_NAME";
        const string HierarchyCaptionStringConstant = "HIERARCHY_CAPTION";
        const string HierarchyOriginStringConstant = "HIERARCHY_ORIGIN";
        const string DefaultMemberStringConstant = "DEFAULT_MEMBER";
        const string AllMemberStringConstant = "ALL_MEMBER";

        const string LevelNameStringConstant = "LEVEL_NAME";
        const string LevelCaptionStringConstant = "LEVEL_CAPTION";
        const string LevelUniqueNameStringConstant = "LEVEL_UNIQUE_NAME";
        const string LevelNumberStringConstant = "LEVEL_NUMBER";
        const string SchemaLevelsStringConstant = "MDSCHEMA_LEVELS";

        const string SchemaMembersStringConstant = "MDSCHEMA_MEMBERS";
        /// <summary>
        /// Restriction column sent with MDSCHEMA_MEMBERS requests to pick members related to
        /// MEMBER_UNIQUE_NAME; the overloads below send the value 1, LoadMembers passes through
        /// whatever value the caller gives.
        /// </summary>
        const string TreeOpStringConstant = "TREE_OP";
        const string MemberNameStringConstant = "MEMBER_NAME";
        const string MemberUniqueNameStringConstant = "MEMBER_UNIQUE_NAME";
        const string MemberCaptionStringConstant = "MEMBER_CAPTION";
        const string ParentUniqueNameStringConstant = "PARENT_UNIQUE_NAME";
        const string ChildrenCardinalityStringConstant = "CHILDREN_CARDINALITY";

        const string DefaultFormatStringConstant = "DEFAULT_FORMAT_STRING";
        const string HierarchyDisplayFolderStringConstant = "HIERARCHY_DISPLAY_FOLDER";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connection">
        /// Connection that sends and receives queries on the specific data supplier.
        /// </param>
        public XmlaDataProvider(IOlapConnection connection)
        {
            // The caller must pass an XmlaConnection: for any other IOlapConnection the as cast
            // yields null, and every member that uses the connection dereferences this field
            // without a check.
            _xmlaConnection = connection as XmlaConnection;
        }

        /// <summary>
        /// Returns the connection settings.
        /// </summary>
        public override IConnectionSettings ConnectionSettings
        {
            // Delegates to the connection, so it requires the XmlaConnection precondition from the
            // constructor.
            get { return _xmlaConnection.ConnectionSettings; }
        }

        /// <summary>
        /// Returns the connection for current data provider
        /// </summary>
        public XmlaConnection Connection
        {
            get { return _xmlaConnection; }
        }

        /// <summary>
        /// Loads asynchronously the XMLA catalogs and passes the control back to the client.
        /// </summary>
        /// <remarks>
        /// There are no hierarchies or measures related to the olap schema.
        /// </remarks>
        public override void LoadSchemaAsync()
        {
            // A new client is created per request and the handler is subscribed before
            // DiscoverAsync is called, so the completion event of this client reaches exactly this
            // handler.
            MsXmlAnalysisSoapClient soap_client = _xmlaConnection.CreateMsXmlAnalysisSoapClient();
            soap_client.DiscoverCompleted += XmlaServiceDiscoverSchemaCompleted;

            // The empty schema is sent as the user state; XmlaServiceDiscoverSchemaCompleted fills
            // it with one database per returned catalog row and passes it out in
            // LoadSchemaCompletedEventArgs.
            SqlAnalysisServices2008.OlapSchema schema = new SqlAnalysisServices2008.OlapSchema();

            // No restriction list is sent, so the server reports every catalog it exposes.
            soap_client.DiscoverAsync(new DiscoverRequest(
                new Discover
                {
                    RequestType = SchemaCatalogsStringConstant,
                }, null, null, null
                ), schema);
        }

        /// <summary>
        /// Loads asynchronously the cubes for the selected database (CatalogName) from the current connection and passes the control back to the client.
        /// </summary>
        public override void LoadCubesAsync(string catalogName)
        {
            MsXmlAnalysisSoapClient soap_client = _xmlaConnection.CreateMsXmlAnalysisSoapClient();
            soap_client.DiscoverCompleted += XmlaServiceDiscoverCubesCompleted;

            // A fresh schema object per call; the cubes handler clears its cube list and adds the
            // returned cubes, so the caller gets a schema holding only this catalog's cubes.
            SqlAnalysisServices2008.OlapSchema schema = new SqlAnalysisServices2008.OlapSchema();

            // The restriction list element is in the xml-analysis namespace while its CATALOG_NAME
            // child has no namespace; the server returns only cubes of catalogName.
            soap_client.DiscoverAsync(new DiscoverRequest(
                new Discover
                {
                    RequestType = SchemaCubesStringConstant,
                    Restrictions = new XElement(XName.Get(RestrictionListStringConstant, "urn:schemas-microsoft-com:xml-analysis"),
                        new XElement(CatalogNameStringConstant, catalogName)
                        )
                }, null, null, null
                ), schema);
        }

        /// <summary>
        /// Loads asynchronously the measures for the selected cube from the current connection and passes the client control back to the client form.
        /// </summary>
        public override void LoadMeasuresAsync(ICube cube)
        {
            // A cube of another implementation type ends the call here: no request is sent and no
            // LoadMeasuresCompleted event is raised. The same guard recurs in each cube-based load
            // method below.
            SqlAnalysisServices2008.Cube sqlAnalysisServicesCube = cube as SqlAnalysisServices2008.Cube;
            if (sqlAnalysisServicesCube == null)
            {
                return;
            }

            MsXmlAnalysisSoapClient soap_client = _xmlaConnection.CreateMsXmlAnalysisSoapClient();
            soap_client.DiscoverCompleted += XmlaServiceDiscoverMeasuresCompleted;

            // Restricted by catalog and cube name; the cube itself is the user state, so the
            // measures handler adds the returned measures directly to it.
            soap_client.DiscoverAsync(new DiscoverRequest(
                new Discover
                {
                    RequestType = SchemaMeasuresStringConstant,
                    Restrictions = new XElement(XName.Get(RestrictionListStringConstant, "urn:schemas-microsoft-com:xml-analysis"),
                        new XElement(CatalogNameStringConstant, sqlAnalysisServicesCube.CatalogName),
                        new XElement(CubeNameStringConstant, cube.Name)
                        )
                }, null, null, null
                ), sqlAnalysisServicesCube);
        }

        /// <summary>
        /// Loads asynchronously the dimensions for the selected cube from the current connection and passes the client control back to the client form.
        /// </summary>
        public override void LoadDimensionsAsync(ICube cube)
        {
            SqlAnalysisServices2008.Cube sqlAnalysisServicesCube = cube as SqlAnalysisServices2008.Cube;
            if (sqlAnalysisServicesCube == null)
            {
                return;
            }

            MsXmlAnalysisSoapClient soap_client = _xmlaConnection.CreateMsXmlAnalysisSoapClient();
            soap_client.DiscoverCompleted += XmlaServiceDiscoverDimensionsCompleted;

            // This request starts a chain. The dimensions handler then discovers hierarchies, and
            // the hierarchies handler discovers levels. Without an error, LoadDimensionsCompleted is
            // raised only at the end of the levels step, so callers hear about completion once the
            // whole tree is filled.
            soap_client.DiscoverAsync(new DiscoverRequest(
                new Discover
                {
                    RequestType = SchemaDimensionsStringConstant,
                    Restrictions = new XElement(XName.Get(RestrictionListStringConstant, "urn:schemas-microsoft-com:xml-analysis"),
                        new XElement(CatalogNameStringConstant, sqlAnalysisServicesCube.CatalogName),
                        new XElement(CubeNameStringConstant, cube.Name)
                        )
                }, null, null, null
                ), sqlAnalysisServicesCube);
        }

        /// <summary>
        /// Loads asynchronously the measure group dimensions for the selected cube from the current connection and passes the client control back to the client form.
        /// </summary>
        public override void LoadMeasureGroupDimensionsAsync(ICube cube)
        {
            // Same guard as the other cube loads: only cubes of the SqlAnalysisServices2008 type
            // get a request; others return silently without a completion event.
            SqlAnalysisServices2008.Cube sqlAnalysisServicesCube = cube as SqlAnalysisServices2008.Cube;
            if (sqlAnalysisServicesCube == null)
            {
                return;
            }

            MsXmlAnalysisSoapClient soap_client = _xmlaConnection.CreateMsXmlAnalysisSoapClient();
            soap_client.DiscoverCompleted += XmlaServiceDiscoverMeasureGroupDimensionsCompleted;

            // Asks for the dimension-to-measure-group links of this cube; the handler records them
            // on the cube and reports the cube's MeasureGroups collection as the user state.
            soap_client.DiscoverAsync(new DiscoverRequest(
                new Discover
                {
                    RequestType = SchemaMeasureGroupDimensionsStringConstant,
                    Restrictions = new XElement(XName.Get(RestrictionListStringConstant, "urn:schemas-microsoft-com:xml-analysis"),
                        new XElement(CatalogNameStringConstant, sqlAnalysisServicesCube.CatalogName),
                        new XElement(CubeNameStringConstant, cube.Name)
                        ),
                }, null, null, null
                ), sqlAnalysisServicesCube);
        }

        /// <summary>
        /// Loads asynchronously the measure groups for the selected cube from the current connection and passes the client control back to the client form.
        /// </summary>
        public override void LoadMeasureGroupsAsync(ICube cube)
        {
            SqlAnalysisServices2008.Cube sqlAnalysisServicesCube = cube as SqlAnalysisServices2008.Cube;
            if (sqlAnalysisServicesCube == null)
            {
                return;
            }

            MsXmlAnalysisSoapClient soap_client = _xmlaConnection.CreateMsXmlAnalysisSoapClient();
            soap_client.DiscoverCompleted += XmlaServiceDiscoverMeasureGroupsCompleted;

            // The handler fills the cube's measure groups and, when at least one is returned, puts
            // the AllMeasureGroup entry ahead of them.
            soap_client.DiscoverAsync(new DiscoverRequest(
                new Discover
                {
                    RequestType = SchemaMeasureGroupsStringConstant,
                    Restrictions = new XElement(XName.Get(RestrictionListStringConstant, "urn:schemas-microsoft-com:xml-analysis"),
                        new XElement(CatalogNameStringConstant, sqlAnalysisServicesCube.CatalogName),
                        new XElement(CubeNameStringConstant, cube.Name)
                        ),
                }, null, null, null
                ), sqlAnalysisServicesCube);
        }

        /// <summary>
        /// Loads asynchronously the members that need to be loaded for the specific level from the current connection and passes the client control back to the client form.
        /// </summary>
        /// <remarks>
        /// <para>Tree operator is a file-oriented access to returned rowsets. For each row of the rowset returned, the value of the TREE_OP column can be either 1, defining the parent of the children to follow, 2, defining the child of the parent indicated in the previous record, or 4, defining the next child of the parent described in the previous nested SELECT statement, if any, or in the slicer.</para>
        /// </remarks>
        public override void LoadMembersAsync(ICube cube, ILevel level)
        {
            // The level is the user state, so XmlaServiceDiscoverMembersCompleted clears it and
            // adds the returned members as the level's members; a level of another type ends the
            // call without a request.
            SqlAnalysisServices2008.Level sqlAnalysisServicesLevel = level as SqlAnalysisServices2008.Level;
            if (sqlAnalysisServicesLevel == null)
            {
                return;
            }

            // The LEVEL_UNIQUE_NAME restriction limits the rowset to the members of this level.
            LoadMembersAsyncImpl(cube, sqlAnalysisServicesLevel,
                new XElement(LevelUniqueNameStringConstant, level.UniqueName));
        }

        /// <summary>
        /// Loads asynchronously the members that need to be loaded for the specific IFilterMember from the current connection and passes the client control back to the client form.
        /// </summary>
        /// <remarks>
        /// <para>Tree operator is a file-oriented access to returned rowsets. For each row of the rowset returned, the value of the TREE_OP column can be either 1, defining the parent of the children to follow, 2, defining the child of the parent indicated in the previous record, or 4, defining the next child of the parent described in the previous nested SELECT statement, if any, or in the slicer.</para>
        /// </remarks>
        public override void LoadMembersAsync(ICube cube, IFilterMember filterMember)
        {
            // filterMember itself must not be null, since its Member property is read before any
            // check; the filter member, not the inner member, is passed on as the user state and
            // the members handler unwraps it again.
            SqlAnalysisServices2008.Member sqlAnalysisServicesMember = filterMember.Member as SqlAnalysisServices2008.Member;
            // The same TREE_OP value the IMember overload sends, so both overloads ask the server
            // for the same rows for a given member.
            int defaultTreeOpValue = 1;
            if (sqlAnalysisServicesMember == null)
            {
                return;
            }

            LoadMembersAsyncImpl(cube, filterMember,
                new XElement(TreeOpStringConstant, defaultTreeOpValue),
                new XElement(MemberUniqueNameStringConstant, sqlAnalysisServicesMember.UniqueName));
        }

        /// <summary>
        /// Loads asynchronously the members that need to be loaded for the specific member form the current connection and passes the client control back to the client form.
        /// </summary>
        public override void LoadMembersAsync(ICube cube, IMember member)
        {
            // The member is the user state, so the handler clears its children and adds the
            // returned rows beneath it, using the level one deeper than the member's own.
            SqlAnalysisServices2008.Member sqlAnalysisServicesMember = member as SqlAnalysisServices2008.Member;
            if (sqlAnalysisServicesMember == null)
            {
                return;
            }

            LoadMembersAsyncImpl(cube, sqlAnalysisServicesMember,
                new XElement(TreeOpStringConstant, 1),// The value 1 refers to the member whose unique name matches the MEMBER_UNIQUE_NAME restriction.  
                new XElement(MemberUniqueNameStringConstant, sqlAnalysisServicesMember.UniqueName));
        }

        /// <summary>
        /// Discovers members for memberUniqueName with the given TREE_OP and hands the caller a
        /// linked chain of PrefilteredMemberInfo through action, together with filterViewModel,
        /// instead of raising an event. A cube of another type returns without invoking action.
        /// </summary>
        public override void LoadMembers(ICube cube, IFilterViewModel filterViewModel, string memberUniqueName, int treeOpValue, Action<IFilterViewModel, PrefilteredMemberInfo> action)
        {
            SqlAnalysisServices2008.Cube sqlAnalysisServicesCube = cube as SqlAnalysisServices2008.Cube;
            if (sqlAnalysisServicesCube == null)
            {
                return;
            }
            
            // Unlike LoadMembersAsyncImpl, the TREE_OP value comes from the caller, so this method
            // can ask for any relation the server supports.
            var restrictions = new XElement(XName.Get(RestrictionListStringConstant, "urn:schemas-microsoft-com:xml-analysis"),
                        new XElement(CatalogNameStringConstant, sqlAnalysisServicesCube.CatalogName),
                        new XElement(CubeNameStringConstant, cube.Name),
                        new XElement(TreeOpStringConstant, treeOpValue),
                        new XElement(MemberUniqueNameStringConstant, memberUniqueName)
                        );
            MsXmlAnalysisSoapClient soap_client = _xmlaConnection.CreateMsXmlAnalysisSoapClient();
            // A lambda handler tied to this client only; filterViewModel returns as the user state
            // so the callback receives the same view model the caller passed.
            soap_client.DiscoverCompleted += (sender, args) =>
            {
                var fvw = args.UserState as IFilterViewModel;
                // On error no rows are read. Only member unique names are taken
                // from the rows.
                var result = args.Error != null ? Enumerable.Empty<string>() :
                args.Result.DiscoverResponse.@return.Elements(XName.Get(RowStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")).
                                    Select(c => (string)c.Element(XName.Get(MemberUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")));
                // The requested member starts the chain, marked selected and with no parent yet.
                var lp = new PrefilteredMemberInfo
                {
                    UniqueName = memberUniqueName,
                    IsSelected = true,
                    Parent = null
                };
                // Each returned row becomes the parent of the previous node. Example: requested M,
                // rows A then B: M.Parent becomes A, A.Parent becomes B, and lp ends at B with
                // B.Child = A and A.Child = M. The caller receives the last row, and following
                // Child always ends at the requested member.
                foreach (var item in result)
                {
                    var p = new PrefilteredMemberInfo
                    {
                        UniqueName = item,
                        IsSelected = false,
                        Child = lp,
                        Parent = null
                    };
                    // Links both ways before moving lp, so the new node keeps its Child link and
                    // the old node gains its Parent.
                    lp.Parent = p;
                    lp = p;
                }
                // Invoked even when the request failed; the caller then gets only the single
                // selected node for memberUniqueName.
                action.Invoke(fvw, lp);
            };

            soap_client.DiscoverAsync(new DiscoverRequest(
                new Discover
                {
                    RequestType = SchemaMembersStringConstant,
                    Restrictions = restrictions
                }, null, null, null
                ), filterViewModel);
        }

        #region Query and result
        /// <summary>
        /// Creates the query for the appropriate data provider to update the data in the associated data source.
        /// </summary>
        /// <returns>
        /// XMLAQuery for Query parameters the user supplied in the various editors.
        /// </returns>
        internal static IQuery CreateQuery(
            List<IAreaItemViewModel> filterItems
            , List<IAreaItemViewModel> rowItems
            , List<IAreaItemViewModel> columnItems
            , List<IAreaItemViewModel> measures
            , ICube cube
            )
        {
            // Rows and columns come from GetQueryAxis and the slicer from GetSlicerAxis, all fed
            // the same measure list: with exactly one measure it lands on the slicer, with more
            // the measure list item on the row or column axis adds a QueryMeasureSet. Any of the
            // three axes is null when it has nothing to hold.
            return new SqlAnalysisServices2008.Query(
                GetQueryAxis(rowItems, measures),
                GetQueryAxis(columnItems, measures),
                GetSlicerAxis(measures, filterItems),
                cube);
        }

        #endregion Query and result


        #region Fill Members
        /// <summary>
        /// Gives static and internal code access to the base-class AddMember, which links member
        /// under parentMember.
        /// </summary>
        internal static void AddMember(SqlAnalysisServices2008.Member parentMember, IMember member)
        {
            DataProviderBase.AddMember(parentMember, member);
        }
        #endregion Fill members


        #region Load SetMemberIsTotal
        /// <summary>
        /// Static access to the base-class setter for a member's IsTotal flag.
        /// </summary>
        internal static void SetMemberTotal(SqlAnalysisServices2008.Member member, bool isTotal)
        {
            DataProviderBase.SetMemberIsTotal(member, isTotal);
        }
        #endregion


        #region Xmla Schema Discover

        /// <summary>
        /// Appends a KPI to the cube's KeyPerformanceIndicatorsCollection.
        /// </summary>
        protected static void AddKeyPerformanceIndicator(SqlAnalysisServices2008.Cube cube, SqlAnalysisServices2008.KeyPerformanceIndicator keyPerformanceIndicator)
        {
            cube.KeyPerformanceIndicatorsCollection.Add(keyPerformanceIndicator);
        }

        /// <summary>
        /// Used by the schema handler to append each discovered catalog, in rowset order, to the
        /// schema.
        /// </summary>
        protected static void AddDatabase(SqlAnalysisServices2008.OlapSchema schema, IDatabase database)
        {
            schema.DatabasesCollection.Add(database);
        }

        #endregion
        /// <summary>
        /// Fills the flat top-level list for an axis. A filter member that is selected (true) or
        /// partly selected (null) is copied into members; a deselected top-level member is skipped
        /// and not recorded in exceptMembers. Children are visited only for expanded or partly
        /// selected members, through the other overload that attaches them under the copy. Example:
        /// A selected and collapsed adds A alone; B partly selected adds B and sends B's children
        /// down, where selected C is attached under B and deselected D goes to exceptMembers.
        /// </summary>
        private static void FillMembers(ICollection<IMember> exceptMembers, ICollection<IMember> members, IEnumerable<IFilterMember> filterMembers)
        {
            SqlAnalysisServices2008.Member member;
            foreach (var filterMember in filterMembers)
            {
                if (filterMember.IsSelected == true || filterMember.IsSelected == null)
                {
                    // A new Member is built from every field of the view model's member, so
                    // nesting children under it does not alter the view model's own member tree.
                    member = new SqlAnalysisServices2008.Member(filterMember.Member.Name,
                        filterMember.Member.UniqueName,
                        filterMember.Member.Caption,
                        filterMember.Member.ParentUniqueName,
                        filterMember.Member.LevelName,
                        filterMember.Member.LevelDepth,
                        filterMember.Member.ParentLevel,
                        filterMember.Member.ChildCount,
                        filterMember.Member.DrilledDown,
                        filterMember.Member.ParentSameAsPrevious,
                        filterMember.Member.IsTotal);
                    members.Add(member);
                    // A fully selected but collapsed member stands for itself alone; a partly
                    // selected member is always descended into, even when collapsed, because its
                    // children decide what is actually included.
                    if (!filterMember.IsExpanded && filterMember.IsSelected != null)
                    {
                        continue;
                    }

                    // The copy is passed as the parent, so included children hang under it while
                    // excluded ones collect in exceptMembers.
                    if (filterMember.FilterMembers != null)
                        FillMembers(exceptMembers, member, filterMember.FilterMembers);
                }
            }
        }

        /// <summary>
        /// Collects, as a flat list, every member whose IsSelected is exactly true at any depth;
        /// GetSlicerAxis uses it to put all chosen members of one filter into a single tuple.
        /// </summary>
        private static void FillMembersSelected(ICollection<IMember> members, IEnumerable<IFilterMember> filterMembers)
        {
            SqlAnalysisServices2008.Member member;
            foreach (var filterMember in filterMembers)
            {
                if (filterMember.IsSelected == true && filterMember.IsSelected != null)
                {
                    // Copies carry every field of the source member, and are added in depth-first
                    // order: a parent before its descendants.
                    member = new SqlAnalysisServices2008.Member(filterMember.Member.Name,
                        filterMember.Member.UniqueName,
                        filterMember.Member.Caption,
                        filterMember.Member.ParentUniqueName,
                        filterMember.Member.LevelName,
                        filterMember.Member.LevelDepth,
                        filterMember.Member.ParentLevel,
                        filterMember.Member.ChildCount,
                        filterMember.Member.DrilledDown,
                        filterMember.Member.ParentSameAsPrevious,
                        filterMember.Member.IsTotal);
                    members.Add(member);
                }
                // Recursion happens whatever the parent's state, so a selected grandchild under a
                // deselected or partly selected parent is still collected.
                if (filterMember.FilterMembers != null)
                    FillMembersSelected(members, filterMember.FilterMembers);
            }
        }

        /// <summary>
        /// Nested form of FillMembers: a copy is built for every filter member first, so deselected
        /// members can be recorded in exceptMembers while selected and partly selected ones are
        /// attached under parentMember. The children of a deselected member are never visited.
        /// </summary>
        private static void FillMembers(ICollection<IMember> exceptMembers, SqlAnalysisServices2008.Member parentMember, IEnumerable<IFilterMember> filterMembers)
        {
            SqlAnalysisServices2008.Member member;

            foreach (var filterMember in filterMembers)
            {
                member = new SqlAnalysisServices2008.Member(filterMember.Member.Name,
                    filterMember.Member.UniqueName,
                    filterMember.Member.Caption,
                    filterMember.Member.ParentUniqueName,
                    filterMember.Member.LevelName,
                    filterMember.Member.LevelDepth,
                    filterMember.Member.ParentLevel,
                    filterMember.Member.ChildCount,
                    filterMember.Member.DrilledDown,
                    filterMember.Member.ParentSameAsPrevious,
                    filterMember.Member.IsTotal);
                // true means include, null means partly included; for both, the member is attached
                // under the parent after its own children have been filled.
                if (filterMember.IsSelected == true || filterMember.IsSelected == null)
                {
                    if (filterMember.FilterMembers != null)
                    {
                        // Same descent rule as the top-level overload: expanded or partly selected
                        // members have their children processed, collapsed fully selected ones do
                        // not.
                        if (filterMember.IsExpanded || filterMember.IsSelected == null)
                        {
                            FillMembers(exceptMembers, member, filterMember.FilterMembers);
                        }
                    }
                    AddMember(parentMember, member);
                }
                else
                {
                    // The excluded copy is not attached to any parent; GetQueryAxis passes this
                    // list as the excluded members of the query set.
                    exceptMembers.Add(member);
                }
            }
        }

        /// <summary>
        /// Builds the slicer axis from filter items and a single measure, or returns null when
        /// neither yields a query set. Example: two filters, one with three selected members and
        /// one with none, plus one measure, give two query sets: a three-member tuple and a
        /// one-member measure tuple.
        /// </summary>
        private static IQueryAxis GetSlicerAxis(ICollection<IAreaItemViewModel> measures, ICollection<IAreaItemViewModel> filterItems)
        {
            if (measures.Count > 0 || filterItems.Count > 0)
            {
                var querySets = new List<IQuerySet>();

                if (filterItems.Count() > 0)
                {
                    List<ITuple> tuples;
                    List<IMember> members;
                    SqlAnalysisServices2008.Tuple tuple;
                    // The foreach casts each element, so filterItems must hold only
                    // IFilterViewModel instances; any other item type throws InvalidCastException.
                    foreach (IFilterViewModel fvw in filterItems)
                    {
                        tuples = new List<ITuple>();
                        members = new List<IMember>();
                        if (fvw.FilterMembers != null)
                        {
                            // Every member marked selected anywhere in this filter's tree is
                            // gathered, flattened across levels.
                            FillMembersSelected(members, fvw.FilterMembers);
                        }
                        if (members.Count > 0)
                        {
                            // All selected members of one filter go into a single tuple rather
                            // than one tuple per member.
                            tuple = new SqlAnalysisServices2008.Tuple(new OlapElementCollection<IMember>(members));
                            tuples.Add(tuple);
                        }
                        // A filter with no selected members contributes no query set at all.
                        if (tuples.Count > 0)
                        {
                            // No excluded members are given here, unlike the row and column sets.
                            var querySet = new QueryMemberSet(new System.Collections.ObjectModel.ReadOnlyCollection<ITuple>(tuples), null, fvw.ParentInFront);
                            querySets.Add(querySet);
                        }
                    }
                }

                // Only a single measure goes to the slicer; with two or more, the measure list
                // item on a row or column axis supplies them through GetQueryAxis instead.
                if (measures.Count == 1)
                {
                    foreach (IAreaItemViewModel areaItemViewModel in measures)
                    {
                        // Each measure area item must be an IMeasureViewModel, or the cast throws.
                        IMeasureViewModel measureViewModel = (IMeasureViewModel)areaItemViewModel;
                        List<ITuple> tuples = new List<ITuple>();
                        List<IMember> members = new List<IMember>();
                        // A member is built only from the measure's unique name, with the other
                        // fields null, zero or false, so the measure can sit in a tuple like any
                        // member.
                        SqlAnalysisServices2008.Member member = new SqlAnalysisServices2008.Member(null, measureViewModel.Measure.UniqueName, null, null, null, 0, null, 0, false, false, false);
                        members.Add(member);
                        SqlAnalysisServices2008.Tuple tuple = new SqlAnalysisServices2008.Tuple(new OlapElementCollection<IMember>(members));
                        tuples.Add(tuple);

                        // The measure set always gets memberSetParentInFront true and no excluded
                        // members.
                        var querySet = new QueryMemberSet(new System.Collections.ObjectModel.ReadOnlyCollection<ITuple>(tuples), memberSetParentInFront: true);
                        querySets.Add(querySet);
                    }
                }

                if (querySets.Count > 0)
                {
                    // Query sets keep their order: filter sets first, then the measure set.
                    return new QueryAxis(new System.Collections.ObjectModel.ReadOnlyCollection<IQuerySet>(querySets));
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a row or column axis: each filter view model becomes one member set with its
        /// included and excluded members, and a measure list item adds a measure set only when more
        /// than one measure exists. Returns null when items is empty or nothing produced a query
        /// set.
        /// </summary>
        private static IQueryAxis GetQueryAxis(ICollection<IAreaItemViewModel> items, ICollection<IAreaItemViewModel> measures)
        {
            var querySets = new List<IQuerySet>();

            if (items.Count > 0)
            {
                List<ITuple> tuples;
                List<IMember> members;
                List<IMember> exceptMembers;

                foreach (IAreaItemViewModel areaItemViewModel in items)
                {
                    tuples = new List<ITuple>();
                    members = new List<IMember>();
                    // The three lists are recreated per item so members of one hierarchy never
                    // leak into another item's query set.
                    exceptMembers = new List<IMember>();

                    var filterViewModel = areaItemViewModel as IFilterViewModel;
                    if (filterViewModel != null)
                    {
                        if (filterViewModel.FilterMembers != null)
                        {
                            // With a filter tree, FillMembers decides included members and
                            // collects the deselected nested ones into exceptMembers.
                            FillMembers(exceptMembers, members, filterViewModel.FilterMembers);
                        }
                        else
                        {
                            // Without a filter tree the hierarchy's default member stands in,
                            // tagged with the first level; this requires Hierarchy.Levels to have
                            // at least one entry and uses DefaultMember as the unique name.
                            SqlAnalysisServices2008.Member member = new SqlAnalysisServices2008.Member(null, filterViewModel.Hierarchy.DefaultMember, null, null, filterViewModel.Hierarchy.Levels[0].UniqueName, 0, filterViewModel.Hierarchy.Levels[0], 0, false, false, false);
                            members.Add(member);
                        }
                        if (members.Count > 0)
                        {
                            SqlAnalysisServices2008.Tuple tuple = new SqlAnalysisServices2008.Tuple(new OlapElementCollection<IMember>(members));
                            tuples.Add(tuple);
                        }
                        if (tuples.Count > 0)
                        {
                            // Named arguments let the call pass excluded members, which the slicer
                            // sets never do.
                            var querySet = new QueryMemberSet(memberSetParentInFront: filterViewModel.ParentInFront, tuples: new System.Collections.ObjectModel.ReadOnlyCollection<ITuple>(tuples), excMembers: new OlapElementCollection<IMember>(exceptMembers));
                            querySets.Add(querySet);
                        }
                        // A filter view model is fully handled here, so it is never tested as a
                        // measure list below.
                        continue;
                    }
                    // With exactly one measure this branch is skipped, because GetSlicerAxis puts
                    // that measure on the slicer; this keeps the measure from appearing on two
                    // axes.
                    if (measures.Count > 1)
                    {
                        var measureListViewModel = areaItemViewModel as IMeasureListViewModel;
                        if (measureListViewModel != null)
                        {
                            // Carries the measure list item's own Measures collection into the
                            // set.
                            querySets.Add(new QueryMeasureSet(measureListViewModel.Measures));
                        }
                    }
                }

                if (querySets.Count > 0)
                {
                    // Query set order follows the order of items on the axis.
                    return new QueryAxis(new System.Collections.ObjectModel.ReadOnlyCollection<IQuerySet>(querySets));
                }
            }

            return null;
        }

        #region Members

        /// <summary>
        /// Add the members to the level in the cube.
        /// </summary>
        /// <param name="cube">The cube containing the members to be expanded.</param>
        /// <param name="userState">Holds the ILevel, IFilterMember or IMember context of the load members operation.</param>
        /// <param name="additionalRestrictions">The XML elements describing the restrictions.</param>
        private void LoadMembersAsyncImpl(ICube cube, object userState, params XElement[] additionalRestrictions)
        {
            // Shared by the three LoadMembersAsync overloads; the restrictions always name catalog
            // and cube, then append the caller's extra elements. A null user state or a cube of
            // another type returns without a request or event.
            var sqlAnalysisServicesCube = cube as SqlAnalysisServices2008.Cube;
            if (userState == null || sqlAnalysisServicesCube == null)
            {
                return;
            }

            // additionalRestrictions arrives as an array inside the content list; LINQ to XML adds
            // the elements of an enumerable content item one by one, so the extra restrictions
            // become siblings of CATALOG_NAME and CUBE_NAME.
            var restrictions = new XElement(XName.Get(RestrictionListStringConstant, "urn:schemas-microsoft-com:xml-analysis"),
                        new XElement(CatalogNameStringConstant, sqlAnalysisServicesCube.CatalogName),
                        new XElement(CubeNameStringConstant, cube.Name),
                        additionalRestrictions
                        );

            MsXmlAnalysisSoapClient soap_client = _xmlaConnection.CreateMsXmlAnalysisSoapClient();
            soap_client.DiscoverCompleted += XmlaServiceDiscoverMembersCompleted;

            // userState is passed through untouched, and XmlaServiceDiscoverMembersCompleted uses
            // its runtime type (Level, Member or IFilterMember) to decide where the returned
            // members go.
            soap_client.DiscoverAsync(new DiscoverRequest(
                new Discover
                {
                    RequestType = SchemaMembersStringConstant,
                    Restrictions = restrictions
                }, null, null, null
                ), userState);
        }
        #endregion Members

        #region Helpers
        /// <summary>
        /// Returns the text of an optional rowset column, or null when a row lacks that column; the
        /// members handler uses it for PARENT_UNIQUE_NAME and LEVEL_UNIQUE_NAME.
        /// </summary>
        private static string StringOrNull(XElement element)
        {
            if (element != null)
            {
                return (string)element;
            }

            return null;
        }
        #endregion Helpers

        #region Event Handlers

        /// <summary>
        /// Catalog rows become databases in the schema from the user state. On error or an empty
        /// response the schema stays empty, but LoadSchemaCompleted is still raised with the error
        /// and cancel flag.
        /// </summary>
        void XmlaServiceDiscoverSchemaCompleted(object sender, DiscoverCompletedEventArgs e)
        {
            var olapSchema = e.UserState as SqlAnalysisServices2008.OlapSchema;

            if (e.Error == null)
            {
                var response = e.Result;
                if (response != null)
                {
                    // CATALOG_NAME fills the first three Database arguments and DESCRIPTION the
                    // fourth; the query is lazy and runs once, in the loop below.
                    var databases = response.DiscoverResponse.@return.Elements(XName.Get(RowStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))
                        .Select(c => new SqlAnalysisServices2008.Database
                            (
                                (string)c.Element(XName.Get("CATALOG_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                (string)c.Element(XName.Get("CATALOG_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                (string)c.Element(XName.Get("CATALOG_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                (string)c.Element(XName.Get(DescriptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))
                            )
                        );

                    foreach (var db in databases)
                    {
                        AddDatabase(olapSchema, db);
                    }
                }
            }

            // Raised on every path of this handler, success or failure.
            OnLoadSchemaCompleted(new LoadSchemaCompletedEventArgs(olapSchema, e.Error, e.Cancelled, e.UserState));
        }

        /// <summary>
        /// Replaces the cubes of the schema from the user state with the returned cube rows;
        /// LoadCubesCompleted is raised in every case, with a null schema if the user state was not
        /// one.
        /// </summary>
        void XmlaServiceDiscoverCubesCompleted(object sender, DiscoverCompletedEventArgs e)
        {
            var olapSchema = e.UserState as SqlAnalysisServices2008.OlapSchema;
            if (olapSchema != null)
            {
                if (e.Error == null)
                {
                    var response = e.Result;
                    if (response != null)
                    {
                        // CUBE_TYPE maps "CUBE" to Cube, "DIMENSION" to Dimension and anything
                        // else to LinkCube. The explicit DateTime casts require LAST_DATA_UPDATE
                        // and LAST_SCHEMA_UPDATE in every row, since a missing element throws when
                        // the query runs in the loop.
                        var cubes = response.DiscoverResponse.@return.Elements(XName.Get(RowStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))
                            .Select(c => new SqlAnalysisServices2008.Cube
                                 (
                                     (string)c.Element(XName.Get(CubeNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                     (string)c.Element(XName.Get(CubeCaptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                     (string)c.Element(XName.Get(DescriptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                     (string)c.Element(XName.Get(CubeTypeStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")) == CubeStringConstant ? CubeType.Cube : (string)c.Element(XName.Get(CubeTypeStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")) == DimensionStringConstant ? CubeType.Dimension : CubeType.LinkCube,
                                     (string)c.Element(XName.Get(CatalogNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                     (DateTime)c.Element(XName.Get(LastDataUpdateStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                     (DateTime)c.Element(XName.Get(LastSchemaUpdateStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))
                                 )
                             );

                        // Clearing first makes a repeated load replace the cube list instead of
                        // appending duplicates.
                        ClearCubes(olapSchema);

                        foreach (var cube in cubes)
                        {
                            AddCube(olapSchema, cube);
                        }
                    }
                }
            }

            OnLoadCubesCompleted(new LoadCubesCompletedEventArgs(olapSchema, e.Error, e.Cancelled, e.UserState));
        }

        /// <summary>
        /// Adds one measure per returned row to the cube from the user state, then raises
        /// LoadMeasuresCompleted with the original user state. A user state that is not a Cube
        /// returns without any event.
        /// </summary>
        void XmlaServiceDiscoverMeasuresCompleted(object sender, DiscoverCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                var response = e.Result;

                var sqlAnalysisServicesCube = e.UserState as SqlAnalysisServices2008.Cube;
                if (sqlAnalysisServicesCube == null)
                {
                    return;
                }

                // MEASURE_AGGREGATOR is parsed with Enum.Parse ignoring case, so the text must be
                // an enum name or numeric text; a missing value throws when the loop enumerates
                // the query.
                var measures = response.DiscoverResponse.@return.Elements(XName.Get(RowStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))
                    .Select(c => new SqlAnalysisServices2008.Measure
                            (
                                (string)c.Element(XName.Get(MeasureNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                (string)c.Element(XName.Get(MeasureUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                (string)c.Element(XName.Get(MeasureCaptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                (string)c.Element(XName.Get(DescriptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                (string)c.Element(XName.Get(DefaultFormatStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                (string)c.Element(XName.Get(MeasureGroupNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                (MeasureAggregator) Enum.Parse(typeof(MeasureAggregator), ((string)c.Element(XName.Get(MeasureAggregatorStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))), true)
                            )
                        );

                foreach (var measure in measures)
                {
                    AddMeasure(sqlAnalysisServicesCube, measure);
                }
            }

            // Reached on error too, carrying the error and the cube as user state.
            OnLoadMeasuresCompleted(new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
        }

        /// <summary>
        /// First step of the dimension chain: adds the non-measure dimensions to the cube and
        /// starts the hierarchies request for the same cube.
        /// </summary>
        void XmlaServiceDiscoverDimensionsCompleted(object sender, DiscoverCompletedEventArgs e)
        {
            // On error the dimension load completes with e.Error set. An unexpected user state
            // returns without raising any event.
            if (e.Error != null)
            {
                OnLoadDimensionsCompleted(new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
                return;
            }

            var sqlAnalysisServicesCube = e.UserState as SqlAnalysisServices2008.Cube;
            if (sqlAnalysisServicesCube == null)
            {
                return;
            }

            // DIMENSION_TYPE is read as an int and cast to DimensionType, so every row needs that
            // column.
            var dimensions = e.Result.DiscoverResponse.@return.Elements(XName.Get(RowStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))
                    .Select(c => new SqlAnalysisServices2008.Dimension(
                                (string)c.Element(XName.Get(DimensionNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                (string)c.Element(XName.Get(DimensionUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                (string)c.Element(XName.Get(DimensionCaptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                (string)c.Element(XName.Get(DescriptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                (DimensionType)(int)c.Element(XName.Get(DimensionTypeStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))));

            foreach (var dimension in dimensions)
            {
                // Measure-type dimensions are left out of the cube's dimension list, so later
                // hierarchy and level rows that belong to them find no parent dimension and are
                // dropped.
                if (dimension.DimensionType != DimensionType.Measure)
                {
                    AddDimension(sqlAnalysisServicesCube, dimension);
                }
            }

            // The hierarchies request must follow the adding of dimensions, because that handler
            // resolves each hierarchy's dimension by unique name from the cube's Dimensions
            // collection.
            MsXmlAnalysisSoapClient soap_client = _xmlaConnection.CreateMsXmlAnalysisSoapClient();
            soap_client.DiscoverCompleted += XmlaServiceDiscoverHierarchiesCompleted;

            soap_client.DiscoverAsync(new DiscoverRequest(
                new Discover
                {
                    RequestType = SchemaHierarchiesStringConstant,
                    Restrictions = new XElement(XName.Get(RestrictionListStringConstant, "urn:schemas-microsoft-com:xml-analysis"),
                        new XElement(CatalogNameStringConstant, sqlAnalysisServicesCube.CatalogName),
                        new XElement(CubeNameStringConstant, sqlAnalysisServicesCube.Name)
                        )
                }, null, null, null
                ), sqlAnalysisServicesCube);

        }

        /// <summary>
        /// Records which dimensions belong to which measure group on the cube. On success the
        /// event's user state is the cube's MeasureGroups collection, on error null; a user state
        /// that is not a Cube returns without any event.
        /// </summary>
        void XmlaServiceDiscoverMeasureGroupDimensionsCompleted(object sender, DiscoverCompletedEventArgs e)
        {
            object userState = null;
            if (e.Error == null)
            {
                var sqlAnalysisServicesCube = e.UserState as SqlAnalysisServices2008.Cube;
                if (sqlAnalysisServicesCube == null)
                {
                    return;
                }

                // Only two columns matter per row, so an anonymous pair is enough.
                var measureGroupDimensions = e.Result.DiscoverResponse.@return.Elements(XName.Get(RowStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))
                        .Select(c => new
                        {
                            DimensionUniqueName = (string)c.Element(XName.Get(DimensionUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                            MeasureGroupName = (string)c.Element(XName.Get(MeasureGroupNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))
                        });

                foreach (var dimension in measureGroupDimensions)
                {
                    // One call per returned row; the measure groups should already be loaded for
                    // these links to find their groups.
                    AddMeasureGroupDimensions(sqlAnalysisServicesCube, dimension.MeasureGroupName, dimension.DimensionUniqueName);
                }

                userState = sqlAnalysisServicesCube.MeasureGroups;
            }

            OnLoadMeasureGroupDimensionsCompleted(new AsyncCompletedEventArgs(e.Error, e.Cancelled, userState));
        }

        /// <summary>
        /// Adds the returned measure groups to the cube and reports the cube's MeasureGroups
        /// collection as the event user state, or null on error.
        /// </summary>
        void XmlaServiceDiscoverMeasureGroupsCompleted(object sender, DiscoverCompletedEventArgs e)
        {
            object userState = null;
            if (e.Error == null)
            {
                var sqlAnalysisServicesCube = e.UserState as SqlAnalysisServices2008.Cube;
                if (sqlAnalysisServicesCube == null)
                {
                    return;
                }

                var measureGroups = e.Result.DiscoverResponse.@return.Elements(XName.Get(RowStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))
                        .Select(c => new MeasureGroup
                                (
                                    (string)c.Element(XName.Get(MeasureGroupNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                    (string)c.Element(XName.Get(MeasureGroupCaptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                    (string)c.Element(XName.Get(DescriptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))
                                )
                            );

                // Count() runs the Select once only to count; the loop below runs it again and
                // builds the objects actually added. AllMeasureGroup is added first, and only when
                // the server returned at least one group.
                if (measureGroups.Count() > 0)
                {
                    AddMeasureGroup(sqlAnalysisServicesCube, MeasureGroup.AllMeasureGroup);
                }

                foreach (var measureGroup in measureGroups)
                {
                    AddMeasureGroup(sqlAnalysisServicesCube, measureGroup);
                }

                userState = sqlAnalysisServicesCube.MeasureGroups;
            }

            OnLoadMeasureGroupsCompleted(new AsyncCompletedEventArgs(e.Error, e.Cancelled, userState));
        }

        /// <summary>
        /// Second step of the dimension chain: attaches each hierarchy to its dimension, then
        /// starts the levels request with the same cube as user state.
        /// </summary>
        void XmlaServiceDiscoverHierarchiesCompleted(object sender, DiscoverCompletedEventArgs e)
        {
            // As with dimensions, an error ends the chain and the dimension load completes with e.Error set.
            if (e.Error != null)
            {
                OnLoadDimensionsCompleted(new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
                return;
            }

            var dimensionsCube = e.UserState as SqlAnalysisServices2008.Cube;
            if (dimensionsCube == null)
            {
                return;
            }

            // The parent dimension is looked up by DIMENSION_UNIQUE_NAME in the cube;
            // HIERARCHY_ORIGIN is parsed case-insensitively into HierarchyOrigin, and a missing
            // value throws when the loop runs.
            var hierarchies = e.Result.DiscoverResponse.@return.Elements(XName.Get(RowStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))
                    .Select(c => new SqlAnalysisServices2008.Hierarchy
                        (
                            (string)c.Element(XName.Get(HierarchyNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                            (string)c.Element(XName.Get(HierarchyUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                            (string)c.Element(XName.Get(HierarchyCaptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                            (string)c.Element(XName.Get(DescriptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                            (string)c.Element(XName.Get(DefaultMemberStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                            (string)c.Element(XName.Get(AllMemberStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                                                    dimensionsCube.Dimensions[(string)c.Element(XName.Get(DimensionUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))]
                            , (string)c.Element(XName.Get(HierarchyDisplayFolderStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))
                            , (HierarchyOrigin)Enum.Parse(typeof(HierarchyOrigin), ((string)c.Element(XName.Get(HierarchyOriginStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))), true)
                        )
                    );

            foreach (var hierarchy in hierarchies)
            {
                // Hierarchies with no parent dimension, such as those of skipped measure
                // dimensions, are not added anywhere.
                if (hierarchy.ParentDimension != null)
                {
                    AddHierarchy(hierarchy.ParentDimension as SqlAnalysisServices2008.Dimension, hierarchy);
                }
            }

            // Levels need hierarchies in place, because that handler resolves each level's
            // hierarchy through its dimension.
            MsXmlAnalysisSoapClient soap_client = _xmlaConnection.CreateMsXmlAnalysisSoapClient();
            soap_client.DiscoverCompleted += XmlaServiceDiscoverLevelsCompleted;

            soap_client.DiscoverAsync(new DiscoverRequest(
                new Discover
                {
                    RequestType = SchemaLevelsStringConstant,
                    Restrictions = new XElement(XName.Get(RestrictionListStringConstant, "urn:schemas-microsoft-com:xml-analysis"),
                        new XElement(CatalogNameStringConstant, dimensionsCube.CatalogName),
                        new XElement(CubeNameStringConstant, dimensionsCube.Name)
                        )
                }, null, null, null
                ), dimensionsCube);

        }

        /// <summary>
        /// Last step of the dimension chain: attaches each level to its hierarchy, found via the
        /// dimension unique name and then the hierarchy unique name. A user state that is not a
        /// Cube returns without raising LoadDimensionsCompleted.
        /// </summary>
        void XmlaServiceDiscoverLevelsCompleted(object sender, DiscoverCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                var dimensionsCube = e.UserState as SqlAnalysisServices2008.Cube;
                if (dimensionsCube == null)
                {
                    return;
                }

                // LEVEL_NUMBER is read as an int; when the dimension is not in the cube the parent
                // hierarchy argument is null instead of dereferencing a missing dimension.
                var levels = e.Result.DiscoverResponse.@return.Elements(XName.Get(RowStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))
                        .Select(c => new SqlAnalysisServices2008.Level(
                                        (string)c.Element(XName.Get(LevelNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                        (string)c.Element(XName.Get(LevelCaptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                        (string)c.Element(XName.Get(LevelUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                        (string)c.Element(XName.Get(DescriptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                        (int)c.Element(XName.Get(LevelNumberStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                        dimensionsCube.Dimensions[(string)c.Element(XName.Get(DimensionUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))] == null ? null : dimensionsCube.Dimensions[(string)c.Element(XName.Get(DimensionUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))].
                                            Hierarchies[(string)c.Element(XName.Get(HierarchyUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))]
                                     )
                                );

                foreach (var level in levels)
                {
                    // Levels with no parent hierarchy are dropped.
                    if (level.ParentHierarchy != null)
                    {
                        AddLevel(level.ParentHierarchy as SqlAnalysisServices2008.Hierarchy, level);
                    }
                }
            }

            // This is the completion point of the dimension, hierarchy and level chain when no earlier step failed.
            OnLoadDimensionsCompleted(new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
        }

        /// <summary>
        /// Fills members into the target carried by the user state: a Level receives the rows as
        /// its members; a Member, or the Member inside an IFilterMember, receives them as children.
        /// Any other user state, or an IFilterMember without a SqlAnalysisServices2008 member,
        /// returns without raising LoadMembersCompleted.
        /// </summary>
        void XmlaServiceDiscoverMembersCompleted(object sender, DiscoverCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                var levelToFill = e.UserState as SqlAnalysisServices2008.Level;

                SqlAnalysisServices2008.Member parentMember = null;
                if (levelToFill == null)
                {
                    // Expanding is performed between the member and its children
                    parentMember = e.UserState as SqlAnalysisServices2008.Member;
                    if (parentMember == null)
                    {
                        var filterMember = e.UserState as IFilterMember;
                        if (filterMember == null)
                        {
                            return;
                        }
                        parentMember = filterMember.Member as SqlAnalysisServices2008.Member;
                        if (parentMember == null)
                        {
                            return;
                        }
                    }
                }
                // For children the level is the next one below the parent: a parent at depth 1
                // gives its children Levels[2] of the same hierarchy. CHILDREN_CARDINALITY becomes
                // the child count, and the drilled-down, parent-same-as-previous and total flags
                // start false.
                var members = e.Result.DiscoverResponse.@return.Elements(XName.Get(RowStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))
                        .Select(c => new SqlAnalysisServices2008.Member
                                    (
                                        (string)c.Element(XName.Get(MemberNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                        (string)c.Element(XName.Get(MemberUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                        (string)c.Element(XName.Get(MemberCaptionStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                        StringOrNull(c.Element(XName.Get(ParentUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                        StringOrNull(c.Element(XName.Get(LevelUniqueNameStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset"))),
                                        (int)c.Element(XName.Get(LevelNumberStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                        levelToFill != null ? levelToFill : parentMember.ParentLevel.ParentHierarchy.Levels[parentMember.ParentLevel.Depth + 1],
                                        (int)c.Element(XName.Get(ChildrenCardinalityStringConstant, "urn:schemas-microsoft-com:xml-analysis:rowset")),
                                        false,
                                        false,
                                        false
                                    )
                                );

                // Existing children are cleared before adding, so loading the same level or member
                // again replaces its members instead of duplicating them.
                if (levelToFill != null)
                {
                    DataProviderBase.ClearMemberChildren(levelToFill);
                }
                else
                {
                    DataProviderBase.ClearMemberChildren(parentMember);
                }

                foreach (var member in members)
                {
                    if (levelToFill != null)
                    {
                        DataProviderBase.AddMember(levelToFill, member);
                    }
                    else
                    {
                        AddMember(parentMember, member);
                    }
                }
            }

            // Raised with the original user state on success and on error, so subscribers can tell
            // which level or member finished.
            OnLoadMembersCompleted(new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
        }
        #endregion Event Handlers
    }
}
