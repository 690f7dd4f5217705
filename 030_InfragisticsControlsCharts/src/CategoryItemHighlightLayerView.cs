/*
 * Draws highlight visuals for a category item highlight layer as rectangles and marker content
 * controls on two canvases inside the layer's RootCanvas. Two pools created in OnInit supply these
 * elements. Their create callbacks add each new element to its canvas, and their destroy callbacks
 * remove it. Activate and deactivate only toggle Visibility. Callers then place pooled elements
 * with PositionRectangle and PositionMarker, in canvas coordinates.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Infragistics.Controls.Charts.Util;

namespace Infragistics.Controls.Charts
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class CategoryItemHighlightLayerView
		: AnnotationLayerView
	{
		/// <summary>
		/// Layout rounding is off so rectangles keep fractional positions and sizes instead of
		/// snapping to whole pixels.
		/// </summary>
		private readonly Canvas _rectCanvas = new Canvas
		{
			UseLayoutRounding = false
		};
		private readonly Canvas _markerCanvas = new Canvas();


		public CategoryItemHighlightLayerView(CategoryItemHighlightLayer model)
			: base(model)
		{
			ItemModel = model;
		}


		protected CategoryItemHighlightLayer ItemModel { get; set; }

		protected internal Pool<Rectangle> RectPool { get; set; }
		protected internal Pool<ContentControl> MarkerPool { get; set; }


		public override void OnInit()
		{
			base.OnInit();

			RectPool = new Pool<Rectangle>
			{
				Create = RectCreate,
				Activate = RectActivate,
				Disactivate = RectDisactivate,
				Destroy = RectDestroy
			};

			MarkerPool = new Pool<ContentControl>
			{
				Create = MarkerCreate,
				Activate = MarkerActivate,
				Disactivate = MarkerDisactivate,
				Destroy = MarkerDestroy
			};
		}

		protected internal override void OnTemplateProvided()
		{
			base.OnTemplateProvided();

			if (_rectCanvas != null)
			{
				// Each canvas is detached before it is added to the new RootCanvas, because WPF
				// throws when an element that still has a visual parent is added to another panel.
				_rectCanvas.Detach();
			}
			if (_markerCanvas != null)
			{
				_markerCanvas.Detach();
			}

			// The marker canvas is added after the rectangle canvas, so markers draw above
			// rectangles.
			RootCanvas.Children.Add(_rectCanvas);
			RootCanvas.Children.Add(_markerCanvas);
		}

		#region RectPool Methods

		private Rectangle RectCreate()
		{
			var el = new Rectangle
			{
				IsHitTestVisible = false
			};
			_rectCanvas.Children.Add(el);
			return el;
		}

		private void RectActivate(Rectangle rect)
		{
			rect.Visibility = Visibility.Visible;
		}

		private void RectDisactivate(Rectangle rect)
		{
			// A collapsed rectangle stays in the canvas for reuse but takes no layout space and is
			// not drawn.
			rect.Visibility = Visibility.Collapsed;
		}

		private void RectDestroy(Rectangle rect)
		{
			_rectCanvas.Children.Remove(rect);
		}

		#endregion

		#region MarkerPool Methods

		private ContentControl MarkerCreate()
		{
			var el = new ContentControl
			{
				IsHitTestVisible = false
			};
			_markerCanvas.Children.Add(el);
			return el;
		}

		private void MarkerActivate(ContentControl marker)
		{
			marker.Visibility = Visibility.Visible;
		}

		private void MarkerDisactivate(ContentControl marker)
		{
			marker.Visibility = Visibility.Collapsed;
		}

		private void MarkerDestroy(ContentControl marker)
		{
			_markerCanvas.Children.Remove(marker);
		}

		#endregion

		public Brush GetLightenedBrush(Brush brush)
		{
			if (brush != null)
			{
				Brush newBrush = brush.GetLightened(0.3);
				return newBrush;
			}
			return null;
		}

		public Brush GetLightenedTranslucentBrush(Brush brush)
		{
			if (brush != null)
			{
				Brush newBrush = brush.GetLightened(0.3);
				// Opacity is set on the brush that GetLightened returns. A null input yields null
				// from both helpers.
				newBrush.Opacity = 0.3;
				return newBrush;
			}
			return null;
		}

		internal void PositionRectangle(Rectangle rectVisual, double left, double top, double width, double height)
		{
			// Positioning also makes the rectangle visible, so callers need no separate activate
			// step.
			rectVisual.Visibility = Visibility.Visible;
			Canvas.SetLeft(rectVisual, left);
			Canvas.SetTop(rectVisual, top);

			rectVisual.Width = width;
			rectVisual.Height = height;
		}

		internal void PositionMarker(ContentControl markerVisual, double x, double y)
		{
			// Measuring with infinite space gives the marker its natural size, and the offsets
			// below center it on (x, y). For example, a 10 by 6 marker at (100, 50) gets left 95
			// and top 47.
			markerVisual.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

			double xOffset = 0.0 - 0.5 * markerVisual.DesiredSize.Width;
			double yOffset = 0.0 - 0.5 * markerVisual.DesiredSize.Height;
			Canvas.SetLeft(markerVisual, x + xOffset);
			Canvas.SetTop(markerVisual, y + yOffset);
		}
	}
}
