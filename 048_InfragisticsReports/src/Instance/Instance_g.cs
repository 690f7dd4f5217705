namespace Infragistics.Reports.Instance {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Infragistics;
    using Infragistics.Models.Data;
    using Infragistics.Models.Data.Serialization;
    using Infragistics.Models.Presentation;
    using Infragistics.Reports;
    using DataObject = Infragistics.Models.Data.DataObject;
    using Color = Infragistics.Reports.Color;
    
    
    // ChartSeries.cs
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal class ChartSeries : DataObject, IBindable {
        
        private String _dataMapping;
        private Series _relatedSeries;
        private System.Guid _reportDataSourceId;
        
        #region Properties
        
        public System.Collections.IEnumerable DataSource { get; set; }

        public DataCollection<Binding> Bindings
        {
            get
            {
                return new DataCollection<Binding>(0);
            }
        }
        
        #endregion
        
        public static readonly DataType DataTypeInstance = new DataType(@"Infragistics.Reports.Instance", @"ChartSeries", DataTypeKind.Structural, typeof(ChartSeries), typeof(DataObject), null, (t) => new ChartSeries(), LoadTypeMembers, null);

        public ChartSeries(Series series)
        {
            this.RelatedSeries = series;
        }

        public ChartSeries()
        {
            this.Initialize();
        }
        
        #region Dynamic Members
        
        private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection) {
            collection.Capacity = 3;
            collection.Add(DataMappingProperty);
            collection.Add(RelatedSeriesProperty);
            collection.Add(ReportDataSourceIdProperty);
        }
        
        public override DataType GetDataType() {
            return DataTypeInstance;
        }
        
        protected override void WriteValues(IDataPropertyWriter writer) {
            writer.WriteString(DataMappingProperty, this._dataMapping);
            writer.WriteDataObject(RelatedSeriesProperty, this._relatedSeries);
            writer.WriteGuid(ReportDataSourceIdProperty, this._reportDataSourceId);
            base.WriteValues(writer);
        }
        
        protected override object GetValue(DataProperty prop, bool createDefaultInstance) {
            
            switch (prop.Name.Length) {
                case 11:
                    if ((object)prop == (object)DataMappingProperty) {
                        return this.DataMapping;
                    }
                    break;
                case 13:
                    if ((object)prop == (object)RelatedSeriesProperty) {
                        return this.RelatedSeries;
                    }
                    break;
                case 18:
                    if ((object)prop == (object)ReportDataSourceIdProperty) {
                        return this.ReportDataSourceId;
                    }
                    break;
            }
            return base.GetValue(prop, createDefaultInstance);
        }
        
        protected override void SetValue(DataProperty prop, object value) {
            
            switch (prop.Name.Length) {
                case 11:
                    if ((object)prop == (object)DataMappingProperty) {
                        this.DataMapping = (string)value;
                        return;
                    }
                    break;
                case 13:
                    if ((object)prop == (object)RelatedSeriesProperty) {
                        this.RelatedSeries = (Series)value;
                        return;
                    }
                    break;
                case 18:
                    if ((object)prop == (object)ReportDataSourceIdProperty) {
                        this.ReportDataSourceId = (System.Guid)value;
                        return;
                    }
                    break;
            }
            base.SetValue(prop, value);
        }
        #endregion

        private void Initialize()
        {
            this.DataMapping = String.Empty;
        }
        
        #region Accessor Implementation
        
        public String DataMapping {
            get {
                return this._dataMapping;
            }
            set {
                if ((this._dataMapping != value)) {
                    DataObjectImpl.ValidateStringValue(value, "DataMapping");
                    DataObjectImpl.SetValue(this, DataMappingProperty, value, null, ref this._dataMapping);
                }
            }
        }
        
        public Series RelatedSeries {
            get {
                return this._relatedSeries;
            }
            set {
                if (((object)this._relatedSeries != (object)value)) {
                    DataObjectImpl.SetDataObjectValue(this, RelatedSeriesProperty, value, null, ref this._relatedSeries);
                }
            }
        }
        
        public System.Guid ReportDataSourceId {
            get {
                return this._reportDataSourceId;
            }
            set {
                if ((this._reportDataSourceId != value)) {
                    DataObjectImpl.SetValue(this, ReportDataSourceIdProperty, value, null, ref this._reportDataSourceId);
                }
            }
        }
        
        #endregion
        
        public static readonly DataProperty DataMappingProperty = DataProperty.Create(DataTypeInstance, "DataMapping", typeof(String), ((object)((String)(String.Empty))));

        public static readonly DataProperty RelatedSeriesProperty = DataProperty.Create(DataTypeInstance, "RelatedSeries", typeof(Series), null);

        public static readonly DataProperty ReportDataSourceIdProperty = DataProperty.Create(DataTypeInstance, "ReportDataSourceId", typeof(System.Guid), ((object)((System.Guid)(System.Guid.Empty))));
    }
}
namespace Infragistics.Reports.Instance {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Infragistics;
    using Infragistics.Models.Data;
    using Infragistics.Models.Data.Clone;
    using Infragistics.Models.Data.Serialization;
    using Infragistics.Models.Presentation;
    using Infragistics.Reports;
    using DataObject = Infragistics.Models.Data.DataObject;
    using Color = Infragistics.Reports.Color;
    
    
    // CustomReportItem.cs
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal class CustomReportItem : ReportItem {
        
        #region Properties
        
        public override Infragistics.Reports.ReportItem RelatedReportItem { 
            get { 
                return null;
            }
        }
        #endregion
        
        public static readonly DataType DataTypeInstance = new DataType(@"Infragistics.Reports.Instance", @"CustomReportItem", DataTypeKind.Structural, typeof(CustomReportItem), typeof(ReportItem), null, (t) => new CustomReportItem(), null, null);
        
        #region Methods
        
        public override ReportItem CreateNewEmptyReportItemBasedOn() {
            CustomReportItem customReportItem = this.Clone();
            return customReportItem;
        }
        
        public override void Process(IPostProcessor visitor) {
            visitor.PostProcessReportItem(this);
        }
        #endregion
        
        #region Constructors
        
        public CustomReportItem(Infragistics.Reports.CustomReportItem customReportItemDef) {
        }
        
        public CustomReportItem() {
        }
        #endregion
        
        #region Dynamic Members
        
        public override DataType GetDataType() {
            return DataTypeInstance;
        }
        #endregion
    }
}
namespace Infragistics.Reports.Instance {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Infragistics;
    using Infragistics.Models.Data;
    using Infragistics.Models.Data.Serialization;
    using Infragistics.Models.Presentation;
    using Infragistics.Reports;
    using DataObject = Infragistics.Models.Data.DataObject;
    using Color = Infragistics.Reports.Color;
    
    
    // CustomReportItemPropertyValue.cs
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal class CustomReportItemPropertyValue : DataObject {
        
        private String _serializedValue;
        private CustomReportItemProperty _relatedCustomReportItemProperty;
        
        public static readonly DataType DataTypeInstance = new DataType(@"Infragistics.Reports.Instance", @"CustomReportItemPropertyValue", DataTypeKind.Structural, typeof(CustomReportItemPropertyValue), typeof(DataObject), null, (t) => new CustomReportItemPropertyValue(), LoadTypeMembers, null);
        
        #region Accessor Implementation
        
        public String SerializedValue {
            get {
                return this._serializedValue;
            }
            set {
                if ((this._serializedValue != value)) {
                    DataObjectImpl.ValidateStringValue(value, "SerializedValue");
                    DataObjectImpl.SetValue(this, SerializedValueProperty, value, null, ref this._serializedValue);
                }
            }
        }
        
        public CustomReportItemProperty RelatedCustomReportItemProperty {
            get {
                return this._relatedCustomReportItemProperty;
            }
            set {
                if (((object)this._relatedCustomReportItemProperty != (object)value)) {
                    DataObjectImpl.SetDataObjectValue(this, RelatedCustomReportItemPropertyProperty, value, null, ref this._relatedCustomReportItemProperty);
                }
            }
        }
        #endregion
        
        #region Methods
        
        public void SerializeAndSetValue(object value) {
            MemoryStream stream = new MemoryStream();
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            binaryFormatter.Serialize(stream, value);
            byte[] bytes = stream.GetBuffer();
            String serializedValue = (bytes.Length + ":" + Convert.ToBase64String(bytes, 0, bytes.Length, Base64FormattingOptions.None));
            this.SerializedValue = serializedValue;
        }
        
        public object DeserializeValue() {
            int separatorIndex = this.SerializedValue.IndexOf(":");
            byte[] bytes = Convert.FromBase64String(this.SerializedValue.Substring((separatorIndex + 1)));
            MemoryStream stream = new MemoryStream(bytes);
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            stream.Position = 0;
            return binaryFormatter.Deserialize(stream);
        }
        #endregion
        
        #region Constructors
        
        public CustomReportItemPropertyValue() {
            this.Initialize();
        }
        #endregion
        
        #region Dynamic Members
        
        private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection) {
            collection.Capacity = 2;
            collection.Add(SerializedValueProperty);
            collection.Add(RelatedCustomReportItemPropertyProperty);
        }
        
        public override DataType GetDataType() {
            return DataTypeInstance;
        }
        
        protected override void WriteValues(IDataPropertyWriter writer) {
            writer.WriteString(SerializedValueProperty, this._serializedValue);
            writer.WriteDataObject(RelatedCustomReportItemPropertyProperty, this._relatedCustomReportItemProperty);
            base.WriteValues(writer);
        }
        
        protected override object GetValue(DataProperty prop, bool createDefaultInstance) {
            
            switch (prop.Name.Length) {
                case 15:
                    if ((object)prop == (object)SerializedValueProperty) {
                        return this.SerializedValue;
                    }
                    break;
                case 31:
                    if ((object)prop == (object)RelatedCustomReportItemPropertyProperty) {
                        return this.RelatedCustomReportItemProperty;
                    }
                    break;
            }
            return base.GetValue(prop, createDefaultInstance);
        }
        
        protected override void SetValue(DataProperty prop, object value) {
            
            switch (prop.Name.Length) {
                case 15:
                    if ((object)prop == (object)SerializedValueProperty) {
                        this.SerializedValue = (string)value;
                        return;
                    }
                    break;
                case 31:
                    if ((object)prop == (object)RelatedCustomReportItemPropertyProperty) {
                        this.RelatedCustomReportItemProperty = (CustomReportItemProperty)value;
                        return;
                    }
                    break;
            }
            base.SetValue(prop, value);
        }
        #endregion

        private void Initialize()
        {
            this.SerializedValue = String.Empty;
        }
        
        public static readonly DataProperty SerializedValueProperty = DataProperty.Create(DataTypeInstance, "SerializedValue", typeof(String), ((object)((String)(String.Empty))));

        public static readonly DataProperty RelatedCustomReportItemPropertyProperty = DataProperty.Create(DataTypeInstance, "RelatedCustomReportItemProperty", typeof(CustomReportItemProperty), null);
    }
}
namespace Infragistics.Reports.Instance {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Infragistics;
    using Infragistics.Models.Data;
    using Infragistics.Models.Data.Clone;
    using Infragistics.Models.Data.Serialization;
    using Infragistics.Models.Presentation;
    using Infragistics.Reports;
    using DataObject = Infragistics.Models.Data.DataObject;
    using Color = Infragistics.Reports.Color;
    
    
    // Fragment.cs
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal class Fragment : ReportItem {
        
        private Int32 _position;
        private Double _safeHeight;
        private DataCollection<ReportItem> _items;
        
        #region Properties
        
        public override Infragistics.Reports.ReportItem RelatedReportItem { 
            get { 
                return null;
            }
        }
        #endregion
        
        #region Accessor Implementation
        
        public Int32 Position {
            get {
                return this._position;
            }
            set {
                if ((this._position != value)) {
                    DataObjectImpl.SetValue(this, PositionProperty, value, null, ref this._position);
                }
            }
        }
        
        public Double SafeHeight {
            get {
                return this._safeHeight;
            }
            set {
                if ((this._safeHeight != value)) {
                    DataObjectImpl.SetValue(this, SafeHeightProperty, value, null, ref this._safeHeight);
                }
            }
        }
        
        public DataCollection<ReportItem> Items {
            get {
                if ((this._items == null)) {
                    this._items = new DataCollection<ReportItem>(this, ItemsProperty);
                    DataObjectImpl.NotifyCollectionCreated(this, ItemsProperty, this._items);
                }
                return this._items;
            }
        }
        #endregion
        
        public static readonly DataType DataTypeInstance = new DataType(@"Infragistics.Reports.Instance", @"Fragment", DataTypeKind.Structural, typeof(Fragment), typeof(ReportItem), null, (t) => new Fragment(), LoadTypeMembers, null);
        
        #region Methods
        
        public override ReportItem CreateNewEmptyReportItemBasedOn() {
            var cloned = this.Clone() as Fragment;
            cloned?.Items.Clear();
            return cloned;
        }
        
        public override void Process(IPostProcessor visitor) {
            visitor.PostProcessReportItem(this);
            foreach (ReportItem reportItem in this.Items) {
                reportItem.Process(visitor);
            }
        }
        #endregion
        
        #region Dynamic Members
        
        private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection) {
            collection.Capacity = 3;
            collection.Add(PositionProperty);
            collection.Add(SafeHeightProperty);
            collection.Add(ItemsProperty);
        }
        
        public override DataType GetDataType() {
            return DataTypeInstance;
        }
        
        protected override void WriteValues(IDataPropertyWriter writer) {
            writer.WriteInt(PositionProperty, this._position);
            writer.WriteDouble(SafeHeightProperty, this._safeHeight);
            if ((this._items != null)) {
                writer.WriteDataObject(ItemsProperty, this._items);
            }
            base.WriteValues(writer);
        }
        
        protected override object GetValue(DataProperty prop, bool createDefaultInstance) {
            
            switch (prop.Name.Length) {
                case 5:
                    if ((object)prop == (object)ItemsProperty) {
                        return this.Items;
                    }
                    break;
                case 8:
                    if ((object)prop == (object)PositionProperty) {
                        return this.Position;
                    }
                    break;
                case 10:
                    if ((object)prop == (object)SafeHeightProperty) {
                        return this.SafeHeight;
                    }
                    break;
            }
            return base.GetValue(prop, createDefaultInstance);
        }
        
        protected override void SetValue(DataProperty prop, object value) {
            
            switch (prop.Name.Length) {
                case 5:
                    if ((object)prop == (object)ItemsProperty) {
                        DataObjectImpl.ThrowCannotSetCollectionProperty("Items");
                    }
                    break;
                case 8:
                    if ((object)prop == (object)PositionProperty) {
                        this.Position = ((int)(value));
                        return;
                    }
                    break;
                case 10:
                    if ((object)prop == (object)SafeHeightProperty) {
                        this.SafeHeight = ((double)(value));
                        return;
                    }
                    break;
            }
            base.SetValue(prop, value);
        }
        #endregion
        
        public static readonly DataProperty PositionProperty = DataProperty.Create(DataTypeInstance, "Position", typeof(Int32), ((object)((Int32)(0))));

        public static readonly DataProperty SafeHeightProperty = DataProperty.Create(DataTypeInstance, "SafeHeight", typeof(Double), ((object)((Double)(0D))));

        public static readonly DataProperty ItemsProperty = DataProperty.Create(DataTypeInstance, "Items", typeof(DataCollection<ReportItem>), null);
    }
}
namespace Infragistics.Reports.Instance {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Infragistics;
    using Infragistics.Models.Data;
    using Infragistics.Models.Data.Serialization;
    using Infragistics.Models.Presentation;
    using Infragistics.Reports;
    using DataObject = Infragistics.Models.Data.DataObject;
    using Color = Infragistics.Reports.Color;
    
    
    // HorizontalLine.cs
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal class HorizontalLine : ReportItem {
        
        private System.Nullable<Color> _lineColor;
        private System.Nullable<LineStyle> _lineStyle;
        private System.Nullable<Measure> _lineThickness;
        private Infragistics.Reports.HorizontalLine _relatedHorizontalLine;
        
        #region Properties
        
        public override Infragistics.Reports.ReportItem RelatedReportItem { 
            get { 
                return this._relatedHorizontalLine;
            }
        }
        
        public Color LineColor {
            get {
                if ((this._lineColor == null)) {
                    return this.GetDefaultLineColor();
                }
                else {
                    return this._lineColor.Value;
                }
            }
            set {
                if (((this._lineColor == null) 
                            || (this._lineColor.GetValueOrDefault() != value))) {
                    DataObjectImpl.SetValue(this, LineColorProperty, value, null, ref this._lineColor);
                }
            }
        }
        
        public LineStyle LineStyle {
            get {
                if ((this._lineStyle == null)) {
                    return this.GetDefaultLineStyle();
                }
                else {
                    return this._lineStyle.Value;
                }
            }
            set {
                if (((this._lineStyle.GetValueOrDefault() != value) 
                            || (this._lineStyle == null))) {
                    DataObjectImpl.SetValue(this, LineStyleProperty, value, null, ref this._lineStyle);
                }
            }
        }
        
        public Measure LineThickness {
            get {
                if ((this._lineThickness == null)) {
                    return this.GetDefaultLineThickness();
                }
                else {
                    return this._lineThickness.Value;
                }
            }
            set {
                if (((this._lineThickness == null) 
                            || (this._lineThickness.GetValueOrDefault() != value))) {
                    DataObjectImpl.SetValue(this, LineThicknessProperty, value, null, ref this._lineThickness);
                }
            }
        }
        
        public Infragistics.Reports.HorizontalLine RelatedHorizontalLine {
            get {
                return this._relatedHorizontalLine;
            }
            set {
                if (((object)this._relatedHorizontalLine != (object)value)) {
                    DataObjectImpl.SetDataObjectValue(this, RelatedHorizontalLineProperty, value, null, ref this._relatedHorizontalLine);
                }
            }
        }
        #endregion
        
        public static readonly DataType DataTypeInstance = new DataType(@"Infragistics.Reports.Instance", @"HorizontalLine", DataTypeKind.Structural, typeof(HorizontalLine), typeof(ReportItem), null, (t) => new HorizontalLine(), LoadTypeMembers, null);
        
        #region Methods
        
        public override ReportItem CreateNewEmptyReportItemBasedOn() {
            return new HorizontalLine(this.RelatedHorizontalLine) {
                PositionXInPx = this.PositionXInPx, 
                PositionYInPx = this.PositionYInPx, 
                WidthInPx = this.WidthInPx, 
                HeightInPx = this.HeightInPx, 
                ZIndex = this.ZIndex, 
                Visible = this.Visible, 
                LineColor = this.LineColor, 
                LineStyle = this.LineStyle, 
                LineThickness = this.LineThickness, 
                BelongsToPageHeader = this.BelongsToPageHeader, 
                BelongsToPageFooter = this.BelongsToPageFooter, 
                RequiresPostProcessing = this.RequiresPostProcessing, 
                IsSearchable = this.IsSearchable, 
                SplittedItem = this.SplittedItem, 
                Continuation = this.Continuation};
        }
        
        public override void Process(IPostProcessor visitor) {
            visitor.PostProcessReportItem(this);
        }
        #endregion
        
        #region Constructors
        
        public HorizontalLine(Infragistics.Reports.HorizontalLine horizontalLineDef) {
            this.RelatedHorizontalLine = horizontalLineDef;
            this.Visible = horizontalLineDef.Visible;
        }

        private Color GetDefaultLineColor()
        {
            return this.RelatedHorizontalLine.LineColor;
        }

        private LineStyle GetDefaultLineStyle()
        {
            return this.RelatedHorizontalLine.LineStyle;
        }

        private Measure GetDefaultLineThickness()
        {
            return this.RelatedHorizontalLine.LineThickness;
        }
        
        public HorizontalLine() {
        }
        #endregion
        
        #region Dynamic Members
        
        private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection) {
            collection.Capacity = 4;
            collection.Add(LineColorProperty);
            collection.Add(LineStyleProperty);
            collection.Add(LineThicknessProperty);
            collection.Add(RelatedHorizontalLineProperty);
        }
        
        public override DataType GetDataType() {
            return DataTypeInstance;
        }
        
        protected override void WriteValues(IDataPropertyWriter writer) {
            if (this._lineColor.HasValue) {
                writer.WriteObject(LineColorProperty, this._lineColor.Value);
            }
            if (this._lineStyle.HasValue) {
                writer.WriteEnum(LineStyleProperty, ((int)(this._lineStyle.Value)), LineStyleDataType.Instance.Flags);
            }
            if (this._lineThickness.HasValue) {
                writer.WriteObject(LineThicknessProperty, this._lineThickness.Value);
            }
            writer.WriteDataObject(RelatedHorizontalLineProperty, this._relatedHorizontalLine);
            base.WriteValues(writer);
        }
        
        protected override object GetValue(DataProperty prop, bool createDefaultInstance) {
            
            switch (prop.Name.Length) {
                case 9:
                    if ((object)prop == (object)LineColorProperty) {
                        return this.LineColor;
                    }
                    else {
                        if ((object)prop == (object)LineStyleProperty) {
                            return this.LineStyle;
                        }
                    }
                    break;
                case 13:
                    if ((object)prop == (object)LineThicknessProperty) {
                        return this.LineThickness;
                    }
                    break;
                case 21:
                    if ((object)prop == (object)RelatedHorizontalLineProperty) {
                        return this.RelatedHorizontalLine;
                    }
                    break;
            }
            return base.GetValue(prop, createDefaultInstance);
        }
        
        protected override void SetValue(DataProperty prop, object value) {
            
            switch (prop.Name.Length) {
                case 9:
                    if ((object)prop == (object)LineColorProperty) {
                        if ((value == null)) {
                            DataObjectImpl.Reset(prop, this, ref this._lineColor);
                            return;
                        }
                        this.LineColor = ((Color)(value));
                        return;
                    }
                    else {
                        if ((object)prop == (object)LineStyleProperty) {
                            if ((value == null)) {
                                DataObjectImpl.Reset(prop, this, ref this._lineStyle);
                                return;
                            }
                            this.LineStyle = ((LineStyle)(value));
                            return;
                        }
                    }
                    break;
                case 13:
                    if ((object)prop == (object)LineThicknessProperty) {
                        if ((value == null)) {
                            DataObjectImpl.Reset(prop, this, ref this._lineThickness);
                            return;
                        }
                        this.LineThickness = ((Measure)(value));
                        return;
                    }
                    break;
                case 21:
                    if ((object)prop == (object)RelatedHorizontalLineProperty) {
                        this.RelatedHorizontalLine = ((Infragistics.Reports.HorizontalLine)(value));
                        return;
                    }
                    break;
            }
            base.SetValue(prop, value);
        }
        
        protected override void Reset(DataProperty prop) {
            
            switch (prop.Name.Length) {
                case 9:
                    if ((object)prop == (object)LineColorProperty) {
                        DataObjectImpl.Reset(prop, this, ref this._lineColor);
                        return;
                    }
                    else {
                        if ((object)prop == (object)LineStyleProperty) {
                            DataObjectImpl.Reset(prop, this, ref this._lineStyle);
                            return;
                        }
                    }
                    break;
                case 13:
                    if ((object)prop == (object)LineThicknessProperty) {
                        DataObjectImpl.Reset(prop, this, ref this._lineThickness);
                        return;
                    }
                    break;
            }
            base.Reset(prop);
        }
        
        protected override bool HasDefaultValue(DataProperty prop) {
            
            switch (prop.Name.Length) {
                case 9:
                    if ((object)prop == (object)LineColorProperty) {
                        return (this._lineColor == null);
                    }
                    else {
                        if ((object)prop == (object)LineStyleProperty) {
                            return (this._lineStyle == null);
                        }
                    }
                    break;
                case 13:
                    if ((object)prop == (object)LineThicknessProperty) {
                        return (this._lineThickness == null);
                    }
                    break;
            }
            return base.HasDefaultValue(prop);
        }
        #endregion
        
        public static readonly DataProperty LineColorProperty = DataProperty.Create(DataTypeInstance, "LineColor", ColorDataType.Instance, new Color(), DataPropertyFlags.CollectionDespiteSerializable);

        public static readonly DataProperty LineStyleProperty = DataProperty.Create(DataTypeInstance, "LineStyle", LineStyleDataType.Instance, 0, DataPropertyFlags.CollectionDespiteSerializable);

        public static readonly DataProperty LineThicknessProperty = DataProperty.Create(DataTypeInstance, "LineThickness", MeasureDataType.Instance, new Measure(), DataPropertyFlags.CollectionDespiteSerializable);

        public static readonly DataProperty RelatedHorizontalLineProperty = DataProperty.Create(DataTypeInstance, "RelatedHorizontalLine", typeof(Infragistics.Reports.HorizontalLine), null, DataPropertyFlags.NotSerializable);
    }
}
