/*
 * Represents a region of a table that owns child table elements, either rows or nested scopes,
 * together with a data context and filters. The owning Table is resolved when the scope gets a
 * parent, then pushed down through SetTable to every child, so nested scopes and rows share the
 * same table. Row-based values come from the children: StartRow follows first children down to a
 * row, and TotalHeight adds up row heights in pixels. The class also defines the KeepWithDetail
 * and RepeatOnEveryPage attached properties, which can be set on any DataObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Serialization;
using Infragistics.Reports;

namespace Infragistics.Reports
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class TableScope : TableElement, IDataScope, IHierarchy, IDataRegion
	{
		#region Members

		private Table	_table;
		private string	_dataContext;
		private DataCollection<Filter>	_filterExpressions;
		private DataCollection<TableElement>	_children;

		#endregion // Members
	
		#region Properties

		public override Table	Table
		{
			get { return _table; }
		}

		public virtual IEnumerable<Filter>	Where
		{
			get
			{
				return this.FilterExpressions;
			}
		}

		/// <summary>
		/// Empty here; TableGroupIterator overrides this and GroupBy with its own collections.
		/// </summary>
		public virtual IEnumerable<SortExpression>	OrderBy
		{
			get { return Enumerable.Empty<SortExpression>(); }
		}

		public virtual IEnumerable<GroupExpression>	GroupBy
		{
			get { return Enumerable.Empty<GroupExpression>(); }
		}
    
        /// <summary>
        /// Descends through first children until it reaches a row. For example, a scope whose first
        /// child is a scope whose first child is the row at index 3 returns 3. An empty scope, or a
        /// first child that is neither a row nor a scope, gives 0.
        /// </summary>
        public int StartRow
        {
            get
            {
                if(!this.Children.Any())
                    return 0;

                TableRowBase asTableRowBase = this.Children[0] as TableRowBase;
                if(asTableRowBase != null)
                    return asTableRowBase.RowNumber;

                TableScope asTableScope = this.Children[0] as TableScope;
                if(asTableScope != null)
                    return asTableScope.StartRow;

                return 0;
            }
        }

		#endregion // Properties

        /// <summary>
        /// Reads _table directly, so the scope must already be attached to a table.
        /// </summary>
        public bool HideSummariesWhenNoData
        {
            get { return this._table.HideSummariesWhenNoData; }
        }

        /// <summary>
        /// Adds Height.InPixels of each TableRowBase that TableExtensions.TraverseRows hands to the
        /// callback; other elements add nothing. Rows of 20 and 30 pixels give 50.
        /// </summary>
        public double TotalHeight
        {
            get
            {
                double totalHeight = 0d;
                TableExtensions.TraverseRows(this, tableElement =>
                {
                    TableRowBase asTableRowBase = tableElement as TableRowBase;
                    if (asTableRowBase != null)
                        totalHeight += asTableRowBase.Height.InPixels;
                }, true);
                return totalHeight;
            }
        }

		#region Methods

		/// <summary>
		/// Propagates the table to every child, recursing through nested scopes via their own
		/// SetTable overrides.
		/// </summary>
		protected internal override void	SetTable(Table table)
		{
			_table	= table;

			foreach (TableElement element in this.Children)
                element.SetTable(table);
		}

		/// <summary>
		/// The base runs first. The table then comes from a Table parent or from a TableScope
		/// parent's Table, and it is pushed to the children only when one was found.
		/// </summary>
		protected override void	SetParent(DataObject parent, DataProperty property)
		{
			base.SetParent(parent, property);

			Table asTable = parent as Table;
			if (asTable != null)
				_table = asTable;
			else
			{
				TableScope asTableScope	= parent as TableScope;
				if (asTableScope != null)
					_table = asTableScope.Table;
			}

			if (_table != null)
				this.SetTable(_table);
		}

        /// <summary>
        /// Exposes Children as HierarchyChildren through a CastReadOnlyObservableCollection typed
        /// as ModelItem. This reads Children, so the children collection exists from construction
        /// on.
        /// </summary>
        private void OnInitialized() { this.HierarchyChildren = new Infragistics.Reports.CastReadOnlyObservableCollection<TableElement, Infragistics.Reports.ModelItem>(this.Children); }

		#endregion // Methods
		
		#region IHierarchy Members
        #region HierarchyChildren

        public override Infragistics.Reports.IReadOnlyObservableCollection<Infragistics.Reports.ModelItem> HierarchyChildren { get; protected set; }

        #endregion // HierarchyChildren
		
		#endregion
		/// <summary>
		/// Both steps run for every TableScope, including subclasses, whose constructors chain to
		/// this one.
		/// </summary>
		public TableScope()
		{
			
			this.Initialize();
			this.OnInitialized();
		}
		/// <summary>
		/// KeepWithDetail is an attached value read from any DataObject; the result is unboxed to
		/// bool, and the property's declared default is false.
		/// </summary>
		public static bool GetKeepWithDetail(Infragistics.Models.Data.DataObject obj)
		{
			return (bool)KeepWithDetailExtensionProperty.GetValue(obj);
		}

		
		public static void SetKeepWithDetail(Infragistics.Models.Data.DataObject obj, bool value)
		{
			KeepWithDetailExtensionProperty.SetValue(obj, value);
		}
		
		
		
		public static bool GetRepeatOnEveryPage(Infragistics.Models.Data.DataObject obj)
		{
			return (bool)RepeatOnEveryPageExtensionProperty.GetValue(obj);
		}

		
		public static void SetRepeatOnEveryPage(Infragistics.Models.Data.DataObject obj, bool value)
		{
			RepeatOnEveryPageExtensionProperty.SetValue(obj, value);
		}
		
		
		

		
		/// <summary>
		/// Registers five members: the three own properties and the two attached property
		/// definitions.
		/// </summary>
		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
		    
			collection.Capacity = 5;
		    
			collection.Add(DataContextProperty);
			collection.Add(FilterExpressionsProperty);
			collection.Add(ChildrenProperty);
			
			collection.Add(KeepWithDetailExtensionProperty);
			collection.Add(RepeatOnEveryPageExtensionProperty);
		}

		public override	DataType	GetDataType()
		{
			return DataTypeInstance;
		}
		
		/// <summary>
		/// DataContext is always written; the two collections are written only when their fields
		/// are non-null.
		/// </summary>
		protected override void	WriteValues(IDataPropertyWriter writer)
		
		{
		    
			writer.WriteString(DataContextProperty, this._dataContext);
			if (this._filterExpressions != null)
				writer.WriteDataObject(FilterExpressionsProperty, this._filterExpressions);
			if (this._children != null)
				writer.WriteDataObject(ChildrenProperty, this._children);
            
			base.WriteValues(writer);
            
		}
		
		/// <summary>
		/// Dispatch by name length: "Children" has 8 characters, "DataContext" 11 and
		/// "FilterExpressions" 17. A length match still needs the reference test, and anything else
		/// goes to the base.
		/// </summary>
		protected override object	GetValue(DataProperty prop, bool createDefaultInstance)
		{
		    	
		    switch (prop.Name.Length)
		    {
			    
				case 8:
					
					if (prop == ChildrenProperty)
						
						return this.Children;
						
				    break;
					
				case 11:
					
					if (prop == DataContextProperty)
						
						return this.DataContext;
						
				    break;
				case 17:
					
					if (prop == FilterExpressionsProperty)
						
						return this.FilterExpressions;
				    break;
			}
			return base.GetValue(prop, createDefaultInstance);
		}

		
		/// <summary>
		/// Only DataContext is assignable here, with the value cast to string; both collection
		/// properties go to DataObjectImpl.ThrowCannotSetCollectionProperty.
		/// </summary>
		protected override void	SetValue(DataProperty prop, object value)
		{
		    	
		    switch (prop.Name.Length)
		    {
			    
				case 8:
					
					if (prop == ChildrenProperty)
						
						DataObjectImpl.ThrowCannotSetCollectionProperty("Children");
						
				    break;
					
				case 11:
					
					if (prop == DataContextProperty)
						
					{
						this.DataContext = (string)value;
						return;
					}
				    break;
				case 17:
					
					if (prop == FilterExpressionsProperty)
						
						DataObjectImpl.ThrowCannotSetCollectionProperty("FilterExpressions");
				    break;
			}
			
			
		    
			base.SetValue(prop, value);
            
		}

		
		/// <summary>
		/// Called from the constructor. Because _dataContext starts null, the assignment passes the
		/// setter's inequality test and runs validation and DataObjectImpl.SetValue.
		/// </summary>
		private void	Initialize()
		{
			//init properties and structs and anything else that should default in constructor
			this.DataContext = string.Empty;
		}
		/// <summary>
		/// When the value differs from the current one, the setter validates it with
		/// DataObjectImpl.ValidateStringValue and then stores it through DataObjectImpl.SetValue.
		/// </summary>
		public string DataContext
		{
			get
			{
				
					return this._dataContext;
			}
			set
			{
				
				if (this._dataContext != value)
				{
				
						DataObjectImpl.ValidateStringValue(value, "DataContext");
						DataObjectImpl.SetValue(this, TableScope.DataContextProperty, value, null, ref this._dataContext);
						
				}
				

				
			}
		}
		
		
		
		public DataCollection<Filter>	FilterExpressions
		{
			get
			{
				
				if (this._filterExpressions == null)
				{
					
					this._filterExpressions = new DataCollection<Filter>(this, TableScope.FilterExpressionsProperty);
					
					DataObjectImpl.NotifyCollectionCreated(this, TableScope.FilterExpressionsProperty, this._filterExpressions);
					
				}
				
				return this._filterExpressions;
			}
		}
		
		
		/// <summary>
		/// Built lazily like FilterExpressions, but it exists from construction on because
		/// OnInitialized reads it.
		/// </summary>
		public DataCollection<TableElement>	Children
		{
			get
			{
				
				if (this._children == null)
				{
					
					this._children = new DataCollection<TableElement>(this, TableScope.ChildrenProperty);
					
					DataObjectImpl.NotifyCollectionCreated(this, TableScope.ChildrenProperty, this._children);
					
				}
				
				return this._children;
			}
		}
		

#region Type

		/// <summary>
		/// Must stay above the DataProperty fields: static initializers run in text order, and each
		/// Create call receives this instance.
		/// </summary>
		public static readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "TableScope", DataTypeKind.Class, typeof(TableScope), typeof(TableElement), null, t => new TableScope(), TableScope.LoadTypeMembers);

#endregion // Type

#region Properties

		public static readonly DataProperty DataContextProperty = DataProperty.Create(TableScope.DataTypeInstance, "DataContext", typeof(string), string.Empty);
		public static readonly DataProperty FilterExpressionsProperty = DataProperty.Create(TableScope.DataTypeInstance, "FilterExpressions", typeof(DataCollection<Filter>), null);
		public static readonly DataProperty ChildrenProperty = DataProperty.Create(TableScope.DataTypeInstance, "Children", typeof(DataCollection<TableElement>), null);
		/// <summary>
		/// Flagged TreatAsAttachedPropertyDefinition: the value lives on whatever DataObject the
		/// static Get and Set accessors receive, such as a TableRowBase for RepeatOnEveryPage.
		/// </summary>
		public static readonly DataProperty KeepWithDetailExtensionProperty = DataProperty.Create(TableScope.DataTypeInstance, "KeepWithDetail", typeof(bool), false, DataPropertyFlags.TreatAsAttachedPropertyDefinition);
		public static readonly DataProperty RepeatOnEveryPageExtensionProperty = DataProperty.Create(TableScope.DataTypeInstance, "RepeatOnEveryPage", typeof(bool), false, DataPropertyFlags.TreatAsAttachedPropertyDefinition);
#endregion // Properties
	}
}
