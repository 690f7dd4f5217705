namespace Infragistics.Reports.Instance
{
    using System;
    using Infragistics;
    using Infragistics.Reports;
    
    
    using Infragistics.Models.Data;
    using Infragistics.Models.Data.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal class Label : Infragistics.Reports.Instance.ReportItem, Infragistics.Reports.ILocalizableItem
    {
        
        private string _text;
        
        private System.Nullable<Infragistics.Reports.Color> _background;
        
        private System.Nullable<Infragistics.Reports.Color> _borderColor;
        
        private System.Nullable<Infragistics.Reports.Thickness> _borderThickness;
        
        private System.Nullable<Infragistics.Reports.Thickness> _padding;
        
        private System.Nullable<Infragistics.Reports.Color> _foreground;
        
        private string _fontFamily;
        
        private System.Nullable<Infragistics.Reports.Measure> _fontSize;
        
        private System.Nullable<FontStyle> _fontStyle;
        
        private System.Nullable<FontWeight> _fontWeight;
        
        private System.Nullable<TextDecoration> _textDecoration;
        
        private VerticalAlign _verticalTextAlignment;
        
        private System.Nullable<TextAlign> _horizontalTextAlignment;
        
        private Infragistics.Reports.Label _relatedLabel;
        
        public Label(Infragistics.Reports.Label labelDef) { 
            RelatedLabel = labelDef;
            Visible = labelDef.Visible;
            Text = labelDef.Text;
            FontFamily = labelDef.FontFamily;
            VerticalTextAlignment = labelDef.VerticalTextAlignment;
            HeightInPx = labelDef.Height.InPixels + labelDef.Padding.Top.InPixels + labelDef.Padding.Bottom.InPixels + labelDef.BorderThickness.Top.InPixels + labelDef.BorderThickness.Bottom.InPixels;
            WidthInPx = labelDef.Width.InPixels + labelDef.Padding.Left.InPixels + labelDef.Padding.Right.InPixels + labelDef.BorderThickness.Left.InPixels + labelDef.BorderThickness.Right.InPixels;
        }
        
        public override Infragistics.Reports.ReportItem RelatedReportItem {
            get { 
                return _relatedLabel;
            }
        }
        
        public override Infragistics.Reports.Instance.ReportItem CreateNewEmptyReportItemBasedOn() {
            return new Label(RelatedLabel) { 
                PositionXInPx = PositionXInPx, PositionYInPx = PositionYInPx, WidthInPx = WidthInPx, HeightInPx = HeightInPx, ZIndex = ZIndex, Visible = Visible, Background = Background, BorderColor = BorderColor, BorderThickness = BorderThickness, Padding = Padding, Foreground = Foreground, FontFamily = FontFamily, FontSize = FontSize, FontStyle = FontStyle, FontWeight = FontWeight, TextDecoration = TextDecoration, HorizontalTextAlignment = HorizontalTextAlignment, VerticalTextAlignment = VerticalTextAlignment, BelongsToPageHeader = BelongsToPageHeader, BelongsToPageFooter = BelongsToPageFooter, RequiresPostProcessing = RequiresPostProcessing, IsSearchable = IsSearchable, SplittedItem = SplittedItem, Continuation = Continuation, Text = Text};
        }
        
        public override void Process(IPostProcessor visitor) {
            visitor.PostProcessReportItem(this);
        }
        
        public override double MinHeight {
            get { 
                    return BorderThickness.Top.InPixels + BorderThickness.Bottom.InPixels + Padding.Top.InPixels + Padding.Bottom.InPixels;
            }
        }
        
        public Infragistics.Reports.Language Language {
            get { 
                return RelatedLabel.Language;
            }
            set {
                RelatedLabel.Language = value;
            }
        }
        
        public Infragistics.Reports.CalendarType Calendar {
            get { 
                return RelatedLabel.Calendar;
            }
            set {
                RelatedLabel.Calendar = value;
            }
        }
        
        public TextFormatSettings FormatSettings {
            get { 
                    return new TextFormatSettings(FontFamily, FontSize.InPoints, FontWeight == FontWeight.Bold, FontStyle == FontStyle.Italic, TextDecoration == TextDecoration.Underline);
            }
        }
        
        private Infragistics.Reports.Color GetDefaultBackground() {
            return RelatedLabel.Background;
        }
        
        private Infragistics.Reports.Color GetDefaultBorderColor() {
            return RelatedLabel.BorderColor;
        }
        
        private Infragistics.Reports.Thickness GetDefaultBorderThickness() {
            return RelatedLabel.BorderThickness;
        }
        
        private Infragistics.Reports.Thickness GetDefaultPadding() {
            return RelatedLabel.Padding;
        }
        
        private Infragistics.Reports.Color GetDefaultForeground() {
            return RelatedLabel.Foreground;
        }
        
        private Infragistics.Reports.Measure GetDefaultFontSize() {
            return RelatedLabel.FontSize;
        }
        
        private Infragistics.Reports.FontStyle GetDefaultFontStyle() {
            return RelatedLabel.FontStyle;
        }
        
        private Infragistics.Reports.FontWeight GetDefaultFontWeight() {
            return RelatedLabel.FontWeight;
        }
        
        private Infragistics.Reports.TextDecoration GetDefaultTextDecoration() {
            return RelatedLabel.TextDecoration;
        }
        
        private Infragistics.Reports.TextAlign GetDefaultHorizontalTextAlignment() {
            return RelatedLabel.HorizontalTextAlignment;
        }
        
        private Infragistics.Reports.VerticalAlign GetDefaultVerticalTextAlignment() {
            return RelatedLabel.VerticalTextAlignment;
        }
        
        public Label() {
            Initialize();
        }
        
        public static readonly DataType DataTypeInstance = new DataType(typeof(Label).Namespace, "Label", DataTypeKind.ClassDataType, typeof(Label), typeof(ReportItem), null, new System.Func<DataType, object>(t => new Label()), LoadTypeMembers, null);
        
        public static readonly DataProperty TextProperty = DataProperty.Create(DataTypeInstance, "Text", typeof(string), string.Empty);
        
        public static readonly DataProperty BackgroundProperty = DataProperty.Create(DataTypeInstance, "Background", ColorDataType.Instance, default(Color), DataPropertyFlags.Nullable);
        
        public static readonly DataProperty BorderColorProperty = DataProperty.Create(DataTypeInstance, "BorderColor", ColorDataType.Instance, default(Color), DataPropertyFlags.Nullable);
        
        public static readonly DataProperty BorderThicknessProperty = DataProperty.Create(DataTypeInstance, "BorderThickness", ThicknessDataType.Instance, default(Thickness), DataPropertyFlags.Nullable);
        
        public static readonly DataProperty PaddingProperty = DataProperty.Create(DataTypeInstance, "Padding", ThicknessDataType.Instance, default(Thickness), DataPropertyFlags.Nullable);
        
        public static readonly DataProperty ForegroundProperty = DataProperty.Create(DataTypeInstance, "Foreground", ColorDataType.Instance, default(Color), DataPropertyFlags.Nullable);
        
        public static readonly DataProperty FontFamilyProperty = DataProperty.Create(DataTypeInstance, "FontFamily", typeof(string), string.Empty);
        
        public static readonly DataProperty FontSizeProperty = DataProperty.Create(DataTypeInstance, "FontSize", MeasureDataType.Instance, default(Measure), DataPropertyFlags.Nullable);
        
        public static readonly DataProperty FontStyleProperty = DataProperty.Create(DataTypeInstance, "FontStyle", FontStyleDataType.Instance, default(FontStyle), DataPropertyFlags.Nullable);
        
        public static readonly DataProperty FontWeightProperty = DataProperty.Create(DataTypeInstance, "FontWeight", FontWeightDataType.Instance, default(FontWeight), DataPropertyFlags.Nullable);
        
        public static readonly DataProperty TextDecorationProperty = DataProperty.Create(DataTypeInstance, "TextDecoration", TextDecorationDataType.Instance, default(TextDecoration), DataPropertyFlags.Nullable);
        
        public static readonly DataProperty VerticalTextAlignmentProperty = DataProperty.Create(DataTypeInstance, "VerticalTextAlignment", VerticalAlignDataType.Instance, default(VerticalAlign));
        
        public static readonly DataProperty HorizontalTextAlignmentProperty = DataProperty.Create(DataTypeInstance, "HorizontalTextAlignment", TextAlignDataType.Instance, default(TextAlign), DataPropertyFlags.Nullable);
        
        public static readonly DataProperty RelatedLabelProperty = DataProperty.Create(DataTypeInstance, "RelatedLabel", typeof(Infragistics.Reports.Label), default(Infragistics.Reports.Label), DataPropertyFlags.IsDataObject | DataPropertyFlags.IsReference);
        
        private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection) {
            collection.Capacity = 14;
            collection.Add(TextProperty);
            collection.Add(BackgroundProperty);
            collection.Add(BorderColorProperty);
            collection.Add(BorderThicknessProperty);
            collection.Add(PaddingProperty);
            collection.Add(ForegroundProperty);
            collection.Add(FontFamilyProperty);
            collection.Add(FontSizeProperty);
            collection.Add(FontStyleProperty);
            collection.Add(FontWeightProperty);
            collection.Add(TextDecorationProperty);
            collection.Add(VerticalTextAlignmentProperty);
            collection.Add(HorizontalTextAlignmentProperty);
            collection.Add(RelatedLabelProperty);
        }
        
        public override Infragistics.Models.Data.DataType GetDataType() {
            return DataTypeInstance;
        }
        
        protected override void WriteValues(Infragistics.Models.Data.Serialization.IDataPropertyWriter writer) {
            writer.WriteString(TextProperty, _text);
            if (_background.HasValue) { writer.WriteObject(BackgroundProperty, _background.Value); }
            if (_borderColor.HasValue) { writer.WriteObject(BorderColorProperty, _borderColor.Value); }
            if (_borderThickness.HasValue) { writer.WriteObject(BorderThicknessProperty, _borderThickness.Value); }
            if (_padding.HasValue) { writer.WriteObject(PaddingProperty, _padding.Value); }
            if (_foreground.HasValue) { writer.WriteObject(ForegroundProperty, _foreground.Value); }
            writer.WriteString(FontFamilyProperty, _fontFamily);
            if (_fontSize.HasValue) { writer.WriteObject(FontSizeProperty, _fontSize.Value); }
            if (_fontStyle.HasValue) { writer.WriteEnum(FontStyleProperty, (int)_fontStyle.Value, FontStyleDataType.Instance.Flags); }
            if (_fontWeight.HasValue) { writer.WriteEnum(FontWeightProperty, (int)_fontWeight.Value, FontWeightDataType.Instance.Flags); }
            if (_textDecoration.HasValue) { writer.WriteEnum(TextDecorationProperty, (int)_textDecoration.Value, TextDecorationDataType.Instance.Flags); }
            writer.WriteEnum(VerticalTextAlignmentProperty, (int)_verticalTextAlignment, VerticalAlignDataType.Instance.Flags);
            if (_horizontalTextAlignment.HasValue) { writer.WriteEnum(HorizontalTextAlignmentProperty, (int)_horizontalTextAlignment.Value, TextAlignDataType.Instance.Flags); }
            writer.WriteDataObject(RelatedLabelProperty, _relatedLabel);
            base.WriteValues(writer);
        }
        
        protected override object GetValue(Infragistics.Models.Data.DataProperty prop, bool createDefaultInstance) {
            if (prop == TextProperty)
                return Text;
            if (prop == BackgroundProperty)
                return Background;
            if (prop == BorderColorProperty)
                return BorderColor;
            if (prop == BorderThicknessProperty)
                return BorderThickness;
            if (prop == PaddingProperty)
                return Padding;
            if (prop == ForegroundProperty)
                return Foreground;
            if (prop == FontFamilyProperty)
                return FontFamily;
            if (prop == FontSizeProperty)
                return FontSize;
            if (prop == FontStyleProperty)
                return FontStyle;
            if (prop == FontWeightProperty)
                return FontWeight;
            if (prop == TextDecorationProperty)
                return TextDecoration;
            if (prop == VerticalTextAlignmentProperty)
                return VerticalTextAlignment;
            if (prop == HorizontalTextAlignmentProperty)
                return HorizontalTextAlignment;
            if (prop == RelatedLabelProperty)
                return RelatedLabel;
            return base.GetValue(prop, createDefaultInstance);
        }
        
        protected override void SetValue(Infragistics.Models.Data.DataProperty prop, object value) {
            if (prop == TextProperty) {
                Text = (string)value;
                return;
            }
            if (prop == BackgroundProperty) {
                if (value == null)
                    DataObjectImpl.Reset<Infragistics.Reports.Color>(prop, this, ref _background);
                else
                    Background = (Infragistics.Reports.Color)value;
                return;
            }
            if (prop == BorderColorProperty) {
                if (value == null)
                    DataObjectImpl.Reset<Infragistics.Reports.Color>(prop, this, ref _borderColor);
                else
                    BorderColor = (Infragistics.Reports.Color)value;
                return;
            }
            if (prop == BorderThicknessProperty) {
                if (value == null)
                    DataObjectImpl.Reset<Infragistics.Reports.Thickness>(prop, this, ref _borderThickness);
                else
                    BorderThickness = (Infragistics.Reports.Thickness)value;
                return;
            }
            if (prop == PaddingProperty) {
                if (value == null)
                    DataObjectImpl.Reset<Infragistics.Reports.Thickness>(prop, this, ref _padding);
                else
                    Padding = (Infragistics.Reports.Thickness)value;
                return;
            }
            if (prop == ForegroundProperty) {
                if (value == null)
                    DataObjectImpl.Reset<Infragistics.Reports.Color>(prop, this, ref _foreground);
                else
                    Foreground = (Infragistics.Reports.Color)value;
                return;
            }
            if (prop == FontFamilyProperty) {
                FontFamily = (string)value;
                return;
            }
            if (prop == FontSizeProperty) {
                if (value == null)
                    DataObjectImpl.Reset<Infragistics.Reports.Measure>(prop, this, ref _fontSize);
                else
                    FontSize = (Infragistics.Reports.Measure)value;
                return;
            }
            if (prop == FontStyleProperty) {
                if (value == null)
                    DataObjectImpl.Reset<FontStyle>(prop, this, ref _fontStyle);
                else
                    FontStyle = (Infragistics.Reports.FontStyle)value;
                return;
            }
            if (prop == FontWeightProperty) {
                if (value == null)
                    DataObjectImpl.Reset<FontWeight>(prop, this, ref _fontWeight);
                else
                    FontWeight = (Infragistics.Reports.FontWeight)value;
                return;
            }
            if (prop == TextDecorationProperty) {
                if (value == null)
                    DataObjectImpl.Reset<TextDecoration>(prop, this, ref _textDecoration);
                else
                    TextDecoration = (Infragistics.Reports.TextDecoration)value;
                return;
            }
            if (prop == VerticalTextAlignmentProperty) {
                VerticalTextAlignment = (VerticalAlign)value;
                return;
            }
            if (prop == HorizontalTextAlignmentProperty) {
                if (value == null)
                    DataObjectImpl.Reset<TextAlign>(prop, this, ref _horizontalTextAlignment);
                else
                    HorizontalTextAlignment = (Infragistics.Reports.TextAlign)value;
                return;
            }
            if (prop == RelatedLabelProperty) {
                RelatedLabel = (Infragistics.Reports.Label)value;
                return;
            }
            base.SetValue(prop, value);
        }
        
        protected override void Reset(Infragistics.Models.Data.DataProperty prop) {
            if (prop == BackgroundProperty)
                DataObjectImpl.Reset<Infragistics.Reports.Color>(prop, this, ref _background);
            else if (prop == BorderColorProperty)
                DataObjectImpl.Reset<Infragistics.Reports.Color>(prop, this, ref _borderColor);
            else if (prop == BorderThicknessProperty)
                DataObjectImpl.Reset<Infragistics.Reports.Thickness>(prop, this, ref _borderThickness);
            else if (prop == PaddingProperty)
                DataObjectImpl.Reset<Infragistics.Reports.Thickness>(prop, this, ref _padding);
            else if (prop == ForegroundProperty)
                DataObjectImpl.Reset<Infragistics.Reports.Color>(prop, this, ref _foreground);
            else if (prop == FontSizeProperty)
                DataObjectImpl.Reset<Infragistics.Reports.Measure>(prop, this, ref _fontSize);
            else if (prop == FontStyleProperty)
                DataObjectImpl.Reset<FontStyle>(prop, this, ref _fontStyle);
            else if (prop == FontWeightProperty)
                DataObjectImpl.Reset<FontWeight>(prop, this, ref _fontWeight);
            else if (prop == TextDecorationProperty)
                DataObjectImpl.Reset<TextDecoration>(prop, this, ref _textDecoration);
            else if (prop == HorizontalTextAlignmentProperty)
                DataObjectImpl.Reset<TextAlign>(prop, this, ref _horizontalTextAlignment);
            else
                base.Reset(prop);
        }
        
        protected override bool HasDefaultValue(Infragistics.Models.Data.DataProperty prop) {
            if (prop == BackgroundProperty)
                return _background == null;
            if (prop == BorderColorProperty)
                return _borderColor == null;
            if (prop == BorderThicknessProperty)
                return _borderThickness == null;
            if (prop == PaddingProperty)
                return _padding == null;
            if (prop == ForegroundProperty)
                return _foreground == null;
            if (prop == FontSizeProperty)
                return _fontSize == null;
            if (prop == FontStyleProperty)
                return _fontStyle == null;
            if (prop == FontWeightProperty)
                return _fontWeight == null;
            if (prop == TextDecorationProperty)
                return _textDecoration == null;
            if (prop == HorizontalTextAlignmentProperty)
                return _horizontalTextAlignment == null;
            return base.HasDefaultValue(prop);
        }
        
        private void Initialize() {
            Text =  string.Empty;
            FontFamily =  string.Empty;
        }
        
        public string Text {
            get { 
                return _text;
            }
            set {
                if (_text != value) {
                    DataObjectImpl.ValidateStringValue(value, "Text");
                    DataObjectImpl.SetValue<string>(this, TextProperty, value, null, ref _text);
                }
            }
        }
        
        public Color Background {
            get { 
                if (!_background.HasValue) return GetDefaultBackground(); 
                return _background.Value;
            }
            set {
                if (_background != value) { 
                    DataObjectImpl.SetValue<System.Nullable<Color>>(this, BackgroundProperty, value, null, ref _background);
                }
            }
        }
        
        public Color BorderColor {
            get { 
                if (!_borderColor.HasValue) return GetDefaultBorderColor(); 
                return _borderColor.Value;
            }
            set {
                if (_borderColor != value) { 
                    DataObjectImpl.SetValue<System.Nullable<Color>>(this, BorderColorProperty, value, null, ref _borderColor);
                }
            }
        }
        
        public Thickness BorderThickness {
            get { 
                if (!_borderThickness.HasValue) return GetDefaultBorderThickness(); 
                return _borderThickness.Value;
            }
            set {
                if (_borderThickness != value) { 
                    DataObjectImpl.SetValue<System.Nullable<Thickness>>(this, BorderThicknessProperty, value, null, ref _borderThickness);
                }
            }
        }
        
        public Thickness Padding {
            get { 
                if (!_padding.HasValue) return GetDefaultPadding(); 
                return _padding.Value;
            }
            set {
                if (_padding != value) { 
                    DataObjectImpl.SetValue<System.Nullable<Thickness>>(this, PaddingProperty, value, null, ref _padding);
                }
            }
        }
        
        public Color Foreground {
            get { 
                if (!_foreground.HasValue) return GetDefaultForeground(); 
                return _foreground.Value;
            }
            set {
                if (_foreground != value) { 
                    DataObjectImpl.SetValue<System.Nullable<Color>>(this, ForegroundProperty, value, null, ref _foreground);
                }
            }
        }
        
        public string FontFamily {
            get { 
                return _fontFamily;
            }
            set {
                if (_fontFamily != value) {
                    DataObjectImpl.ValidateStringValue(value, "FontFamily");
                    DataObjectImpl.SetValue<string>(this, FontFamilyProperty, value, null, ref _fontFamily);
                }
            }
        }
        
        public Infragistics.Reports.Measure FontSize {
            get { 
                if (!_fontSize.HasValue) return GetDefaultFontSize(); 
                return _fontSize.Value;
            }
            set {
                if (_fontSize != value) { 
                    DataObjectImpl.SetValue<System.Nullable<Measure>>(this, FontSizeProperty, value, null, ref _fontSize);
                }
            }
        }
        
        public Infragistics.Reports.FontStyle FontStyle {
            get { 
                if (!_fontStyle.HasValue) return GetDefaultFontStyle(); 
                return _fontStyle.Value;
            }
            set {
                if (_fontStyle != value) { 
                    DataObjectImpl.SetValue<System.Nullable<Infragistics.Reports.FontStyle>>(this, FontStyleProperty, value, null, ref _fontStyle);
                }
            }
        }
        
        public Infragistics.Reports.FontWeight FontWeight {
            get { 
                if (!_fontWeight.HasValue) return GetDefaultFontWeight(); 
                return _fontWeight.Value;
            }
            set {
                if (_fontWeight != value) { 
                    DataObjectImpl.SetValue<System.Nullable<Infragistics.Reports.FontWeight>>(this, FontWeightProperty, value, null, ref _fontWeight);
                }
            }
        }
        
        public Infragistics.Reports.TextDecoration TextDecoration {
            get { 
                if (!_textDecoration.HasValue) return GetDefaultTextDecoration(); 
                return _textDecoration.Value;
            }
            set {
                if (_textDecoration != value) { 
                    DataObjectImpl.SetValue<System.Nullable<Infragistics.Reports.TextDecoration>>(this, TextDecorationProperty, value, null, ref _textDecoration);
                }
            }
        }
        
        public Infragistics.Reports.VerticalAlign VerticalTextAlignment {
            get { 
                return _verticalTextAlignment;
            }
            set {
                if (_verticalTextAlignment != value) { 
                    DataObjectImpl.SetValue<Infragistics.Reports.VerticalAlign>(this, VerticalTextAlignmentProperty, value, null, ref _verticalTextAlignment);
                }
            }
        }
        
        public Infragistics.Reports.TextAlign HorizontalTextAlignment {
            get { 
                if (!_horizontalTextAlignment.HasValue) return GetDefaultHorizontalTextAlignment(); 
                return _horizontalTextAlignment.Value;
            }
            set {
                if (_horizontalTextAlignment != value) { 
                    DataObjectImpl.SetValue<System.Nullable<Infragistics.Reports.TextAlign>>(this, HorizontalTextAlignmentProperty, value, null, ref _horizontalTextAlignment);
                }
            }
        }
        
        public Infragistics.Reports.Label RelatedLabel {
            get { 
                return _relatedLabel;
            }
            set {
                if (_relatedLabel != value) { 
                    DataObjectImpl.SetDataObjectValue<Infragistics.Reports.Label>(this, RelatedLabelProperty, value, null, ref _relatedLabel);
                }
            }
        }
    }
}
