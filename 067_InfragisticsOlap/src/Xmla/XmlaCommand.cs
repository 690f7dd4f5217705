using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Infragistics.Olap.Data.Xmla.Provider.SqlAnalysisServices2008;
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008;
using System.Globalization;
using Cell = Infragistics.Olap.Data.Base.Cell;
using Member = Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Member;

namespace Infragistics.Olap.Xmla
{
    /// <summary>
    /// Command object used to request data from the XMLA provider.
    /// </summary>
    public class XmlaCommand
    {
        #region Constants

        /// <summary>
        /// String constants.
        /// </summary>
        private const string CrossJoinStringConstant = "CrossJoin";
        private const string StatementStringConstant = "Statement";
        private const string HierarchizeStringConstant = "Hierarchize";
        private const string DrilldownMemberStringConstant = "DrilldownMember";
        private const string DrilldownLevelStringConstant = "DrilldownLevel";
        private const string AddCalculatedMembersStringConstant = "AddCalculatedMembers";
        private const string OpenBracketStringConstant = "(";
        private const string CloseBracketStringConstant = ")";
        private const string OpenCurlyBracketStringConstant = "{";
        private const string CloseCurlyBracketStringConstant = "}";
        private const string OpenSquareBracketStringConstant = "[";
        private const string CloseSquareBracketStringConstant = "]";
        private const string CommaStringConstant = ",";
        private const string SelectStringConstant = "SELECT ";
        private const string NonEmptyStringConstant = " NON EMPTY ";
        private const string AxisPropertiesStringConstant = " DIMENSION PROPERTIES CHILDREN_CARDINALITY,PARENT_UNIQUE_NAME";
        private const string ColumnsAxisStringConstant = " ON COLUMNS ";
        private const string RowsAxisStringConstant = " ON ROWS ";
        private const string FromStringConstant = " FROM ";
        private const string WhereStringConstant = " WHERE ";
        private const string ExceptStringConstant = "Except";
        private const string WithStringConstant = "WITH ";
        private const string MemberNameTemplate = "{0}.{1}.[Set{2}_{3}]";
        private const string MemberStringConstant = "MEMBER ";
        private const string AsStringConstant = " AS ";
        private const string AggregateStringConstant = "Aggregate";
        private const string PostStringConstant = "POST";
        private const string VisualTotalsConstant = "VisualTotals";

        #endregion

        /// <summary>
        /// Connection instance.
        /// </summary>
        private readonly XmlaConnection _connection;

        /// <summary>
        /// Creates an instance of an XmlaCommand object.
        /// </summary>
        /// <param name="connection">The connection used to communicate with the XMLA Provider.</param>
        public XmlaCommand(XmlaConnection connection)
        {
            this._connection = connection;
        }

        #region ExecuteCommandCompleted event

        /// <summary>
        /// Event raised when ExecuteCommandAsync() has completed.
        /// </summary>
        public virtual event EventHandler<ExecuteCommandCompletedEventArgs> ExecuteCommandCompleted;

        #endregion

        /// <summary>
        /// Gets or sets whether the parent member should be listed in front of the children or not.
        /// </summary>
        internal Boolean ParentInFront { get; set; }

        /// <summary>
        /// Gets whether a cancel is pending or not.
        /// </summary>
        protected Boolean CancelPending { get; set; }

        /// <summary>
        /// Cancel the execution of a command asynchronously.
        /// </summary>
        public void ExecuteCommandCancelAsync()
        {
            // Setting this flag only affects replies that have not yet been handled, until the next
            // ExecuteCommandAsync clears it. A request already sent is not stopped.
            this.CancelPending = true;
        }

        /// <summary>
        /// Execute an asynchronous command with the given query as a sql.
        /// </summary>
        /// <param name="query">The query with which to execute the command.</param>
        public void ExecuteCommandAsync(IQuery query)
        {
            // Uses the connection supplied to the constructor.
            this.ExecuteCommandAsync(query, this._connection);
        }

        /// <summary>
        /// Execute an asynchronous command with the given sql.
        /// </summary>
        /// <param name="query">The sql with which to request a result from the provider.</param>
        /// <param name="connection">The connection used to communicate with the XMLA Provider.</param>
        public virtual void ExecuteCommandAsync(IQuery query, XmlaConnection connection)
        {
            this.CancelPending = false;
            String mdxCommand = GenerateCommand(query);
            // Cancellation is checked after the text is generated but before anything is sent. A
            // pending cancel means no request is made and no completion event is raised.
            if (this.CancelPending)
            {
                return;
            }
            var proxy = connection.CreateMsXmlAnalysisSoapClient();
            // A new proxy is created for each call, so the handler is attached once for each
            // request.
            proxy.ExecuteCompleted += this.XmlaServiceExecuteCompleted;
            // The query is passed as user state so the completion handler can tell which axes were
            // requested.
            proxy.ExecuteAsync(
                new ExecuteRequest(
                    new Execute
                    {
                        Command = new XElement(XName.Get(StatementStringConstant, "urn:schemas-microsoft-com:xml-analysis"), mdxCommand)
                    },
                    null, null, null),
                query);
        }

        /// <summary>
        /// Generates the proper command text from the given query.
        /// </summary>
        /// <param name="query">The query from which to generate the command text.</param>
        /// <returns>The generated command text.</returns>
        protected static string GenerateCommand(IQuery query)
        {
            StringBuilder commandText = new StringBuilder(SelectStringConstant);
            if (query.ColumnAxis != null)
            {
                // NON EMPTY is appended first and removed again below if the axis holds a measure
                // set.
                commandText.Append(NonEmptyStringConstant);
                if (query.ColumnAxis.Sets != null)
                {
                    IMeasureSet firstMeasureSet = (from querySet in query.ColumnAxis.Sets.OfType<IMeasureSet>() select querySet).FirstOrDefault();
                    if (firstMeasureSet != null)
                    {
                        // A measure set on this axis removes the " NON EMPTY " that was just
                        // appended, so the measures axis keeps its empty cells. The removal counts
                        // back from the end of the builder, so nothing may be appended between the
                        // two steps.
                        commandText.Remove(commandText.Length - NonEmptyStringConstant.Length, NonEmptyStringConstant.Length);
                    }

                    RenderSets(commandText, query.ColumnAxis.Sets);
                }

                // Every axis requests child counts and parent unique names. GenerateAxis reads
                // these as CHILDREN_CARDINALITY and PARENT_UNIQUE_NAME.
                commandText.Append(AxisPropertiesStringConstant);
                commandText.Append(ColumnsAxisStringConstant);
            }

            if (query.RowAxis != null)
            {
                if (query.ColumnAxis != null)
                {
                    // A comma separates the column axis from the row axis.
                    commandText.Append(CommaStringConstant);
                }
                // Row axis sets are rendered regardless of whether NON EMPTY was removed. The
                // check and the rendering are separate steps.
                commandText.Append(NonEmptyStringConstant);

                if (query.RowAxis.Sets != null)
                {
                    IMeasureSet firstMeasureSet = (from querySet in query.RowAxis.Sets.OfType<IMeasureSet>() select querySet).FirstOrDefault();
                    if (firstMeasureSet != null)
                    {
                        commandText.Remove(commandText.Length - NonEmptyStringConstant.Length, NonEmptyStringConstant.Length);
                    }
                }

                if (query.RowAxis.Sets != null)
                {
                    RenderSets(commandText, query.RowAxis.Sets);
                }

                commandText.Append(AxisPropertiesStringConstant);
                // When there is no column axis, the row axis is placed ON COLUMNS, because the
                // first axis of the statement must be the column axis.
                if (query.ColumnAxis == null)
                {
                    commandText.Append(ColumnsAxisStringConstant);
                }
                else
                {
                    commandText.Append(RowsAxisStringConstant);
                }
            }
            commandText.Append(FromStringConstant);
            commandText.Append(OpenSquareBracketStringConstant);
            // The cube name is wrapped in square brackets.
            commandText.Append(query.Cube.Name);
            commandText.Append(CloseSquareBracketStringConstant);
            if (query.SlicerAxis != null)
            {
                // An empty slicer collection adds no WHERE clause.
                if (query.SlicerAxis.Sets != null && query.SlicerAxis.Sets.Count > 0)
                {
                    commandText.Append(WhereStringConstant);
                    // The slicer sets are wrapped in an extra pair of parentheses around the tuple
                    // list produced by RenderSliceSets.
                    commandText.Append(OpenBracketStringConstant);
                    RenderSliceSets(commandText, query.SlicerAxis.Sets);
                    commandText.Append(CloseBracketStringConstant);
                }
            }

            return commandText.ToString();
        }

        /// <summary>
        /// Triggers an event for when the query has completed.
        /// </summary>
        /// <param name="args">The arguments.</param>
        protected void OnExecuteCommandCompleted(ExecuteCommandCompletedEventArgs args)
        {
            // The delegate is copied to a local first, so an unsubscribe between the null check
            // and the call cannot leave a null delegate to invoke.
            var callback = this.ExecuteCommandCompleted;
            if (callback != null)
            {
                callback(this, args);
            }
        }

        #region Generate command text private static methods

        /// <summary>
        /// Renders the given query sets.
        /// </summary>
        /// <param name="commandText">The string to which the query execution query should get appended.</param>
        /// <param name="sets">The query sets used to populate the axis.</param>
        private static void RenderSets(StringBuilder commandText, IEnumerable<IQuerySet> sets)
        {
            Boolean renderSeparator = false;
            Boolean firstSetRendered = true;
            StringBuilder axisBuilder = new StringBuilder();
            axisBuilder.Append(OpenBracketStringConstant);
            foreach (IQuerySet set in sets)
            {
                if (renderSeparator)
                {
                    if (firstSetRendered)
                    {
                        // CrossJoin is inserted at offset 0, in front of the opening bracket, only
                        // when a second set appears. So "(a,b)" becomes "CrossJoin(a,b)", while a
                        // single set stays "(a)".
                        axisBuilder.Insert(0, CrossJoinStringConstant);
                        firstSetRendered = false;
                    }

                    axisBuilder.Append(CommaStringConstant);
                }

                var memberSet = set as IMemberSet;
                if (memberSet != null)
                {
                    RenderSet(axisBuilder, memberSet);
                }
                else
                {
                    var measureSet = set as IMeasureSet;
                    if (measureSet != null)
                    {
                        RenderMeasureSet(axisBuilder, measureSet);
                    }
                }

                renderSeparator = true;
            }

            axisBuilder.Append(CloseBracketStringConstant);
            commandText.Append(axisBuilder);
        }

        /// <summary>
        /// Renders the given set.
        /// </summary>
        /// <param name="commandText">The string to which the query execution query should get appended.</param>
        /// <param name="set">The set used to populate the axis.</param>
        private static void RenderSet(StringBuilder commandText, IMemberSet set)
        {
            // Sets with no tuples write nothing, so the caller's separator logic may still leave a
            // comma around an empty slot.
            if (set != null && set.Tuples != null && set.Tuples.Count > 0)
            {
                if (!set.ParentInFront)
                    commandText.Append(HierarchizeStringConstant).Append(OpenBracketStringConstant);
                commandText.Append(VisualTotalsConstant).Append(OpenBracketStringConstant);
                commandText.Append(HierarchizeStringConstant).Append(OpenBracketStringConstant);

                // Except wraps all the tuples, and the excluded members are listed as its second
                // argument below.
                if (set.ExceptMembers.Count > 0)
                {
                    commandText.Append(ExceptStringConstant);
                    commandText.Append(OpenBracketStringConstant);
                }

                // The tuples are listed, comma separated, in one set, so Except and Hierarchize
                // each get a single set argument.
                commandText.Append(OpenCurlyBracketStringConstant);
                var useCommaSeparator = false;
                foreach (ITuple tuple in set.Tuples)
                {
                    if (useCommaSeparator)
                    {
                        commandText.Append(CommaStringConstant);
                    }

                    // Every tuple is wrapped in AddCalculatedMembers, so calculated members at the
                    // same levels are returned too.
                    commandText.Append(AddCalculatedMembersStringConstant).Append(OpenBracketStringConstant);
                    RenderTuple(commandText, tuple);
                    commandText.Append(CloseBracketStringConstant);
                    useCommaSeparator = true;
                }

                commandText.Append(CloseCurlyBracketStringConstant);

                if (set.ExceptMembers.Count > 0)
                {
                    commandText.Append(CommaStringConstant);
                    commandText.Append(OpenCurlyBracketStringConstant);
                    RenderMembersList(commandText, set.ExceptMembers);
                    commandText.Append(CloseCurlyBracketStringConstant);
                    // This closes the Except opened above. It must stay inside the Hierarchize
                    // that follows.
                    commandText.Append(CloseBracketStringConstant);
                }
                // This closes the inner Hierarchize. The next close, below, ends VisualTotals.
                commandText.Append(CloseBracketStringConstant);
                if (!set.ParentInFront)
                {
                    commandText.Append(CloseBracketStringConstant);
                    commandText.Append(CommaStringConstant);
                    commandText.Append(PostStringConstant);
                }
                commandText.Append(CloseBracketStringConstant);
            }
        }

        /// <summary>
        /// Renders the given measure set.
        /// </summary>
        /// <param name="commandText">The string to which the query execution query should get appended.</param>
        /// <param name="set">The set used to populate the axis.</param>
        private static void RenderMeasureSet(StringBuilder commandText, IMeasureSet set)
        {
            // A measure set with no measures writes nothing.
            if (set != null && set.Measures.Count > 0)
            {
                var useCommaSeparator = false;
                // VisualTotals and Hierarchize wrap the measure list the same way as member sets,
                // without the outer POST form.
                commandText.Append(VisualTotalsConstant).Append(OpenBracketStringConstant);
                commandText.Append(HierarchizeStringConstant).Append(OpenBracketStringConstant);
                commandText.Append(OpenCurlyBracketStringConstant);
                foreach (var measure in set.Measures)
                {
                    if (useCommaSeparator)
                    {
                        commandText.Append(CommaStringConstant);
                    }

                    RenderMeasure(commandText, measure);
                    useCommaSeparator = true;
                }

                commandText.Append(CloseCurlyBracketStringConstant);
                commandText.Append(CloseBracketStringConstant);
                commandText.Append(CloseBracketStringConstant);
            }
        }

        /// <summary>
        /// Renders the given tuple.
        /// </summary>
        /// <param name="commandText">The string to which the query execution query should get appended.</param>
        /// <param name="tuple">The tuple used to populate the axis.</param>
        private static void RenderTuple(StringBuilder commandText, ITuple tuple)
        {
            var useCommaSeparator = false;
            commandText.Append(OpenCurlyBracketStringConstant);
            foreach (IMember expressionMember in tuple.Members)
            {
                if (useCommaSeparator)
                {
                    commandText.Append(CommaStringConstant);
                }

                // A member with children is rendered as a recursive drill-down. A member with no
                // children is rendered by its unique name.
                if (expressionMember.Members.Count > 0)
                {
                    commandText.Append(DrilldownMemberStringConstant);
                    commandText.Append(OpenBracketStringConstant);
                    commandText.Append(OpenCurlyBracketStringConstant);
                    // The member appears both as the set to drill and as the first item of the
                    // drill list.
                    commandText.Append(expressionMember.UniqueName);
                    commandText.Append(CloseCurlyBracketStringConstant);
                    commandText.Append(CommaStringConstant);
                    commandText.Append(OpenCurlyBracketStringConstant);
                    commandText.Append(expressionMember.UniqueName);
                    // After the member itself, only descendants that have children of their own
                    // are added to the drill set. RECURSIVE then lets those listed members expand
                    // in turn.
                    RenderNextLevelMembers(commandText, expressionMember);
                    commandText.Append(CloseCurlyBracketStringConstant);
                    commandText.Append(CommaStringConstant);
                    commandText.Append("RECURSIVE");
                    commandText.Append(CloseBracketStringConstant);
                }
                else
                {
                    commandText.Append(expressionMember.UniqueName);
                }

                useCommaSeparator = true;
            }

            commandText.Append(CloseCurlyBracketStringConstant);
        }

        /// <summary>
        /// Renders the given member.
        /// </summary>
        /// <param name="commandText">The string to which the query execution query should get appended.</param>
        /// <param name="member">The member.</param>
        private static void RenderNextLevelMembers(StringBuilder commandText, IMember member)
        {
            foreach (var expressionMember in member.Members)
            {
                // Leaf members are skipped, because they have nothing to drill into.
                if (expressionMember.Members.Count > 0)
                {
                    commandText.Append(CommaStringConstant);
                    commandText.Append(expressionMember.UniqueName);
                    RenderNextLevelMembers(commandText, expressionMember);
                }
            }
        }

        /// <summary>
        /// Renders the given measure.
        /// </summary>
        /// <param name="commandText">The string to which the query execution query should get appended.</param>
        /// <param name="measure">The measure.</param>
        private static void RenderMeasure(StringBuilder commandText, IMeasure measure)
        {
            // A measure is rendered by its unique name alone.
            StringBuilder complexName = new StringBuilder();
            complexName.Append(measure.UniqueName);

            commandText.Append(complexName);
        }

        /// <summary>
        /// Renders the given query sets for the slicer axis.
        /// </summary>
        /// <param name="commandText">The string to which the query execution query should get appended.</param>
        /// <param name="sets">The query sets used to populate the slice axis.</param>
        private static void RenderSliceSets(
            StringBuilder commandText,
            System.Collections.ObjectModel.ReadOnlyCollection<IQuerySet> sets)
        {
            bool renderSeparator = false;
            StringBuilder withClause = new StringBuilder();
            commandText.Append(OpenBracketStringConstant);
            for (int i = 0; i < sets.Count; i++)
            {
                IQuerySet set = sets[i];
                if (renderSeparator)
                {
                    commandText.Append(CommaStringConstant);
                }

                RenderSliceSet(commandText, withClause, set, i);
                renderSeparator = true;
            }

            commandText.Append(CloseBracketStringConstant);
            if (withClause.Length > 0)
            {
                // The WITH clause is inserted at the very start of the full command, ahead of
                // SELECT. The member definitions go in first and "WITH " second, so that "WITH "
                // ends up in front of them.
                commandText.Insert(0, withClause.ToString());
                commandText.Insert(0, WithStringConstant);
            }
        }

        /// <summary>
        /// Renders the given set for the slicer axis.
        /// </summary>
        /// <param name="commandText">The string to which the query execution query should get appended.</param>
        /// <param name="withClause">The string to which the with clause should get appended.</param>
        /// <param name="set">The set used to populate the slice axis.</param>
        /// <param name="setIndex">The index of the set.</param>
        private static void RenderSliceSet(StringBuilder commandText, StringBuilder withClause, IQuerySet set, Int32 setIndex)
        {
            bool renderSeparator = false;
            commandText.Append(OpenBracketStringConstant);
            int tupleIndex = 1;
            // Every slicer set is cast to a member set. A set of any other type fails here.
            foreach (ITuple tuple in ((IMemberSet)set).Tuples)
            {
                if (renderSeparator)
                {
                    commandText.Append(CommaStringConstant);
                }

                // Tuples with no members write nothing and do not set the separator flag.
                if (tuple.Members.Count > 0)
                {
                    if (tuple.Members.Count == 1)
                    {
                        RenderMember(commandText, tuple.Members[0]);
                    }
                    else if (tuple.Members.Count > 1)
                    {
                        // Only tuples with more than one member become aggregated calculated
                        // members. A single member is rendered in place.
                        string[] parts = tuple.Members[0].UniqueName.Split('.');
                        // The calculated member is named from the first two dot-separated parts of
                        // the first member's unique name, plus the set index (starting at 0) and
                        // the tuple index (starting at 1). For example,
                        // "[Product].[Category].&[4]" in set 0, tuple 1 gives
                        // "[Product].[Category].[Set0_1]". A unique name with no dot would leave
                        // parts[1] out of range.
                        var commandName = string.Format(CultureInfo.InvariantCulture, MemberNameTemplate, parts[0], parts[1], setIndex, tupleIndex);
                        // The tuple index advances only for aggregated tuples, so the names stay
                        // unique within a set.
                        tupleIndex++;
                        withClause.Append(MemberStringConstant);
                        withClause.Append(commandName);
                        withClause.Append(AsStringConstant);
                        withClause.Append(AggregateStringConstant);
                        withClause.Append(OpenBracketStringConstant);
                        withClause.Append(OpenCurlyBracketStringConstant);
                        RenderMembersList(withClause, tuple.Members);
                        withClause.Append(CloseCurlyBracketStringConstant);
                        withClause.Append(CloseBracketStringConstant);
                        commandText.Append(commandName);
                    }

                    renderSeparator = true;
                }
            }

            commandText.Append(CloseBracketStringConstant);
        }

        /// <summary>
        /// Renders the given member for the slicer axis.
        /// </summary>
        /// <param name="commandText">The string to which the query execution query should get appended.</param>
        /// <param name="member">The member.</param>
        private static void RenderMember(StringBuilder commandText, IMember member)
        {
            // A separate builder is used so that the insertions at offset 0 in RenderMembers
            // affect only this member's expression, not the whole command.
            StringBuilder slicerAxisBuilder = new StringBuilder();
            slicerAxisBuilder.Append(OpenCurlyBracketStringConstant);
            // A member with no level name or no children is written as its unique name. Otherwise
            // its whole level is drilled with DrilldownLevel.
            if (member.LevelName == null || member.Members.Count == 0)
            {
                slicerAxisBuilder.Append(member.UniqueName);
            }
            else
            {
                slicerAxisBuilder.Append(DrilldownLevelStringConstant);
                slicerAxisBuilder.Append(OpenBracketStringConstant);
                slicerAxisBuilder.Append(member.LevelName);
                slicerAxisBuilder.Append(CloseBracketStringConstant);
            }

            slicerAxisBuilder.Append(CloseCurlyBracketStringConstant);
            RenderMembers(slicerAxisBuilder, member.Members);
            commandText.Append(slicerAxisBuilder);
        }

        /// <summary>
        /// Renders the given members recursivly.
        /// </summary>
        /// <param name="commandText">The string to which the query execution query should get appended.</param>
        /// <param name="members">The members to be rendered.</param>
        private static void RenderMembers(StringBuilder commandText, ICollection<IMember> members)
        {
            if (members != null && members.Count > 0)
            {
                List<IMember> expressionMembers = new List<IMember>();
                // The prefix is inserted at offset 0 of the member's own builder, so the
                // expression built so far becomes the first argument of DrilldownMember. Each
                // level of recursion wraps the previous result again, one level of children at a
                // time.
                commandText.Insert(0, OpenCurlyBracketStringConstant);
                commandText.Insert(0, OpenBracketStringConstant);
                commandText.Insert(0, DrilldownMemberStringConstant);
                commandText.Append(CloseCurlyBracketStringConstant);
                commandText.Append(CommaStringConstant);
                commandText.Append(OpenCurlyBracketStringConstant);
                bool useCommaSeparator = false;
                foreach (IMember expressionMember in members)
                {
                    if (useCommaSeparator)
                    {
                        commandText.Append(CommaStringConstant);
                    }

                    commandText.Append(expressionMember.UniqueName);
                    // This collects the grandchildren for the next recursion. Recursion stops when
                    // a level has no children.
                    expressionMembers.AddRange(expressionMember.Members);
                    useCommaSeparator = true;
                }

                commandText.Append(CloseCurlyBracketStringConstant);
                commandText.Append(CloseBracketStringConstant);
                RenderMembers(commandText, expressionMembers);
            }
        }

        /// <summary>
        /// Renders the last memberlist for the slicer axis.
        /// </summary>
        /// <param name="commandText">The string to which the query execution query should get appended.</param>
        /// <param name="members">The members to be rendered.</param>
        private static void RenderMembersList(StringBuilder commandText, ICollection<IMember> members)
        {
            // This writes every member, then all of their children, then all of the grandchildren,
            // as one flat comma list, one level of depth per call. A comma also separates one level
            // from the next.
            if (members != null && members.Count > 0)
            {
                var expressionMembers = new List<IMember>();
                bool useCommaSeparator = false;
                foreach (var expressionMember in members)
                {
                    if (useCommaSeparator)
                    {
                        commandText.Append(CommaStringConstant);
                    }

                    commandText.Append(expressionMember.UniqueName);
                    expressionMembers.AddRange(expressionMember.Members);
                    useCommaSeparator = true;
                }

                if (expressionMembers.Count > 0)
                {
                    commandText.Append(CommaStringConstant);
                }

                // The recursion ends when a level yields no children.
                RenderMembersList(commandText, expressionMembers);
            }
        }

        #endregion

        #region Generate result private static methods

        /// <summary>
        /// Generates a result object containing cell information from the given axis, row axis, and cellDatas.
        /// </summary>
        /// <param name="columnAxis">The column axis.</param>
        /// <param name="rowAxis">The row axis.</param>
        /// <param name="cellData">The cell data.</param>
        /// <param name="parentInFront">Whether or not to display the parent inline with the child members.</param>
        /// <returns>The generated result.</returns>
        private static Result GenerateResult(
            Axis columnAxis,
            Axis rowAxis,
            CellData cellData,
            Boolean parentInFront)
        {
            var colResultAxis = GenerateAxis(columnAxis, parentInFront);
            var rowResultAxis = GenerateAxis(rowAxis, parentInFront);
            // The grid is sized rows by columns, matching the tuple counts of the generated axes.
            ICell[,] cells = new ICell[rowResultAxis.Tuples.Count, colResultAxis.Tuples.Count];
            FillCellData(cells, cellData);
            var result = new Result(rowResultAxis, colResultAxis, cells);
            return result;
        }

        /// <summary>
        /// Get cell values. In MDX we used Non Empty in row and column which
        /// removed all wholly empty rows and columns. Cells whose value is not
        /// numeric are left empty.
        /// </summary>
        /// <param name="cells">The cell matrix to be filled with cells.</param>
        /// <param name="cellData">The source data.</param>
        private static void FillCellData(ICell[,] cells, CellData cellData)
        {
            var columnCount = cells.GetLength(1);
            foreach (var cell in cellData.Cells)
            {
                var values = from property in cell.Properties where property.Name == "Value" select property.Value;
                var formattedValues = from property in cell.Properties where property.Name == "FmtValue" select property.Value;
                // CellOrdinal numbers cells row by row across the columns. For example, with 3
                // columns, ordinal 7 goes to row 7 / 3 = 2 and column 7 % 3 = 1.
                var columnIndex = cell.CellOrdinal % columnCount;
                var rowIndex = cell.CellOrdinal / columnCount;
                var value = values.FirstOrDefault();
                var formattedValue = formattedValues.FirstOrDefault();
                double doubleValue;
                // Values that do not parse as invariant-culture numbers leave their grid cell
                // null.
                if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue))
                {
                    cells[rowIndex, columnIndex] = new Cell(doubleValue, formattedValue);
                }
            }
        }

        /// <summary>
        /// Generates a result axis from the source using the given measures.
        /// </summary>
        /// <param name="axis">The source axis the result is being generated from.</param>
        /// <param name="parentInFront">Whether or not to display the parent inline with the child members.</param>
        /// <returns>A generated column result axis.</returns>
        private static ResultAxis GenerateAxis(Axis axis, Boolean parentInFront)
        {
            var tuples = new List<ITuple>();
            int[] index = null;
            if (axis == null)
            {
                var members = new List<IMember>();
                var member = new Member(
                    string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 0, null, 0, false, false, false);
                members.Add(member);
                var tuple = new Infragistics.Olap.Data.Base.Tuple(
                    new OlapElementCollection<IMember>(members));
                tuples.Add(tuple);
                // When there is no axis, one placeholder tuple with a single empty member is used,
                // so the grid still has one row or column and the index is { 1 }.
                index = new[] { 1 };
            }
            else
            {
                // Only the first tuple set of the axis is used. An axis without one throws here.
                var tupleSet = axis.SetTypes.Where(
                    tuple => tuple is Tuples).Select(
                        tuple => (Tuples)tuple).First();

                var levelMembersInclusiveCounts = new List<int>();
                Infragistics.Olap.Data.Base.Tuple previousMemberAG = null;
                foreach (var tupleAG in tupleSet.Children)
                {
                    var members = new List<IMember>();
                    // i is the member's position within the tuple. It indexes the same position in
                    // earlier tuples and in the level counts.
                    var i = 0;
                    foreach (var memberAG in tupleAG.Members)
                    {
                        var unique = string.Empty;
                        var uniqueName = string.Empty;
                        var caption = string.Empty;
                        var parent = string.Empty;
                        var levelName = string.Empty;
                        int levelNumber = 0;
                        int childCount = 0;
                        bool isTotal = false;
                        bool isLastChild = false;
                        foreach (var properties in memberAG.Properties)
                        {
                            switch (properties.Name)
                            {
                                case "UName":
                                    uniqueName = properties.Value;
                                    break;
                                case "Caption":
                                    caption = properties.Value;
                                    break;
                                case "PARENT_UNIQUE_NAME":
                                    parent = properties.Value;
                                    break;
                                case "LName":
                                    levelName = properties.Value;
                                    break;
                                case "LNum":
                                    // Level numbers and child counts are parsed with the invariant
                                    // culture. A value that does not parse throws a format
                                    // exception here.
                                    levelNumber = Int32.Parse(properties.Value, CultureInfo.InvariantCulture);
                                    break;

                                case "CHILDREN_CARDINALITY":
                                    childCount = Int32.Parse(properties.Value, CultureInfo.InvariantCulture);
                                    break;

                                case "DisplayInfo":
                                    UInt32 displayInfo = UInt32.Parse(properties.Value, CultureInfo.InvariantCulture);
                                    // Bit 0x10000 of DisplayInfo marks the member as a total, and
                                    // bit 0x20000 marks it as a last child.
                                    if ((displayInfo & 0x10000) == 0x10000)
                                    {
                                        isTotal = true;
                                    }

                                    if ((displayInfo & 0x20000) == 0x20000)
                                    {
                                        isLastChild = true;
                                    }

                                    break;
                            }
                        }

                        Boolean separateInineParentRows = false;
                        // With the parent in front, only total members start a separate parent
                        // row. Otherwise the split is decided by comparing with the previous
                        // tuple.
                        if (parentInFront)
                        {
                            if (isTotal)
                            {
                                separateInineParentRows = true;

                                // This walks back over the preceding tuples while they hold the
                                // same member at position i and marks each of them as a total. It
                                // stops at the first tuple with a different member.
                                for (int k = tuples.Count - 1; k > -1; k--)
                                {
                                    var checkMemberAG = tuples[k].Members[i];
                                    if (checkMemberAG.UniqueName != uniqueName)
                                        break;

                                    XmlaDataProvider.SetMemberTotal(
                                        checkMemberAG as Member, true);
                                }
                            }
                        }
                        else if (previousMemberAG != null)
                        {
                            // A deeper previous member at this position means the walk has climbed
                            // back up to a parent, so the parent row is split off from its
                            // children.
                            if (previousMemberAG.Members[i].LevelDepth > levelNumber)
                            {
                                separateInineParentRows = true;
                            }
                            else if (isLastChild && uniqueName == previousMemberAG.Members[i].UniqueName &&
                                     previousMemberAG.Members[i].IsTotal)
                            {
                                separateInineParentRows = true;
                            }
                        }

                        var member =
                            new Member(
                                unique,
                                uniqueName,
                                caption,
                                parent,
                                levelName,
                                levelNumber,
                                null,
                                childCount,
                                isTotal,
                                isLastChild,
                                separateInineParentRows);
                        members.Add(member);
                        // The list grows by one entry the first time each tuple position is seen.
                        // Each entry keeps the deepest level at that position plus one.
                        if (levelMembersInclusiveCounts.Count == i)
                        {
                            levelMembersInclusiveCounts.Add(0);
                        }
                        if (member.LevelDepth >= levelMembersInclusiveCounts[i])
                        {
                            levelMembersInclusiveCounts[i] = member.LevelDepth + 1;
                        }
                        i++;
                    }

                    var tuple = new Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Tuple(
                        new OlapElementCollection<IMember>(members));
                    // The tuple is kept so the next tuple can compare its members position by
                    // position.
                    previousMemberAG = tuple;
                    tuples.Add(tuple);
                }

                var sum = 0;
                // This is a running total of the per-position level counts, giving each tuple
                // position's end offset. For example, counts [2, 3] become index [2, 5].
                index = (from count in levelMembersInclusiveCounts
                         let x = sum += count
                         select x).ToArray();
            }

            var resultAxis =
                new ResultAxis(new System.Collections.ObjectModel.ReadOnlyCollection<ITuple>(tuples), index);

            return resultAxis;
        }

        #endregion

        /// <summary>
        /// Handles the ExecuteCompleted event of the service.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ExecuteCompletedEventArgs"/> instance containing the event data.</param>
        private void XmlaServiceExecuteCompleted(object sender, ExecuteCompletedEventArgs e)
        {
            // Completions whose user state is not a query are ignored, and no event is raised for
            // them.
            var query = e.UserState as IQuery;
            if (query == null)
            {
                return;
            }

            Result eventResult = null;
            // A result arriving after a cancel was requested is dropped. The completion event is
            // still raised, with the cancelled flag set.
            if (!e.Cancelled && e.Error == null && e.Result != null && !this.CancelPending)
            {
                // Deserialize the result.
                XElement result = e.Result.ExecuteResponse.@return;
                try
                {
                    // Any DeserializeException raised while reading the axes or cells is reported
                    // through the completion event.
                    Axes axes = Deserializer.GetAxes(result);
                    CellData cellData = Deserializer.GetCellData(result);
                    Axis columnAxis = null;
                    if (query.ColumnAxis != null)
                    {
                        // The server returns axes in query order: the column axis first if the
                        // query has one, then the row axis.
                        columnAxis = axes.AxesCollection.ElementAt(0);
                    }

                    Axis rowAxis = null;
                    if (query.RowAxis != null)
                    {
                        // When the query has no column axis, the row axis is the first axis
                        // returned, at index 0.
                        rowAxis = axes.AxesCollection.ElementAt(columnAxis == null ? 0 : 1);
                    }

                    eventResult = GenerateResult(
                        columnAxis,
                        rowAxis,
                        cellData,
                        this.ParentInFront);
                }
                catch (DeserializeException exception)
                {
                    if (this.ExecuteCommandCompleted != null)
                    {
                        this.ExecuteCommandCompleted(
                            this,
                            new ExecuteCommandCompletedEventArgs(
                                eventResult,
                                exception,
                                e.Cancelled,
                                e.UserState));
                    }
                    return;
                }
            }

            if (this.ExecuteCommandCompleted != null)
            {
                this.ExecuteCommandCompleted(
                    this,
                    new ExecuteCommandCompletedEventArgs(eventResult, e.Error, e.Cancelled || this.CancelPending, e.UserState));
            }
        }
    }
}
