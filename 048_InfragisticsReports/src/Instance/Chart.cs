using System;
using System.Collections.Generic;


using Infragistics.Models.Data;



namespace Infragistics.Reports.Instance {
	using System.CodeDom.Compiler;

	

	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class Chart : ReportItem {

		private Color? _background;
		private Infragistics.Reports.Chart _relatedChart;
		private DataCollection<ChartSeries> _chartSeries;


        public Chart( Infragistics.Reports.Chart chartDef )
        {
            this.RelatedChart = chartDef;
			this.Visible = chartDef.Visible;
		}

        public override Infragistics.Reports.ReportItem RelatedReportItem
        {
            get { return _relatedChart; }
        }

        public override ReportItem CreateNewEmptyReportItemBasedOn()
        {
            Chart chartToReturn = new Chart( this.RelatedChart )
            {
                PositionXInPx = this.PositionXInPx,
                PositionYInPx = this.PositionYInPx,
                WidthInPx = this.WidthInPx,
                HeightInPx = this.HeightInPx,
                ZIndex = this.ZIndex,
				
				Visible = this.Visible,
                Background = this.Background,

				BelongsToPageHeader = this.BelongsToPageHeader,
				BelongsToPageFooter = this.BelongsToPageFooter,
                RequiresPostProcessing = this.RequiresPostProcessing,
                IsSearchable = this.IsSearchable,
                SplittedItem = this.SplittedItem,
                Continuation = this.Continuation,
                
            };

            ReportItem.SetDataRequirementsProperties(chartToReturn, ReportItem.GetDataRequirementsProperties(this));
            ReportItem.SetDataStoreLoaderTypeString(chartToReturn, ReportItem.GetDataStoreLoaderTypeString(this));
            ReportItem.SetRequiresDeserialization(chartToReturn, ReportItem.GetRequiresDeserialization(this));

            foreach ( var item in this.ChartSeries ) {
                chartToReturn.ChartSeries.Add(item);
            }

            return chartToReturn;
        }

        public override void Process(IPostProcessor visitor)
        {
            visitor.PostProcessReportItem(this);
        }

        private Color GetDefaultBackground()
        {
            return this.RelatedChart.Background;
        }

        public Chart()
        { }

        private static void LoadTypeMembers(DataType type, DataCollection<DataMember> collection)
        {
			collection.Capacity = 3;
			collection.Add(BackgroundProperty);
			collection.Add(RelatedChartProperty);
			collection.Add(ChartSeriesProperty);
		}

        public static readonly DataType DataTypeInstance = new DataType("Infragistics.Reports.Instance", "Chart", DataTypeKind.Object, typeof(Chart), typeof(ReportItem), null, delegate( DataType t ) {
		return new Chart();
	}, LoadTypeMembers, null);

        public override DataType GetDataType() {
			return DataTypeInstance;
		}


		protected override void WriteValues(Infragistics.Models.Data.Serialization.IDataPropertyWriter writer) {
			if ( this._background != null ) {
				writer.WriteObject(BackgroundProperty, this._background.Value);
			}
			writer.WriteDataObject(RelatedChartProperty, this._relatedChart);
			if ( this._chartSeries != null ) {
				writer.WriteDataObject(ChartSeriesProperty, this._chartSeries);
			}
			base.WriteValues(writer);
		}


        protected override object GetValue( DataProperty prop, bool createDefaultInstance ) {
			switch ( prop.Name.Length ) {
				case 10:  {
					if ( prop == BackgroundProperty ) {
						return this.Background;
					}
				}
				break;
				case 11:  {
					if ( prop == ChartSeriesProperty ) {
						return this.ChartSeries;
					}
				}
				break;
				case 12:  {
					if ( prop == RelatedChartProperty ) {
						return this.RelatedChart;
					}
				}
				break;
			}
			return base.GetValue(prop, createDefaultInstance);
		}


		protected override void SetValue( DataProperty prop, object value ) {
			switch ( prop.Name.Length ) {
				case 10:  {
					if ( prop == BackgroundProperty ) {
						if ( value == null ) {
							DataObjectImpl.Reset(prop, this, ref this._background);
						}
						else {
							this.Background = (Color)value;
						}
						return;
					}
				}
				break;
				case 11:  {
					if ( prop == ChartSeriesProperty ) {
						DataObjectImpl.ThrowCannotSetCollectionProperty("ChartSeries");
					}
				}
				break;
				case 12:  {
					if ( prop == RelatedChartProperty ) {
						this.RelatedChart = (Infragistics.Reports.Chart)value;
						return;
					}
				}
				break;
			}
			base.SetValue(prop, value);
		}

		protected override void Reset( DataProperty prop ) {
			int len = prop.Name.Length;
			if (len == 10 && prop == BackgroundProperty) {
				DataObjectImpl.Reset(prop, this, ref this._background);
				return;
			}
			base.Reset(prop);
		}

		protected override bool HasDefaultValue( DataProperty prop ) {
			int len = prop.Name.Length;
			if (len == 10 && prop == BackgroundProperty) {
				return this._background == null;
			}
			return base.HasDefaultValue(prop);
		}

		/// <summary>
		/// Gets or sets the color used to draw the background of the chart.
		/// </summary>
		public Color Background {
			get {
				if ( this._background == null ) {
					return this.GetDefaultBackground();
				}
				return this._background.Value;
			}
			set {
				Color? tmpValue = this._background;
				Color newValue = value;
				if (tmpValue == null || tmpValue.GetValueOrDefault() != newValue) {
					DataObjectImpl.SetValue(this, BackgroundProperty, new Color?(value), null, ref this._background);

				}
			}
		}

        /// <summary>
        /// Gets or sets the chart for rendering.
        /// </summary>
        public Infragistics.Reports.Chart RelatedChart
        {
			get {
				return this._relatedChart;
			}
			set {
                Infragistics.Reports.Chart oldValue = this._relatedChart;
                Infragistics.Reports.Chart newValue = value;
                if ( (object)oldValue != (object)newValue ) {

					DataObjectImpl.SetDataObjectValue(this, RelatedChartProperty, value, null, ref this._relatedChart);
				}
			}
		}

		/// <summary>
		/// Gets a collection of the ChartSeries that this Chart displays.
		/// </summary>
		public DataCollection<ChartSeries> ChartSeries {
			get {
				if ( this._chartSeries == null ) {
					this._chartSeries = new DataCollection<ChartSeries>(this, ChartSeriesProperty);

                    DataObjectImpl.NotifyCollectionCreated(this, ChartSeriesProperty, this._chartSeries);
				}
				return this._chartSeries;
			}
		}

		public static readonly DataProperty BackgroundProperty = DataProperty.Create(DataTypeInstance, "Background", ColorDataType.Instance, default(Color), (DataPropertyFlags)512 );
        public static readonly DataProperty RelatedChartProperty = DataProperty.Create(DataTypeInstance, "RelatedChart", typeof(Infragistics.Reports.Chart), null, (DataPropertyFlags)130);
		public static readonly DataProperty ChartSeriesProperty = DataProperty.Create(DataTypeInstance, "ChartSeries", typeof(DataCollection<ChartSeries>), null);
	}
}
