// Base of the diagram's mouse drag controllers (move, resize, connection drawing): captures the
// mouse on the root element and hands its moves and release to the controller.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Infragistics.Controls.Charts.DraggingControllers
{
    internal abstract class DragControllerBase
    {
        protected XamDiagram _diagram;
        protected FrameworkElement _rootElement;
        protected Point _startDragLocation;
        protected bool _shouldCopy;

        protected DragControllerBase(FrameworkElement rootElement, Control element, Point startDragLocation)
        {
            _rootElement = rootElement;
            _diagram = rootElement as XamDiagram;
            _startDragLocation = startDragLocation;
        }

        internal bool StartDrag(bool copy)
        {
            return BeginDrag(copy, false);
        }

        internal bool StopDrag(bool cancel)
        {
            return EndDrag(cancel);
        }

        protected virtual bool BeginDrag(bool copy, bool calledFromPeer)
        {
            _shouldCopy = copy;

            if (!_rootElement.CaptureMouse())
                return false;

            _rootElement.MouseMove += OnMouseMove;
            _rootElement.MouseLeftButtonUp += OnMouseLeftButtonUp;
            _rootElement.LostMouseCapture += OnLostMouseCapture;
            return true;
        }

        protected virtual bool EndDrag(bool cancel)
        {
            _rootElement.MouseMove -= OnMouseMove;
            _rootElement.MouseLeftButtonUp -= OnMouseLeftButtonUp;
            _rootElement.LostMouseCapture -= OnLostMouseCapture;
            _rootElement.ReleaseMouseCapture();

            if (_diagram != null)
            {
                _diagram.IsDragging = false;
                CommandManager.InvalidateRequerySuggested();
            }

            return true;
        }

        protected virtual void OnMouseMove(object sender, MouseEventArgs e)
        {
        }

        protected virtual void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_diagram != null)
                _diagram.EditHelper.EndDrag(false);
            else
                EndDrag(false);
        }

        private void OnLostMouseCapture(object sender, MouseEventArgs e)
        {
            if (_diagram != null)
                _diagram.EditHelper.EndDrag(true);
        }
    }

    /// <summary>
    /// Drags one end of a connection to the mouse (stand-in: no snapping to node connection
    /// points).
    /// </summary>
    internal class ConnectionDrawingController : DragControllerBase
    {
        private readonly DiagramConnection _connection;
        private readonly DiagramConnectionHandleType _handleType;

        public ConnectionDrawingController(XamDiagram diagram, DiagramConnection connection, DiagramConnectionHandleType handleType, Point startDragLocation)
            : base(diagram, connection, startDragLocation)
        {
            _connection = connection;
            _handleType = handleType;
        }

        protected override void OnMouseMove(object sender, MouseEventArgs e)
        {
            Point p = e.GetPosition(_rootElement);
            Point world = new Point(p.X / _diagram.ZoomLevel, p.Y / _diagram.ZoomLevel);

            _diagram.IsDragging = true;
            if (_handleType == DiagramConnectionHandleType.Start)
                _connection.StartPosition = world;
            else
                _connection.EndPosition = world;
        }
    }
}
