namespace Infragistics.Reports
{
    using Infragistics.Models.Data;
    using Infragistics.Models.Data.Serialization;
    using System;
    using System.Diagnostics.CodeAnalysis;


    /// <summary>
    /// Represents a label item in the report layout.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute( "Infragistics.Models.Data.Language", "1.0.0.0" )]
    internal class Label : ReportItem, IBordered, ILocalizableItem
    {
        private readonly Color _defaultBackground = new Color( "Transparent" );
        private readonly Color _defaultForeground = new Color( "Black" );

        private Language _language;
        private CalendarType _calendar;
        private string _text;
        private string _textFormat;
        private Color? _background;
        private Color? _foreground;
        private string _fontFamily;
        private Measure _fontSize;
        private FontStyle _fontStyle;
        private FontWeight _fontWeight;
        private TextDecoration _textDecoration;
        private VerticalAlign _verticalTextAlignment;
        private TextAlign _horizontalTextAlignment;
        private Thickness _borderThickness;
        private Color _borderColor;
        private Thickness _padding;
        private bool _repeatBorderAndPaddingOnEveryPage;


        public Label()
        {
            this.Initialize();
            this.OnInitialized();
        }


        private void OnInitialized()
        {
            this.Width = new Measure( double.NaN, MeasureHelper.DefaultUnit( MetricCategory.ItemBoundsMetric ) );
            this.Height = new Measure( double.NaN, MeasureHelper.DefaultUnit( MetricCategory.ItemBoundsMetric ) );
            this.FontSize = MeasureHelper.Normalize( this.FontSize, MetricCategory.FontSizeMetric );
            this.FontFamily = SR.LabelDefaultFontFamily;
            this.BorderColor = new Color( "Black" );


            this.BorderThickness = new Thickness( new Measure( 0.0, MeasureHelper.DefaultUnit( MetricCategory.ThicknessMetric ) ) );
            this.Padding = new Thickness( new Measure( 0.0, MeasureHelper.DefaultUnit( MetricCategory.ThicknessMetric ) ) );
        }


        private Color GetDefaultBackground()
        {
            return _defaultBackground;
        }


        private Color GetDefaultForeground()
        {
            return _defaultForeground;
        }


        private void OnBackgroundPropertyChanged( Color? oldValue, Color? newValue )
        {
            if ( !newValue.HasValue || newValue.Value.Value == string.Empty )
                Reset( BackgroundProperty );
        }


        private void OnForegroundPropertyChanged( Color? oldValue, Color? newValue )
        {
            if ( !newValue.HasValue || newValue.Value.Value == string.Empty )
                Reset( ForegroundProperty );
        }

        #region Type Info

        /// <summary>
        /// Type object describing the data structure associated with <see cref="Label"/> instances.
        /// </summary>
        public static readonly DataType DataTypeInstance =
            new DataType( "Infragistics.Reports", "Label", DataTypeKind.Class, typeof( Label ), typeof( ReportItem ), null,
            ( t ) => new Label(),
            LoadTypeMembers, null );

        /// <summary>
        /// Model property defining the <see cref="Language"/> member of <see cref="Label"/> instances.
        /// </summary>
        public static readonly DataProperty LanguageProperty =
            DataProperty.Create( DataTypeInstance, "Language", LanguageDataType.Instance, default( Language ), DataPropertyFlags.None );

        /// <summary>
        /// Model property defining the <see cref="Calendar"/> member of <see cref="Label"/> instances.
        /// </summary>
        public static readonly DataProperty CalendarProperty =
            DataProperty.Create( DataTypeInstance, "Calendar", CalendarTypeDataType.Instance, 0, DataPropertyFlags.None );

        /// <summary>
        /// Model property defining the <see cref="Text"/> member of <see cref="Label"/> instances.
        /// </summary>
        public static readonly DataProperty TextProperty =
            DataProperty.Create( DataTypeInstance, "Text", typeof( string ), string.Empty, DataPropertyFlags.None );

        /// <summary>
        /// Model property defining the <see cref="TextFormat"/> member of <see cref="Label"/> instances.
        /// </summary>
        public static readonly DataProperty TextFormatProperty =
            DataProperty.Create( DataTypeInstance, "TextFormat", typeof( string ), string.Empty, DataPropertyFlags.None );

        /// <summary>
        /// Model property defining the <see cref="Background"/> member of <see cref="Label"/> instances.
        /// </summary>
        public static readonly DataProperty BackgroundProperty =
            DataProperty.Create( DataTypeInstance, "Background", ColorDataType.Instance, default( Color ), DataPropertyFlags.OverrideInheritability );

        /// <summary>
        /// Model property defining the <see cref="Foreground"/> member of <see cref="Label"/> instances.
        /// </summary>
        public static readonly DataProperty ForegroundProperty =
            DataProperty.Create( DataTypeInstance, "Foreground", ColorDataType.Instance, default( Color ), DataPropertyFlags.OverrideInheritability );

        /// <summary>
        /// Model property defining the <see cref="FontFamily"/> member of <see cref="Label"/> instances.
        /// </summary>
        public static readonly DataProperty FontFamilyProperty =
            DataProperty.Create( DataTypeInstance, "FontFamily", typeof( string ), string.Empty, DataPropertyFlags.None );

        /// <summary>
        /// Model property defining the <see cref="FontSize"/> member of <see cref="Label"/> instances.
        /// </summary>
        public static readonly DataProperty FontSizeProperty =
            DataProperty.Create( DataTypeInstance, "FontSize", MeasureDataType.Instance, Constants.DefaultFontSize, DataPropertyFlags.None );

        /// <summary>
        /// Model property defining the <see cref="FontStyle"/> member of <see cref="Label"/> instances.
        /// </summary>
        public static readonly DataProperty FontStyleProperty =
            DataProperty.Create( DataTypeInstance, "FontStyle", FontStyleDataType.Instance, FontStyle.Normal, DataPropertyFlags.None );

        /// <summary>
        /// Model property defining the <see cref="FontWeight"/> member of <see cref="Label"/> instances.
        /// </summary>
        public static readonly DataProperty FontWeightProperty =
            DataProperty.Create( DataTypeInstance, "FontWeight", FontWeightDataType.Instance, FontWeight.Normal, DataPropertyFlags.None );

        /// <summary>
        /// Model property defining the <see cref="TextDecoration"/> member of <see cref="Label"/> instances.
        /// </summary>
        public static readonly DataProperty TextDecorationProperty =
            DataProperty.Create( DataTypeInstance, "TextDecoration", TextDecorationDataType.Instance, TextDecoration.None, DataPropertyFlags.None );

        /// <summary>
        /// Model property defining the <see cref="VerticalTextAlignment"/> member of <see cref="Label"/> instances.
        /// </summary>
        public static readonly DataProperty VerticalTextAlignmentProperty =
            DataProperty.Create( DataTypeInstance, "VerticalTextAlignment", VerticalAlignDataType.Instance, VerticalAlign.Top, DataPropertyFlags.None );

        /// <summary>
        /// Model property defining the <see cref="HorizontalTextAlignment"/> member of <see cref="Label"/> instances.
        /// </summary>
        public static readonly DataProperty HorizontalTextAlignmentProperty =
            DataProperty.Create( DataTypeInstance, "HorizontalTextAlignment", TextAlignDataType.Instance, TextAlign.Left, DataPropertyFlags.None );

        /// <summary>
        /// Model property defining the <see cref="BorderThickness"/> member of <see cref="Label"/> instances.
        /// </summary>
        public static readonly DataProperty BorderThicknessProperty =
            DataProperty.Create( DataTypeInstance, "BorderThickness", ThicknessDataType.Instance, default( Thickness ), DataPropertyFlags.None );

        /// <summary>
        /// Model property defining the <see cref="BorderColor"/> member of <see cref="Label"/> instances.
        /// </summary>
        public static readonly DataProperty BorderColorProperty =
            DataProperty.Create( DataTypeInstance, "BorderColor", ColorDataType.Instance, default( Color ), DataPropertyFlags.None );

        /// <summary>
        /// Model property defining the <see cref="Padding"/> member of <see cref="Label"/> instances.
        /// </summary>
        public static readonly DataProperty PaddingProperty =
            DataProperty.Create( DataTypeInstance, "Padding", ThicknessDataType.Instance, default( Thickness ), DataPropertyFlags.None );

        /// <summary>
        /// Model property defining the <see cref="RepeatBorderAndPaddingOnEveryPage"/> member of <see cref="Label"/> instances.
        /// </summary>
        public static readonly DataProperty RepeatBorderAndPaddingOnEveryPageProperty =
            DataProperty.Create( DataTypeInstance, "RepeatBorderAndPaddingOnEveryPage", typeof( bool ), false, DataPropertyFlags.None );

        private static void LoadTypeMembers( DataType type, DataCollection<DataMember> collection )
        {
            collection.Capacity = 17;

            collection.Add( LanguageProperty );
            collection.Add( CalendarProperty );
            collection.Add( TextProperty );
            collection.Add( TextFormatProperty );
            collection.Add( BackgroundProperty );
            collection.Add( ForegroundProperty );
            collection.Add( FontFamilyProperty );
            collection.Add( FontSizeProperty );
            collection.Add( FontStyleProperty );
            collection.Add( FontWeightProperty );
            collection.Add( TextDecorationProperty );
            collection.Add( VerticalTextAlignmentProperty );
            collection.Add( HorizontalTextAlignmentProperty );
            collection.Add( BorderThicknessProperty );
            collection.Add( BorderColorProperty );
            collection.Add( PaddingProperty );
            collection.Add( RepeatBorderAndPaddingOnEveryPageProperty );
        }
        #endregion


        public override DataType GetDataType()
        {
            return DataTypeInstance;
        }


        protected override object GetValue( DataProperty prop, bool createDefaultInstance )
        {
            switch ( prop.Name.Length )
            {
            case 4:
                if ( prop == TextProperty )
                    return this.Text;
                break;

            case 7:
                if ( prop == PaddingProperty )
                    return this.Padding;
                break;

            case 8:
                if ( prop == LanguageProperty )
                    return this.Language;
                else if( prop == CalendarProperty )
                    return this.Calendar;
                else if ( prop == FontSizeProperty )
                    return this.FontSize;
                break;

            case 9:
                if ( prop == FontStyleProperty )
                    return this.FontStyle;
                break;

            case 10:
                if ( prop == TextFormatProperty )
                    return this.TextFormat;
                else if ( prop == BackgroundProperty )
                    return this.Background;
                else if ( prop == ForegroundProperty )
                    return this.Foreground;
                else if ( prop == FontFamilyProperty )
                    return this.FontFamily;
                else if ( prop == FontWeightProperty )
                    return this.FontWeight;
                break;

            case 11:
                if ( prop == BorderColorProperty )
                    return this.BorderColor;
                break;

            case 14:
                if ( prop == TextDecorationProperty )
                    return this.TextDecoration;
                break;

            case 15:
                if ( prop == BorderThicknessProperty )
                    return this.BorderThickness;
                break;

            case 21:
                if ( prop == VerticalTextAlignmentProperty )
                    return this.VerticalTextAlignment;
                break;

            case 23:
                if ( prop == HorizontalTextAlignmentProperty )
                    return this.HorizontalTextAlignment;
                break;

            case 33:
                if ( prop == RepeatBorderAndPaddingOnEveryPageProperty )
                    return this.RepeatBorderAndPaddingOnEveryPage;
                break;
            }

            return base.GetValue( prop, createDefaultInstance );
        }


        protected override void SetValue( DataProperty prop, object value )
        {
            switch ( prop.Name.Length )
            {
            case 4:
                if ( prop == TextProperty )
                {
                    this.Text = (string)value;
                    return;
                }
                break;

            case 7:
                if ( prop == PaddingProperty )
                {
                    this.Padding = (Thickness)value;
                    return;
                }
                break;

            case 8:
                if ( prop == LanguageProperty )
                {
                    this.Language = (Language)value;
                    return;
                }
                else if ( prop == CalendarProperty )
                {
                    this.Calendar = (CalendarType)value;
                    return;
                }
                else if ( prop == FontSizeProperty )
                {
                    this.FontSize = (Measure)value;
                    return;
                }
                break;

            case 9:
                if ( prop == FontStyleProperty )
                {
                    this.FontStyle = (FontStyle)value;
                    return;
                }
                break;

            case 10:
                if ( prop == TextFormatProperty )
                {
                    this.TextFormat = (string)value;
                    return;
                }
                else if ( prop == BackgroundProperty )
                {
                    if ( value == null )
                        DataObjectImpl.Reset( prop, this, ref _background );
                    else
                        this.Background = (Color)value;
                    return;
                }
                else if ( prop == ForegroundProperty )
                {
                    if ( value == null )
                        DataObjectImpl.Reset( prop, this, ref _foreground );
                    else
                        this.Foreground = (Color)value;
                    return;
                }
                else if ( prop == FontFamilyProperty )
                {
                    this.FontFamily = (string)value;
                    return;
                }
                else if ( prop == FontWeightProperty )
                {
                    this.FontWeight = (FontWeight)value;
                    return;
                }
                break;

            case 11:
                if ( prop == BorderColorProperty )
                {
                    this.BorderColor = (Color)value;
                    return;
                }
                break;

            case 14:
                if ( prop == TextDecorationProperty )
                {
                    this.TextDecoration = (TextDecoration)value;
                    return;
                }
                break;

            case 15:
                if ( prop == BorderThicknessProperty )
                {
                    this.BorderThickness = (Thickness)value;
                    return;
                }
                break;

            case 21:
                if ( prop == VerticalTextAlignmentProperty )
                {
                    this.VerticalTextAlignment = (VerticalAlign)value;
                    return;
                }
                break;

            case 23:
                if ( prop == HorizontalTextAlignmentProperty )
                {
                    this.HorizontalTextAlignment = (TextAlign)value;
                    return;
                }
                break;


            case 33:
                if ( prop == RepeatBorderAndPaddingOnEveryPageProperty )
                {
                    this.RepeatBorderAndPaddingOnEveryPage = (bool)value;
                    return;
                }
                break;
            }

            base.SetValue( prop, value );
        }


        protected override void WriteValues( IDataPropertyWriter writer )
        {
            writer.WriteObject( LanguageProperty, _language );
            writer.WriteEnum( CalendarProperty, (int)_calendar, CalendarTypeDataType.Instance.Flags );
            writer.WriteString( TextProperty, _text );
            writer.WriteString( TextFormatProperty, _textFormat );
            if( _background.HasValue )
                writer.WriteObject( BackgroundProperty, _background.Value );
            if( _foreground.HasValue )
                writer.WriteObject( ForegroundProperty, _foreground.Value );
            writer.WriteString( FontFamilyProperty, _fontFamily );
            writer.WriteObject( FontSizeProperty, _fontSize );
            writer.WriteEnum( FontStyleProperty, (int)_fontStyle, FontStyleDataType.Instance.Flags );
            writer.WriteEnum( FontWeightProperty, (int)_fontWeight, FontWeightDataType.Instance.Flags );
            writer.WriteEnum( TextDecorationProperty, (int)_textDecoration, TextDecorationDataType.Instance.Flags );
            writer.WriteEnum( VerticalTextAlignmentProperty, (int)_verticalTextAlignment, VerticalAlignDataType.Instance.Flags );
            writer.WriteEnum( HorizontalTextAlignmentProperty, (int)_horizontalTextAlignment, TextAlignDataType.Instance.Flags );
            writer.WriteObject( BorderThicknessProperty, _borderThickness );
            writer.WriteObject( BorderColorProperty, _borderColor );
            writer.WriteObject( PaddingProperty, _padding );
            writer.WriteBool( RepeatBorderAndPaddingOnEveryPageProperty, _repeatBorderAndPaddingOnEveryPage );
            base.WriteValues( writer );
        }

        protected override void Reset( DataProperty prop )
        {
            switch( prop.Name.Length )
            {
            case 10:
                if( prop == BackgroundProperty )
                    DataObjectImpl.Reset( prop, this, ref _background );
                else if( prop == ForegroundProperty )
                    DataObjectImpl.Reset( prop, this, ref _foreground );
                else
                    base.Reset( prop );
                break;
            default:
                base.Reset( prop );
                break;
            }
        }

        protected override bool HasDefaultValue( DataProperty prop )
        {
            switch( prop.Name.Length )
            {
            case 10:
                if( prop == BackgroundProperty )
                    return !_background.HasValue;
                if( prop == ForegroundProperty )
                    return !_foreground.HasValue;
                return base.HasDefaultValue( prop );
            default:
                return base.HasDefaultValue( prop );
            }
        }


        private void Initialize()
        {
            this.Text = string.Empty;
            this.TextFormat = string.Empty;
            this.FontFamily = string.Empty;
            this.FontSize = Constants.DefaultFontSize;
            this.FontStyle = FontStyle.Normal;
            this.FontWeight = FontWeight.Normal;
            this.TextDecoration = TextDecoration.None;
            this.VerticalTextAlignment = VerticalAlign.Top;
            this.HorizontalTextAlignment = TextAlign.Left;
        }


        #region Properties

        /// <summary>
        /// Gets or sets the language of the label.
        /// </summary>
        public Language Language 
        {
            get { return _language; }
            set
            {
                if( _language != value )
                    DataObjectImpl.SetValue( this, LanguageProperty, value, null, ref _language );
            }
        }

        /// <summary>
        /// Gets or sets the calendar type of the label.
        /// </summary>
        public CalendarType Calendar 
        {
            get { return _calendar; }
            set 
            {
                if( _calendar != value )
                    DataObjectImpl.SetValue( this, CalendarProperty, value, null, ref _calendar );
            }
        }

        /// <summary>
        /// Gets or sets the text of the label.
        /// </summary>
        [FormatProperty( "TextFormat" )]
        public string Text 
        {
            get { return _text; }
            set
            {
                if( _text != value )
                {
                    DataObjectImpl.ValidateStringValue( value, "Text" );
                    DataObjectImpl.SetValue( this, TextProperty, value, null, ref _text );
                }
            }
        }

        /// <summary>
        /// Gets or sets the text that contains one or more custom format item placeholders 
        /// that allows arguments to be added.
        /// </summary>
        public string TextFormat 
        {
            get { return _textFormat; }
            set
            {
                if( _textFormat != value )
                {
                    DataObjectImpl.ValidateStringValue( value, "TextFormat" );
                    DataObjectImpl.SetValue( this, TextFormatProperty, value, null, ref _textFormat );
                }
            }
        }

        /// <summary>
        /// Gets or sets the label background color.
        /// </summary>
        [ModelPropertyValidator( typeof( ColorValidator ) )]
        public Color Background
        {
            get
            {
                if( _background.HasValue )
                    return _background.Value;
                return GetDefaultBackground();
            }
            set 
            {
                Color? nv = _background;
                if( !nv.HasValue || nv.GetValueOrDefault() != value )
                    DataObjectImpl.SetValue( this, BackgroundProperty, (Color?)value, OnBackgroundPropertyChanged, ref _background );
            }
        }

        /// <summary>
        /// Gets or sets the label foreground color.
        /// </summary>
        [ModelPropertyValidator( typeof( ColorValidator ) )]
        public Color Foreground
        {
            get
            {
                if( _foreground.HasValue )
                    return _foreground.Value;
                return GetDefaultForeground();
            }
            set 
            {
                Color? nv = _foreground;
                if( !nv.HasValue || nv.GetValueOrDefault() != value )
                    DataObjectImpl.SetValue( this, ForegroundProperty, (Color?)value, OnForegroundPropertyChanged, ref _foreground );
            }
        }

        /// <summary>
        /// Gets or sets the font family.
        /// </summary>
        public string FontFamily 
        {
            get { return _fontFamily; }
            set
            {
                if( _fontFamily != value )
                {
                    DataObjectImpl.ValidateStringValue( value, "FontFamily" );
                    DataObjectImpl.SetValue( this, FontFamilyProperty, value, null, ref _fontFamily );
                }
            }
        }

        /// <summary>
        /// Gets or sets the font size.
        /// </summary>
        [ModelPropertyValidator( typeof( PositiveMeasureValidator ) )]
        public Measure FontSize 
        {
            get { return _fontSize; }
            set
            {
                if( _fontSize != value )
                    DataObjectImpl.SetValue( this, FontSizeProperty, value, null, ref _fontSize );
            }
        }

        /// <summary>
        /// Gets or sets the font style.
        /// </summary>
        public FontStyle FontStyle 
        {
            get { return _fontStyle; }
            set 
            {
                if( _fontStyle != value )
                    DataObjectImpl.SetValue( this, FontStyleProperty, value, null, ref _fontStyle );
            }
        }

        /// <summary>
        /// Gets or sets the font weight.
        /// </summary>
        public FontWeight FontWeight 
        {
            get { return _fontWeight; }
            set 
            {
                if( _fontWeight != value )
                    DataObjectImpl.SetValue( this, FontWeightProperty, value, null, ref _fontWeight );
            }
        }

        /// <summary>
        /// Gets or sets the text decoration.
        /// </summary>
        public TextDecoration TextDecoration 
        {
            get { return _textDecoration; }
            set 
            {
                if( _textDecoration != value )
                    DataObjectImpl.SetValue( this, TextDecorationProperty, value, null, ref _textDecoration );
            }
        }

        /// <summary>
        /// Gets or sets the vertical text alignment.
        /// </summary>
        public VerticalAlign VerticalTextAlignment 
        {
            get { return _verticalTextAlignment; }
            set 
            {
                if( _verticalTextAlignment != value )
                    DataObjectImpl.SetValue( this, VerticalTextAlignmentProperty, value, null, ref _verticalTextAlignment );
            }
        }

        /// <summary>
        /// Gets or sets the horizontal text alignment.
        /// </summary>
        public TextAlign HorizontalTextAlignment 
        {
            get { return _horizontalTextAlignment; }
            set 
            {
                if( _horizontalTextAlignment != value )
                    DataObjectImpl.SetValue( this, HorizontalTextAlignmentProperty, value, null, ref _horizontalTextAlignment );
            }
        }

        /// <summary>
        /// Gets or sets the items border line thickness in the report document.
        /// </summary>
        [ModelPropertyValidator( typeof( NotNegativeThicknessValidator ) )]
        public Thickness BorderThickness 
        {
            get { return _borderThickness; }
            set 
            {
                if( _borderThickness != value )
                    DataObjectImpl.SetValue( this, BorderThicknessProperty, value, null, ref _borderThickness );
            }
        }

        /// <summary>
        /// Gets or sets the items border line color in the report document.
        /// </summary>
        [ModelPropertyValidator( typeof( ColorValidator ) )]
        public Color BorderColor 
        {
            get { return _borderColor; }
            set 
            {
                if( _borderColor != value )
                    DataObjectImpl.SetValue( this, BorderColorProperty, value, null, ref _borderColor );
            }
        }

        /// <summary>
        /// Gets or sets the items padding in the context of its parent in the report document.
        /// </summary>
        [ModelPropertyValidator( typeof( NotNegativeThicknessValidator ) )]
        public Thickness Padding 
        {
            get { return _padding; }
            set 
            {
                if( _padding != value )
                    DataObjectImpl.SetValue( this, PaddingProperty, value, null, ref _padding );
            }
        }

        /// <summary>
        /// Describes whether border and padding are repeated on every page or not.
        /// </summary>
        public bool RepeatBorderAndPaddingOnEveryPage 
        {
            get { return _repeatBorderAndPaddingOnEveryPage; }
            set 
            {
                if( _repeatBorderAndPaddingOnEveryPage != value )
                    DataObjectImpl.SetValue( this, RepeatBorderAndPaddingOnEveryPageProperty, value, null, ref _repeatBorderAndPaddingOnEveryPage );
            }
        }
        #endregion 
    }
}
