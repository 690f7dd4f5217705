/*
 * Runs an OLAP query through the ADOMD.NET client and turns the returned cell set into the
 * library's Result model. ExecuteCommandAsync builds the command text and opens a fresh ADOMD
 * connection from the settings' connection string. It executes the command and copies axes,
 * positions, members and cells into plain GridData objects. It then picks the column and row axes;
 * GenerateResult turns each into a ResultAxis through GenerateAxis and lays the flat cell list
 * into a row-by-column grid with FillCellData. The outcome reaches callers only through the
 * completion event, not as a return value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.AnalysisServices.AdomdClient;
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008;
using Infragistics.Olap.Data.Base;
using Infragistics.Olap.Xmla;
using Result = Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Result;
using ResultAxis = Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.ResultAxis;

namespace Infragistics.Olap.Adomd
{
    public class AdomdCommand : XmlaCommand
    {
        public AdomdCommand(XmlaConnection connection): base(connection)
        { 
        }

        public override void ExecuteCommandAsync(Data.IQuery query, XmlaConnection connection)
        {
            // Reset first so a cancel left over from an earlier run does not stop this one; only a
            // cancel set while the command text is generated is checked below.
            CancelPending = false;
            string commandString = XmlaCommand.GenerateCommand(query);
            // If a cancel arrives while the text is generated, nothing runs and the completion
            // event is never raised.
            if (CancelPending)
            {
                return;
            }

            GridData gridData = new GridData { Axes = new List<AxisData>() };

            // The cast requires the connection's settings to be AdomdConnectionSettings; any other
            // settings type throws InvalidCastException here. Every call opens its own new ADOMD
            // connection.
            var adomdConnection = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)connection.ConnectionSettings).ConnectionString);
            adomdConnection.Open();

            var cmd = new Microsoft.AnalysisServices.AdomdClient.AdomdCommand(commandString, adomdConnection);
            
            CellSet cs;
            try
            {
                // ExecuteCellSet runs on the calling thread, so this method blocks until the
                // server answers; if it throws, the exception reaches the caller and no completion
                // event is raised, while the finally block still closes the connection.
                cs = cmd.ExecuteCellSet();
            }
            finally
            {
                adomdConnection.Close();
            }

            foreach (Axis axis in cs.Axes)
            {
                AxisData axisData = new AxisData { Positions = new List<PositionData>() };
                foreach (Position position in axis.Positions)
                {
                    PositionData positionData = new PositionData { Ordinal = position.Ordinal, Members = new List<MemberData>() };
                    foreach (Microsoft.AnalysisServices.AdomdClient.Member member in position.Members)
                    {
                        // ChildCount is narrowed to int by an explicit cast, and a member with no
                        // parent gets String.Empty as ParentUniqueName rather than null, which
                        // GenerateAxis later compares against unique names.
                        MemberData memberData = new MemberData { Caption = member.Caption, ChildCount = (int)member.ChildCount, LevelDepth = member.LevelDepth, LevelName = member.LevelName, Name = member.Name, ParentUniqueName = member.Parent == null ? String.Empty : member.Parent.UniqueName, UniqueName = member.UniqueName, DrilledDown = member.DrilledDown, ParentSameAsPrevious = member.ParentSameAsPrevious };
                        positionData.Members.Add(memberData);
                    }
                    axisData.Positions.Add(positionData);
                }

                gridData.Axes.Add(axisData);
            }

            gridData.Cells = new List<CellData>();
            // Cells are copied in the cell set's own order, which FillCellData reads as row-major
            // with the column index varying fastest.
            foreach (Microsoft.AnalysisServices.AdomdClient.Cell cell in cs.Cells)
            {
                CellData cellData = new CellData { FormattedValue = cell.FormattedValue, Value = cell.Value };
                gridData.Cells.Add(cellData);
            }


            // Axes are matched by position: the column axis, when the query has one, is cell-set
            // axis 0, and the row axis comes after it. For example, a query with only a row axis
            // reads its rows from axis 0, and the missing column axis stays null so GenerateAxis
            // replaces it with a grand-total tuple.
            AxisData columnAxis = null;
            if (query.ColumnAxis != null)
            {
                columnAxis = gridData.Axes[0];
            }

            AxisData rowAxis = null;
            if (query.RowAxis != null)
            {
                rowAxis = gridData.Axes[columnAxis == null ? 0 : 1];
            }

            Data.IResult result = GenerateResult(columnAxis, rowAxis, gridData.Cells);

            OnExecuteCommandCompleted(new ExecuteCommandCompletedEventArgs(result, null, false, query));
        }

        /// <summary>
        /// Builds both result axes and a rows-by-columns cell grid; because a null axis still
        /// yields one tuple, a query with only a column axis gets a grid with exactly one row.
        /// </summary>
        private static Result GenerateResult(AxisData columnAxis, AxisData rowAxis, List<CellData> cellsData)
        {
            var columnsAxis = GenerateAxis(columnAxis);
            var rowsAxis = GenerateAxis(rowAxis);

            var cells = new ICell[rowsAxis.Tuples.Count, columnsAxis.Tuples.Count];

            FillCellData(cells, cellsData);

            return new Result(rowsAxis, columnsAxis, cells);
        }

        private static void FillCellData(ICell[,] cells, List<CellData> cellsData)
        {
           
            if (cellsData == null)
            {
                return;
            }

            // Each flat cell index maps row-major onto the grid: with 3 columns, index 7 lands at
            // row 7 / 3 = 2, column 7 % 3 = 1.
            int columnCount = cells.GetLength(1);
            for (int index = 0; index < cellsData.Count; index += 1)
            {
                CellData cellData = cellsData[index];
                int column = index % columnCount;
                int row = index / columnCount;
                cells[row, column] = new Infragistics.Olap.Data.Base.Cell(cellData.Value, cellData.FormattedValue);
            }
        }

        /// <summary>
        /// Turns one axis into a ResultAxis of tuples plus level extents; a null axis becomes a
        /// single grand-total tuple holding one empty member at depth 0, with extents {1}.
        /// </summary>
        private static ResultAxis GenerateAxis(AxisData axis)
        {
            List<ITuple> axisTuples = new List<ITuple>();
            int[] levelExtents;

            if (axis == null)
            {
                /////Create grand total Member and Tuple

                List<IMember> membersList = new List<IMember>();

                Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Tuple tuple = new Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Tuple(new OlapElementCollection<IMember>(membersList));
                Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Member member = new Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Member(String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, 0, null, 0, false, false, false);
                membersList.Add(member);
                axisTuples.Add(tuple);
                levelExtents = new int[] { 1 };
            }
            else
            {
                PositionData previousPositionData = null;

                ////for each position create the tuple

                foreach (PositionData positionData in axis.Positions)
                {
                    List<IMember> membersList = new List<IMember>();

                    int index = 0;

                    foreach (MemberData member in positionData.Members)
                    {
                        //create the member and set IsTotal according to the DrilledDown/ParentSameAsPrevious attributes

                        bool total = false;

                        // A drilled-down member is a total. A member is also a total when
                        // ParentSameAsPrevious is false and the previous position's member at the
                        // same index was its child, so the total follows its children: previous
                        // member [Bikes] with parent [All], then member [All], marks [All] as a
                        // total. Indexing the previous position by this member index assumes every
                        // position on the axis holds the same number of members.
                        if (member.DrilledDown)
                        {
                            total = true;
                        }
                        else if (!member.ParentSameAsPrevious && previousPositionData != null && previousPositionData.Members[index].ParentUniqueName == member.UniqueName)
                        {
                            total = true;
                        }

                        Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Member m = new Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Member(member.Name, member.UniqueName, member.Caption, member.ParentUniqueName, member.LevelName, member.LevelDepth, null, member.ChildCount, member.DrilledDown, member.ParentSameAsPrevious, total);

                        membersList.Add(m);

                        index += 1;

                    }
                    //// store the previous position to compare parents of the next one
                    previousPositionData = positionData;

                    Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Tuple tuple = new Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Tuple(new OlapElementCollection<IMember>(membersList));
                    axisTuples.Add(tuple);
                }

                //calculate level extent
                ///LevelExtent holds, for each member position, the running total of the level counts
                if (axis.Positions.Count > 0)
                {
                    // The first position's member count sets how many extents there are; each
                    // extent starts at 0 and is raised to the deepest LevelDepth plus one found at
                    // that member index across all tuples.
                    int levelCount = axis.Positions[0].Members.Count;
                    levelExtents = new int[levelCount];

                    for (int index = 0; index < levelCount; index++)
                    {
                        //// determine the level depth (and therefore extent) for the level

                        foreach (ITuple tuple in axisTuples)
                        {
                            // The cast assumes each tuple's Members is a
                            // ReadOnlyCollection<IMember>; any other type throws
                            // InvalidCastException.
                            if (((ReadOnlyCollection<IMember>)tuple.Members)[index].LevelDepth >= levelExtents[index])
                                levelExtents[index] = ((ReadOnlyCollection<IMember>)tuple.Members)[index].LevelDepth + 1;
                        }

                    }

                    //// Aggregate extent
                    int totalExtent = 0;
                    // Extents become running totals: deepest levels of 2 and 1 give extents 3 and
                    // 2, stored as {3, 5}.
                    for (int index = 0; index < levelExtents.Length; index++)
                    {
                        int extent = levelExtents[index];
                        totalExtent += extent;
                        levelExtents[index] = totalExtent;
                    }
                }
                else
                {
                    // An axis with no positions still reports extents {1} while holding no tuples,
                    // so its Tuples.Count of 0 gives the cell grid zero size along that dimension.
                    levelExtents = new int[] { 1 };
                }
            }

            return new ResultAxis(new ReadOnlyCollection<ITuple>(axisTuples), levelExtents);

        }
    }
}
