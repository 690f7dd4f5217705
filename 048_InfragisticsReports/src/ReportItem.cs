using System.Collections.Generic;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Serialization;
using System.Windows;


namespace Infragistics.Reports
{
	/// <summary>
	/// Encapsulates a single graphical element (i.e.: Image, Text Box...) on the report.
	/// </summary>
	[System.ComponentModel.TypeConverter( typeof( ExpandableObjectGeneralConverter ) )]
	[System.CodeDom.Compiler.GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal abstract class ReportItem : ModelItem, ILocatableElement, IBindable
	{
		/// <summary>
		/// Update pending item list
		/// </summary>
		public void AddPendingItem( ReportItem reportItem )
		{
			_pendingItemsToBeProcessed.Add(reportItem);
		}
		
		/// <summary>
		/// Shared pending list of item for latter processing (DetailSection assimilation)
		/// </summary>
		private readonly IList<ReportItem> _pendingItemsToBeProcessed = new List<ReportItem>();

		public IList<ReportItem> GetPendingItems
		{
			get { return _pendingItemsToBeProcessed; }
		}

		#region DefinitionRect In Pixels

		private bool _definitionRectComputed;
		private Rect _definitionRect;


        /// <summary>
		/// Item bounds in pixels as defined by reportMargins and ReportItem.Position property
		/// </summary>
		public virtual Rect DefinitionRect
		{
			get
			{
				if( !_definitionRectComputed )
				{
					_definitionRect = new Rect( Left.InPixels, Top.InPixels, Width.InPixels, Height.InPixels );
					_definitionRectComputed = true;
				}
				return _definitionRect;
			}
		}
		#endregion

        /// <summary>
        /// Modifies the width of the item.
        /// </summary>
        /// <param name="newWidth">width in pixels.</param>
        public virtual void ModifyWidth(double newWidth)
        {
            var measure = new Measure(newWidth, Unit.Pixels);
            this.Width = measure.ConvertTo(this.Width.Unit);
        }

        /// <summary>
        /// Modifies the Height of the item.
        /// </summary>
        /// <param name="newHeight">Height in pixels.</param>
        public virtual void ModifyHeight(double newHeight)
        {
            var measure = new Measure(newHeight, Unit.Pixels);
            this.Height = measure.ConvertTo(this.Height.Unit);
        }

		/// <summary>
		/// Exposes the ability to update the dependencies and notify the property dependent properties.
		/// </summary>
		public void UpdatePropertyDependencies( string propertyName )
		{
			UpdateDependencies( propertyName );
		}

		/// <summary>
		/// Called when the Width property has changed.
		/// </summary>
		protected virtual void ReportItemWidthChanged( Measure oldValue, Measure newValue )
		{
		}

		/// <summary>
		/// Called when the Height property has changed.
		/// </summary>
		protected virtual void ReportItemHeightChanged( Measure oldValue, Measure newValue )
		{
		}

		private static void LoadTypeMembers( DataType type, DataCollection<DataMember> collection )
		{
			collection.Capacity = 14;
			collection.Add( NameProperty );
			collection.Add( ToolTipProperty );
			collection.Add( CustomPropertiesProperty );
			collection.Add( DataElementNameProperty );
			collection.Add( VisibleProperty );
			collection.Add( CanGrowProperty );
			collection.Add( KeepTogetherProperty );
			collection.Add( LeftProperty );
			collection.Add( TopProperty );
			collection.Add( ZIndexProperty );
			collection.Add( WidthProperty );
			collection.Add( HeightProperty );
			collection.Add( BindingsProperty );
			collection.Add( ValidationStateProperty );
		}

		public ReportItem()
		{
			this.Initialize();
			this.OnInitialized();
		}

		public override DataType GetDataType()
		{
			return DataTypeInstance;
		}

		protected override void WriteValues( IDataPropertyWriter writer )
		{
			writer.WriteString( NameProperty, _name );
			writer.WriteString( ToolTipProperty, _toolTip );
            if ((object)_customProperties != null)
                writer.WriteDataObject( CustomPropertiesProperty, _customProperties );
			writer.WriteString( DataElementNameProperty, _dataElementName );
			writer.WriteBool( VisibleProperty, _visible );
			writer.WriteBool( CanGrowProperty, _canGrow );
			writer.WriteBool( KeepTogetherProperty, _keepTogether );
			writer.WriteObject( LeftProperty, _left );
			writer.WriteObject( TopProperty, _top );
			writer.WriteInt( ZIndexProperty, _zIndex );
			writer.WriteObject( WidthProperty, _width );
			writer.WriteObject( HeightProperty, _height );
            if ((object)_bindings != null)
                writer.WriteDataObject( BindingsProperty, _bindings );
			writer.WriteDataObject( ValidationStateProperty, _validationState );
			base.WriteValues( writer );
		}

		protected override object GetValue( DataProperty prop, bool createDefaultInstance )
		{
			switch( prop.Name.Length )
			{
				case 3:
					if( prop == TopProperty )
						return Top;
					break;
				case 4:
					if( prop == NameProperty )
						return Name;
					if( prop == LeftProperty )
						return Left;
					break;
				case 5:
					if( prop == WidthProperty )
						return Width;
					break;
				case 6:
					if( prop == ZIndexProperty )
						return ZIndex;
					if( prop == HeightProperty )
						return Height;
					break;
				case 7:
					if( prop == ToolTipProperty )
						return ToolTip;
					if( prop == VisibleProperty )
						return Visible;
					if( prop == CanGrowProperty )
						return CanGrow;
					break;
				case 8:
					if( prop == BindingsProperty )
						return Bindings;
					break;
				case 12:
					if( prop == KeepTogetherProperty )
						return KeepTogether;
					break;
				case 15:
					if( prop == DataElementNameProperty )
						return DataElementName;
					if( prop == ValidationStateProperty )
						return ValidationState;
					break;
				case 16:
					if( prop == CustomPropertiesProperty )
						return CustomProperties;
					break;
			}
			return base.GetValue(prop, createDefaultInstance);
		}

		protected override void SetValue( DataProperty prop, object value )
		{
			switch( prop.Name.Length )
			{
				case 3:
					if( prop == TopProperty )
					{
						Top = (Measure) value;
						return;
					}
					break;
				case 4:
					if( prop == NameProperty )
					{
						Name = (string) value;
						return;
					}
					if( prop == LeftProperty )
					{
						Left = (Measure) value;
						return;
					}
					break;
				case 5:
					if( prop == WidthProperty )
					{
						Width = (Measure) value;
						return;
					}
					break;
				case 6:
					if( prop == ZIndexProperty )
					{
						ZIndex = (int) value;
						return;
					}
					if( prop == HeightProperty )
					{
						Height = (Measure) value;
						return;
					}
					break;
				case 7:
					if( prop == ToolTipProperty )
					{
						ToolTip = (string) value;
						return;
					}
					if( prop == VisibleProperty )
					{
						Visible = (bool) value;
						return;
					}
					if( prop == CanGrowProperty )
					{
						CanGrow = (bool) value;
						return;
					}
					break;
				case 8:
					if( prop == BindingsProperty )
						DataObjectImpl.ThrowCannotSetCollectionProperty( "Bindings" );
					break;
				case 12:
					if( prop == KeepTogetherProperty )
					{
						KeepTogether = (bool) value;
						return;
					}
					break;
				case 15:
					if( prop == DataElementNameProperty )
					{
						DataElementName = (string) value;
						return;
					}
					if( prop == ValidationStateProperty )
					{
						ValidationState = (ValidationState) value;
						return;
					}
					break;
				case 16:
					if( prop == CustomPropertiesProperty )
						DataObjectImpl.ThrowCannotSetCollectionProperty( "CustomProperties" );
					break;
			}
			base.SetValue(prop, value);
		}

		#region Properties

		public static readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "ReportItem", DataTypeKind.Regular, typeof(ReportItem), typeof(ModelItem), null, DataObjectImpl.ThrowCreateInstanceNotSupported, LoadTypeMembers, null);

		public static readonly DataProperty NameProperty = DataProperty.Create(DataTypeInstance, "Name", typeof(string), string.Empty, DataPropertyFlags.None);

		public static readonly DataProperty ToolTipProperty = DataProperty.Create(DataTypeInstance, "ToolTip", typeof(string), string.Empty, DataPropertyFlags.None);

		public static readonly DataProperty CustomPropertiesProperty = DataProperty.Create(DataTypeInstance, "CustomProperties", typeof(DataCollection<CustomProperty>), null, DataPropertyFlags.None);

		public static readonly DataProperty DataElementNameProperty = DataProperty.Create(DataTypeInstance, "DataElementName", typeof(string), string.Empty, DataPropertyFlags.None);

		public static readonly DataProperty VisibleProperty = DataProperty.Create(DataTypeInstance, "Visible", typeof(bool), true, DataPropertyFlags.None);

		public static readonly DataProperty CanGrowProperty = DataProperty.Create(DataTypeInstance, "CanGrow", typeof(bool), true, DataPropertyFlags.None);

		public static readonly DataProperty KeepTogetherProperty = DataProperty.Create(DataTypeInstance, "KeepTogether", typeof(bool), true, DataPropertyFlags.None);

		public static readonly DataProperty LeftProperty = DataProperty.Create(DataTypeInstance, "Left", MeasureDataType.Instance, default( Measure), DataPropertyFlags.None);

		public static readonly DataProperty TopProperty = DataProperty.Create(DataTypeInstance, "Top", MeasureDataType.Instance, default( Measure), DataPropertyFlags.None);

		public static readonly DataProperty ZIndexProperty = DataProperty.Create(DataTypeInstance, "ZIndex", typeof(int), 0, DataPropertyFlags.None);

		public static readonly DataProperty WidthProperty = DataProperty.Create(DataTypeInstance, "Width", MeasureDataType.Instance, default( Measure), DataPropertyFlags.None);

		public static readonly DataProperty HeightProperty = DataProperty.Create(DataTypeInstance, "Height", MeasureDataType.Instance, default( Measure), DataPropertyFlags.None);

		public static readonly DataProperty BindingsProperty = DataProperty.Create(DataTypeInstance, "Bindings", typeof(DataCollection<Binding>), null, DataPropertyFlags.None);

		public static readonly DataProperty ValidationStateProperty = DataProperty.Create(DataTypeInstance, "ValidationState", typeof(ValidationState), null, DataPropertyFlags.ReadonlyProperty);

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				if (_name != value)
				{
					DataObjectImpl.ValidateStringValue(value, "Name");
					DataObjectImpl.SetValue(this, NameProperty, value, null, ref _name);
				}
			}
		}
		private string _name;

		public string ToolTip
		{
			get
			{
				return _toolTip;
			}
			set
			{
				if (_toolTip != value)
				{
					DataObjectImpl.ValidateStringValue(value, "ToolTip");
					DataObjectImpl.SetValue(this, ToolTipProperty, value, null, ref _toolTip);
				}
			}
		}
		private string _toolTip;

		public DataCollection<CustomProperty> CustomProperties
		{
			get
			{
				if (_customProperties == null)
				{
					_customProperties = new DataCollection<CustomProperty>(this, CustomPropertiesProperty);
					DataObjectImpl.NotifyCollectionCreated(this, CustomPropertiesProperty, _customProperties);
				}
				return _customProperties;
			}
		}
		private DataCollection<CustomProperty> _customProperties;

		public string DataElementName
		{
			get
			{
				return _dataElementName;
			}
			set
			{
				if (_dataElementName != value)
				{
					DataObjectImpl.ValidateStringValue(value, "DataElementName");
					DataObjectImpl.SetValue(this, DataElementNameProperty, value, null, ref _dataElementName);
				}
			}
		}
		private string _dataElementName;

		public bool Visible
		{
			get
			{
				return _visible;
			}
			set
			{
				if (_visible != value)
				{
					DataObjectImpl.SetValue(this, VisibleProperty, value, null, ref _visible);
				}
			}
		}
		private bool _visible;

		public bool CanGrow
		{
			get
			{
				return _canGrow;
			}
			set
			{
				if (_canGrow != value)
				{
					DataObjectImpl.SetValue(this, CanGrowProperty, value, null, ref _canGrow);
				}
			}
		}
		private bool _canGrow;

		public bool KeepTogether
		{
			get
			{
				return _keepTogether;
			}
			set
			{
				if (_keepTogether != value)
				{
					DataObjectImpl.SetValue(this, KeepTogetherProperty, value, null, ref _keepTogether);
				}
			}
		}
		private bool _keepTogether;

		public Measure Left
		{
			get
			{
				return _left;
			}
			set
			{
				if (_left != value)
				{
					DataObjectImpl.SetValue(this, LeftProperty, value, null, ref _left);
				}
			}
		}
		private Measure _left;

		public Measure Top
		{
			get
			{
				return _top;
			}
			set
			{
				if (_top != value)
				{
					DataObjectImpl.SetValue(this, TopProperty, value, null, ref _top);
				}
			}
		}
		private Measure _top;

		public int ZIndex
		{
			get
			{
				return _zIndex;
			}
			set
			{
				if (_zIndex != value)
				{
					DataObjectImpl.SetValue(this, ZIndexProperty, value, null, ref _zIndex);
				}
			}
		}
		private int _zIndex;

		[ModelPropertyValidator(typeof(PositiveMeasureValidator))]
		public Measure Width
		{
			get
			{
				return _width;
			}
			set
			{
				if (_width != value)
				{
					DataObjectImpl.SetValue(this, WidthProperty, value, OnWidthPropertyChanged, ref _width);
				}
			}
		}
		private Measure _width;

		[ModelPropertyValidator(typeof(PositiveMeasureValidator))]
		public Measure Height
		{
			get
			{
				return _height;
			}
			set
			{
				if (_height != value)
				{
					DataObjectImpl.SetValue(this, HeightProperty, value, OnHeightPropertyChanged, ref _height);
				}
			}
		}
		private Measure _height;

		public DataCollection<Binding> Bindings
		{
			get
			{
				if (_bindings == null)
				{
					_bindings = new DataCollection<Binding>(this, BindingsProperty);
					DataObjectImpl.NotifyCollectionCreated(this, BindingsProperty, _bindings);
				}
				return _bindings;
			}
		}
		private DataCollection<Binding> _bindings;

		public ValidationState ValidationState
		{
			get
			{
				return _validationState;
			}
			set
			{
				if ((object)_validationState != (object)value)
				{
					DataObjectImpl.SetDataObjectValue(this, ValidationStateProperty, value, null, ref _validationState);
				}
			}
		}
		private ValidationState _validationState;


		
		#endregion
		
		private void Initialize()
		{
			 this.Name = string.Empty;
			 this.ToolTip = string.Empty;
			 this.DataElementName = string.Empty;
			 this.Visible = true;
			 this.CanGrow = true;
			 this.KeepTogether = true;
		}

		private void OnInitialized()
		{
			 this.Top = new Measure(0, MeasureHelper.DefaultUnit(MetricCategory.ItemBoundsMetric));
			 this.Left = new Measure(0, MeasureHelper.DefaultUnit(MetricCategory.ItemBoundsMetric));
		}

		private void OnWidthPropertyChanged( Measure oldValue, Measure newValue )
		{
			ReportItemWidthChanged( oldValue, newValue );
		}

		private void OnHeightPropertyChanged( Measure oldValue, Measure newValue )
		{
			ReportItemHeightChanged( oldValue, newValue );
		}
	}
}
