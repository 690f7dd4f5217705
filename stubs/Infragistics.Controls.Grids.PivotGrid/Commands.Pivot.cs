// Stands in for the pivot grid's commands, which no folder of the first commit holds. The grid
// passes its data source as the parameter of the grid commands and a header cell's column to the
// column commands.
using System;
using System.Windows.Input;
using Infragistics.Olap;

namespace Infragistics.Controls.Grids
{
    public abstract class PivotCommandBase : ICommand
    {
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public virtual bool CanExecute(object parameter)
        {
            return parameter != null;
        }

        public abstract void Execute(object parameter);
    }

    /// <summary>
    /// Commands on the pivot view model the grid shows.
    /// </summary>
    public abstract class PivotDataSourceCommandBase : PivotCommandBase
    {
        public override bool CanExecute(object parameter)
        {
            return parameter is IOlapViewModel;
        }

        public override void Execute(object parameter)
        {
            var dataSource = parameter as IOlapViewModel;
            if (dataSource != null)
            {
                this.Execute(dataSource);
            }
        }

        protected abstract void Execute(IOlapViewModel dataSource);
    }

    /// <summary>Swaps rows and columns.</summary>
    public class PivotGridCommand : PivotDataSourceCommandBase
    {
        protected override void Execute(IOlapViewModel dataSource)
        {
            dataSource.PivotGrid();
        }
    }

    /// <summary>Queries the data again.</summary>
    public class RefreshGridCommand : PivotDataSourceCommandBase
    {
        protected override void Execute(IOlapViewModel dataSource)
        {
            dataSource.RefreshGrid();
        }
    }

    /// <summary>Queries the data again even while layout updates are deferred.</summary>
    public class RefreshGridImmediatelyCommand : PivotDataSourceCommandBase
    {
        protected override void Execute(IOlapViewModel dataSource)
        {
            bool deferred = dataSource.DeferredLayoutUpdate;
            dataSource.DeferredLayoutUpdate = false;
            dataSource.RefreshGrid();
            dataSource.DeferredLayoutUpdate = deferred;
        }
    }

    /// <summary>Loads the schema and cubes of the data source.</summary>
    public class LoadCubesCommand : PivotDataSourceCommandBase
    {
        protected override void Execute(IOlapViewModel dataSource)
        {
            dataSource.LoadSchemaAsync();
        }
    }

    /// <summary>Tells the grid that the layout of the data source changed.</summary>
    public class PivotChangedCommand : PivotDataSourceCommandBase
    {
        protected override void Execute(IOlapViewModel dataSource)
        {
            dataSource.RefreshGrid();
        }
    }

    /// <summary>Asks for the data source to be loaded again after its settings changed.</summary>
    public class NeedChangeSourceCommand : PivotDataSourceCommandBase
    {
        protected override void Execute(IOlapViewModel dataSource)
        {
            dataSource.LoadSchemaAsync();
        }
    }

    /// <summary>Commands on the column of a column header cell.</summary>
    public abstract class PivotColumnCommandBase : PivotCommandBase
    {
        public override void Execute(object parameter)
        {
            var column = parameter as PivotDataColumn;
            if (column != null)
            {
                this.Execute(column);
            }
        }

        protected abstract void Execute(PivotDataColumn column);
    }

    /// <summary>Selects the header cell's members.</summary>
    public class PivotSelectHeaderCommand : PivotCommandBase
    {
        public override void Execute(object parameter)
        {
            var columnCell = parameter as PivotColumnHeaderCell;
            if (columnCell != null && columnCell.RealColumn != null)
            {
                columnCell.Grid.SelectColumn(columnCell.RealColumn, PivotInvokeAction.Code, columnCell.RealColumnSpan);
                return;
            }
            var rowCell = parameter as PivotRowHeaderCell;
            if (rowCell != null && rowCell.Member != null)
            {
                int span;
                PivotDataRow row = rowCell.Grid.GridLayout.GetRealRowSelect(rowCell.Member, rowCell.MemberIndex, out span);
                rowCell.Grid.SelectRow(row, PivotInvokeAction.Code, span);
            }
        }
    }

    public class PivotResizingColumnCannotBeRemovedException : Exception
    {
        public PivotResizingColumnCannotBeRemovedException()
            : base(SR.GetString("PivotResizingColumnCannotBeRemovedException"))
        {
        }
    }
}
