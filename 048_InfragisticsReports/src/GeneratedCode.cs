using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Windows;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Serialization;
using DataObject = Infragistics.Models.Data.DataObject;

namespace Infragistics.Reports
{
    /// <summary>
    /// Encapsulates data representing the <see cref="Infragistics.Reports.FontWeight"/> type.
    /// </summary>
    [GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
    public static class FontWeightDataType
    { 
        /// <summary>
        /// The unique identifier of the <see cref="FontWeight"/> type.
        /// </summary>
        public static readonly DataEnumType Instance = new DataEnumType("Infragistics.Reports", "FontWeight", typeof(global::Infragistics.Reports.FontWeight), 
		    delegate { return global::Infragistics.Reports.FontWeight.Normal; },
			false);
        
        static FontWeightDataType()
        {
			Instance.Values.Capacity = 2;
			Instance.Values.Add(new DataEnumValue("Normal", 0));
			Instance.Values.Add(new DataEnumValue("Bold", 1));
        }
    } // FontWeightDataType
    
    /// <summary>
    /// Groups the data in a <see cref="DataRegion"/>.
    /// </summary>
    [GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal class Group: DataObject, IDataRegion
    { 
        #region Static Members
        #region DataTypeInstance
        /// <summary>
        /// The unique identifier of the <see cref="Group"/> type.
        /// </summary>
        public static readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "Group", DataTypeKind.Class, typeof(global::Infragistics.Reports.Group), typeof(Infragistics.Models.Data.DataObject), null, delegate { return new global::Infragistics.Reports.Group(); }, LoadTypeMembers, null);
		#endregion // DataTypeInstance

		#region LoadTypeMembers
        private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
        {
			collection.Capacity = 7;
			
			collection.Add(NameProperty);
			collection.Add(DataContextProperty);
			collection.Add(FiltersProperty);
			collection.Add(SortExpressionsProperty);
			collection.Add(GroupExpressionsProperty);
			collection.Add(ChildrenProperty);
			collection.Add(IsDetailProperty);
		} // LoadTypeMembers
		#endregion // LoadTypeMembers

		#region DataProperty Members
		#region NameProperty
		/// <summary>
		/// The unique identifier of the <see cref="Name"/> property.
		/// </summary>
		public static readonly DataProperty NameProperty = DataProperty.Create(DataTypeInstance, "Name", typeof(System.String), string.Empty, DataPropertyFlags.Default);
		#endregion // NameProperty
		#region DataContextProperty
		/// <summary>
		/// The unique identifier of the <see cref="DataContext"/> property.
		/// </summary>
		public static readonly DataProperty DataContextProperty = DataProperty.Create(DataTypeInstance, "DataContext", typeof(System.String), string.Empty, DataPropertyFlags.Default);
		#endregion // DataContextProperty
		#region FiltersProperty
		/// <summary>
		/// The unique identifier of the <see cref="Filters"/> property.
		/// </summary>
		public static readonly DataProperty FiltersProperty = DataProperty.Create(DataTypeInstance, "Filters", typeof(global::Infragistics.Models.Data.DataCollection<global::Infragistics.Reports.Filter>), null, DataPropertyFlags.Default);
		#endregion // FiltersProperty
		#region SortExpressionsProperty
		/// <summary>
		/// The unique identifier of the <see cref="SortExpressions"/> property.
		/// </summary>
		public static readonly DataProperty SortExpressionsProperty = DataProperty.Create(DataTypeInstance, "SortExpressions", typeof(global::Infragistics.Models.Data.DataCollection<global::Infragistics.Reports.SortExpression>), null, DataPropertyFlags.Default);
		#endregion // SortExpressionsProperty
		#region GroupExpressionsProperty
		/// <summary>
		/// The unique identifier of the <see cref="GroupExpressions"/> property.
		/// </summary>
		public static readonly DataProperty GroupExpressionsProperty = DataProperty.Create(DataTypeInstance, "GroupExpressions", typeof(global::Infragistics.Models.Data.DataCollection<global::Infragistics.Reports.GroupExpression>), null, DataPropertyFlags.Default);
		#endregion // GroupExpressionsProperty
		#region ChildrenProperty
		/// <summary>
		/// The unique identifier of the <see cref="Children"/> property.
		/// </summary>
		public static readonly DataProperty ChildrenProperty = DataProperty.Create(DataTypeInstance, "Children", typeof(global::Infragistics.Models.Data.DataCollection<global::Infragistics.Reports.Group>), null, DataPropertyFlags.Default);
		#endregion // ChildrenProperty
		#region IsDetailProperty
		/// <summary>
		/// The unique identifier of the <see cref="IsDetail"/> property.
		/// </summary>
		public static readonly DataProperty IsDetailProperty = DataProperty.Create(DataTypeInstance, "IsDetail", typeof(System.Boolean), false, DataPropertyFlags.Default);
		#endregion // IsDetailProperty
		#endregion // DataProperty Members
        #endregion // Static Members

        #region IDataRegion Members
        /// <summary>
        /// Gets the filters of the <see cref="Group"/>.
        /// </summary>
        public IEnumerable<Filter> Where
        {
            get
            {
                return Filters;
            } // get
        } // Where

        /// <summary>
        /// Gets the sort expressions of the <see cref="Group"/>.
        /// </summary>
        public IEnumerable<SortExpression> OrderBy
        {
            get
            {
                return SortExpressions;
            } // get
        } // OrderBy

        /// <summary>
        /// Gets the group expressions of the <see cref="Group"/>.
        /// </summary>
        public IEnumerable<GroupExpression> GroupBy
        {
            get
            {
                return GroupExpressions;
            } // get
        } // GroupBy
        #endregion // IDataRegion Members

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="Group"/> class.
        /// </summary>
        public Group()
        {
            this.Initialize();
        } // Group

        #endregion // Constructor

        #region Instance Members
		#region Method: GetDataType
        /// <summary>
        /// Returns the <see cref="DataType"/> object representing the data type of the current instance.
        /// </summary>
		/// <returns>The <see cref="DataType"/> object representing the data type of the current instance.</returns>
        public override DataType GetDataType()
        {
            return DataTypeInstance;
        } // GetDataType
		#endregion // Method: GetDataType

		#region Method: WriteValues
        /// <summary>
		/// In a derived class, writes the contents of the <see cref="DataObject"/> to the <see cref="IDataPropertyWriter"/>.
        /// </summary>
		/// <param name="writer">The <see cref="IDataPropertyWriter"/> to write to.</param>
		/// <remarks>
		/// This method may be overridden in a derived class to write custom values. When overriding this method, make sure to call the base method to write any base class values.
		/// </remarks>
		/// <seealso cref="DataObject.GetValue(DataProperty,bool)"/>
        protected override void WriteValues(IDataPropertyWriter writer)
        {
            writer.WriteString(NameProperty, _name);
            writer.WriteString(DataContextProperty, _dataContext);
            if (_filters != null)
				writer.WriteDataObject(FiltersProperty, _filters);

            if (_sortExpressions != null)
				writer.WriteDataObject(SortExpressionsProperty, _sortExpressions);

            if (_groupExpressions != null)
				writer.WriteDataObject(GroupExpressionsProperty, _groupExpressions);

            if (_children != null)
				writer.WriteDataObject(ChildrenProperty, _children);

            writer.WriteBool(IsDetailProperty, _isDetail);
            base.WriteValues(writer);
        } // WriteValues
		#endregion // Method: WriteValues

		#region Method: GetValue([PropertyName])
		/// <summary>
		/// In a derived class, returns the value of the specified property.
		/// </summary>
		/// <param name="prop">The <see cref="DataProperty"/> that identifies the value to return.</param>
		/// <param name="createDefaultInstance">If the value of the specified property is <c>null</c>, true to create an instance of the default value; otherwise, false.</param>
		/// <returns>The value of the specified property.</returns>
		/// <seealso cref="DataObject.SetValue(DataProperty,object)"/>
		/// <seealso cref="DataObject.WriteValues(IDataPropertyWriter)"/>
		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			switch (prop.Name.Length)
			{
			case 4:
				if (prop == NameProperty)
					return this.Name;
				break;
			case 7:
				if (prop == FiltersProperty)
					return this.Filters;
				break;
			case 8:
				if (prop == ChildrenProperty)
					return this.Children;

				if (prop == IsDetailProperty)
					return this.IsDetail;
				break;
			case 11:
				if (prop == DataContextProperty)
					return this.DataContext;
				break;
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
		} // GetValue
		#endregion // Method: GetValue([PropertyName])

		#region Method: SetValue([PropertyName])
		/// <summary>
		/// In a derived class, sets the value of the specified property.
		/// </summary>
		/// <param name="prop">The <see cref="DataProperty"/> that identifies the value to set.</param>
		/// <param name="value">The value to set.</param>
		/// <seealso cref="DataObject.GetValue(DataProperty,bool)"/>
		/// <remarks>
		/// Derived classes may override this method to control value setting behavior, including disallowing specific property assignments. Calling this method sets the value without checking whether the property is read-only.
		/// </remarks>
		protected override void SetValue(DataProperty prop, object value)
		{
			switch (prop.Name.Length)
			{
			case 4:
				if (prop == NameProperty)
				{
					this.Name = (string)value;
					return;
				}
				break;
			case 7:
				if (prop == FiltersProperty)
				{
					DataObjectImpl.ThrowCannotSetCollectionProperty("Filters");
				}
				break;
			case 8:
				if (prop == ChildrenProperty)
				{
					DataObjectImpl.ThrowCannotSetCollectionProperty("Children");
				}

				if (prop == IsDetailProperty)
				{
					this.IsDetail = (bool)value;
					return;
				}
				break;
			case 11:
				if (prop == DataContextProperty)
				{
					this.DataContext = (string)value;
					return;
				}
				break;
			case 15:
				if (prop == SortExpressionsProperty)
				{
					DataObjectImpl.ThrowCannotSetCollectionProperty("SortExpressions");
				}
				break;
			case 16:
				if (prop == GroupExpressionsProperty)
				{
					DataObjectImpl.ThrowCannotSetCollectionProperty("GroupExpressions");
				}
				break;
			}

			base.SetValue(prop, value);
		} // SetValue
		#endregion // Method: SetValue([PropertyName])

		#region Method: Initialize
		private void Initialize()
		{
			this.Name = string.Empty;
			this.DataContext = string.Empty;
		} // Initialize
		#endregion // Method: Initialize

		
		#region Property: Name
		private string _name;

        /// <summary>
        /// Gets or sets the name of the group.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            } // get
            set
            {
                if (_name != value)
                {
                    DataObjectImpl.ValidateStringValue(value, "Name");
                    DataObjectImpl.SetValue<string>(this, NameProperty, value, null, ref _name);
                } // if
            } // set
        } // Name
		#endregion // Property: Name

		#region Property: DataContext
		private string _dataContext;

        /// <summary>
        /// Gets or sets a path to a data item.
        /// </summary>
        public string DataContext
        {
            get
            {
                return _dataContext;
            } // get
            set
            {
                if (_dataContext != value)
                {
                    DataObjectImpl.ValidateStringValue(value, "DataContext");
                    DataObjectImpl.SetValue<string>(this, DataContextProperty, value, null, ref _dataContext);
                } // if
            } // set
        } // DataContext
		#endregion // Property: DataContext

		#region Property: Filters
		private DataCollection<Filter> _filters;

        /// <summary>
        /// Gets a list of filter expressions that determine which data is included in the <see cref="Group"/>.
        /// </summary>
		public DataCollection<Filter> Filters
		{
			get
			{
				if (_filters == null)
				{
					_filters = new DataCollection<Filter>(this, FiltersProperty);
					DataObjectImpl.NotifyCollectionCreated(this, FiltersProperty, _filters);
				}
			
				return _filters;
			} // get
		} // Filters
		#endregion // Property: Filters


		#region Property: SortExpressions
		private DataCollection<SortExpression> _sortExpressions;

        /// <summary>
        /// Gets a list of zero or more expressions that determines the sorting order of rows within the <see cref="Group"/>.
        /// </summary>
		public DataCollection<SortExpression> SortExpressions
		{
			get
			{
				if (_sortExpressions == null)
				{
					_sortExpressions = new DataCollection<SortExpression>(this, SortExpressionsProperty);
					DataObjectImpl.NotifyCollectionCreated(this, SortExpressionsProperty, _sortExpressions);
				}
			
				return _sortExpressions;
			} // get
		} // SortExpressions
		#endregion // Property: SortExpressions

		#region Property: GroupExpressions
		private DataCollection<GroupExpression> _groupExpressions;

        /// <summary>
        /// Gets a list of group expressions for a hierarchy of groups within a <see cref="DataRegion"/>.
        /// </summary>
		public DataCollection<GroupExpression> GroupExpressions
		{
			get
			{
				if (_groupExpressions == null)
				{
					_groupExpressions = new DataCollection<GroupExpression>(this, GroupExpressionsProperty);
					DataObjectImpl.NotifyCollectionCreated(this, GroupExpressionsProperty, _groupExpressions);
				}
			
				return _groupExpressions;
			} // get
		} // GroupExpressions
		#endregion // Property: GroupExpressions

		#region Property: Children
		private DataCollection<Group> _children;

        /// <summary>
        /// Gets the nested groups within the <see cref="Group"/>.
        /// </summary>
		public DataCollection<Group> Children
		{
			get
			{
				if (_children == null)
				{
					_children = new DataCollection<Group>(this, ChildrenProperty);
					DataObjectImpl.NotifyCollectionCreated(this, ChildrenProperty, _children);
				}
			
				return _children;
			} // get
		} // Children
		#endregion // Property: Children

		#region Property: IsDetail
		private bool _isDetail;

        /// <summary>
        /// Gets or sets a value that indicates if the <see cref="Group"/> is a parent or detail level group grouping.
        /// </summary>
        public bool IsDetail
        {
            get
            {
                return _isDetail;
            } // get
            set
            {
                if (_isDetail != value)
                {
					DataObjectImpl.SetValue<bool>(this, IsDetailProperty, value, null, ref _isDetail);
                } // if
            } // set
        } // IsDetail
		#endregion // Property: IsDetail

		#endregion // Instance Members
    } // Group

    /// <summary>
    /// Represents an expression which is basis for grouping the data in a tablix.
    /// </summary>
    [GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal class GroupExpression: DataObject
    { 
        #region Static Members
        #region DataTypeInstance
        /// <summary>
        /// The unique identifier of the <see cref="GroupExpression"/> type.
        /// </summary>
        public static readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "GroupExpression", DataTypeKind.Class, typeof(global::Infragistics.Reports.GroupExpression), typeof(Infragistics.Models.Data.DataObject), 
			null, 
			delegate { return new global::Infragistics.Reports.GroupExpression(); }, LoadTypeMembers, new GroupExpressionSerializer());
		#endregion // DataTypeInstance

		#region LoadTypeMembers
        private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
        {
			collection.Capacity = 2;
			
			collection.Add(ExpressionProperty);
			collection.Add(GroupExpressionTypeProperty);
		} // LoadTypeMembers
		#endregion // LoadTypeMembers

		#region DataProperty Members
		#region ExpressionProperty
		/// <summary>
		/// The unique identifier of the <see cref="Expression"/> property.
		/// </summary>
		public static readonly DataProperty ExpressionProperty = DataProperty.Create(DataTypeInstance, "Expression", typeof(System.String), string.Empty, DataPropertyFlags.Default);
		#endregion // ExpressionProperty
		#region GroupExpressionTypeProperty
		/// <summary>
		/// The unique identifier of the <see cref="GroupExpressionType"/> property.
		/// </summary>
		public static readonly DataProperty GroupExpressionTypeProperty = DataProperty.Create(DataTypeInstance, "GroupExpressionType", global::Infragistics.Reports.ReportExpressionTypeDataType.Instance, 
			0,
			DataPropertyFlags.Default);
		#endregion // GroupExpressionTypeProperty
		#endregion // DataProperty Members
        #endregion // Static Members

		#region Instance Members

		#region Property: LinqExpression
		/// <summary>
		/// Gets or sets the <see cref="System.Linq.Expressions.LambdaExpression"/> which corresponds to this <see cref="GroupExpression"/>.
		/// </summary>
		public System.Linq.Expressions.LambdaExpression LinqExpression { get; set; }
		#endregion //Property: LinqExpression

		#region Method: ToString
		/// <summary>
		/// Creates a <see cref="String"/> representation of the value of the current instance.
		/// </summary>
		/// <returns>The string representation of the current instance.</returns>
		public override string ToString()
		{
			return this.Expression;
		} // ToString
		#endregion // Method: ToString

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="GroupExpression"/> class.
		/// </summary>
		public GroupExpression()
		{
			this.Initialize();
		} // GroupExpression

		#endregion // Constructor

		#region Method: GetDataType
        /// <summary>
        /// Returns the <see cref="DataType"/> object representing the data type of the current instance.
        /// </summary>
		/// <returns>The <see cref="DataType"/> object representing the data type of the current instance.</returns>
        public override DataType GetDataType()
        {
            return DataTypeInstance;
        } // GetDataType
		#endregion // Method: GetDataType

		#region Method: WriteValues
        /// <summary>
		/// In a derived class, writes the contents of the <see cref="DataObject"/> to the <see cref="IDataPropertyWriter"/>.
        /// </summary>
		/// <param name="writer">The <see cref="IDataPropertyWriter"/> to write to.</param>
		/// <remarks>
		/// This method may be overridden in a derived class to write custom values. When overriding this method, make sure to call the base method to write any base class values.
		/// </remarks>
		/// <seealso cref="DataObject.GetValue(DataProperty,bool)"/>
        protected override void WriteValues(IDataPropertyWriter writer)
        {
            writer.WriteString(ExpressionProperty, _expression);
            writer.WriteEnum(GroupExpressionTypeProperty, (int)_groupExpressionType, global::Infragistics.Reports.ReportExpressionTypeDataType.Instance.Flags);
            base.WriteValues(writer);
        } // WriteValues
		#endregion // Method: WriteValues

		#region Method: GetValue([PropertyName])
		/// <summary>
		/// In a derived class, returns the value of the specified property.
		/// </summary>
		/// <param name="prop">The <see cref="DataProperty"/> that identifies the value to return.</param>
		/// <param name="createDefaultInstance">If the value of the specified property is <c>null</c>, true to create an instance of the default value; otherwise, false.</param>
		/// <returns>The value of the specified property.</returns>
		/// <seealso cref="DataObject.SetValue(DataProperty,object)"/>
		/// <seealso cref="DataObject.WriteValues(IDataPropertyWriter)"/>
		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			switch (prop.Name.Length)
			{
			case 10:
				if (prop == ExpressionProperty)
					return this.Expression;
				break;
			case 19:
				if (prop == GroupExpressionTypeProperty)
					return this.GroupExpressionType;
				break;
			}

			return base.GetValue(prop, createDefaultInstance);
		} // GetValue
		#endregion // Method: GetValue([PropertyName])

		#region Method: SetValue([PropertyName])
		/// <summary>
		/// In a derived class, sets the value of the specified property.
		/// </summary>
		/// <param name="prop">The <see cref="DataProperty"/> that identifies the value to set.</param>
		/// <param name="value">The value to set.</param>
		/// <seealso cref="DataObject.GetValue(DataProperty,bool)"/>
		/// <remarks>
		/// Derived classes may override this method to control value setting behavior, including disallowing specific property assignments. Calling this method sets the value without checking whether the property is read-only.
		/// </remarks>
		protected override void SetValue(DataProperty prop, object value)
		{
			switch (prop.Name.Length)
			{
			case 10:
				if (prop == ExpressionProperty)
				{
					this.Expression = (string)value;
					return;
				}
				break;
			case 19:
				if (prop == GroupExpressionTypeProperty)
				{
					this.GroupExpressionType = (ReportExpressionType)value;
					return;
				}
				break;
			}

			base.SetValue(prop, value);
		} // SetValue
		#endregion // Method: SetValue([PropertyName])

		#region Method: Initialize
		private void Initialize()
		{
			this.Expression = string.Empty;
		} // Initialize
		#endregion // Method: Initialize

		
		#region Property: Expression
		private string _expression;

        /// <summary>
        /// Gets or sets the actual expression used for grouping.
        /// </summary>
        public string Expression
        {
            get
            {
                return _expression;
            } // get
            set
            {
                if (_expression != value)
                {
                    DataObjectImpl.ValidateStringValue(value, "Expression");
                    DataObjectImpl.SetValue<string>(this, ExpressionProperty, value, null, ref _expression);
                } // if
            } // set
        } // Expression
		#endregion // Property: Expression

		#region Property: GroupExpressionType
		private ReportExpressionType _groupExpressionType;

        /// <summary>
        /// Gets or sets the type of the group expression.
        /// </summary>
        public ReportExpressionType GroupExpressionType
        {
            get
            {
                return _groupExpressionType;
            } // get
            set
            {
                if (_groupExpressionType != value)
                {
					DataObjectImpl.SetValue<ReportExpressionType>(this, GroupExpressionTypeProperty, value, null, ref _groupExpressionType);
                } // if
            } // set
        } // GroupExpressionType
		#endregion // Property: GroupExpressionType

		#endregion // Instance Members
    } // GroupExpression
    
    /// <summary>
    /// Represents a line with a fixed height and user specified thickness.
    /// </summary>
    [GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal class HorizontalLine: ReportItem
    {
		private bool _definitionRectComputed;
		private Rect _definitionRect;

		/// <summary>
		/// Returns the bounding rectangle of the element.
		/// </summary>
		public override Rect DefinitionRect
		{
			get
			{
				var rect = new Rect(Left.InPixels, Top.InPixels + (Height.InPixels - LineThickness.InPixels) / 2d, Width.InPixels, LineThickness.InPixels);
				if (!_definitionRectComputed || rect != _definitionRect)
				{
					_definitionRect = rect;
					_definitionRectComputed = true;
				}

				return _definitionRect;
			}
		}

		internal void UpdateSize()
		{
			var thickness = _lineThickness.InPixels;
			var middle = Top.InPixels + Height.InPixels / 2;
			var height = thickness + 2 * 2.0;
			Height = new Measure(height, Unit.Pixels);
			Top = new Measure(middle - height / 2, Unit.Pixels);
		}

        #region Static Members
        #region DataTypeInstance
        /// <summary>
        /// The unique identifier of the <see cref="HorizontalLine"/> type.
        /// </summary>
        public static readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "HorizontalLine", DataTypeKind.Class, typeof(global::Infragistics.Reports.HorizontalLine), typeof(Infragistics.Reports.ReportItem), 
			null, 
			delegate { return new global::Infragistics.Reports.HorizontalLine(); }, LoadTypeMembers, null);
		#endregion // DataTypeInstance

		#region LoadTypeMembers
        private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
        {
			collection.Capacity = 3;
			
			collection.Add(LineThicknessProperty);
			collection.Add(LineStyleProperty);
			collection.Add(LineColorProperty);
		} // LoadTypeMembers
		#endregion // LoadTypeMembers

		#region DataProperty Members
		#region LineThicknessProperty
		/// <summary>
		/// The unique identifier of the <see cref="LineThickness"/> property.
		/// </summary>
		public static readonly DataProperty LineThicknessProperty = DataProperty.Create(DataTypeInstance, "LineThickness", global::Infragistics.Reports.MeasureDataType.Instance, 
			Constants.DefaultLineThickness,
			DataPropertyFlags.Default);
		#endregion // LineThicknessProperty
		#region LineStyleProperty
		/// <summary>
		/// The unique identifier of the <see cref="LineStyle"/> property.
		/// </summary>
		public static readonly DataProperty LineStyleProperty = DataProperty.Create(DataTypeInstance, "LineStyle", global::Infragistics.Reports.LineStyleDataType.Instance, 
			LineStyle.Solid,
			DataPropertyFlags.Default);
		#endregion // LineStyleProperty
		#region LineColorProperty
		/// <summary>
		/// The unique identifier of the <see cref="LineColor"/> property.
		/// </summary>
		public static readonly DataProperty LineColorProperty = DataProperty.Create(DataTypeInstance, "LineColor", global::Infragistics.Reports.ColorDataType.Instance, 
			default(Color),
			DataPropertyFlags.Default);
		#endregion // LineColorProperty
		#endregion // DataProperty Members
        #endregion // Static Members

		#region Method: OnInitialized
		private void OnInitialized()
		{
			this.LineColor = new Color("Black");
			this.LineThickness = MeasureHelper.Normalize(this.LineThickness, MetricCategory.ThicknessMetric);
		} // OnInitialized
		#endregion // Method: OnInitialized

		#region Method: OnLineThicknessPropertyChanged
		private void OnLineThicknessPropertyChanged(Measure oldValue, Measure newValue)
		{
			if (newValue.Value == 0.0)
			{
				_lineThickness = oldValue; // Prevent assignement.

				throw new ArgumentException(SR.InvalidThickness);
			}

			UpdateSize();
		} // OnLineThicknessPropertyChanged
		#endregion // Method: OnLineThicknessPropertyChanged

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="HorizontalLine"/> class.
        /// </summary>
        public HorizontalLine()
        {
            this.Initialize();
			OnInitialized();
        } // HorizontalLine

        #endregion // Constructor

        #region Instance Members
		#region Method: GetDataType
        /// <summary>
        /// Returns the <see cref="DataType"/> object representing the data type of the current instance.
        /// </summary>
		/// <returns>The <see cref="DataType"/> object representing the data type of the current instance.</returns>
        public override DataType GetDataType()
        {
            return DataTypeInstance;
        } // GetDataType
		#endregion // Method: GetDataType

		#region Method: WriteValues
        /// <summary>
		/// In a derived class, writes the contents of the <see cref="DataObject"/> to the <see cref="IDataPropertyWriter"/>.
        /// </summary>
		/// <param name="writer">The <see cref="IDataPropertyWriter"/> to write to.</param>
		/// <remarks>
		/// This method may be overridden in a derived class to write custom values. When overriding this method, make sure to call the base method to write any base class values.
		/// </remarks>
		/// <seealso cref="DataObject.GetValue(DataProperty,bool)"/>
        protected override void WriteValues(IDataPropertyWriter writer)
        {
			writer.WriteObject(LineThicknessProperty, _lineThickness);
			writer.WriteEnum(LineStyleProperty, (int)_lineStyle, global::Infragistics.Reports.LineStyleDataType.Instance.Flags);
			writer.WriteObject(LineColorProperty, _lineColor);
            base.WriteValues(writer);
        } // WriteValues
		#endregion // Method: WriteValues

		#region Method: GetValue([PropertyName])
		/// <summary>
		/// In a derived class, returns the value of the specified property.
		/// </summary>
		/// <param name="prop">The <see cref="DataProperty"/> that identifies the value to return.</param>
		/// <param name="createDefaultInstance">If the value of the specified property is <c>null</c>, true to create an instance of the default value; otherwise, false.</param>
		/// <returns>The value of the specified property.</returns>
		/// <seealso cref="DataObject.SetValue(DataProperty,object)"/>
		/// <seealso cref="DataObject.WriteValues(IDataPropertyWriter)"/>
		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			switch (prop.Name.Length)
			{
			case 9:
				if (prop == LineStyleProperty)
					return this.LineStyle;

				if (prop == LineColorProperty)
					return this.LineColor;
				break;
			case 13:
				if (prop == LineThicknessProperty)
					return this.LineThickness;
				break;
			}

			return base.GetValue(prop, createDefaultInstance);
		} // GetValue
		#endregion // Method: GetValue([PropertyName])

		#region Method: SetValue([PropertyName])
		/// <summary>
		/// In a derived class, sets the value of the specified property.
		/// </summary>
		/// <param name="prop">The <see cref="DataProperty"/> that identifies the value to set.</param>
		/// <param name="value">The value to set.</param>
		/// <seealso cref="DataObject.GetValue(DataProperty,bool)"/>
		/// <remarks>
		/// Derived classes may override this method to control value setting behavior, including disallowing specific property assignments. Calling this method sets the value without checking whether the property is read-only.
		/// </remarks>
		protected override void SetValue(DataProperty prop, object value)
		{
			switch (prop.Name.Length)
			{
			case 9:
				if (prop == LineStyleProperty)
				{
					this.LineStyle = (LineStyle)value;
					return;
				}

				if (prop == LineColorProperty)
				{
					this.LineColor = (Color)value;
					return;
				}
				break;
			case 13:
				if (prop == LineThicknessProperty)
				{
					this.LineThickness = (Measure)value;
					return;
				}
				break;
			}

			base.SetValue(prop, value);
		} // SetValue
		#endregion // Method: SetValue([PropertyName])

		#region Method: Initialize
		private void Initialize()
		{
			this.LineThickness = Constants.DefaultLineThickness;
			this.LineStyle = LineStyle.Solid;
		} // Initialize
		#endregion // Method: Initialize

		
		#region Property: LineThickness
		private Measure _lineThickness;

        /// <summary>
        /// Gets or sets the line thickness in physical units.
        /// </summary>
		[ModelPropertyValidatorAttribute(typeof(PositiveMeasureValidator))]
        public Measure LineThickness
        {
            get
            {
                return _lineThickness;
            } // get
            set
            {
                if (_lineThickness != value)
                {
					DataObjectImpl.SetValue<Measure>(this, LineThicknessProperty, value, OnLineThicknessPropertyChanged, ref _lineThickness);
                } // if
            } // set
        } // LineThickness
		#endregion // Property: LineThickness

		#region Property: LineStyle
		private LineStyle _lineStyle;

        /// <summary>
        /// Gets or sets the line style.
        /// </summary>
        public LineStyle LineStyle
        {
            get
            {
                return _lineStyle;
            } // get
            set
            {
                if (_lineStyle != value)
                {
					DataObjectImpl.SetValue<LineStyle>(this, LineStyleProperty, value, null, ref _lineStyle);
                } // if
            } // set
        } // LineStyle
		#endregion // Property: LineStyle

		#region Property: LineColor
		private Color _lineColor;

        /// <summary>
        /// Gets or sets the line color.
        /// </summary>
		[ModelPropertyValidatorAttribute(typeof(ColorValidator))]
        public Color LineColor
        {
            get
            {
                return _lineColor;
            } // get
            set
            {
                if (_lineColor != value)
                {
					DataObjectImpl.SetValue<Color>(this, LineColorProperty, value, null, ref _lineColor);
                } // if
            } // set
        } // LineColor
		#endregion // Property: LineColor

		#endregion // Instance Members
    } // HorizontalLine
} // Infragistics.Reports
