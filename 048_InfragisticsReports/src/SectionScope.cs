using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Reports
{
	// Type SectionScope
	//--------------------------------------------------------------------------------------
	[System.CodeDom.Compiler.GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class SectionScope : SectionElement, IDataScope, IHierarchy, IDataRegion
	{
		//--------------------------------------------------------------------------------------
		public static readonly Infragistics.Models.Data.DataType DataTypeInstance =
			new Infragistics.Models.Data.DataType(
				"Infragistics.Reports",
				"SectionScope",
				Infragistics.Models.Data.DataTypeKind.Base,
				typeof(Infragistics.Reports.SectionScope),
				typeof(Infragistics.Reports.SectionElement),
				null,
				t => new Infragistics.Reports.SectionScope(),
				LoadTypeMembers,
				null);

        #region Properties

        #region DataContextProperty

        private string _dataContext;
        public static readonly Infragistics.Models.Data.DataProperty DataContextProperty = Infragistics.Models.Data.DataProperty.Create(
            DataTypeInstance,
            "DataContext",
            typeof(string),
            string.Empty,
            (Infragistics.Models.Data.DataPropertyFlags)0);
        public string DataContext
        {
            get { return _dataContext; }
            set
            {
                if (_dataContext != value)
                {
                    Infragistics.Models.Data.DataObjectImpl.ValidateStringValue(value, "DataContext");
                    Infragistics.Models.Data.DataObjectImpl.SetValue(this, DataContextProperty, value, null, ref _dataContext);
                }
            }
        }

        #endregion

        #region FilterExpressionsProperty

        private Infragistics.Models.Data.DataCollection<Filter> _filterExpressions;
        public static readonly Infragistics.Models.Data.DataProperty FilterExpressionsProperty = Infragistics.Models.Data.DataProperty.Create(
            DataTypeInstance,
            "FilterExpressions",
            typeof(Infragistics.Models.Data.DataCollection<Filter>),
            null,
            (Infragistics.Models.Data.DataPropertyFlags)0);
        public Infragistics.Models.Data.DataCollection<Filter> FilterExpressions
        {
            get
            {
                if (_filterExpressions == null)
                {
                    _filterExpressions = new Infragistics.Models.Data.DataCollection<Filter>(this, FilterExpressionsProperty);
                    Infragistics.Models.Data.DataObjectImpl.NotifyCollectionCreated(this, FilterExpressionsProperty, _filterExpressions);
                }

                return _filterExpressions;
            }
        }

        #endregion

        #region ChildrenProperty

        private Infragistics.Models.Data.DataCollection<SectionElement> _children;
        public static readonly Infragistics.Models.Data.DataProperty ChildrenProperty = Infragistics.Models.Data.DataProperty.Create(
            DataTypeInstance,
            "Children",
            typeof(Infragistics.Models.Data.DataCollection<SectionElement>),
            null,
            (Infragistics.Models.Data.DataPropertyFlags)0);
        public Infragistics.Models.Data.DataCollection<SectionElement> Children
        {
            get
            {
                if (_children == null)
                {
                    _children = new Infragistics.Models.Data.DataCollection<SectionElement>(this, ChildrenProperty);
                    Infragistics.Models.Data.DataObjectImpl.NotifyCollectionCreated(this, ChildrenProperty, _children);
                }

                return _children;
            }
        }

        #endregion

        #region KeepWithDetailExtensionProperty

        public static readonly Infragistics.Models.Data.DataProperty KeepWithDetailExtensionProperty = Infragistics.Models.Data.DataProperty.Create(
            SectionScope.DataTypeInstance,
            "KeepWithDetail",
            typeof(bool),
            false,
            (Infragistics.Models.Data.DataPropertyFlags)1);
        public static bool GetKeepWithDetail(Infragistics.Models.Data.DataObject obj)
        {
            return (bool)SectionScope.KeepWithDetailExtensionProperty.GetValue(obj);
        }
        public static void SetKeepWithDetail(Infragistics.Models.Data.DataObject obj, bool value)
        {
            SectionScope.KeepWithDetailExtensionProperty.SetValue(obj, value);
        }

        #endregion

        #region RepeatOnEveryPageExtensionProperty

        public static readonly Infragistics.Models.Data.DataProperty RepeatOnEveryPageExtensionProperty = Infragistics.Models.Data.DataProperty.Create(
            SectionScope.DataTypeInstance,
            "RepeatOnEveryPage",
            typeof(bool),
            false,
            (Infragistics.Models.Data.DataPropertyFlags)1);
        public static bool GetRepeatOnEveryPage(Infragistics.Models.Data.DataObject obj)
        {
            return (bool)SectionScope.RepeatOnEveryPageExtensionProperty.GetValue(obj);
        }
        public static void SetRepeatOnEveryPage(Infragistics.Models.Data.DataObject obj, bool value)
        {
            SectionScope.RepeatOnEveryPageExtensionProperty.SetValue(obj, value);
        }

        #endregion

        #region WhereProperty

        public virtual IEnumerable<Filter> Where
        {
            get { return FilterExpressions; }
        }

        #endregion

        #region OrderByProperty

        public virtual IEnumerable<SortExpression> OrderBy
        {
            get { return Enumerable.Empty<SortExpression>(); }
        }

        #endregion

        #region GroupByProperty

        public virtual IEnumerable<GroupExpression> GroupBy
        {
            get { return Enumerable.Empty<GroupExpression>(); }
        }

        #endregion

        #region DepthProperty

        public int Depth
        {
            get
            {
                int depth = 0;
                foreach (SectionElement child in Children)
                {
                    SectionScope scope = child as SectionScope;
                    if (scope != null)
                    {
                        int childDepth = scope.Depth;
                        if (childDepth > depth)
                        {
                            depth = childDepth;
                        }
                    }
                }

                return depth + 1;
            }
        }

        #endregion

        #region DistanceToReportProperty

        public int DistanceToReport
        {
            get
            {
                int distance = 0;
                ModelItem current = this;
                Report report = Utilities.GetReport(this);
                while (current != null && current != report)
                {
                    current = current.Parent;
                    distance++;
                }

                return distance;
            }
        }

        #endregion

        #region HierarchyChildrenProperty

        public override IReadOnlyObservableCollection<ModelItem> HierarchyChildren { get; protected set; }

        #endregion

        #endregion

        #region Constructors

        public SectionScope()
        {
            this.Initialize();
            this.OnInitialized();
        }

        #endregion

        //--------------------------------------------------------------------------------------
        public override void ConfigureMargins(Report report)
        {
            foreach (SectionElement child in Children)
            {
                child.ConfigureMargins(report);
            }
        }

        //--------------------------------------------------------------------------------------
        protected override void SetParent(
            Infragistics.Models.Data.DataObject parent,
            Infragistics.Models.Data.DataProperty property)
        {
            base.SetParent(parent, property);
            Report report = Utilities.GetReport((ReportItem)parent);
            if (report != null)
            {
                ConfigureMargins(report);
            }
        }

		//--------------------------------------------------------------------------------------
		private static void LoadTypeMembers(
			Infragistics.Models.Data.DataType type,
			Infragistics.Models.Data.DataCollection<Infragistics.Models.Data.DataMember> collection)
		{
			collection.Capacity = 5;
			collection.Add(DataContextProperty);
			collection.Add(FilterExpressionsProperty);
			collection.Add(ChildrenProperty);
			collection.Add(KeepWithDetailExtensionProperty);
			collection.Add(RepeatOnEveryPageExtensionProperty);
		}

        //--------------------------------------------------------------------------------------
        public override Infragistics.Models.Data.DataType GetDataType()
		{
			return DataTypeInstance;
		}

		//--------------------------------------------------------------------------------------
		protected override void WriteValues(
			Infragistics.Models.Data.Serialization.IDataPropertyWriter writer)
		{
			writer.WriteString(DataContextProperty, this._dataContext);
			if (_filterExpressions != null)
				writer.WriteDataObject(FilterExpressionsProperty, _filterExpressions);
			if (_children != null)
				writer.WriteDataObject(ChildrenProperty, _children);
			base.WriteValues(writer);
		}

		//--------------------------------------------------------------------------------------
		protected override object GetValue(
			Infragistics.Models.Data.DataProperty prop,
			bool createDefaultInstance)
		{
			switch (prop.Name.Length)
			{
				case 8:
				{
					if (prop == Infragistics.Reports.SectionScope.ChildrenProperty)
						return this.Children;
					break;
				}

				case 11:
				{
					if (prop == Infragistics.Reports.SectionScope.DataContextProperty)
						return this.DataContext;
					break;
				}

				case 17:
				{
					if (prop == Infragistics.Reports.SectionScope.FilterExpressionsProperty)
						return this.FilterExpressions;
					break;
				}
			}

			return base.GetValue(prop, createDefaultInstance);
		}

		//--------------------------------------------------------------------------------------
		protected override void SetValue(
			Infragistics.Models.Data.DataProperty prop,
			object value)
		{
			switch (prop.Name.Length)
			{
				case 8:
				{
					if (prop == Infragistics.Reports.SectionScope.ChildrenProperty)
						Infragistics.Models.Data.DataObjectImpl.ThrowCannotSetCollectionProperty("Children");

					break;
				}

				case 11:
				{
					if (prop == Infragistics.Reports.SectionScope.DataContextProperty)
					{
						this.DataContext = (string) value;
						return;
					}

					break;
				}

				case 17:
				{
					if (prop == Infragistics.Reports.SectionScope.FilterExpressionsProperty)
						Infragistics.Models.Data.DataObjectImpl.ThrowCannotSetCollectionProperty("FilterExpressions");

					break;
				}
			}

			base.SetValue(prop, value);
		}

        //--------------------------------------------------------------------------------------
        private void Initialize()
        {
            this.DataContext = string.Empty;
        }

        //--------------------------------------------------------------------------------------
        private void OnInitialized()
        {
            this.HierarchyChildren = new CastReadOnlyObservableCollection<SectionElement, ModelItem>(this.Children);
        }

		//--------------------------------------------------------------------------------------
	}
}
