/*
 * Trend-line-aware view for an anchored category series: it creates a trend line manager, adds its
 * polyline to the root canvas after the base view attaches, and either clears the model's
 * ActualTrendLineBrush or binds it to the model's TrendLineBrush or ActualBrush.
 */
using System.Windows.Controls;
using System.Windows.Data;

namespace Infragistics.Controls.Charts
{
	internal class AnchoredCategorySeriesView : CategorySeriesView
	{
		internal AnchoredCategorySeries AnchoredModel { get; private set; }

		public AnchoredCategorySeriesView(AnchoredCategorySeries model)
			: base(model)
		{
			AnchoredModel = model;
			this.TrendLineManager = new CategoryTrendLineManager();
		}
		internal CategoryTrendLineManagerBase TrendLineManager { get; set; }

		public override void AttachUI(Canvas rootCanvas)
		{
			base.AttachUI(rootCanvas);
			Series series = this.Model.GetSeriesComponentsForView().Series;
			this.TrendLineManager.AttachPolyLine(rootCanvas, series);
		}

		internal void ResetTrendlineBrush()
		{
			// ClearValue also removes a binding set by either Bind method below, not only a
			// directly assigned brush.
			this.Model.ClearValue(AnchoredCategorySeries.ActualTrendLineBrushProperty);
		}

		internal void BindTrendlineBrushToActualTrendlineBrush()
		{
			this.Model.SetBinding(AnchoredCategorySeries.ActualTrendLineBrushProperty,
				new Binding("TrendLineBrush")
				{
					Source = this.Model
				});
		}

		internal void BindTrendlineBrushToActualBrush()
		{
			this.Model.SetBinding(AnchoredCategorySeries.ActualTrendLineBrushProperty,
				new Binding("ActualBrush")
				{
					Source = this.Model
				});
		}

		internal override CategoryBucketCalculator CreateBucketCalculator()
		{
			return new AnchoredCategoryBucketCalculator(this);
		}
	}
}
