using System;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Serialization;




namespace Infragistics.Reports {
	using System.CodeDom.Compiler;

	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class Image : ReportItem {

		private string _mimeType;
		private ImageSizing _sizing;
		private Thickness _borderThickness;
		private Color _borderColor;
		private Color _background;
		private Thickness _padding;
		private string _imageName;
		private string _imageUrl;



        /// <summary>
        /// Sets the image name binding.
        /// </summary>
        /// <param name="bindingExpression">The binding expression.</param>
        internal void SetImageNameBinding(string bindingExpression)
        {
            this.Bindings.RemoveWhere(b => b.Target.Equals(Instance.Image.ImageBytesProperty.Name) || b.Target.Equals(ImageNameProperty.Name) || b.Target.Equals(ImageUrlProperty.Name));
            if (bindingExpression != null && bindingExpression.Trim().StartsWith("="))
            {
                this.AddBinding(bindingExpression, Instance.Image.ImageBytesProperty.Name);
            }
            this.ImageName = bindingExpression;
            this.ImageUrl = string.Empty;
        }

        internal void SetImageUrlBinding(string bindingExpression)
        {
            this.Bindings.RemoveWhere(b => b.Target.Equals(Instance.Image.ImageBytesProperty.Name) || b.Target.Equals(ImageNameProperty.Name) || b.Target.Equals(ImageUrlProperty.Name));
            if (bindingExpression != null && bindingExpression.Trim().StartsWith("="))
            {
                this.AddBinding(bindingExpression, ImageUrlProperty.Name);
            }

            this.ImageUrl = bindingExpression;
            this.ImageName = string.Empty;
        }

        private void OnInitialized()
        {
            this.ImageUrl = string.Empty;
            this.ImageName = string.Empty;
            this.Background = new Color("LightGray");
            this.BorderColor = new Color("Gray");
            this.Sizing = ImageSizing.FitProportional;
            this.Padding = MeasureHelper.Normalize(this.Padding, MetricCategory.ThicknessMetric);
            this.BorderThickness = MeasureHelper.Normalize(this.BorderThickness, MetricCategory.ThicknessMetric);
        }

        private void AddBinding(string bindingExpression, string newTarget)
        {
            Binding b = new Binding
            {
                Mode = BindingMode.OnlyOnce,
                Source = bindingExpression,
                Target = newTarget
            };
            this.Bindings.Add(b);
        }

        public Image()
		{
			Initialize();

            OnInitialized();
		}

        private static void LoadTypeMembers( DataType type, DataCollection<DataMember> collection ) {
			collection.Capacity = 8;
			collection.Add(MimeTypeProperty);
			collection.Add(SizingProperty);
			collection.Add(BorderThicknessProperty);
			collection.Add(BorderColorProperty);
			collection.Add(BackgroundProperty);
			collection.Add(PaddingProperty);
			collection.Add(ImageNameProperty);
			collection.Add(ImageUrlProperty);
		}

		public static readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "Image", DataTypeKind.Object, typeof(Image), typeof(ReportItem), null, delegate( DataType t ) {
		return new Image();
	}, LoadTypeMembers, null);

        public override DataType GetDataType() {
			return DataTypeInstance;
		}


		protected override void WriteValues( IDataPropertyWriter writer ) {
			writer.WriteString(MimeTypeProperty, this._mimeType);
			writer.WriteEnum(SizingProperty, (int)this._sizing, ImageSizingDataType.Instance.Flags);
			writer.WriteObject(BorderThicknessProperty, this._borderThickness);
			writer.WriteObject(BorderColorProperty, this._borderColor);
			writer.WriteObject(BackgroundProperty, this._background);
			writer.WriteObject(PaddingProperty, this._padding);
			writer.WriteString(ImageNameProperty, this._imageName);
			writer.WriteString(ImageUrlProperty, this._imageUrl);
			base.WriteValues(writer);
		}


        protected override object GetValue( DataProperty prop, bool createDefaultInstance ) {
			switch ( prop.Name.Length ) {
				case 6:  {
					if ( prop == SizingProperty ) {
						return this.Sizing;
					}
				}
				break;
				case 7:  {
					if ( prop == PaddingProperty ) {
						return this.Padding;
					}
				}
				break;
				case 8:  {
					if ( prop == MimeTypeProperty ) {
						return this.MimeType;
					}
					if ( prop == ImageUrlProperty ) {
						return this.ImageUrl;
					}
				}
				break;
				case 9:  {
					if ( prop == ImageNameProperty ) {
						return this.ImageName;
					}
				}
				break;
				case 10:  {
					if ( prop == BackgroundProperty ) {
						return this.Background;
					}
				}
				break;
				case 11:  {
					if ( prop == BorderColorProperty ) {
						return this.BorderColor;
					}
				}
				break;
				case 15:  {
					if ( prop == BorderThicknessProperty ) {
						return this.BorderThickness;
					}
				}
				break;
			}
			return base.GetValue(prop, createDefaultInstance);
		}


		protected override void SetValue( DataProperty prop, object value ) {
			switch ( prop.Name.Length ) {
				case 6:  {
					if ( prop == SizingProperty ) {
						this.Sizing = (ImageSizing)value;
						return;
					}
				}
				break;
				case 7:  {
					if ( prop == PaddingProperty ) {
						this.Padding = (Thickness)value;
						return;
					}
				}
				break;
				case 8:  {
					if ( prop == MimeTypeProperty ) {
						this.MimeType = (string)value;
						return;
					}
					if ( prop == ImageUrlProperty ) {
						this.ImageUrl = (string)value;
						return;
					}
				}
				break;
				case 9:  {
					if ( prop == ImageNameProperty ) {
						this.ImageName = (string)value;
						return;
					}
				}
				break;
				case 10:  {
					if ( prop == BackgroundProperty ) {
						this.Background = (Color)value;
						return;
					}
				}
				break;
				case 11:  {
					if ( prop == BorderColorProperty ) {
						this.BorderColor = (Color)value;
						return;
					}
				}
				break;
				case 15:  {
					if ( prop == BorderThicknessProperty ) {
						this.BorderThickness = (Thickness)value;
						return;
					}
				}
				break;
			}
			base.SetValue(prop, value);
		}

        private void Initialize()
        {
            this.MimeType = string.Empty;
            this.BorderThickness = Constants.DefaultBorderThickness;
            this.ImageName = string.Empty;
            this.ImageUrl = string.Empty;
        }


		public string MimeType {
			get {
				return this._mimeType;
			}
			set {
				if ( this._mimeType != value ) {
					DataObjectImpl.ValidateStringValue( value, "MimeType" );

					DataObjectImpl.SetValue(this, MimeTypeProperty, value, null, ref this._mimeType);
				}
			}
		}

		public ImageSizing Sizing {
			get {
				return this._sizing;
			}
			set {
				if ( this._sizing != value ) {
			

					DataObjectImpl.SetValue(this, SizingProperty, value, null, ref this._sizing);
				}
			}
		}

	
		[ModelPropertyValidator(typeof(NotNegativeThicknessValidator))]
		public Thickness BorderThickness {
			get {
				return this._borderThickness;
			}
			set {
				if ( this._borderThickness != value ) {
		
					

					DataObjectImpl.SetValue(this, BorderThicknessProperty, value, null, ref this._borderThickness);
				}
			}
		}

	
		[ModelPropertyValidator(typeof(ColorValidator))]
		public Color BorderColor {
			get {
				return this._borderColor;
			}
			set {
				if ( this._borderColor != value ) {
		
					

					DataObjectImpl.SetValue(this, BorderColorProperty, value, null, ref this._borderColor);
				}
			}
		}

	
		[ModelPropertyValidator(typeof(ColorValidator))]
		public Color Background {
			get {
				return this._background;
			}
			set {
				if ( this._background != value ) {
		
					

					DataObjectImpl.SetValue(this, BackgroundProperty, value, null, ref this._background);
				}
			}
		}

	
		[ModelPropertyValidator(typeof(NotNegativeThicknessValidator))]
		public Thickness Padding {
			get {
				return this._padding;
			}
			set {
				if ( this._padding != value ) {
		
					

					DataObjectImpl.SetValue(this, PaddingProperty, value, null, ref this._padding);
				}
			}
		}

		public string ImageName {
			get {
				return this._imageName;
			}
			set {
				if ( this._imageName != value ) {
					DataObjectImpl.ValidateStringValue( value, "ImageName" );

					DataObjectImpl.SetValue(this, ImageNameProperty, value, null, ref this._imageName);
				}
			}
		}

		public string ImageUrl {
			get {
				return this._imageUrl;
			}
			set {
				if ( this._imageUrl != value ) {
					DataObjectImpl.ValidateStringValue( value, "ImageUrl" );

					DataObjectImpl.SetValue(this, ImageUrlProperty, value, null, ref this._imageUrl);
				}
			}
		}

		public static readonly DataProperty MimeTypeProperty = DataProperty.Create(DataTypeInstance, "MimeType", typeof(string), string.Empty);
		public static readonly DataProperty SizingProperty = DataProperty.Create(DataTypeInstance, "Sizing", ImageSizingDataType.Instance, (int)0);
		public static readonly DataProperty BorderThicknessProperty = DataProperty.Create(DataTypeInstance, "BorderThickness", ThicknessDataType.Instance, Constants.DefaultBorderThickness);
		public static readonly DataProperty BorderColorProperty = DataProperty.Create(DataTypeInstance, "BorderColor", ColorDataType.Instance, new Color());
		public static readonly DataProperty BackgroundProperty = DataProperty.Create(DataTypeInstance, "Background", ColorDataType.Instance, new Color());
		public static readonly DataProperty PaddingProperty = DataProperty.Create(DataTypeInstance, "Padding", ThicknessDataType.Instance, new Thickness());
		public static readonly DataProperty ImageNameProperty = DataProperty.Create(DataTypeInstance, "ImageName", typeof(string), string.Empty);
		public static readonly DataProperty ImageUrlProperty = DataProperty.Create(DataTypeInstance, "ImageUrl", typeof(string), string.Empty);
	
	}

}
