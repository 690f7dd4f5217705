/*
 * Builds the drawing surface for the doughnut chart: a Canvas root holding a centered
 * ContentControl and the ring series controls. OnInit must run first, since it creates Root and
 * CenterPresenter. Each root size change stores the rendered size as Viewport and asks the chart
 * to render again. The chart places Root in its template's presenter, then binds the center
 * control to CenterData and CenterDataTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Infragistics.Controls.Charts
{
	internal class XamDoughnutChartView
	{
		protected XamDoughnutChart Model { get; set; }

		internal Canvas Root { get; set; }

		internal ContentControl CenterPresenter { get; set; }

		public XamDoughnutChartView(XamDoughnutChart model)
		{
			// An empty Viewport makes the chart's ring and center layout return early until the
			// root has first been sized.
			this.Viewport = Rect.Empty;
			this.Model = model;
		}

		public virtual void OnInit()
		{
			this.Root = new Canvas();
			Root.SizeChanged += (o, e) => { this.SizeUpdated(); };
			CenterPresenter = new ContentControl()
			{
				VerticalContentAlignment = VerticalAlignment.Stretch,
				HorizontalContentAlignment = HorizontalAlignment.Stretch
			};
			this.Root.Children.Add(CenterPresenter);
		}

		internal void OnContentPresenterProvided()
		{
			Model.ContentPresenter.Content = this.Root;
		}

		internal void OnTemplateProvided()
		{
			CenterPresenter.SetBinding(ContentControl.ContentProperty, new Binding(XamDoughnutChart.CenterDataPropertyName) { Source = Model });
			CenterPresenter.SetBinding(ContentControl.ContentTemplateProperty, new Binding(XamDoughnutChart.CenterDataTemplatePropertyName) { Source = Model });
			Model.RenderChart();
		}

		internal void UpdateView()
		{

		}

		internal void PositonCenterPresenter(double x, double y)
		{
			Canvas.SetLeft(CenterPresenter, x);
			Canvas.SetTop(CenterPresenter, y);
		}

		internal void AddSeries(RingSeriesBase series)
		{
			// PrepareRingCollection re-adds every series on each collection change, so this check
			// keeps a series from being added twice.
			if (!this.Root.Children.Contains(series))
			{
				this.Root.Children.Add(series);
			}
		}

		internal void RemoveSeries(RingSeriesBase series)
		{
			if (this.Root.Children.Contains(series))
			{
				this.Root.Children.Remove(series);
			}
		}

		public Rect Viewport { get; set; }

		private void SizeUpdated()
		{
			this.Viewport = new Rect(0, 0, Root.RenderSize.Width, Root.RenderSize.Height);
			Model.OnSizeUpdated();
		}

		internal void EnsureCenterPresenter()
		{
			if (!Root.Children.Contains(CenterPresenter))
				Root.Children.Add(CenterPresenter);
		}

		internal void SetCenterPresenterSize(double width, double height)
		{
			CenterPresenter.Width = width;
			CenterPresenter.Height = height;
		}
	}
}
