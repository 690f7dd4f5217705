using System;
namespace Infragistics.Reports
{
    [System.CodeDom.Compiler.GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal class PaperSize : Infragistics.Models.Data.DataObject
    {
        #region Methods
        public PaperSize Clone()
        {
            PaperSize paper = new PaperSize
            {
                Name = this.Name,
                Width = this.Width,
                Height = this.Height
            };

            return paper;
        }

        public PaperSize Convert(Unit unit)
        {
            PaperSize paper = new PaperSize
            {
                Name = this.Name,
                Width = this.Width.ConvertTo(unit),
                Height = this.Height.ConvertTo(unit)
            };
            return paper;
        }

        internal bool EqualsTolerance(PaperSize paper)
        {
            return Utilities.MeasurePaperEqualsTolerance(this.Width, this.Height, paper.Width, paper.Height);
        }

        #endregion

        private void OnInitialized()
        {
            this.Width = MeasureHelper.Normalize(this.Width, MetricCategory.PaperSizeMetric);
            this.Height = MeasureHelper.Normalize(this.Height, MetricCategory.PaperSizeMetric);
        }

        public PaperSize()
        {
            Initialize();
            OnInitialized();
        }
        #region Statics
        public static readonly Infragistics.Models.Data.DataType DataTypeInstance = new Infragistics.Models.Data.DataType("Infragistics.Reports", "PaperSize", Infragistics.Models.Data.DataTypeKind.Concrete, typeof(PaperSize), typeof(Infragistics.Models.Data.DataObject), null, delegate(Infragistics.Models.Data.DataType t) { return new PaperSize(); }, LoadTypeMembers, null);
        public static readonly Infragistics.Models.Data.DataProperty WidthProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "Width", MeasureDataType.Instance, default(Measure), Infragistics.Models.Data.DataPropertyFlags.None);
        public static readonly Infragistics.Models.Data.DataProperty HeightProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "Height", MeasureDataType.Instance, default(Measure), Infragistics.Models.Data.DataPropertyFlags.None);
        public static readonly Infragistics.Models.Data.DataProperty NameProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "Name", typeof(string), string.Empty, Infragistics.Models.Data.DataPropertyFlags.AllowsEmptyString);
        #endregion
        // structure members
        [System.CodeDom.Compiler.GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
        #region DataObject members
        private static void LoadTypeMembers(Infragistics.Models.Data.DataType type, Infragistics.Models.Data.DataCollection<Infragistics.Models.Data.DataMember> collection)
        {
            collection.Capacity = 3;
            collection.Add(WidthProperty);
            collection.Add(HeightProperty);
            collection.Add(NameProperty);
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
            writer.WriteObject(WidthProperty, this._width);
            writer.WriteObject(HeightProperty, this._height);
            writer.WriteString(NameProperty, this._name);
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
                case 4:
                    if (Object.ReferenceEquals(prop, NameProperty))
                        return this.Name;

                    break;
                case 5:
                    if (Object.ReferenceEquals(prop, WidthProperty))
                        return this.Width;

                    break;
                case 6:
                    if (Object.ReferenceEquals(prop, HeightProperty))
                        return this.Height;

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
                case 4:
                    if (Object.ReferenceEquals(prop, NameProperty))
                    {
                        this.Name = (string)value;
                        return;
                    }

                    break;
                case 5:
                    if (Object.ReferenceEquals(prop, WidthProperty))
                    {
                        this.Width = (Measure)value;
                        return;
                    }

                    break;
                case 6:
                    if (Object.ReferenceEquals(prop, HeightProperty))
                    {
                        this.Height = (Measure)value;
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
            this.Name = string.Empty;
        }
        #endregion 
        // instance members
        [System.CodeDom.Compiler.GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
        #region Fields
        private Measure _width;
        private Measure _height;
        private string _name;
        #endregion
        // properties
        [System.CodeDom.Compiler.GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
        #region Properties
        /// <summary>
        /// Gets/sets Width.
        /// </summary>
        public Measure Width
        {
            get { return this._width; }
            set { if (this._width != value) Infragistics.Models.Data.DataObjectImpl.SetValue<Measure>(this, WidthProperty, value, null, ref _width); }
        }
        /// <summary>
        /// Gets/sets Height.
        /// </summary>
        public Measure Height
        {
            get { return this._height; }
            set { if (this._height != value) Infragistics.Models.Data.DataObjectImpl.SetValue<Measure>(this, HeightProperty, value, null, ref _height); }
        }
        /// <summary>
        /// Gets/sets Name.
        /// </summary>
        public string Name
        {
            get { return this._name; }
            set { if (this._name != value) { Infragistics.Models.Data.DataObjectImpl.ValidateStringValue(value, "Name"); Infragistics.Models.Data.DataObjectImpl.SetValue<string>(this, NameProperty, value, null, ref _name); } }
        }
        #endregion
    }
}
