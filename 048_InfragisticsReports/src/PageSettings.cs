using System;
namespace Infragistics.Reports
{
    [System.CodeDom.Compiler.GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
    [System.ComponentModel.TypeConverter(typeof(PageSettingsConverter))]
    internal class PageSettings : Infragistics.Models.Data.DataObject
    {
        public PageSettings()
        {
            Initialize();
        }
        #region Statics
        public static readonly Color DefaultContentBackground = new Color("White");
        public static readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports", "PageSettings", Infragistics.Models.Data.DataTypeKind.Concrete, typeof(PageSettings), typeof(Infragistics.Models.Data.DataObject), null, delegate(Infragistics.Models.Data.DataType t) { return new PageSettings(); }, LoadTypeMembers, null);
        public static readonly Infragistics.Models.Data.DataProperty LandscapeProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "Landscape", typeof(bool), false, Infragistics.Models.Data.DataPropertyFlags.None);
        public static readonly Infragistics.Models.Data.DataProperty MarginProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "Margin", typeof(Margin), null, Infragistics.Models.Data.DataPropertyFlags.None);
        public static readonly Infragistics.Models.Data.DataProperty ContentBackgroundProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "ContentBackground", ColorDataType.Instance, DefaultContentBackground, Infragistics.Models.Data.DataPropertyFlags.None);
        public static readonly Infragistics.Models.Data.DataProperty PaperKindProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "PaperKind", PaperKindDataType.Instance, PaperKind.A2, Infragistics.Models.Data.DataPropertyFlags.None);
        public static readonly Infragistics.Models.Data.DataProperty PaperSizeProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "PaperSize", typeof(PaperSize), null, Infragistics.Models.Data.DataPropertyFlags.None);
        public static readonly Infragistics.Models.Data.DataProperty OrientedWidthProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "OrientedWidth", MeasureDataType.Instance, default(Measure), Infragistics.Models.Data.DataPropertyFlags.Calculated | Infragistics.Models.Data.DataPropertyFlags.Alterable | Infragistics.Models.Data.DataPropertyFlags.DirtyItemAffectsParent);
        public static readonly Infragistics.Models.Data.DataProperty OrientedHeightProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "OrientedHeight", MeasureDataType.Instance, default(Measure), Infragistics.Models.Data.DataPropertyFlags.Calculated | Infragistics.Models.Data.DataPropertyFlags.Alterable | Infragistics.Models.Data.DataPropertyFlags.DirtyItemAffectsParent);
        #endregion 
        // C# extensions
        #region Methods
        public Measure CreateOrientedWidth(bool landscape, PaperSize paperSize)
        {
            if (paperSize != null)
            {
                if (!landscape)
                    return paperSize.Width;

                return paperSize.Height;
            }
            else
                return new Measure(0, Unit.Pixels);
        }
        public Measure CreateOrientedHeight(bool landscape, PaperSize paperSize)
        {
            if (paperSize != null)
            {
                if (!landscape)
                    return paperSize.Height;

                return paperSize.Width;
            }
            else
                return new Measure(0, Unit.Pixels);
        }
        #endregion 
        // structure members
        [System.CodeDom.Compiler.GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
        #region DataObject members
        private static void LoadTypeMembers(Infragistics.Models.Data.DataType type, Infragistics.Models.Data.DataCollection<Infragistics.Models.Data.DataMember> collection)
        {
            collection.Capacity = 7;
            collection.Add(LandscapeProperty);
            collection.Add(MarginProperty);
            collection.Add(ContentBackgroundProperty);
            collection.Add(PaperKindProperty);
            collection.Add(PaperSizeProperty);
            collection.Add(OrientedWidthProperty);
            collection.Add(OrientedHeightProperty);
        }
        /// <summary>
        /// (Inherited from DataObject)
        /// * Gets the metadata for this type.
        /// </summary>
        /// <returns>DataType</returns>
        public override Infragistics.Models.Data.DataType GetDataType()
        {
            return DataTypeInstance;
        }

        /// <summary>
        /// (Inherited from DataObject)
        /// </summary>
        /// <param name="writer">IDataPropertyWriter</param>
        protected override void WriteValues(Infragistics.Models.Data.Serialization.IDataPropertyWriter writer)
        {
            writer.WriteBool(LandscapeProperty, this._landscape);
            writer.WriteDataObject(MarginProperty, this._margin);
            writer.WriteObject(ContentBackgroundProperty, this._contentBackground);
            writer.WriteEnum(PaperKindProperty, (int)this._paperKind, PaperKindDataType.Instance.Flags);
            writer.WriteDataObject(PaperSizeProperty, this._paperSize);
            base.WriteValues(writer);
        }

        /// <summary>
        /// (Inherited from DataObject)
        /// </summary>
        /// <param name="prop">DataProperty whose value is being retrieved.</param>
        /// <returns>object</returns>
        protected override object GetValue(Infragistics.Models.Data.DataProperty prop, bool createDefaultInstance)
        {
            switch (prop.Name.Length)
            {
                case 6:
                    if (Object.ReferenceEquals(prop, MarginProperty))
                        return this.Margin;

                    break;
                case 9:
                    if (Object.ReferenceEquals(prop, LandscapeProperty))
                        return this.Landscape;
                    else if (Object.ReferenceEquals(prop, PaperKindProperty))
                        return this.PaperKind;
                    else if (Object.ReferenceEquals(prop, PaperSizeProperty))
                        return this.PaperSize;

                    break;
                case 13:
                    if (Object.ReferenceEquals(prop, OrientedWidthProperty))
                        return this.OrientedWidth;

                    break;
                case 14:
                    if (Object.ReferenceEquals(prop, OrientedHeightProperty))
                        return this.OrientedHeight;

                    break;
                case 17:
                    if (Object.ReferenceEquals(prop, ContentBackgroundProperty))
                        return this.ContentBackground;

                    break;
            }
            return base.GetValue(prop, createDefaultInstance);
        }

        /// <summary>
        /// (Inherited from DataObject)
        /// </summary>
        /// <param name="prop">DataProperty whose value is being set.</param>
        /// <param name="value">DataProperty value.</param>
        protected override void SetValue(Infragistics.Models.Data.DataProperty prop, object value)
        {
            switch (prop.Name.Length)
            {
                case 6:
                    if (Object.ReferenceEquals(prop, MarginProperty))
                    {
                        this.Margin = (Margin)value;
                        return;
                    }

                    break;
                case 9:
                    if (Object.ReferenceEquals(prop, LandscapeProperty))
                    {
                        this.Landscape = (bool)value;
                        return;
                    }
                    else if (Object.ReferenceEquals(prop, PaperKindProperty))
                    {
                        this.PaperKind = (PaperKind)value;
                        return;
                    }
                    else if (Object.ReferenceEquals(prop, PaperSizeProperty))
                    {
                        this.PaperSize = (PaperSize)value;
                        return;
                    }

                    break;
                case 13:
                    if (Object.ReferenceEquals(prop, OrientedWidthProperty))
                    {   // no setter
                        Infragistics.Models.Data.DataObjectImpl.ThrowCannotSetCalculatedProperty("OrientedWidth");
                    }

                    break;
                case 14:
                    if (Object.ReferenceEquals(prop, OrientedHeightProperty))
                    {   // no setter
                        Infragistics.Models.Data.DataObjectImpl.ThrowCannotSetCalculatedProperty("OrientedHeight");
                    }

                    break;
                case 17:
                    if (Object.ReferenceEquals(prop, ContentBackgroundProperty))
                    {
                        this.ContentBackground = (Color)value;
                        return;
                    }

                    break;
            }
            base.SetValue(prop, value);
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        private void Initialize()
        {
            this.ContentBackground = DefaultContentBackground;
            _orientedWidth = new Infragistics.Models.Data.DataPropertyExpression<PageSettings, Measure>(this, OrientedWidthProperty,
                (o, e) => o.CreateOrientedWidth(e.RegisterDependency<PageSettings>(o, "Landscape").Landscape,
                    e.RegisterDependency<PageSettings>(o, "PaperSize").PaperSize));
            _orientedHeight = new Infragistics.Models.Data.DataPropertyExpression<PageSettings, Measure>(this, OrientedHeightProperty,
                (o, e) => o.CreateOrientedHeight(e.RegisterDependency<PageSettings>(o, "Landscape").Landscape,
                    e.RegisterDependency<PageSettings>(o, "PaperSize").PaperSize));
        }
        #endregion 
        // instance members
        [System.CodeDom.Compiler.GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
        #region Fields
        private bool _landscape;
        private Margin _margin;
        private Color _contentBackground;
        private PaperKind _paperKind;
        private PaperSize _paperSize;
        private Infragistics.Models.Data.DataPropertyExpression<PageSettings, Measure> _orientedWidth;
        private Infragistics.Models.Data.DataPropertyExpression<PageSettings, Measure> _orientedHeight;
        #endregion
        // properties
        [System.CodeDom.Compiler.GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
        #region Properties
        /// <summary>
        /// Gets/sets Landscape.
        /// </summary>
        public bool Landscape
        {
            get { return this._landscape; }
            set { if (this._landscape != value) Infragistics.Models.Data.DataObjectImpl.SetValue<bool>(this, LandscapeProperty, value, null, ref _landscape); }
        }
        /// <summary>
        /// Gets/sets Margin.
        /// </summary>
        public Margin Margin
        {
            get { return this._margin; }
            set { if (!Object.ReferenceEquals(this._margin, value)) Infragistics.Models.Data.DataObjectImpl.SetDataObjectValue<Margin>(this, MarginProperty, value, null, ref _margin); }
        }
        /// <summary>
        /// Gets/sets ContentBackground.
        /// </summary>
        public Color ContentBackground
        {
            get { return this._contentBackground; }
            set { if (this._contentBackground != value) Infragistics.Models.Data.DataObjectImpl.SetValue<Color>(this, ContentBackgroundProperty, value, null, ref _contentBackground); }
        }
        /// <summary>
        /// Gets/sets PaperKind.
        /// </summary>
        public PaperKind PaperKind
        {
            get { return this._paperKind; }
            set { if (this._paperKind != value) Infragistics.Models.Data.DataObjectImpl.SetValue<PaperKind>(this, PaperKindProperty, value, null, ref _paperKind); }
        }
        /// <summary>
        /// Gets/sets PaperSize.
        /// </summary>
        public PaperSize PaperSize
        {
            get { return this._paperSize; }
            set { if (!Object.ReferenceEquals(this._paperSize, value)) Infragistics.Models.Data.DataObjectImpl.SetDataObjectValue<PaperSize>(this, PaperSizeProperty, value, null, ref _paperSize); }
        }
        /// <summary>
        /// Gets OrientedWidth.
        /// </summary>
        public Measure OrientedWidth
        {
            get { return _orientedWidth.Evaluate(); }
        }
        /// <summary>
        /// Gets OrientedHeight.
        /// </summary>
        public Measure OrientedHeight
        {
            get { return _orientedHeight.Evaluate(); }
        }
        #endregion
    }
}
