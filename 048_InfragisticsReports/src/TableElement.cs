using System.CodeDom.Compiler;
using Infragistics.Models.Data;

namespace Infragistics.Reports
{
    [GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal class TableElement : ReportItem, IHierarchy
    {
        public TableElement()
        {
            OnInitialized();
        }

        public virtual Table Table
        {
            get{return this.Parent as Table;}
        }

        /// <summary>
        /// Method that can be overridden by other child types to do something when the table is realized. 
        /// </summary>
        protected internal virtual void SetTable(Table table)
        {
        }

        #region Iherarchy 

        public IHierarchy HierarchyParent
        {
            get { return this.Parent as IHierarchy; }
        }

        /// <summary>
        /// Casts or converts ReportItem.Children to HierarchyChildren.
        /// </summary>
        
        private void OnInitialized()
        {
            HierarchyChildren = new CastReadOnlyObservableCollection<ModelItem, ModelItem>(Children);
        }

        public virtual IReadOnlyObservableCollection<ModelItem> HierarchyChildren
        {
            get; protected set;
        }

        
        #endregion //Iherarchy

        public override DataType GetDataType()
        {
            return DataTypeInstance;
        }

        public static readonly DataType DataTypeInstance = new DataType(
            "Infragistics.Reports", "TableElement", DataTypeKind.Class,
            typeof(TableElement), typeof(ReportItem), null,
            t => new TableElement(),
            null, null);
    }
}
