/*
 * Carries out the visual side of a RingControl: creating, showing, hiding and destroying pooled
 * Arc controls, and placing arcs and the ring control on canvases. Each new arc is bound to the
 * owning series for fonts, labels, tooltips, legend, brushes and other settings, so series changes
 * flow to every arc, and ArcDestroy clears those values again. OnInit wires size changes to
 * re-render, and OnTemplateProvided captures the root canvas and draws the ring once it exists.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Infragistics.Controls.Charts
{
    public class RingControlView
    {
        protected RingControl Model { get; set; }
		public RingControlView(RingControl model)
        {
            Model = model;
        }

        protected internal Canvas RootCanvas { get; set; }

        /// <summary>
        /// Bindings use the series as their source, so the arc follows later changes to these
        /// series properties without being re-created.
        /// </summary>
        internal Arc ArcCreate()
        {
            Arc arc = new Arc();
            arc.Ring = Model.Ring;
            arc.SetBinding(Control.ForegroundProperty, new Binding("Foreground") { Source = Model.Series });
            arc.SetBinding(Control.FontFamilyProperty, new Binding("FontFamily") { Source = Model.Series });
            arc.SetBinding(Control.FontSizeProperty, new Binding("FontSize") { Source = Model.Series });
            arc.SetBinding(Control.FontStretchProperty, new Binding("FontStretch") { Source = Model.Series });
            arc.SetBinding(Control.FontStyleProperty, new Binding("FontStyle") { Source = Model.Series });
            arc.SetBinding(Control.FontWeightProperty, new Binding("FontWeight") { Source = Model.Series });
            arc.SetBinding(PieChartBase.LabelExtentProperty, new Binding("LabelExtent") { Source = Model.Series });
            arc.SetBinding(PieChartBase.LabelMemberPathProperty, new Binding("LabelMemberPath") { Source = Model.Series });
            arc.SetBinding(PieChartBase.LabelsPositionProperty, new Binding("LabelsPosition") { Source = Model.Series });
            arc.SetBinding(PieChartBase.LabelTemplateProperty, new Binding("LabelTemplate") { Source = Model.Series });
            arc.SetBinding(PieChartBase.ValueMemberPathProperty, new Binding("ValueMemberPath") { Source = Model.Series });
            arc.SetBinding(FrameworkElement.ToolTipProperty, new Binding("ToolTip") { Source = Model.Series });
            arc.SetBinding(PieChartBase.ToolTipStyleProperty, new Binding("ToolTipStyle") { Source = Model.Series });
            arc.SetBinding(PieChartBase.LeaderLineVisibilityProperty, new Binding("LeaderLineVisibility") { Source = Model.Series });
            arc.SetBinding(PieChartBase.LeaderLineStyleProperty, new Binding("LeaderLineStyle") { Source = Model.Series });
            arc.SetBinding(PieChartBase.OthersCategoryThresholdProperty, new Binding("OthersCategoryThreshold") { Source = Model.Series });
            arc.SetBinding(PieChartBase.OthersCategoryTypeProperty, new Binding("OthersCategoryType") { Source = Model.Series });
            arc.SetBinding(PieChartBase.OthersCategoryTextProperty, new Binding("OthersCategoryText") { Source = Model.Series });
            arc.SetBinding(PieChartBase.OthersCategoryStyleProperty, new Binding("OthersCategoryStyle") { Source = Model.Series });
            arc.SetBinding(PieChartBase.LegendProperty, new Binding("Legend") { Source = Model.Series });
            arc.SetBinding(PieChartBase.LegendItemTemplateProperty, new Binding("LegendItemTemplate") { Source = Model.Series });
            arc.SetBinding(PieChartBase.LegendItemBadgeTemplateProperty, new Binding("LegendItemBadgeTemplate") { Source = Model.Series });
            // Selected style comes from the series' resolved value, not its raw SelectedStyle.
            arc.SetBinding(PieChartBase.SelectedStyleProperty, new Binding("SelectedStyleResolved") { Source = Model.Series });
            arc.SetBinding(PieChartBase.OutlinesProperty, new Binding("Outlines") { Source = Model.Series });
            arc.SetBinding(PieChartBase.IsSurfaceInteractionDisabledProperty, new Binding("IsSurfaceInteractionDisabled") { Source = Model.Series });
            arc.SetBinding(PieChartBase.BrushesProperty, new Binding("Brushes") { Source = Model.Series });
            arc.SetBinding(PieChartBase.RadiusFactorProperty, new Binding("RadiusFactor") { Source = Model.Series });
            return arc;
        }

        /// <summary>
        /// The arc is detached from any previous parent before being added, since an element can
        /// belong to only one panel; RootCanvas must already be set by OnTemplateProvided.
        /// </summary>
        internal void ArcActivate(Arc arc)
        {
            arc.Detach();
            RootCanvas.Children.Add(arc);
        }

        /// <summary>
        /// Removes the arc only if it is on this canvas, so hiding an arc that is not shown does
        /// nothing.
        /// </summary>
        internal void ArcDisactivate(Arc arc)
        {
            if (RootCanvas.Children.Contains(arc))
            {
                RootCanvas.Children.Remove(arc);
            }
        }

        /// <summary>
        /// Clears the bound and assigned values, including ItemsSource, and the tooltip content, so
        /// the arc no longer follows the series.
        /// </summary>
        internal void ArcDestroy(Arc arc)
        {
            arc.Background = null;
            arc.ClearValue(Control.ForegroundProperty);
            arc.ClearValue(Control.FontFamilyProperty);
            arc.ClearValue(Control.FontSizeProperty);
            arc.ClearValue(Control.FontStretchProperty);
            arc.ClearValue(Control.FontStyleProperty);
            arc.ClearValue(Control.FontWeightProperty);
            arc.ClearValue(PieChartBase.ItemsSourceProperty);
            arc.ClearValue(PieChartBase.LabelExtentProperty);
            arc.ClearValue(PieChartBase.LabelMemberPathProperty);
            arc.ClearValue(PieChartBase.LabelsPositionProperty);
            arc.ClearValue(PieChartBase.LabelTemplateProperty);
            arc.ClearValue(PieChartBase.ValueMemberPathProperty);
            arc.ClearValue(FrameworkElement.ToolTipProperty);
            arc.ClearValue(PieChartBase.ToolTipStyleProperty);
            arc.ClearValue(PieChartBase.LeaderLineVisibilityProperty);
            arc.ClearValue(PieChartBase.LeaderLineStyleProperty);
            arc.ClearValue(PieChartBase.OthersCategoryThresholdProperty);
            arc.ClearValue(PieChartBase.OthersCategoryTypeProperty);
            arc.ClearValue(PieChartBase.OthersCategoryTextProperty);
            arc.ClearValue(PieChartBase.OthersCategoryStyleProperty);
            arc.ClearValue(PieChartBase.LegendProperty);
            arc.ClearValue(PieChartBase.LegendItemTemplateProperty);
            arc.ClearValue(PieChartBase.LegendItemBadgeTemplateProperty);
            arc.ClearValue(PieChartBase.SelectedStyleProperty);
            arc.ClearValue(PieChartBase.OutlinesProperty);
            arc.ClearValue(PieChartBase.IsSurfaceInteractionDisabledProperty);
            arc.ClearValue(PieChartBase.BrushesProperty);
            arc.ToolTipManager.ClearContent();
        }

        public virtual void OnInit()
        {
            // Every size change of the control re-renders its arcs through OnSizeUpdated.
            Model.SizeChanged += (o, e) => { SizeUpdated(); };
        }

        private void SizeUpdated()
        {
            Model.OnSizeUpdated();
        }

        /// <summary>
        /// The root canvas only exists once the template is applied, so the first real render
        /// happens here.
        /// </summary>
        protected internal virtual void OnTemplateProvided()
        {
            RootCanvas = Model.RootCanvas;
            Model.Ring.RenderArcs();
        }

        /// <summary>
        /// Canvas attached properties set the position of the arc within the ring control's canvas.
        /// </summary>
        public void PositionArc(Arc arc, double x, double y)
        {            
            Canvas.SetLeft(arc, x);
            Canvas.SetTop(arc, y);
        }

        public void PositionRingControl(double x, double y)
        {            
            Canvas.SetLeft(Model, x);
            Canvas.SetTop(Model, y);
        }

        public void UpdateArcSize(Arc arc)
        {
        }

        /// <summary>
        /// Nothing can be drawn or added until the template has supplied the canvas.
        /// </summary>
        public bool IsReady()
        {
            return RootCanvas != null;
        }

        internal void OnSeriesProvided(RingSeriesBase ringSeriesBase)
        {
        }


		public void OnArcsResized()
		{
			
		}
    }
}
