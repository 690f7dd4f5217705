namespace Infragistics.Reports
{
	using System;
	using System.Windows;
	using System.Linq;
	using System.ComponentModel.DataAnnotations;
	using System.Diagnostics.CodeAnalysis;
	using System.Xml.Serialization;
	using System.CodeDom.Compiler;
	using Infragistics.Models.Data;
	using Infragistics.Models.Data.Serialization;
	using DataObject = Infragistics.Models.Data.DataObject;
	using DataType = Infragistics.Models.Data.DataType;
	
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class SectionBase: SectionElement, IHierarchyResolver
	{
		private bool _marginsConfigured = false;

		public static readonly DataType DataTypeInstance = new DataType(
			"Infragistics.Reports", 
			"SectionBase", 
			DataTypeKind.Class, 
			typeof(Infragistics.Reports.SectionBase),
			typeof(SectionElement),
			null,
			(_type) => { return new SectionBase(); }, 
			LoadTypeMembers, 
			null);

		public static readonly DataProperty BackgroundProperty = DataProperty.Create(
				DataTypeInstance, 
				"Background", 
				ColorDataType.Instance, 
				default(Color));

		public static readonly DataProperty LeftMarginProperty = DataProperty.Create(
				DataTypeInstance, 
				"LeftMargin", 
				MeasureDataType.Instance, 
				default(Measure), 
				DataPropertyFlags.IsNotSerializable);

		public static readonly DataProperty RightMarginProperty = DataProperty.Create(
				DataTypeInstance, 
				"RightMargin", 
				MeasureDataType.Instance, 
				default(Measure), 
				DataPropertyFlags.IsNotSerializable);

		public static readonly DataProperty PageContentBackgroundProperty = DataProperty.Create(
				DataTypeInstance, 
				"PageContentBackground", 
				ColorDataType.Instance, 
				default(Color), 
				DataPropertyFlags.IsNotSerializable);

		public static readonly DataProperty InsertPageBreakBeforeProperty = DataProperty.Create(
				DataTypeInstance, 
				"InsertPageBreakBefore", 
				typeof(bool), 
				false);

		public static readonly DataProperty InsertPageBreakAfterProperty = DataProperty.Create(
				DataTypeInstance, 
				"InsertPageBreakAfter", 
				typeof(bool), 
				false);

		private Color _background;
		private Measure _leftMargin;
		private Measure _rightMargin;
		private Color _pageContentBackground;
		private bool _insertPageBreakBefore;
		private bool _insertPageBreakAfter;

		public override void ConfigureMargins(Report report)
		{
			if (!_marginsConfigured)
			{
				this.LeftMargin = report.PageSettings.Margin.Left;
				this.RightMargin = report.PageSettings.Margin.Right;
				report.PageSettings.PropertyChanged += OnPageSettingsChanged;
				report.PageSettings.Margin.PropertyChanged += OnMarginChanged;
				_marginsConfigured = true;
			}
		}

		public bool RepeatOnEveryPage
		{
			get
			{
				return SectionScope.GetRepeatOnEveryPage(this);
			}
			set
			{
				SectionScope.SetRepeatOnEveryPage(this, value);
			}
		}
		public IHierarchy GetHierarchyParentFor(ModelItem item)
		{
			if (this.Children.Contains(item))
			{
				return this;
			}
			return null;
		}

		protected override void SetParent(DataObject parent, DataProperty property)
		{
			base.SetParent(parent, property);
			var report = Utilities.GetReport((ReportItem)parent);
			if (report != null)
			{
				ConfigureMargins(report);
			}
		}
		private void OnInitialized()
		{
			this.Background = new Color("White"); 
		}

		private void OnPageSettingsChanged(object sender, DataPropertyChangedEventArgs e)
		{
			if (e.Property == PageSettings.MarginProperty)
			{
				var oldMargin = ((Margin)e.OldValue);
				oldMargin.PropertyChanged -= OnMarginChanged;
				var newMargin = ((Margin)e.NewValue);
				newMargin.PropertyChanged += OnMarginChanged;
				this.LeftMargin = newMargin.Left;
				this.RightMargin = newMargin.Right;
			}
			if (e.Property == PageSettings.ContentBackgroundProperty)
			{
				this.PageContentBackground = ((Color)e.NewValue);
			}
		}
		
		private void OnMarginChanged(object sender, DataPropertyChangedEventArgs e)
		{
			if (e.Property == Margin.LeftProperty)
			{
				this.LeftMargin = (Measure)e.NewValue;
			}
			if (e.Property == Margin.RightProperty)
			{
				this.RightMargin = (Measure)e.NewValue;
			}
		}

		public SectionBase() 
		{ 
			this.OnInitialized();
		}
		private static void LoadTypeMembers(DataType type, DataCollection<Infragistics.Models.Data.DataMember> collection)
		{
			collection.Capacity = 6;
			collection.Add(BackgroundProperty);
			collection.Add(LeftMarginProperty);
			collection.Add(RightMarginProperty);
			collection.Add(PageContentBackgroundProperty);
			collection.Add(InsertPageBreakBeforeProperty);
			collection.Add(InsertPageBreakAfterProperty);
		}
		public override DataType GetDataType() 
		{ 
			return DataTypeInstance; 
		}
		protected override void WriteValues(IDataPropertyWriter writer)
		{
			writer.WriteObject(BackgroundProperty, _background); 
			writer.WriteObject(LeftMarginProperty, _leftMargin); 
			writer.WriteObject(RightMarginProperty, _rightMargin); 
			writer.WriteObject(PageContentBackgroundProperty, _pageContentBackground); 
			writer.WriteBool(InsertPageBreakBeforeProperty, _insertPageBreakBefore);
			writer.WriteBool(InsertPageBreakAfterProperty, _insertPageBreakAfter); 
			base.WriteValues(writer);
		}
		protected override object GetValue(DataProperty prop, bool createDefaultInstance)
		{
			switch(prop.Name.Length)
			{
				case 10: 
					if(prop == BackgroundProperty)
					{
						return this.Background; 
					}
					if(prop == LeftMarginProperty)
					{
						return this.LeftMargin; 
					}
				break;
				case 11: 
					if(prop == RightMarginProperty)
					{
						return this.RightMargin; 
					}
				break;
				case 20: 
					if(prop == InsertPageBreakAfterProperty)
					{
						return this.InsertPageBreakAfter; 
					}
				break;
				case 21: 
					if(prop == PageContentBackgroundProperty)
					{
						return this.PageContentBackground; 
					}
					if(prop == InsertPageBreakBeforeProperty)
					{
						return this.InsertPageBreakBefore; 
					}
				break;
			}
			return base.GetValue(prop, createDefaultInstance);
		}
		protected override void SetValue(DataProperty prop, object value)
		{
			switch(prop.Name.Length)
			{
				case 10: 
					if(prop == BackgroundProperty)
					{
						this.Background = (Color)value; return; 
					}
					if(prop == LeftMarginProperty)
					{
						this.LeftMargin = (Measure)value; return; 
					}
				break;
				case 11: 
					if(prop == RightMarginProperty)
					{
						this.RightMargin = (Measure)value; return; 
					}
				break;
				case 20: 
					if(prop == InsertPageBreakAfterProperty)
					{
						this.InsertPageBreakAfter = (bool)value; return; 
					}
				break;
				case 21: 
					if(prop == PageContentBackgroundProperty)
					{
						this.PageContentBackground = (Color)value; return; 
					}
					if(prop == InsertPageBreakBeforeProperty)
					{
						this.InsertPageBreakBefore = (bool)value; return; 
					}
				break;
			}
			base.SetValue(prop, value);
		}
		[ModelPropertyValidator(typeof(Infragistics.Reports.ColorValidator))]
		public Color Background 
		{ 
			get 
			{ 
				return _background; 
			} 
			set 
			{ 
				if (_background != value) 
				{ 
					DataObjectImpl.SetValue(this, BackgroundProperty, value, null, ref _background); 
				} 
			} 
		}
		public Measure LeftMargin 
		{ 
			get 
			{ 
				return _leftMargin; 
			} 
			set 
			{ 
				if (_leftMargin != value) 
				{ 
					DataObjectImpl.SetValue(this, LeftMarginProperty, value, null, ref _leftMargin); 
				} 
			} 
		}
		public Measure RightMargin 
		{ 
			get 
			{ 
				return _rightMargin; 
			} 
			set 
			{ 
				if (_rightMargin != value) 
				{ 
					DataObjectImpl.SetValue(this, RightMarginProperty, value, null, ref _rightMargin); 
				} 
			} 
		}
		public Color PageContentBackground 
		{ 
			get 
			{ 
				return _pageContentBackground; 
			} 
			set 
			{ 
				if (_pageContentBackground != value) 
				{ 
					DataObjectImpl.SetValue(this, PageContentBackgroundProperty, value, null, ref _pageContentBackground); 
				} 
			} 
		}
		
		/// <summary>
        /// Gets or sets whether the current section should be new content should be insered on a new page before this section. 
        /// </summary>
        public bool InsertPageBreakBefore 
        { 
        	get 
        	{ 
        		return _insertPageBreakBefore; 
        	} 
			set 
			{ 
				if (_insertPageBreakBefore != value) 
				{ 
					DataObjectImpl.SetValue(this, InsertPageBreakBeforeProperty, value, null, ref _insertPageBreakBefore); 
				} 
			} 
        }
        
		/// <summary>
        /// Gets or sets whether the current section should be new content should be insered on a new page after this section. 
        /// </summary>
        public bool InsertPageBreakAfter 
        { 
        	get 
        	{ 
        		return _insertPageBreakAfter; 
        	} 
			set 
			{ 
				if (_insertPageBreakAfter != value) 
				{ 
					DataObjectImpl.SetValue(this, InsertPageBreakAfterProperty, value, null, ref _insertPageBreakAfter); 
				} 
			} 
        }
	}
}
