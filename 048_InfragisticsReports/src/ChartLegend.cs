namespace Infragistics.Reports
{
    using System;    
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Windows;
    using Infragistics.Models.Data;
    using Infragistics.Models.Data.Serialization;
    using DataObject = Infragistics.Models.Data.DataObject;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    [TypeConverterAttribute(typeof(ExpandableObjectGeneralConverter))]
    internal class ChartLegend : DataObject, IBindable
    {
        #region Private Members
        private bool _legendVisible;
        private global::Infragistics.Reports.Color _background;
        private string _content;
        private bool _horizontalOrientation;
        private global::Infragistics.Reports.DockEdge _location;
        private global::Infragistics.Models.Data.DataCollection<global::Infragistics.Reports.Binding> _bindings;
        #endregion // Private Members
        
        public ChartLegend()
        {
            this.Initialize();
            this.OnInitialized();
        }
        
        public static readonly DataType DataTypeInstance = new DataType(
            Namespace.Name,
            "ChartLegend",
            DataTypeKind.Class,
            typeof(ChartLegend),
            typeof(DataObject),
            null,
            t => { return new ChartLegend(); },
            LoadTypeMembers);
        
        private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
        {
            // Infragistics.Reports.ChartLegend
            collection.Capacity = 6;
            collection.Add(LegendVisibleProperty);
            collection.Add(BackgroundProperty);
            collection.Add(ContentProperty);
            collection.Add(HorizontalOrientationProperty);
            collection.Add(LocationProperty);
            collection.Add(BindingsProperty);
        }
        
        public override DataType GetDataType()
        {
            return DataTypeInstance;
        }
        
        #region Methods.Private
        private void OnInitialized()
        {
            this.Background = new Color("White");
        }

        private void Initialize()
        {
            this.Content = string.Empty;
            this.Location = DockEdge.InsideBottom;
        }
        #endregion // Methods.Private
        
        #region Methods.Protected
        protected override void WriteValues(IDataPropertyWriter writer)
        {
            writer.WriteBool(LegendVisibleProperty, _legendVisible);
            writer.WriteObject(BackgroundProperty, _background);
            writer.WriteString(ContentProperty, _content);
            writer.WriteBool(HorizontalOrientationProperty, _horizontalOrientation);
            writer.WriteEnum(LocationProperty, (int)_location, DockEdgeDataType.Instance.Flags);
            if(_bindings != null)
            {
                writer.WriteDataObject(BindingsProperty, _bindings);
            }
            base.WriteValues(writer);
        }

        protected override object GetValue(DataProperty prop, bool createDefaultInstance)
        {
            if(prop == LegendVisibleProperty)
            {
                return this.LegendVisible;
            }
            if(prop == BackgroundProperty)
            {
                return this.Background;
            }
            if(prop == ContentProperty)
            {
                return this.Content;
            }
            if(prop == HorizontalOrientationProperty)
            {
                return this.HorizontalOrientation;
            }
            if(prop == LocationProperty)
            {
                return this.Location;
            }
            if(prop == BindingsProperty)
            {
                return this.Bindings;
            }

            return base.GetValue(prop, createDefaultInstance);
        }

        protected override void SetValue(DataProperty prop, object value)
        {
            if(prop == LegendVisibleProperty)
            {
                this.LegendVisible = ((bool)value);
                return;
            }
            if(prop == BackgroundProperty)
            {
                this.Background = ((global::Infragistics.Reports.Color)value);
                return;
            }
            if(prop == ContentProperty)
            {
                this.Content = ((string)value);
                return;
            }
            if(prop == HorizontalOrientationProperty)
            {
                this.HorizontalOrientation = ((bool)value);
                return;
            }
            if(prop == LocationProperty)
            {
                this.Location = ((global::Infragistics.Reports.DockEdge)value);
                return;
            }
            if(prop == BindingsProperty)
            {
                DataObjectImpl.ThrowCannotSetCollectionProperty("Bindings");
            }
            base.SetValue(prop, value);
        }
        #endregion // Methods.Protected
        #region ChartLegend_LegendVisible

        public static readonly DataProperty LegendVisibleProperty = DataProperty.Create(
            DataTypeInstance,
            "LegendVisible",
            typeof(bool),
            false,
            DataPropertyFlags.None);

        public bool LegendVisible
        {
            get
            {
                return _legendVisible;
            }
            set
            {
                if(_legendVisible != value)
                {
                    DataObjectImpl.SetValue(this, LegendVisibleProperty, value, null, ref _legendVisible);
                }
            }
        }
        #endregion // ChartLegend_LegendVisible
        #region ChartLegend_Background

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
        #endregion // ChartLegend_Background
        #region ChartLegend_Content

        public static readonly DataProperty ContentProperty = DataProperty.Create(
            DataTypeInstance,
            "Content",
            typeof(string),
            string.Empty,
            DataPropertyFlags.None);

        public string Content
        {
            get
            {
                return _content;
            }
            set
            {
                if(_content != value)
                {
                    DataObjectImpl.ValidateStringValue(value, "Content");
                    DataObjectImpl.SetValue(this, ContentProperty, value, null, ref _content);
                }
            }
        }
        #endregion // ChartLegend_Content
        #region ChartLegend_HorizontalOrientation

        public static readonly DataProperty HorizontalOrientationProperty = DataProperty.Create(
            DataTypeInstance,
            "HorizontalOrientation",
            typeof(bool),
            false,
            DataPropertyFlags.None);

        public bool HorizontalOrientation
        {
            get
            {
                return _horizontalOrientation;
            }
            set
            {
                if(_horizontalOrientation != value)
                {
                    DataObjectImpl.SetValue(this, HorizontalOrientationProperty, value, null, ref _horizontalOrientation);
                }
            }
        }
        #endregion // ChartLegend_HorizontalOrientation
        #region ChartLegend_Location

        public static readonly DataProperty LocationProperty = DataProperty.Create(
            DataTypeInstance,
            "Location",
            DockEdgeDataType.Instance,
            DockEdge.InsideBottom,
            DataPropertyFlags.None);

        public DockEdge Location
        {
            get
            {
                return _location;
            }
            set
            {
                if(_location != value)
                {
                    DataObjectImpl.SetValue(this, LocationProperty, value, null, ref _location);
                }
            }
        }
        #endregion // ChartLegend_Location
        #region ChartLegend_Bindings

        public static readonly DataProperty BindingsProperty = DataProperty.Create(
            DataTypeInstance,
            "Bindings",
            typeof(DataCollection<Binding>),
            null,
            DataPropertyFlags.None);

        public DataCollection<Binding> Bindings
        {
            get
            {
                if(_bindings == null)
                {
                    _bindings = new DataCollection<Binding>(this, BindingsProperty);
                    DataObjectImpl.NotifyCollectionCreated(this, BindingsProperty, _bindings);
                }
                return _bindings;
            }
        }
        #endregion // ChartLegend_Bindings
    }
}
