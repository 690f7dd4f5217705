/*
 * Loads OLAP metadata and members from an Analysis Services server through ADOMD.NET and builds
 * the Infragistics XMLA object model from them. Every load opens its own client connection from
 * the settings' connection string, reads cubes, dimensions, measures, members or schema rowsets,
 * closes it, and attaches the results through the DataProviderBase static helpers. Most loads run
 * on their own BackgroundWorker, whose completed handler raises the matching base-class event with
 * the cube or schema as user state and null on error. Measure group loads depend on the measures
 * and dimensions loads, so two flags plus IsBusy checks let those workers wait. The LoadMembers
 * and LoadMembersAsync overrides run on the caller's thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Threading;
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008;
using Infragistics.Olap.Data.Base;
using Infragistics.Olap.Xmla;
using Microsoft.AnalysisServices.AdomdClient;
using Infragistics.Olap.Data.Xmla;

namespace Infragistics.Olap.Adomd
{
    /// <summary>
    /// Each load kind has exactly one BackgroundWorker, so calling the same Load*Async method again
    /// while its worker is still busy makes RunWorkerAsync throw InvalidOperationException.
    /// </summary>
    public class AdomdDataProvider : XmlaDataProvider
    {
        #region Private members

        /// <summary>
        /// Filled by an as cast in the constructor, so it is null when the passed connection is not
        /// an AdomdConnection; ConnectionSettings reads through it, and every load depends on that
        /// property.
        /// </summary>
        private AdomdConnection _connection;
        /// <summary>
        /// Set true by the measures worker once _measureGroups is complete; the measure groups
        /// worker waits on it.
        /// </summary>
        private bool _measureGroupsLoaded;
        /// <summary>
        /// Set true by the dimensions worker after every dimension is attached to the cube; the
        /// measure group dimensions worker waits on it.
        /// </summary>
        private bool _dimensionsLoaded;
        /// <summary>
        /// One worker per load kind; the constructor wires their DoWork and RunWorkerCompleted
        /// handlers.
        /// </summary>
        BackgroundWorker _loadSchemaWorker = new BackgroundWorker();
        BackgroundWorker _loadCubesWorker = new BackgroundWorker();
        BackgroundWorker _loadDimensionsWorker = new BackgroundWorker();
        BackgroundWorker _loadMeasuresWorker = new BackgroundWorker();
        BackgroundWorker _loadMembersWorker = new BackgroundWorker();
        BackgroundWorker _loadMeasureGroupDimensionsWorker = new BackgroundWorker();
        BackgroundWorker _loadMeasureGroupsWorker = new BackgroundWorker();
        /// <summary>
        /// Written by the measures worker and read by the measure groups worker, two background
        /// threads; _measureGroupsLoaded being true is what marks the list as finished.
        /// </summary>
        List<IMeasureGroup> _measureGroups = new List<IMeasureGroup>();

        #endregion // Private members

        #region Constructor

        public AdomdDataProvider(IOlapConnection connection)
            : base(connection)
        {
            _connection = connection as AdomdConnection;

            // RunWorkerCompleted is raised through the synchronization context captured when
            // RunWorkerAsync is called, so the base completed events fire there (the UI thread in
            // a UI app), while DoWork runs on a pool thread.
            _loadSchemaWorker.DoWork += new DoWorkEventHandler(LoadSchemaWorkerDoWork);
            _loadSchemaWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(LoadSchemaWorkerCompleted);

            _loadCubesWorker.DoWork += new DoWorkEventHandler(LoadCubesWorkerDoWork);
            _loadCubesWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(LoadCubesWorkerCompleted);

            _loadDimensionsWorker.DoWork += new DoWorkEventHandler(LoadDimensionsWorkerDoWork);
            _loadDimensionsWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(LoadDimensionsWorkerCompleted);

            _loadMeasuresWorker.DoWork += new DoWorkEventHandler(LoadMeasuresWorkerDoWork);
            _loadMeasuresWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(LoadMeasuresWorkerCompleted);

            _loadMembersWorker.DoWork += new DoWorkEventHandler(LoadMembersWorkerDoWork);
            _loadMembersWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(LoadMembersWorkerCompleted);

            _loadMeasureGroupDimensionsWorker.DoWork += new DoWorkEventHandler(LoadMeasureGroupDimensionsWorkerDoWork);
            _loadMeasureGroupDimensionsWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(LoadMeasureGroupDimensionsWorkerCompleted);

            _loadMeasureGroupsWorker.DoWork += new DoWorkEventHandler(LoadMeasureGroupsWorkerDoWork);
            _loadMeasureGroupsWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(LoadMeasureGroupsWorkerCompleted);
        }

        #endregion // Constructor

        #region Overrides

        public override IConnectionSettings ConnectionSettings
        {
            get
            {
                // Every load casts this to AdomdConnectionSettings to read ConnectionString, so
                // any other settings type makes those casts throw InvalidCastException.
                return _connection.ConnectionSettings;
            }
        }

        public override void LoadSchemaAsync()
        {
            // These flags gate the measure group workers. Resetting them here makes those workers
            // wait for a fresh load after a schema reload, while one runs.
            _measureGroupsLoaded = false;
            _dimensionsLoaded = false;
            _loadSchemaWorker.RunWorkerAsync();
        }

        public override void LoadCubesAsync(string catalogName)
        {
            // catalogName is not passed on; the cubes worker reads the cubes of whatever database
            // the connection string opens.
            _loadCubesWorker.RunWorkerAsync();
        }

        public override void LoadDimensionsAsync(ICube cube)
        {
            // Cleared before the worker starts, so a measure group dimensions worker started next
            // waits for this load rather than seeing a flag left by an earlier one.
            _dimensionsLoaded = false;
            _loadDimensionsWorker.RunWorkerAsync(cube);
        }

        public override void LoadMeasuresAsync(ICube cube)
        {
            // Cleared before the worker starts, so a measure groups worker started next waits for
            // this load's group list.
            _measureGroupsLoaded = false;
            _loadMeasuresWorker.RunWorkerAsync(cube);
        }

        /// <summary>
        /// Runs synchronously: it queries the MDSCHEMA_MEMBERS rowset for members related to
        /// memberUniqueName, as chosen by treeOpValue, links them into a chain and hands the top of
        /// that chain to action.
        /// </summary>
        public override void LoadMembers(ICube cube, IFilterViewModel filterViewModel, 
            string memberUniqueName, Int32 treeOpValue,
            Action<IFilterViewModel, PrefilteredMemberInfo> action)
        {
            var conn = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString);
            conn.Open();

            // The cube must be the SqlAnalysisServices2008 Cube, because its CatalogName is read
            // through a direct cast that throws otherwise.
            var restr = new AdomdRestrictionCollection();
            //CATALOG_NAME String (Optional) Catalog of the cube.
            restr.Add("CATALOG_NAME", ((Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Cube)cube).CatalogName);
            //CUBE_NAME String (Optional) Name of the cube.
            restr.Add("CUBE_NAME", cube.Name);
            //TREE_OP (Optional) Indicates what related set of members to return.
            restr.Add("TREE_OP", treeOpValue);
            //MEMBER_UNIQUE_NAME (Optional) Unique name of the member for which to return the parent or the children.
            restr.Add("MEMBER_UNIQUE_NAME", memberUniqueName);

            // GetSchemaDataSet fills the whole DataSet, so the connection can be closed before the
            // rows are read.
            var ds = conn.GetSchemaDataSet("MDSCHEMA_MEMBERS", restr);
            conn.Close();

            // The starting member is the only node marked selected and sits at the bottom of the
            // chain.
            var firstMemberinfo = new PrefilteredMemberInfo();
            firstMemberinfo.UniqueName = memberUniqueName;
            firstMemberinfo.IsSelected = true;
            firstMemberinfo.Parent = null;

            PrefilteredMemberInfo currentMemberInfo = firstMemberinfo;
            foreach (System.Data.DataRow row in ds.Tables[0].Rows)
            {
                // Each row's MEMBER_UNIQUE_NAME becomes a new node placed above the previous one.
                // For rows A then B, the chain is B, then A, then the starting member, with B as
                // A's parent; with no rows, action gets the starting node itself.
                var parentUniqueName = (string)row["MEMBER_UNIQUE_NAME"];
                var newinfo = new PrefilteredMemberInfo();
                newinfo.UniqueName = parentUniqueName;
                newinfo.IsSelected = false;
                newinfo.Child = currentMemberInfo;
                newinfo.Parent = null;
                currentMemberInfo.Parent = newinfo;
                currentMemberInfo = newinfo;
            }
            // action runs on the calling thread with the topmost node, the last row read.
            action(filterViewModel, currentMemberInfo);
        }

        /// <summary>
        /// Despite its name this runs synchronously on the caller's thread and reloads the direct
        /// children of filterMember.Member. When the cube, dimension, hierarchy or level lookup
        /// fails, it closes the connection and returns without raising the completed event. A null
        /// filterMember only closes the connection and raises completion.
        /// </summary>
        public override void LoadMembersAsync(ICube cube, IFilterMember filterMember)
        {
            var conn = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString);
            conn.Open();

            var adomdCube = conn.Cubes[cube.Name];
            if (adomdCube == null)
            {
                conn.Close();
                return;
            }

            if (filterMember != null)
            {
                // The client-side dimension and hierarchy are found by the names of the
                // Infragistics member's own level, hierarchy and dimension.
                var adomdDimension = adomdCube.Dimensions[filterMember.Member.ParentLevel.ParentHierarchy.ParentDimension.Name];
                if (adomdDimension == null)
                {
                    conn.Close();
                    return;
                }

                var adomdHierarchy = adomdDimension.Hierarchies[filterMember.Member.ParentLevel.ParentHierarchy.Name];
                if (adomdHierarchy == null)
                {
                    conn.Close();
                    return;
                }
                // Children live one level down, so a member at depth 1 looks up Levels[2].
                var adomdLevel = adomdHierarchy.Levels[filterMember.Member.LevelDepth + 1];
                if (adomdLevel == null)
                {
                    conn.Close();
                    return;
                }

                var adomdLowerLevel = adomdLevel;
                long cnt = 0;
                // Passed by position, cnt (0) is the starting offset and start (the member's
                // ChildCount) is how many to return; a member with ChildCount 12 asks for members
                // 0 through 11 of the filtered set.
                long start = filterMember.Member.ChildCount;


                // The PARENT_UNIQUE_NAME filter keeps only direct children of this member.
                MemberCollection mc = adomdLowerLevel.GetMembers(cnt, start, new MemberFilter("PARENT_UNIQUE_NAME", filterMember.Member.UniqueName));

                var member = filterMember.Member as Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Member;
                // Existing children are cleared first, so expanding the same member twice does not
                // duplicate them.
                DataProviderBase.ClearMemberChildren(member);
                foreach (Microsoft.AnalysisServices.AdomdClient.Member mem in mc)
                {
                    // Members without a parent get an empty parent name.
                    var parentName = mem.Parent == null ? string.Empty : mem.Parent.Name;
                    // The Infragistics level is picked from the member's hierarchy by the child's
                    // own depth, and the server's long ChildCount is narrowed to int.
                    var imem = new Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Member(mem.Name, mem.UniqueName,
                        mem.Caption, parentName, mem.LevelName, mem.LevelDepth,
                        filterMember.Member.ParentLevel.ParentHierarchy.Levels[mem.LevelDepth],
                        (int)mem.ChildCount, false, false, false);
                    DataProviderBase.AddMember(member, imem);
                }
            }

            conn.Close();

            // Reports success with filterMember as user state, raised on the calling thread.
            base.OnLoadMembersCompleted(new AsyncCompletedEventArgs(null, false, filterMember));
        }

        /// <summary>
        /// Synchronously reloads every member of the given level, found by dimension, hierarchy and
        /// level names. A failed lookup closes the connection and returns without raising
        /// completion, and a null level only closes the connection.
        /// </summary>
        public override void LoadMembersAsync(ICube cube, ILevel level)
        {
            var conn = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString);
            conn.Open();

            var adomdCube = conn.Cubes[cube.Name];
            if (adomdCube == null)
            {
                conn.Close();
                return;
            }

            if (level != null)
            {
                var adomdDimension = adomdCube.Dimensions[level.ParentHierarchy.ParentDimension.Name];
                if (adomdDimension == null)
                {
                    conn.Close();
                    return;
                }

                var adomdHierarchy = adomdDimension.Hierarchies[level.ParentHierarchy.Name];
                if (adomdHierarchy == null)
                {
                    conn.Close();
                    return;
                }
                var adomdLevel = adomdHierarchy.Levels[level.Name];
                if (adomdLevel == null)
                {
                    conn.Close();
                    return;
                }

                // With no arguments GetMembers returns every member of the level.
                MemberCollection mc = adomdLevel.GetMembers();

                var parentLevel = level as Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Level;
                // The level's existing members are cleared before the new ones are added.
                DataProviderBase.ClearMemberChildren(parentLevel);
                foreach (var cm in mc)
                {
                    var parentName = cm.Parent == null ? string.Empty : cm.Parent.Name;
                    var mem = new Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Member(cm.Name, cm.UniqueName,
                        cm.Caption, parentName, cm.LevelName, cm.LevelDepth,
                        level.ParentHierarchy.Levels[cm.LevelDepth],
                        (int)cm.ChildCount, false, false, false);
                    DataProviderBase.AddMember(parentLevel, mem);
                }
                // Completion is raised only inside this branch, with the level as user state,
                // before the connection is closed.
                base.OnLoadMembersCompleted(new AsyncCompletedEventArgs(null, false, level));

            }
            conn.Close();
        }

        public override void LoadMeasureGroupsAsync(ICube cube)
        {
            // The worker waits for the measures worker before adding groups, so LoadMeasuresAsync
            // is expected to be running or done.
            _loadMeasureGroupsWorker.RunWorkerAsync(cube);
        }

        public override void LoadMeasureGroupDimensionsAsync(ICube cube)
        {
            // The worker waits for the dimensions worker, since rows are matched to dimensions
            // already on the cube.
            _loadMeasureGroupDimensionsWorker.RunWorkerAsync(cube);
        }

        #endregion // Overrides

        #region Event handlers

        private void LoadSchemaWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Reading Result after a DoWork exception throws, so Error is checked first; the
            // schema is passed as both the payload and the user state.
            var schema = e.Error == null ? (Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.OlapSchema)e.Result : null;
            base.OnLoadSchemaCompleted(new LoadSchemaCompletedEventArgs(schema, e.Error, false, schema));
        }

        /// <summary>
        /// Builds a schema with one database, the connection's current Database, whose name fills
        /// all four Database fields.
        /// </summary>
        private void LoadSchemaWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            var conn = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString);
            conn.Open();

            var returnSchema = new Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.OlapSchema();
            string dbName = conn.Database;
            XmlaDataProvider.AddDatabase(returnSchema, new Database(dbName, dbName, dbName, dbName));
            conn.Close();

            e.Result = returnSchema;
        }

        private void LoadCubesWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var schema = e.Error == null ? (Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.OlapSchema)e.Result : null;
            base.OnLoadCubesCompleted(new LoadCubesCompletedEventArgs(schema, e.Error, false, schema));
        }

        private void LoadCubesWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            var conn = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString);
            conn.Open();

            var returnSchema = new Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.OlapSchema();
            foreach (CubeDef cubeDef in conn.Cubes)
            {
                // Only entries of type Cube are kept; dimension cubes and others are skipped.
                if (cubeDef.Type == Microsoft.AnalysisServices.AdomdClient.CubeType.Cube)
                {
                    // conn.Database becomes the cube's catalog name, which later loads read back
                    // through CatalogName.
                    DataProviderBase.AddCube(returnSchema, new Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Cube(cubeDef.Name, cubeDef.Caption, cubeDef.Description, Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.CubeType.Cube, conn.Database, cubeDef.LastProcessed, cubeDef.LastUpdated));
                }
            }
            conn.Close();

            e.Result = returnSchema;
        }

        private void LoadDimensionsWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The cube itself is the result and becomes the event's user state.
            var cube = e.Error == null ? (ICube)e.Result : null;
            base.OnLoadDimensionsCompleted(new AsyncCompletedEventArgs(e.Error, false, cube));
        }

        private void LoadDimensionsWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            var cube = (ICube)e.Argument;
            // Result is set before any lookup, so an early return still hands the cube to the
            // completed handler.
            e.Result = cube;

            var conn = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString);
            conn.Open();

            var adomdCube = conn.Cubes[cube.Name];
            if (adomdCube == null)
            {
                conn.Close();
                // Returning here leaves _dimensionsLoaded false; a waiting measure group
                // dimensions worker stops waiting once this worker is no longer busy.
                return;
            }
            foreach (Microsoft.AnalysisServices.AdomdClient.Dimension dimension in adomdCube.Dimensions)
            {
                // Maps the client DimensionTypeEnum to the library's DimensionType by name,
                // ignoring case; a name with no match throws ArgumentException, which arrives as
                // e.Error.
                var type = (DimensionType)Enum.Parse(
                    typeof(DimensionType), dimension.DimensionType.ToString(), true);

                var returnDimension = new Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Dimension(
                    dimension.Name, dimension.UniqueName, dimension.Caption,
                    dimension.Description, type);

                // The measures dimension is not added at all; measures come from the measures
                // worker instead.
                if (dimension.DimensionType != DimensionTypeEnum.Measure)
                {
                    foreach (Microsoft.AnalysisServices.AdomdClient.Hierarchy hierarchy in dimension.Hierarchies)
                    {
                        // DefaultMember fills both default-member arguments and every hierarchy
                        // gets origin User.
                        var returnHierarchy = new Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Hierarchy(
                            hierarchy.Name, hierarchy.UniqueName, hierarchy.Caption,
                            hierarchy.Description, hierarchy.DefaultMember, hierarchy.DefaultMember,
                            returnDimension, string.Empty, HierarchyOrigin.User);

                        foreach (Microsoft.AnalysisServices.AdomdClient.Level level in hierarchy.Levels)
                        {
                            var returnLevel = new Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Level(
                                level.Name, level.Caption, level.UniqueName,
                                level.Description, level.LevelNumber, returnHierarchy);
                            DataProviderBase.AddLevel(returnHierarchy, returnLevel);
                        }
                        // Levels are attached before the hierarchy is added, and hierarchies
                        // before the dimension is added to the cube.
                        DataProviderBase.AddHierarchy(returnDimension, returnHierarchy);
                    }
                    // The as cast gives null when the cube is not a Base.Cube.
                    DataProviderBase.AddDimension(cube as Infragistics.Olap.Data.Base.Cube, returnDimension);
                }
            }

            conn.Close();

            // Set only after every dimension is attached, so waiting workers see a complete cube.
            _dimensionsLoaded = true;
        }

        private void LoadMeasuresWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var cube = e.Error == null ? (ICube)e.Result : null;
            base.OnLoadMeasuresCompleted(new AsyncCompletedEventArgs(e.Error, false, cube));
        }

        private void LoadMeasuresWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            var cube = (ICube)e.Argument;
            // Result is set first, so the completed handler gets the cube even after an early
            // return.
            e.Result = cube;

            var conn = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString);
            conn.Open();

            var adomdCube = conn.Cubes[cube.Name];
            if (adomdCube == null)
            {
                conn.Close();
                // With no matching cube the group list is emptied and marked loaded, so a waiting
                // measure groups worker stops at once and adds nothing.
                _measureGroups.Clear();
                _measureGroupsLoaded = true;
                return;
            }

            _measureGroups.Clear();
            var measureGroupNames = new List<string>();
            foreach (Microsoft.AnalysisServices.AdomdClient.Measure measure in adomdCube.Measures)
            {
                // Contains keeps group names in first-seen order without duplicates: measures in
                // Sales, Sales, Stock give the names Sales, Stock.
                string measureGroupName = measure.Properties["MEASUREGROUP_NAME"].Value.ToString();
                if (!measureGroupNames.Contains(measureGroupName))
                    measureGroupNames.Add(measureGroupName);
                // Each measure is added with an empty string argument and the Nothing aggregator,
                // tagged with its group name.
                DataProviderBase.AddMeasure(cube as Infragistics.Olap.Data.Base.Cube, new Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Measure(
                    measure.Name, measure.UniqueName, measure.Caption, measure.Description,
                    string.Empty, measureGroupName, MeasureAggregator.Nothing));
            }

            // Add measure groups
            if (measureGroupNames.Count > 0)
            {
                // AllMeasureGroup goes first only when some measure exists, so the example yields
                // All, Sales, Stock; a cube without measures yields an empty list.
                _measureGroups.Add(MeasureGroup.AllMeasureGroup);
            }
            foreach (string measureGroupName in measureGroupNames)
            {
                _measureGroups.Add(new MeasureGroup(measureGroupName, measureGroupName, measureGroupName));
            }
            conn.Close();
            // Set only after the list is complete, since the measure groups worker reads it as
            // soon as this is true.
            _measureGroupsLoaded = true;
        }

        private void LoadMembersWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Result is the argument array, and its second element (the filter member or level)
            // becomes the user state.
            var returnMember = e.Error == null ? (object[])e.Result : null;
            base.OnLoadMembersCompleted(new AsyncCompletedEventArgs(e.Error, false, returnMember == null ? null : returnMember[1]));
        }

        private void LoadMembersWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // The argument array holds the cube at index 0 and an IFilterMember or ILevel at index
            // 1.
            var arguments = (object[])e.Argument;
            // Result is set first, so every early return below still reports element 1 to the
            // completed handler.
            e.Result = arguments;

            var cube = (ICube)arguments[0];

            var conn = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString);
            conn.Open();

            var adomdCube = conn.Cubes[cube.Name];
            if (adomdCube == null)
                return;

            var filterMember = arguments[1] as IFilterMember;
            if (filterMember != null)
            {
                var adomdDimension = adomdCube.Dimensions[filterMember.Member.ParentLevel.ParentHierarchy.ParentDimension.Name];
                if (adomdDimension == null)
                    return;

                var adomdHierarchy = adomdDimension.Hierarchies[filterMember.Member.ParentLevel.ParentHierarchy.Name];
                if (adomdHierarchy == null)
                    return;
                // The children's level is one below the member's depth, as in LoadMembersAsync.
                var adomdLevel = adomdHierarchy.Levels[filterMember.Member.LevelDepth + 1];
                if (adomdLevel == null)
                    return;

                var adomdLowerLevel = adomdLevel;
                long cnt = 0;
                long start = filterMember.Member.ChildCount;


                // cnt is the offset and start the count, so this returns up to ChildCount children
                // of the member.
                MemberCollection mc = adomdLowerLevel.GetMembers(cnt, start, new MemberFilter("PARENT_UNIQUE_NAME", filterMember.Member.UniqueName));

                var member = filterMember.Member as Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Member;
                DataProviderBase.ClearMemberChildren(member);
                foreach (Microsoft.AnalysisServices.AdomdClient.Member mem in mc)
                {
                    var parentName = mem.Parent == null ? string.Empty : mem.Parent.Name;
                    var imem = new Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Member(mem.Name, mem.UniqueName,
                        mem.Caption, parentName, mem.LevelName, mem.LevelDepth,
                        filterMember.Member.ParentLevel.ParentHierarchy.Levels[mem.LevelDepth],
                        (int)mem.ChildCount, false, false, false);
                    DataProviderBase.AddMember(member, imem);
                }
            }

            // Element 1 is also tested as an ILevel, so an object implementing both interfaces is
            // processed by both branches.
            var level = arguments[1] as ILevel;
            if (level != null)
            {
                var adomdDimension = adomdCube.Dimensions[level.ParentHierarchy.ParentDimension.Name];
                if (adomdDimension == null)
                    return;

                var adomdHierarchy = adomdDimension.Hierarchies[level.ParentHierarchy.Name];
                if (adomdHierarchy == null)
                    return;
                var adomdLevel = adomdHierarchy.Levels[level.Name];
                if (adomdLevel == null)
                    return;

                MemberCollection mc = adomdLevel.GetMembers();

                var parentLevel = level as Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Level;
                DataProviderBase.ClearMemberChildren(parentLevel);
                foreach (var cm in mc)
                {
                    var parentName = cm.Parent == null ? string.Empty : cm.Parent.Name;
                    var mem = new Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Member(cm.Name, cm.UniqueName,
                        cm.Caption, parentName, cm.LevelName, cm.LevelDepth,
                        level.ParentHierarchy.Levels[cm.LevelDepth],
                        (int)cm.ChildCount, false, false, false);
                    DataProviderBase.AddMember(parentLevel, mem);
                }
                // Completion is raised here from the worker thread with the level, and again by
                // LoadMembersWorkerCompleted with element 1.
                base.OnLoadMembersCompleted(new AsyncCompletedEventArgs(null, false, level));

            }
        }

        private void LoadMeasureGroupsWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var cube = e.Error == null ? (ICube)e.Result : null;
            // The user state is the cube's MeasureGroups collection rather than the cube.
            base.OnLoadMeasureGroupsCompleted(new AsyncCompletedEventArgs(e.Error, false, cube == null ? null : cube.MeasureGroups));
        }

        private void LoadMeasureGroupsWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // Measure groups come from LoadMeasuresWorkerDoWork, so this polls every 100 ms while
            // that worker runs and has not set the flag. With no measures load running and no
            // groups loaded, none are added.
            while (!_measureGroupsLoaded && _loadMeasuresWorker.IsBusy)
            {
                Thread.Sleep(100);
            }
            var cube = (ICube)e.Argument;
            e.Result = cube;
            if (!_measureGroupsLoaded)
                return;

            // Reading the shared list is ordered after the measures worker's writes only by the
            // flag check above.
            foreach (var measureGroup in _measureGroups)
            {
              // The cube must be the SqlAnalysisServices2008 Cube, because this direct cast throws
              // otherwise.
              DataProviderBase.AddMeasureGroup((Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Cube)cube, measureGroup);
            }
        }

        private void LoadMeasureGroupDimensionsWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var cube = e.Error == null ? (ICube)e.Result : null;
            // As with measure groups, the user state is the cube's MeasureGroups collection.
            base.OnLoadMeasureGroupDimensionsCompleted(new AsyncCompletedEventArgs(e.Error, false, cube == null ? null : cube.MeasureGroups));
        }

        private void LoadMeasureGroupDimensionsWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // Measure group dimensions are attached to dimensions that must already be on the
            // cube, so this waits while LoadDimensionsWorkerDoWork runs and has not set the flag.
            // With no dimensions load running, the dimensions already on the cube are used.
            while (!_dimensionsLoaded && _loadDimensionsWorker.IsBusy)
            {
                Thread.Sleep(100);
            }
            var cube = (ICube)e.Argument;
            e.Result = cube;

            var conn = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString);
            conn.Open();

            // The rowset is restricted to this cube in its catalog.
            var restr = new AdomdRestrictionCollection();
            restr.Add("CATALOG_NAME", ((Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Cube)cube).CatalogName);
            restr.Add("CUBE_NAME", cube.Name);
            DataSet ds = conn.GetSchemaDataSet("MDSCHEMA_MEASUREGROUP_DIMENSIONS", restr);
            conn.Close();
            // Each row links one measure group to one dimension: a row (Sales, [Date]) attaches
            // the [Date] dimension to the Sales group on the cube.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                var measureGroupName = (string)row["MEASUREGROUP_NAME"];
                var dimensionUniqueName = (string)row["DIMENSION_UNIQUE_NAME"];
                DataProviderBase.AddMeasureGroupDimensions((Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Cube)cube, measureGroupName, dimensionUniqueName);
            }
        }

        #endregion // Event handlers

    }
}
