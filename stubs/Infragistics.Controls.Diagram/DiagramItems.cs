// Stand-ins for the diagram items (nodes and connections): content controls placed on the
// diagram canvas at world positions; a press starts the first commit's DragController. A
// connection's ends attached to nodes follow them (start node's bottom, end node's top).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Infragistics.Controls.Charts.DraggingControllers;

namespace Infragistics.Controls.Charts
{
    public abstract class DiagramItem : ContentControl
    {
        public XamDiagram Diagram { get; internal set; }

        public bool IsSelected
        {
            get { return Diagram != null && Diagram.SelectedItems.Contains(this); }
        }

        /// <summary>
        /// The item's rectangle in world coordinates.
        /// </summary>
        internal abstract Rect Bounds { get; set; }

        internal abstract void Move(double offsetX, double offsetY);

        internal abstract DiagramItem Clone();

        /// <summary>
        /// Places the item on the diagram canvas and lets the handles follow it.
        /// </summary>
        internal virtual void UpdateLocation()
        {
            if (Diagram != null)
                Diagram.OnItemBoundsChanged(this);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            if (e.Handled || Diagram == null)
                return;

            DragController controller = new DragController(Diagram, this, e.GetPosition(Diagram));
            Diagram.EditHelper.BeginDrag((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control, controller);
            e.Handled = true;
        }
    }

    public class DiagramNode : DiagramItem
    {
        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.Register("Position", typeof(Point), typeof(DiagramNode), new PropertyMetadata(new Point(), OnLocationChanged));

        public static readonly DependencyProperty MaintainAspectRatioProperty =
            DependencyProperty.Register("MaintainAspectRatio", typeof(bool), typeof(DiagramNode), new PropertyMetadata(false));

        public DiagramNode()
        {
            Background = Brushes.White;
            BorderBrush = Brushes.Black;
            BorderThickness = new Thickness(1);
            HorizontalContentAlignment = HorizontalAlignment.Center;
            VerticalContentAlignment = VerticalAlignment.Center;
            ResizeRatio = 1;
            SizeChanged += (s, e) => UpdateLocation();
        }

        public Point Position
        {
            get { return (Point)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        public bool MaintainAspectRatio
        {
            get { return (bool)GetValue(MaintainAspectRatioProperty); }
            set { SetValue(MaintainAspectRatioProperty, value); }
        }

        /// <summary>
        /// Width / height kept when the aspect ratio is maintained.
        /// </summary>
        public double ResizeRatio { get; set; }

        /// <summary>
        /// The connections of the diagram that start at this node.
        /// </summary>
        public IEnumerable<DiagramConnection> OutgoingConnections
        {
            get
            {
                if (Diagram == null)
                    return Enumerable.Empty<DiagramConnection>();

                return Diagram.Items.OfType<DiagramConnection>().Where(c => c.StartNode == this).ToList();
            }
        }

        internal DiagramNodeMovingInfo MovingInfo { get; set; }

        internal DiagramNodeResizingInfo ResizingInfo { get; set; }

        internal override Rect Bounds
        {
            get { return new Rect(Position, new Size(SizeOf(ActualWidth, Width), SizeOf(ActualHeight, Height))); }
            set
            {
                Position = value.TopLeft;
                Width = value.Width;
                Height = value.Height;
            }
        }

        internal override void Move(double offsetX, double offsetY)
        {
            Point position = Position;
            position.Offset(offsetX, offsetY);
            Position = position;
        }

        internal override DiagramItem Clone()
        {
            DiagramNode clone = new DiagramNode
            {
                Content = Content,
                Position = Position,
                Width = Width,
                Height = Height,
                ResizeRatio = ResizeRatio,
            };
            if (DependencyPropertyHelper.GetValueSource(this, MaintainAspectRatioProperty).BaseValueSource != BaseValueSource.Default)
                clone.MaintainAspectRatio = MaintainAspectRatio;
            return clone;
        }

        internal override void UpdateLocation()
        {
            if (Diagram != null)
            {
                Point location = Diagram.WorldToViewport(Position);
                Canvas.SetLeft(this, location.X);
                Canvas.SetTop(this, location.Y);
                foreach (DiagramConnection connection in Diagram.Items.OfType<DiagramConnection>().Where(c => c.StartNode == this || c.EndNode == this).ToList())
                    connection.FollowNodes();
            }

            base.UpdateLocation();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(Background, new Pen(BorderBrush, BorderThickness.Left), new Rect(RenderSize));
        }

        private static double SizeOf(double actual, double requested)
        {
            if (actual > 0 || double.IsNaN(requested))
                return actual;
            return requested;
        }

        private static void OnLocationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DiagramNode)d).UpdateLocation();
        }
    }

    public class DiagramConnection : DiagramItem
    {
        private Point _startPosition;
        private Point _endPosition;

        public DiagramConnection()
        {
            Foreground = Brushes.Black;
        }

        public Point StartPosition
        {
            get { return _startPosition; }
            set { _startPosition = value; UpdateLocation(); }
        }

        public Point EndPosition
        {
            get { return _endPosition; }
            set { _endPosition = value; UpdateLocation(); }
        }

        public DiagramNode StartNode { get; set; }

        public DiagramNode EndNode { get; set; }

        internal DiagramConnectionMovingInfo MovingInfo { get; set; }

        internal override Rect Bounds
        {
            get { return new Rect(StartPosition, EndPosition); }
            set
            {
                Rect bounds = Bounds;
                Move(value.X - bounds.X, value.Y - bounds.Y);
            }
        }

        /// <summary>
        /// Tells where the ends not attached to a node would go for a move; false when both ends
        /// are attached, so the connection only follows its nodes.
        /// </summary>
        internal bool SimulateMove(double offsetX, double offsetY, out Point newStartPosition, out Point newEndPosition)
        {
            newStartPosition = StartPosition;
            newEndPosition = EndPosition;
            if (StartNode == null)
                newStartPosition.Offset(offsetX, offsetY);
            if (EndNode == null)
                newEndPosition.Offset(offsetX, offsetY);

            return StartNode == null || EndNode == null;
        }

        internal override void Move(double offsetX, double offsetY)
        {
            Point start, end;
            if (SimulateMove(offsetX, offsetY, out start, out end))
            {
                _startPosition = start;
                _endPosition = end;
                UpdateLocation();
            }
        }

        /// <summary>
        /// Puts the ends attached to nodes at the start node's bottom centre and the end node's
        /// top centre.
        /// </summary>
        internal void FollowNodes()
        {
            if (StartNode != null)
            {
                Rect bounds = StartNode.Bounds;
                _startPosition = new Point(bounds.Left + bounds.Width / 2, bounds.Bottom);
            }
            if (EndNode != null)
            {
                Rect bounds = EndNode.Bounds;
                _endPosition = new Point(bounds.Left + bounds.Width / 2, bounds.Top);
            }
            UpdateLocation();
        }

        internal override DiagramItem Clone()
        {
            return new DiagramConnection
            {
                Content = Content,
                StartPosition = StartPosition,
                EndPosition = EndPosition,
                StartNode = StartNode,
                EndNode = EndNode,
            };
        }

        internal override void UpdateLocation()
        {
            InvalidateVisual();
            base.UpdateLocation();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (Diagram == null)
                return;

            drawingContext.DrawLine(new Pen(Foreground, 3), Diagram.WorldToViewport(StartPosition), Diagram.WorldToViewport(EndPosition));
        }
    }

    public enum DiagramConnectionHandleType
    {
        Start,
        End,
    }

    /// <summary>
    /// Sides of an item's rectangle; a corner is two flags.
    /// </summary>
    [Flags]
    public enum EdgeType
    {
        None = 0,
        Left = 1,
        Top = 2,
        Right = 4,
        Bottom = 8,
    }
}
