// Stands in for the pivot grid's axis providers (a whole-control engine part no folder of the first
// commit holds): a plain stand-in that gives one header cell per tuple of an axis, for its deepest
// member, with no merging of repeated parent members; the cell sits on its tuple's data row (column) and
// on the header column (row) of its member's level.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Infragistics.Olap.Data;

namespace Infragistics.Controls.Grids
{
    public abstract class AxisProvider
    {
        private readonly Dictionary<int, PivotHeaderCell> _cells = new Dictionary<int, PivotHeaderCell>();
        private ReadOnlyCollection<ITuple> _axisTuples;

        protected AxisProvider(PivotGridLayout layout, bool parentInFront)
        {
            this.GridLayout = layout;
            this.ParentInFront = parentInFront;
        }

        public PivotGridLayout GridLayout { get; private set; }

        public bool ParentInFront { get; private set; }

        public ReadOnlyCollection<ITuple> AxisTuples
        {
            get { return _axisTuples; }
            set
            {
                _axisTuples = value;
                this.Clear();
            }
        }

        protected abstract PivotHeaderCell CreateHeaderCell();

        /// <summary>
        /// Puts the cell of the tuple at the index on its data row (column) and on the header column
        /// (row) of its member's level.
        /// </summary>
        protected abstract void PlaceCell(PivotHeaderCell cell, int index);

        /// <summary>
        /// The header level of the cell's member: the levels of the hierarchies before it on the axis
        /// plus its own depth, kept within the count of header levels.
        /// </summary>
        protected static int GetLevel(PivotHeaderCell cell, IResultAxis axis, int levelCount)
        {
            int[] offsets = axis.MaxDepthAxis;
            int level = offsets != null && cell.MemberIndex > 0 && cell.MemberIndex <= offsets.Length ? offsets[cell.MemberIndex - 1] : 0;
            if (cell.Member != null)
            {
                level += cell.Member.LevelDepth;
            }
            return System.Math.Max(0, System.Math.Min(level, levelCount - 1));
        }

        public void Clear()
        {
            _cells.Clear();
        }

        public int GetAxisDemension()
        {
            return _axisTuples == null ? 0 : _axisTuples.Count;
        }

        public PivotHeaderCell GetCell(int index)
        {
            if (_axisTuples == null || index < 0 || index >= _axisTuples.Count)
            {
                return null;
            }
            PivotHeaderCell cell;
            if (!_cells.TryGetValue(index, out cell))
            {
                ITuple tuple = _axisTuples[index];
                int memberIndex = tuple.Members.Count - 1;
                IMember member = memberIndex >= 0 ? tuple.Members[memberIndex] : null;
                cell = this.CreateHeaderCell();
                cell.Grid = this.GridLayout.Grid;
                cell.Member = member;
                cell.MemberIndex = memberIndex;
                cell.IsToggleVisible = member != null && member.ChildCount > 0;
                cell.SetIsExpandedSilence(member != null && member.DrilledDown);
                this.PlaceCell(cell, index);
                _cells.Add(index, cell);
            }
            return cell;
        }

        public void GetVisibleAxisHeaderCells(Collection<PivotHeaderCell> cells)
        {
            this.GetVisibleAxisHeaderCells(0, this.GetAxisDemension(), cells);
        }

        public void GetVisibleAxisHeaderCells(int startIndex, int count, Collection<PivotHeaderCell> cells)
        {
            cells.Clear();
            for (int i = startIndex; i < startIndex + count && i < this.GetAxisDemension(); i++)
            {
                cells.Add(this.GetCell(i));
            }
        }

        public int GetRealAxisIndexAndSpan(IMember member, int memberIndex, bool isFake, bool isParentInCompactLayout, out int span)
        {
            return this.GetRealAxisIndexAndSpanForSelect(member, memberIndex, out span);
        }

        public int GetRealAxisIndexAndSpanForSelect(IMember member, int memberIndex, out int span)
        {
            span = 1;
            if (_axisTuples != null && member != null)
            {
                for (int i = 0; i < _axisTuples.Count; i++)
                {
                    var members = _axisTuples[i].Members;
                    if (memberIndex < members.Count && members[memberIndex].UniqueName == member.UniqueName)
                    {
                        return i;
                    }
                }
            }
            return 0;
        }

        public bool IsTotal(int index)
        {
            if (_axisTuples == null || index < 0 || index >= _axisTuples.Count)
            {
                return false;
            }
            foreach (IMember member in _axisTuples[index].Members)
            {
                if (member.IsTotal)
                {
                    return true;
                }
            }
            return false;
        }

        public PivotHeaderCell GetParentCell(PivotHeaderCell cell)
        {
            if (cell == null || cell.Member == null)
            {
                return null;
            }
            for (int i = 0; i < this.GetAxisDemension(); i++)
            {
                PivotHeaderCell candidate = this.GetCell(i);
                if (candidate.Member != null && candidate.Member.UniqueName == cell.Member.ParentUniqueName)
                {
                    return candidate;
                }
            }
            return null;
        }

        public Collection<PivotHeaderCell> GetChildren(PivotHeaderCell cell)
        {
            var children = new Collection<PivotHeaderCell>();
            if (cell != null && cell.Member != null)
            {
                for (int i = 0; i < this.GetAxisDemension(); i++)
                {
                    PivotHeaderCell candidate = this.GetCell(i);
                    if (candidate.Member != null && candidate.Member.ParentUniqueName == cell.Member.UniqueName)
                    {
                        children.Add(candidate);
                    }
                }
            }
            return children;
        }
    }

    public class RowAxisProvider : AxisProvider
    {
        public RowAxisProvider(PivotGridLayout layout, bool parentInFront)
            : base(layout, parentInFront)
        {
        }

        protected override PivotHeaderCell CreateHeaderCell()
        {
            return new PivotRowHeaderCell();
        }

        protected override void PlaceCell(PivotHeaderCell cell, int index)
        {
            PivotHeaderColumnCollection columns = this.GridLayout.PrivateColumnsForRowPanel;
            cell.Row = this.GridLayout.Rows[index];
            if (columns.Count > 0)
            {
                cell.Column = columns[GetLevel(cell, this.GridLayout.Result.RowAxis, columns.Count)];
            }
        }
    }

    public class ColumnAxisProvider : AxisProvider
    {
        public ColumnAxisProvider(PivotGridLayout layout, bool parentInFront)
            : base(layout, parentInFront)
        {
        }

        protected override PivotHeaderCell CreateHeaderCell()
        {
            return new PivotColumnHeaderCell();
        }

        protected override void PlaceCell(PivotHeaderCell cell, int index)
        {
            PivotHeaderRowCollection rows = this.GridLayout.PrivateRowsForColumnPanel;
            cell.Column = this.GridLayout.Columns[index];
            if (rows.Count > 0)
            {
                cell.Row = rows[GetLevel(cell, this.GridLayout.Result.ColumnAxis, rows.Count)];
            }
        }
    }
}
