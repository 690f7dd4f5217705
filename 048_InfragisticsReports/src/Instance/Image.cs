namespace Infragistics.Reports.Instance {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Schema;
    using System.CodeDom.Compiler;
    using Infragistics.Models.Data;
    using Infragistics.Models.Data.Serialization;

    [GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal class Image : ReportItem {

        #region Static Members
        #region Members

        public static readonly DataType DataTypeInstance = new DataType(@"Infragistics.Reports.Instance", @"Image", DataTypeKind.Dependent,
					typeof(Image),
					typeof(ReportItem),
					null,
					t => new Image(),
					LoadTypeMembers);

		#endregion // Members

        #region Member Properties

				/// <summary>Identifies the <see cref="MimeType"/> dependency property.</summary>
				public static readonly DataProperty MimeTypeProperty = DataProperty.Create(DataTypeInstance,
						@"MimeType", typeof(string), string.Empty, DataPropertyFlags.None);


				/// <summary>Identifies the <see cref="ImageName"/> dependency property.</summary>
				public static readonly DataProperty ImageNameProperty = DataProperty.Create(DataTypeInstance,
						@"ImageName", typeof(string), string.Empty, DataPropertyFlags.None);


				/// <summary>Identifies the <see cref="ImageUrl"/> dependency property.</summary>
				public static readonly DataProperty ImageUrlProperty = DataProperty.Create(DataTypeInstance,
						@"ImageUrl", typeof(string), string.Empty, DataPropertyFlags.None);


				/// <summary>Identifies the <see cref="ImageBytes"/> dependency property.</summary>
				public static readonly DataProperty ImageBytesProperty = DataProperty.Create(DataTypeInstance,
						@"ImageBytes", typeof(byte[]), 
                        null, DataPropertyFlags.None);


				/// <summary>Identifies the <see cref="Background"/> dependency property.</summary>
				public static readonly DataProperty BackgroundProperty = DataProperty.Create(DataTypeInstance,
						@"Background", ColorDataType.Instance, default(Color), DataPropertyFlags.Nullable);


				/// <summary>Identifies the <see cref="BorderColor"/> dependency property.</summary>
				public static readonly DataProperty BorderColorProperty = DataProperty.Create(DataTypeInstance,
						@"BorderColor", ColorDataType.Instance, default(Color), DataPropertyFlags.Nullable);


				/// <summary>Identifies the <see cref="BorderThickness"/> dependency property.</summary>
				public static readonly DataProperty BorderThicknessProperty = DataProperty.Create(DataTypeInstance,
						@"BorderThickness", ThicknessDataType.Instance, default(Thickness), DataPropertyFlags.Nullable);


				/// <summary>Identifies the <see cref="Padding"/> dependency property.</summary>
				public static readonly DataProperty PaddingProperty = DataProperty.Create(DataTypeInstance,
						@"Padding", ThicknessDataType.Instance, default(Thickness), DataPropertyFlags.Nullable);


				/// <summary>Identifies the <see cref="Sizing"/> dependency property.</summary>
				public static readonly DataProperty SizingProperty = DataProperty.Create(DataTypeInstance,
						@"Sizing", ImageSizingDataType.Instance, (int)default(ImageSizing), DataPropertyFlags.Nullable);


				/// <summary>Identifies the <see cref="RelatedImage"/> dependency property.</summary>
				public static readonly DataProperty RelatedImageProperty = DataProperty.Create(DataTypeInstance,
						@"RelatedImage", typeof(global::Infragistics.Reports.Image), 
                        null, DataPropertyFlags.NonSerializeable&~DataPropertyFlags.Settable);


        #endregion // Member Properties

        #region Methods
        #endregion // Methods
        
        #region OnTypeInitialization
        #endregion // OnTypeInitialization
        #endregion // Static Members

        #region Private/Internal Members
        #region Fields

		private string _mimeType;
		private string _imageName;
		private string _imageUrl;
		private byte[] _imageBytes;
		private Color? _background;
		private Color? _borderColor;
		private Thickness? _borderThickness;
		private Thickness? _padding;
		private ImageSizing? _sizing;
		private global::Infragistics.Reports.Image _relatedImage;

        #endregion // Fields

        #region Properties
        #endregion // Properties

        #region Methods

		private Color GetDefaultBackground()
		{
			return this.RelatedImage.Background;
		} 

		private Color GetDefaultBorderColor()
		{
			return this.RelatedImage.BorderColor;
		} 

		private Thickness GetDefaultBorderThickness()
		{
			return this.RelatedImage.BorderThickness;
		} 

		private Thickness GetDefaultPadding()
		{
			return this.RelatedImage.Padding;
		} 

		private ImageSizing GetDefaultSizing()
		{
			return this.RelatedImage.Sizing;
		} 

        #endregion // Methods
        #endregion // Private/Internal Members

        #region Methods

		public Image()
		{
			Initialize();
		}

		#region Static
        #pragma warning disable 414,1998
        [SuppressMessage(@"Microsoft.Performance", @"CA1801", Justification = @"Dependent on build target specified.")]
		private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
		{
			collection.Capacity = 10;
			collection.Add(MimeTypeProperty);
			collection.Add(ImageNameProperty);
			collection.Add(ImageUrlProperty);
			collection.Add(ImageBytesProperty);
			collection.Add(BackgroundProperty);
			collection.Add(BorderColorProperty);
			collection.Add(BorderThicknessProperty);
			collection.Add(PaddingProperty);
			collection.Add(SizingProperty);
			collection.Add(RelatedImageProperty);
			
		}
        #pragma warning restore 414,1998
		#endregion // Static

        #region Instance

        #region GetDataType

		public override DataType GetDataType()
		{
			return DataTypeInstance;
		}

		#endregion // GetDataType

		#region WriteValues

		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteString(MimeTypeProperty, this._mimeType);
			writer.WriteString(ImageNameProperty, this._imageName);
			writer.WriteString(ImageUrlProperty, this._imageUrl);
			writer.WriteObject(ImageBytesProperty, this._imageBytes);
			if (this._background.HasValue)
				writer.WriteObject(BackgroundProperty, this._background.Value);

			if (this._borderColor.HasValue)
				writer.WriteObject(BorderColorProperty, this._borderColor.Value);

			if (this._borderThickness.HasValue)
				writer.WriteObject(BorderThicknessProperty, this._borderThickness.Value);

			if (this._padding.HasValue)
				writer.WriteObject(PaddingProperty, this._padding.Value);

			if (this._sizing.HasValue)
				writer.WriteEnum(SizingProperty, (int)this._sizing.Value, ImageSizingDataType.Instance.Flags);

			writer.WriteObject(RelatedImageProperty, this._relatedImage);
			base.WriteValues(writer);
		}

		#endregion // WriteValues

		#region GetValue

		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			switch (((DataMember)prop).Name.Length)
			{
				case 6:
				{
					if (prop == SizingProperty)
						return this.Sizing;
					
					break;
				}
				case 7:
				{
					if (prop == PaddingProperty)
						return this.Padding;
					
					break;
				}
				case 8:
				{
					if (prop == MimeTypeProperty)
						return this.MimeType;
					else if (prop == ImageUrlProperty)
						return this.ImageUrl;
					
					break;
				}
				case 9:
				{
					if (prop == ImageNameProperty)
						return this.ImageName;
					
					break;
				}
				case 10:
				{
					if (prop == ImageBytesProperty)
						return this.ImageBytes;
					else if (prop == BackgroundProperty)
						return this.Background;
					
					break;
				}
				case 11:
				{
					if (prop == BorderColorProperty)
						return this.BorderColor;
					
					break;
				}
				case 12:
				{
					if (prop == RelatedImageProperty)
						return this.RelatedImage;
					
					break;
				}
				case 15:
				{
					if (prop == BorderThicknessProperty)
						return this.BorderThickness;
					
					break;
				}
			}
			return base.GetValue(prop, createDefaultInstance);
		}
		#endregion // GetValue

		#region SetValue

		protected override void SetValue(DataProperty prop, object value)
		{
			switch (((DataMember)prop).Name.Length)
			{
				case 6:
				{
					if (prop == SizingProperty)
					{
						if (value == null)
						{
							DataObjectImpl.Reset(prop, this, ref this._sizing);
							return;
						}
						this.Sizing = (ImageSizing)value;
						return;	
					}
					
					break;
				}
				case 7:
				{
					if (prop == PaddingProperty)
					{
						if (value == null)
						{
							DataObjectImpl.Reset(prop, this, ref this._padding);
							return;
						}
						this.Padding = (Thickness)value;
						return;	
					}
					
					break;
				}
				case 8:
				{
					if (prop == MimeTypeProperty)
					{
						this.MimeType = (string)value;
						return;	
					}
					else if (prop == ImageUrlProperty)
					{
						this.ImageUrl = (string)value;
						return;	
					}
					
					break;
				}
				case 9:
				{
					if (prop == ImageNameProperty)
					{
						this.ImageName = (string)value;
						return;	
					}
					
					break;
				}
				case 10:
				{
					if (prop == ImageBytesProperty)
					{
						this.ImageBytes = (byte[])value;
						return;	
					}
					else if (prop == BackgroundProperty)
					{
						if (value == null)
						{
							DataObjectImpl.Reset(prop, this, ref this._background);
							return;
						}
						this.Background = (Color)value;
						return;	
					}
					
					break;
				}
				case 11:
				{
					if (prop == BorderColorProperty)
					{
						if (value == null)
						{
							DataObjectImpl.Reset(prop, this, ref this._borderColor);
							return;
						}
						this.BorderColor = (Color)value;
						return;	
					}
					
					break;
				}
				case 12:
				{
					if (prop == RelatedImageProperty)
					{
						this.RelatedImage = (global::Infragistics.Reports.Image)value;
						return;	
					}
					
					break;
				}
				case 15:
				{
					if (prop == BorderThicknessProperty)
					{
						if (value == null)
						{
							DataObjectImpl.Reset(prop, this, ref this._borderThickness);
							return;
						}
						this.BorderThickness = (Thickness)value;
						return;	
					}
					
					break;
				}
			}
			base.SetValue(prop, value);
		}

		#endregion // SetValue

		#region Reset

		protected override void Reset(DataProperty prop)
		{
			switch (((DataMember)prop).Name.Length)
			{
				case 6:
				{
					if (prop == SizingProperty)
					{
						DataObjectImpl.Reset(prop, this, ref this._sizing);
						return;
					}
					
					break;
				}
				case 7:
				{
					if (prop == PaddingProperty)
					{
						DataObjectImpl.Reset(prop, this, ref this._padding);
						return;
					}
					
					break;
				}
				case 10:
				{
					if (prop == BackgroundProperty)
					{
						DataObjectImpl.Reset(prop, this, ref this._background);
						return;
					}
					
					break;
				}
				case 11:
				{
					if (prop == BorderColorProperty)
					{
						DataObjectImpl.Reset(prop, this, ref this._borderColor);
						return;
					}
					
					break;
				}
				case 15:
				{
					if (prop == BorderThicknessProperty)
					{
						DataObjectImpl.Reset(prop, this, ref this._borderThickness);
						return;
					}
					
					break;
				}
			}
			base.Reset(prop);
		}

		#endregion // Reset

		#region HasDefaultValue

		protected override bool HasDefaultValue(DataProperty prop)
		{
			switch (((DataMember)prop).Name.Length)
			{
				case 6:
				{
					if (prop == SizingProperty)
						return !this._sizing.HasValue;
					
					break;
				}
				case 7:
				{
					if (prop == PaddingProperty)
						return !this._padding.HasValue;
					
					break;
				}
				case 10:
				{
					if (prop == BackgroundProperty)
						return !this._background.HasValue;
					
					break;
				}
				case 11:
				{
					if (prop == BorderColorProperty)
						return !this._borderColor.HasValue;
					
					break;
				}
				case 15:
				{
					if (prop == BorderThicknessProperty)
						return !this._borderThickness.HasValue;
					
					break;
				}
			}
			return base.HasDefaultValue(prop);
		}
		#endregion // HasDefaultValue

		#region Initialize
		private void Initialize()
		{

			this.MimeType = string.Empty;
			this.ImageName = string.Empty;
			this.ImageUrl = string.Empty;

		}
		#endregion // Initialize
		#endregion // Instance
		#endregion // Methods

		#region Properties

		public string MimeType
		{
			get { return this._mimeType; }
			set
			{
				if (this._mimeType != value)
				{
					DataObjectImpl.ValidateStringValue(value, @"MimeType");


					DataObjectImpl.SetValue(this, MimeTypeProperty, value, null, ref this._mimeType);
				}
			}
		}

		public string ImageName
		{
			get { return this._imageName; }
			set
			{
				if (this._imageName != value)
				{
					DataObjectImpl.ValidateStringValue(value, @"ImageName");


					DataObjectImpl.SetValue(this, ImageNameProperty, value, null, ref this._imageName);
				}
			}
		}

		public string ImageUrl
		{
			get { return this._imageUrl; }
			set
			{
				if (this._imageUrl != value)
				{
					DataObjectImpl.ValidateStringValue(value, @"ImageUrl");


					DataObjectImpl.SetValue(this, ImageUrlProperty, value, null, ref this._imageUrl);
				}
			}
		}

		public byte[] ImageBytes
		{
			get { return this._imageBytes; }
			set
			{
				if (this._imageBytes != value)
				{
					DataObjectImpl.SetValue(this, ImageBytesProperty, value, null, ref this._imageBytes);
				}
			}
		}

		public Color Background
		{
			get
			{
				if (!this._background.HasValue)
					return this.GetDefaultBackground();

				return this._background.Value;
			}
			set
			{
				if (!this._background.HasValue || this._background.GetValueOrDefault() != value)
				{
					DataObjectImpl.SetValue(this, BackgroundProperty, value, null, ref this._background);
				}
			}
		}

		public Color BorderColor
		{
			get
			{
				if (!this._borderColor.HasValue)
					return this.GetDefaultBorderColor();

				return this._borderColor.Value;
			}
			set
			{
				if (!this._borderColor.HasValue || this._borderColor.GetValueOrDefault() != value)
				{
					DataObjectImpl.SetValue(this, BorderColorProperty, value, null, ref this._borderColor);
				}
			}
		}

		public Thickness BorderThickness
		{
			get
			{
				if (!this._borderThickness.HasValue)
					return this.GetDefaultBorderThickness();

				return this._borderThickness.Value;
			}
			set
			{
				if (!this._borderThickness.HasValue || this._borderThickness.GetValueOrDefault() != value)
				{
					DataObjectImpl.SetValue(this, BorderThicknessProperty, value, null, ref this._borderThickness);
				}
			}
		}

		public Thickness Padding
		{
			get
			{
				if (!this._padding.HasValue)
					return this.GetDefaultPadding();

				return this._padding.Value;
			}
			set
			{
				if (!this._padding.HasValue || this._padding.GetValueOrDefault() != value)
				{
					DataObjectImpl.SetValue(this, PaddingProperty, value, null, ref this._padding);
				}
			}
		}

		public ImageSizing Sizing
		{
			get
			{
				if (!this._sizing.HasValue)
					return this.GetDefaultSizing();

				return this._sizing.Value;
			}
			set
			{
				if (this._sizing.GetValueOrDefault() != value || !this._sizing.HasValue)
				{
					DataObjectImpl.SetValue(this, SizingProperty, value, null, ref this._sizing);
				}
			}
		}

		public global::Infragistics.Reports.Image RelatedImage
		{
			get { return this._relatedImage; }
			set
			{
				if (this._relatedImage != value)
				{


					DataObjectImpl.SetValue(this, RelatedImageProperty, value, null, ref this._relatedImage);
				}
			}
		}
		#endregion // Properties

		public Image(Infragistics.Reports.Image imageDef) {
			this.RelatedImage = imageDef;

			// Apply Values from ImageDef to Instance
			this.Visible = imageDef.Visible;
			this.ImageName = imageDef.ImageName;
			this.ImageUrl = imageDef.ImageUrl;
			this.MimeType = imageDef.MimeType;
		}

		public override Infragistics.Reports.ReportItem RelatedReportItem {
			get {
				return this.RelatedImage;
			}
		}

		public override void Process( IPostProcessor visitor ) {
			visitor.PostProcessReportItem(this);
		}

		public override double MinHeight {
			get {
				return this.BorderThickness.Top.InPixels + this.BorderThickness.Bottom.InPixels +
					this.Padding.Top.InPixels + this.Padding.Bottom.InPixels;
			}
		}

		public override ReportItem CreateNewEmptyReportItemBasedOn() {
			var result = new Image(this.RelatedImage) {
                PositionXInPx = this.PositionXInPx,
                PositionYInPx = this.PositionYInPx,
                WidthInPx = this.WidthInPx,
                HeightInPx = this.HeightInPx,
                ZIndex = this.ZIndex,
                Visible = this.Visible,
                
                Background = this.Background,
                BorderColor = this.BorderColor,
                BorderThickness = this.BorderThickness,
                Padding = this.Padding,
                Sizing = this.Sizing,
                BelongsToPageHeader = this.BelongsToPageHeader,
                BelongsToPageFooter = this.BelongsToPageFooter,
                RequiresPostProcessing = this.RequiresPostProcessing,
                IsSearchable = this.IsSearchable,
                SplittedItem = this.SplittedItem,
                Continuation = this.Continuation,
                MimeType = this.MimeType,
                ImageName = this.ImageName,
                ImageUrl = this.ImageUrl,
                ImageBytes = this.ImageBytes,
			};

			return result;
		}

		internal bool HasImageSet {
			get {
				return (!string.IsNullOrEmpty(this.ImageUrl) || !string.IsNullOrEmpty(this.ImageName) || this.ImageBytes != null);
			}
		}
	}
}
