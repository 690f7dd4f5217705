namespace Infragistics.Reports
{
    using System;    
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Windows;
    using Infragistics.Models.Data;
    using Infragistics.Models.Data.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal class Chart : ReportItem
    {
        #region Private Members
        private string _dataContext;
        private global::Infragistics.Reports.ChartLegend _legend;
        private DataCollection<global::Infragistics.Reports.Series> _chartSeries;
        private DataCollection<global::Infragistics.Reports.Axis> _axes;
        private global::Infragistics.Reports.Color _background;
        #endregion // Private Members
        
        public Chart()
        {
            this.Initialize();
        }
        
        public static readonly DataType DataTypeInstance = new DataType(
            Namespace.Name,
            "Chart",
            DataTypeKind.Class,
            typeof(Chart),
            typeof(ReportItem),
            null,
            t => { return new Chart(); },
            LoadTypeMembers);
        
        private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
        {
            // Infragistics.Reports.Chart
            collection.Capacity = 5;
            collection.Add(DataContextProperty);
            collection.Add(LegendProperty);
            collection.Add(ChartSeriesProperty);
            collection.Add(AxesProperty);
            collection.Add(BackgroundProperty);
        }
        
        public override DataType GetDataType()
        {
            return DataTypeInstance;
        }
        
        #region Methods.Private
        private void Initialize()
        {
            this.DataContext = string.Empty;
        }
        #endregion // Methods.Private
        
        #region Methods.Protected
        protected override void WriteValues(IDataPropertyWriter writer)
        {
            writer.WriteString(DataContextProperty, _dataContext);
            writer.WriteDataObject(LegendProperty, _legend);
            if(_chartSeries != null)
            {
                writer.WriteDataObject(ChartSeriesProperty, _chartSeries);
            }
            if(_axes != null)
            {
                writer.WriteDataObject(AxesProperty, _axes);
            }
            writer.WriteObject(BackgroundProperty, _background);
            base.WriteValues(writer);
        }

        protected override object GetValue(DataProperty prop, bool createDefaultInstance)
        {
            // ReadOnlyLists
            if(prop == AxesProperty)
            {
                return this.Axes;
            }

            if(prop == DataContextProperty)
            {
                return this.DataContext;
            }
            if(prop == LegendProperty)
            {
                return this.Legend;
            }
            if(prop == ChartSeriesProperty)
            {
                return this.ChartSeries;
            }
            if(prop == BackgroundProperty)
            {
                return this.Background;
            }

            return base.GetValue(prop, createDefaultInstance);
        }

        protected override void SetValue(DataProperty prop, object value)
        {
            // Handle errors for setting read-only list items
            if(prop == AxesProperty)
            {
                DataObjectImpl.ThrowCannotSetCollectionProperty("Axes");
            }

            if(prop == DataContextProperty)
            {
                this.DataContext = ((string)value);
                return;
            }
            if(prop == LegendProperty)
            {
                this.Legend = ((global::Infragistics.Reports.ChartLegend)value);
                return;
            }
            if(prop == ChartSeriesProperty)
            {
                DataObjectImpl.ThrowCannotSetCollectionProperty("ChartSeries");
            }
            if(prop == BackgroundProperty)
            {
                this.Background = ((global::Infragistics.Reports.Color)value);
                return;
            }
            base.SetValue(prop, value);
        }
        #endregion // Methods.Protected
        #region Chart_DataContext

        public static readonly DataProperty DataContextProperty = DataProperty.Create(
            DataTypeInstance,
            "DataContext",
            typeof(string),
            string.Empty,
            DataPropertyFlags.None);

        public string DataContext
        {
            get
            {
                return _dataContext;
            }
            set
            {
                if(_dataContext != value)
                {
                    DataObjectImpl.ValidateStringValue(value, "DataContext");
                    DataObjectImpl.SetValue(this, DataContextProperty, value,
                        new Action<string, string>(OnDataContextPropertyChanged),
                        ref _dataContext);
                }
            }
        }
        #endregion // Chart_DataContext
        
        #region Chart_Legend

        public static readonly DataProperty LegendProperty = DataProperty.Create(
            DataTypeInstance,
            "Legend",
            typeof(ChartLegend),
            null,
            DataPropertyFlags.None);

        public ChartLegend Legend
        {
            get
            {
                return _legend;
            }
            set
            {
                if(!object.ReferenceEquals(_legend, value))
                {
                    DataObjectImpl.SetDataObjectValue(this, LegendProperty, value, null, ref _legend);
                }
            }
        }
        #endregion // Chart_Legend
        #region Chart_ChartSeries

        public static readonly DataProperty ChartSeriesProperty = DataProperty.Create(
            DataTypeInstance,
            "ChartSeries",
            typeof(DataCollection<Series>),
            null,
            DataPropertyFlags.None);

        public DataCollection<Series> ChartSeries
        {
            get
            {
                if(_chartSeries == null)
                {
                    _chartSeries = new DataCollection<Series>(this, ChartSeriesProperty);
                    this.OnChartSeriesCollectionCreated(_chartSeries);
                    DataObjectImpl.NotifyCollectionCreated(this, ChartSeriesProperty, _chartSeries);
                }
                return _chartSeries;
            }
        }
        
        private void OnChartSeriesCollectionCreated(DataCollection<Series> collection)
        {
            collection.CollectionChanged += this.SeriesCollectionChanged;
        }
        #endregion // Chart_ChartSeries
        #region Chart_Axes

        public static readonly DataProperty AxesProperty = DataProperty.Create(
            DataTypeInstance,
            "Axes",
            typeof(DataCollection<Axis>),
            null,
            DataPropertyFlags.None);

        public DataCollection<Axis> Axes
        {
            get
            {
                if(_axes == null)
                {
                    _axes = new DataCollection<Axis>(this, AxesProperty);
                    DataObjectImpl.NotifyCollectionCreated(this, AxesProperty, _axes);
                }
                return _axes;
            }
        }
        #endregion // Chart_Axes
        #region Chart_Background

        public static readonly DataProperty BackgroundProperty = DataProperty.Create(
            DataTypeInstance,
            "Background",
            ColorDataType.Instance,
            new Color(),
            DataPropertyFlags.None);

        [ModelPropertyValidator(typeof(ColorValidator))]
        public Color Background
        {
            get
            {
                return _background;
            }
            set
            {
                if(_background != value)
                {
                    DataObjectImpl.SetValue(this, BackgroundProperty, value, null, ref _background);
                }
            }
        }
        #endregion // Chart_Background
        
        #region Handlers
        private void OnDataContextPropertyChanged(string oldValue, string newValue)
        {
            if(string.IsNullOrEmpty(newValue) || this.ChartSeries == null)
                    return;

            foreach(var series in this.ChartSeries)
            {
                series.DataContext = newValue;
            }
        }
        
        private void SeriesCollectionChanged(object sender, DataCollectionChangedEventArgs e)
        {
            if(e.NewItems.Length > 0)
            {
                var series = e.NewItems[0] as global::Infragistics.Reports.Series;
                if(series != null)
                {
                    series.DataContext = this.DataContext;
                }
            }
        }
        #endregion // Handlers
    }
}
