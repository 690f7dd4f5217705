/*
 * Models a table row that knows its table and its height. The table comes from SetTable or, when
 * the row gets a parent, from that parent: either a Table directly or a TableScope's Table. Once a
 * table is known, the row subscribes to its RowsChanged event so the computed RowNumber gets
 * refreshed, and UnsetParent removes that handler. Height is a serialized Measure that
 * ModifyHeight changes together with the table's height.
 */
using System;
using System.Linq;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Serialization;
using Infragistics.Reports;

namespace Infragistics.Reports
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class TableRowBase : TableElement
	{
		#region Members

        Table _table;
        Measure _height;

		#endregion // Members

		#region Properties

		public override Table Table
		{
			get { return this._table; }
		}

        /// <summary>
        /// Position in the list returned by Table.GetRows(): with rows A, B, C, row C yields 2. A
        /// row that is not in that list also yields 0, the same as the first row.
        /// </summary>
        public int RowNumber
	    {
	        get
	        {
                var rows = this.Table.GetRows().ToList();
                if(!rows.Contains(this))
                    return 0;

                return rows.IndexOf(this);
	        }
	    }

        /// <summary>
        /// Stored as the RepeatOnEveryPage attached property defined by TableScope, set on this row
        /// object.
        /// </summary>
        public bool RepeatOnEveryPage
        {
            get { return TableScope.GetRepeatOnEveryPage(this); }
            set { TableScope.SetRepeatOnEveryPage(this, value); }
        }

        #endregion // Properties

        /// <summary>
        /// Grows the row by delta, converting the result back so the row keeps its original unit,
        /// then raises the table's height by the same delta in the table's own unit, so row and
        /// table change together.
        /// </summary>
        public void ModifyHeight(double delta)
        {
            var newHeight = this.Height.IncreaseBy(delta);
            this.Height = newHeight.ConvertTo(this.Height.Unit);

	        var td = this.Table;
	        if (td != null)
	        {
	            var table = td;
	            var newTableHeight = this.Table.Height.IncreaseBy(delta);
	            table.Height = newTableHeight.ConvertTo(this.Table.Height.Unit);

            }
	    }
    

        protected internal override void SetTable(Table table)
        {
            _table = table;

            if (_table != null)
                _table.RowsChanged += OnRowsCollectionChanged;
        }

        /// <summary>
        /// Runs the base first, then resolves the table from the new parent; a parent that is
        /// neither a Table nor a TableScope leaves _table as it was.
        /// </summary>
        protected override void SetParent(DataObject parent, DataProperty property)
        {
            base.SetParent(parent, property);

            Table asTable = parent as Table;
            if (asTable != null)
                _table = asTable;
            else
            {
                TableScope asTableScope = parent as TableScope;
                if (asTableScope != null)
                    _table = asTableScope.Table;
            }

            if (_table != null)
                _table.RowsChanged += OnRowsCollectionChanged;
        }

        /// <summary>
        /// Removes the RowsChanged handler so a detached row stops listening to its old table.
        /// </summary>
        protected override void UnsetParent(DataObject parent)
        {
            base.UnsetParent(parent);

            if (_table != null)
                _table.RowsChanged -= OnRowsCollectionChanged;
        }

        /// <summary>
        /// RowNumber has no backing field, so a change in the table's rows is reported by name
        /// through UpdateDependencies.
        /// </summary>
        void OnRowsCollectionChanged(object sender, EventArgs e)
        {
            this.UpdateDependencies("RowNumber");
        }
		
		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
		    
			collection.Capacity = 1;
		    
			collection.Add(HeightProperty);
		}

		public override	DataType	GetDataType()
		{
			return DataTypeInstance;
		}
		
		protected override void	WriteValues(IDataPropertyWriter writer)
		
		{
		    
			writer.WriteObject(HeightProperty, this._height);
            
			base.WriteValues(writer);
            
		}
		
		protected override object	GetValue(DataProperty prop, bool createDefaultInstance)
		{
		    	
		    switch (prop.Name.Length)
		    {
			    
				case 6:
					
					if (prop == HeightProperty)
						
						return this.Height;
				    break;
			}
			return base.GetValue(prop, createDefaultInstance);
		}
		
		/// <summary>
		/// "Height" has 6 characters. The value is unboxed to Measure, so a value of another type
		/// throws InvalidCastException and null throws NullReferenceException.
		/// </summary>
		protected override void	SetValue(DataProperty prop, object value)
		{
		    	
		    switch (prop.Name.Length)
		    {
			    
				case 6:
					
					if (prop == HeightProperty)
					{
						this.Height = (Measure)value;
						return;
					}
				    break;
			}
			
			
		    
			base.SetValue(prop, value);
            
		}
		
		
		
		/// <summary>
		/// The setter skips DataObjectImpl.SetValue when the new value equals the current one, so
		/// assigning an unchanged height does nothing.
		/// </summary>
		public Measure	Height
		{
			get
			{
				
				return this._height;
			}
			set
			{
				
				if (this._height != value)
				{
				
					DataObjectImpl.SetValue(this, TableRowBase.HeightProperty, value, null, ref this._height);
						
				}
				
			}
		}
		

#region Type

		public static readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "TableRowBase", DataTypeKind.Class, typeof(TableRowBase), typeof(TableElement), null, t => new TableRowBase(), TableRowBase.LoadTypeMembers);

#endregion // Type

#region Properties

		public static readonly DataProperty HeightProperty = DataProperty.Create(TableRowBase.DataTypeInstance, "Height", MeasureDataType.Instance, default(Measure));
#endregion // Properties
	}
}
