namespace Infragistics.Reports
{
	using System;
	using Infragistics.Models.Data;
	using System.Windows;

	using Infragistics.Reports;

	[System.CodeDom.Compiler.GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class PageBreak : ReportItem
	{
		#region DefinitionRect In Pixels

        /// <summary>
        /// Gets the Definition Rect
        /// </summary>
		public override Rect DefinitionRect
		{
			get
			{
				if( !_definitionRectComputed || _definitionRect.Y != Top.InPixels )
				{
					_definitionRect = new Rect( 0, Top.InPixels, 1, 1 );
					_definitionRectComputed = true;
				}
				return _definitionRect;
			}
		}
		#endregion

        /// <summary>
        /// Gets the Report
        /// </summary>
        private Report Report
        {
            get
            {
                if (_report == null)
					_report = Utilities.GetReport(this);
				return _report;
            }
        }

		private Report _report;
		private bool _definitionRectComputed;
		private Rect _definitionRect;

		private void OnInitialized()
		{
			this.PropertyChanged += OnPropertyChanged;
			this.Height = this._fixedHeight;
		}

		private void OnPropertyChanged(object sender, DataPropertyChangedEventArgs e)
		{
			if (e.Property.Name == ReportItem.LeftProperty.Name)
			{
				this.Left = this._fixedLeft;
			}

			if (e.Property.Name == ReportItem.WidthProperty.Name && null != this.Report)
			{
				double contentWidth;
				contentWidth = this.Report.PageSettings.OrientedWidth.InPixels - this.Report.PageSettings.Margin.Left.InPixels - this.Report.PageSettings.Margin.Right.InPixels;
				this.Width = MeasureHelper.Normalize( new Measure(contentWidth, Unit.Pixels), MetricCategory.ItemBoundsMetric);
			}

			if (e.Property.Name == ReportItem.HeightProperty.Name)
			{
				this.Height = this._fixedHeight;
			}
		}

		private Measure _fixedHeight = MeasureHelper.Normalize( new Measure(1,Unit.Pixels), MetricCategory.ItemBoundsMetric);
		private Measure _fixedLeft = MeasureHelper.Normalize(new Measure(0, Unit.Inches), MetricCategory.ItemBoundsMetric);

		public PageBreak()
		{
			this.OnInitialized();
		}

		public static readonly DataType DataTypeInstance =
			new DataType(
				"Infragistics.Reports", "PageBreak", DataTypeKind.Regular, typeof(PageBreak), typeof(ReportItem), null,
				(t) => new PageBreak(), null, null);

		public override DataType GetDataType()
		{
			return DataTypeInstance;
		}
	}
}
