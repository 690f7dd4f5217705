using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// Draws a see-through copy of the dragged element over its owner, at LeftOffset/TopOffset.
    /// </summary>
    public class DragAdorner : Adorner
    {
        private readonly UIElement _child;
        private double _leftOffset;
        private double _topOffset;

        public DragAdorner(UIElement owner, UIElement content, bool useVisualBrush, double opacity)
            : base(owner)
        {
            if (useVisualBrush)
            {
                Size size = content.RenderSize;
                _child = new Rectangle
                {
                    Width = size.Width,
                    Height = size.Height,
                    Fill = new VisualBrush(content) { Opacity = opacity },
                    IsHitTestVisible = false
                };
            }
            else
            {
                _child = content;
                _child.Opacity = opacity;
            }
            IsHitTestVisible = false;
        }

        public double LeftOffset
        {
            get { return _leftOffset; }
            set { _leftOffset = value; UpdatePosition(); }
        }

        public double TopOffset
        {
            get { return _topOffset; }
            set { _topOffset = value; UpdatePosition(); }
        }

        private void UpdatePosition()
        {
            AdornerLayer layer = Parent as AdornerLayer;
            if (layer != null) layer.Update(AdornedElement);
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return _child;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            _child.Measure(constraint);
            return _child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            _child.Arrange(new Rect(_child.DesiredSize));
            return finalSize;
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(_leftOffset, _topOffset));
            return result;
        }
    }
}
