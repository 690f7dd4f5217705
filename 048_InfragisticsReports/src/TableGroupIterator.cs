/*
 * Extends a table scope with grouping and sorting. It keeps two lazily created collections,
 * GroupExpressions and SortExpressions, and exposes them through the GroupBy and OrderBy
 * overrides, which TableScope leaves empty. The static DataTypeInstance and the two DataProperty
 * fields describe the type to the data model. GetValue, SetValue and WriteValues route these two
 * properties by name length and then by reference, and pass everything else on to TableScope.
 */
using Infragistics.Models.Data;
using Infragistics.Models.Data.Serialization;
using Infragistics.Reports;

namespace Infragistics.Reports
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class TableGroupIterator : TableScope, IGroupIterator, IDataScope, IHierarchy
	{
		#region Members

		/// <summary>
		/// Both collection fields stay null until their property getter first runs; WriteValues
		/// reads the fields rather than the properties, so an untouched collection is skipped
		/// instead of created.
		/// </summary>
		private DataCollection<GroupExpression>	_groupExpressions;
		private DataCollection<SortExpression>	_sortExpressions;

		#endregion // Members

		#region Properties
		
        
        /// <summary>
        /// Reading GroupBy or OrderBy goes through the lazy getters, so it creates and announces
        /// the collection if it does not exist yet.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<GroupExpression> GroupBy
        {
            get { return GroupExpressions; }
        }
        
        
        public override System.Collections.Generic.IEnumerable<SortExpression> OrderBy
        {
            get { return SortExpressions; }
        }
        
        
		#endregion // Properties
		
			
		
		
		/// <summary>
		/// Passed as the member loader to the DataType constructor below; the capacity of 2 matches
		/// the two properties added.
		/// </summary>
		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
		    
			collection.Capacity = 2;
		    
			collection.Add(GroupExpressionsProperty);
			collection.Add(SortExpressionsProperty);
		}

		public override	DataType	GetDataType()
		{
			return DataTypeInstance;
		}
		
		public	TableGroupIterator()
			
		{
			
		}
		
		protected override void	WriteValues(IDataPropertyWriter writer)
		
		{
		    
			if (this._groupExpressions != null)
				writer.WriteDataObject(GroupExpressionsProperty, this._groupExpressions);
			if (this._sortExpressions != null)
				writer.WriteDataObject(SortExpressionsProperty, this._sortExpressions);
            
			base.WriteValues(writer);
            
		}
		
		/// <summary>
		/// The name length picks the candidate before the reference check: "SortExpressions" has 15
		/// characters and "GroupExpressions" 16. A different property with one of these lengths
		/// fails the comparison, breaks out and reaches base.GetValue.
		/// </summary>
		protected override object	GetValue(DataProperty prop, bool createDefaultInstance)
		{
		    	
		    switch (prop.Name.Length)
		    {
			    
				case 15:
					
					if (prop == SortExpressionsProperty)
						
						return this.SortExpressions;
				    break;
				case 16:
					
					if (prop == GroupExpressionsProperty)
						
						return this.GroupExpressions;
				    break;
			}
			return base.GetValue(prop, createDefaultInstance);
		}
		
		/// <summary>
		/// Neither collection can be replaced; a set on either goes to
		/// DataObjectImpl.ThrowCannotSetCollectionProperty and never assigns the field.
		/// </summary>
		protected override void	SetValue(DataProperty prop, object value)
		{
		    	
		    switch (prop.Name.Length)
		    {
			    
				case 15:
					
					if (prop == SortExpressionsProperty)
						
						DataObjectImpl.ThrowCannotSetCollectionProperty("SortExpressions");
				    break;
				    
				case 16:
					
					if (prop == GroupExpressionsProperty)
						
						DataObjectImpl.ThrowCannotSetCollectionProperty("GroupExpressions");
				    break;
			}
			
			
		    
			base.SetValue(prop, value);
            
		}
		
		
		/// <summary>
		/// Created on first read with this object as owner and the property as its key, then
		/// reported through NotifyCollectionCreated; SortExpressions follows the same pattern.
		/// </summary>
		public DataCollection<GroupExpression>	GroupExpressions
		{
			get
			{
				
				if (this._groupExpressions == null)
				{
					
					this._groupExpressions = new DataCollection<GroupExpression>(this, TableGroupIterator.GroupExpressionsProperty);
					
					DataObjectImpl.NotifyCollectionCreated(this, TableGroupIterator.GroupExpressionsProperty, this._groupExpressions);
					
				}
				
				return this._groupExpressions;
			}
		}
		
		
		public DataCollection<SortExpression>	SortExpressions
		{
			get
			{
				
				if (this._sortExpressions == null)
				{
					
					this._sortExpressions = new DataCollection<SortExpression>(this, TableGroupIterator.SortExpressionsProperty);
					
					DataObjectImpl.NotifyCollectionCreated(this, TableGroupIterator.SortExpressionsProperty, this._sortExpressions);
					
				}
				
				return this._sortExpressions;
			}
		}
		

#region Type

		/// <summary>
		/// Static initializers run in text order, so this field must stay above the DataProperty
		/// fields, which pass it to DataProperty.Create.
		/// </summary>
		public static readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "TableGroupIterator", DataTypeKind.Class, typeof(TableGroupIterator), typeof(TableScope), null, t => new TableGroupIterator(), TableGroupIterator.LoadTypeMembers);

#endregion // Type

#region Properties

		public static readonly DataProperty GroupExpressionsProperty = DataProperty.Create(TableGroupIterator.DataTypeInstance, "GroupExpressions", typeof(DataCollection<GroupExpression>), null);
		public static readonly DataProperty SortExpressionsProperty = DataProperty.Create(TableGroupIterator.DataTypeInstance, "SortExpressions", typeof(DataCollection<SortExpression>), null);
#endregion // Properties
	}
}
