/*
 * Resizes a single DiagramNode while one of its resize handles is dragged. Each mouse move
 * computes the step since the previous point in diagram units. The resize is first tried on clones
 * of the node and handle through ResizingBase, and a cancelable Resizing event is raised with the
 * proposed size and position. Only if that event is not canceled is the result copied to the real
 * node. The size and position from before the first step are kept in ResizingInfo, which EndDrag
 * uses to raise a single Resized event.
 */
using System.Windows;
using System.Windows.Input;
using Infragistics.Controls.Charts.Primitives;

namespace Infragistics.Controls.Charts.DraggingControllers
{
    internal class ResizeDragController : DragControllerBase
    {
        #region Fields

        private DiagramNode _node;
        private ResizingBase _manipulate;
        private DiagramResizeHandleBase _handle;
        private bool _wasMoved;
        #endregion

        #region Constructors

        public ResizeDragController(FrameworkElement rootElement, DiagramResizeHandleBase element, Point startDragLocation)
            : base(rootElement, element, startDragLocation)
        {
            _manipulate = new ResizingBase();
            _node = element.HandledElement as DiagramNode;
            _handle = element;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the Shift state and whether exactly one dimension of the node is zero once, at the
        /// start of the drag, so these stay fixed for the whole gesture.
        /// </summary>
        protected override bool BeginDrag(bool copy, bool calledFromPeer)
        {
            _manipulate.ModifierKey = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;
            _manipulate.IsOnlyWidthZero = (_node.ActualWidth.Equals(0) && !_node.ActualHeight.Equals(0));
            _manipulate.IsOnlyHeightZero = (!_node.ActualWidth.Equals(0) && _node.ActualHeight.Equals(0));

            return base.BeginDrag(copy, calledFromPeer);
        }

        protected override void OnMouseMove(object sender, MouseEventArgs e)
        {
            Mouse.OverrideCursor = _handle.Cursor;
            Point p = e.GetPosition(_rootElement);

            // Any nonzero movement counts, since there is no threshold. The first one sets
            // IsDragging and refreshes command availability once.
            if (System.Math.Abs(p.X - _startDragLocation.X) > 0 ||
                System.Math.Abs(p.Y - _startDragLocation.Y) > 0)
            {
                if (!_wasMoved)
                {
                    _wasMoved = true;
                    _diagram.IsDragging = true;
                    CommandManager.InvalidateRequerySuggested();
                }

                _diagram.HideOptionsPaneButton();

                double zoom = _diagram.ZoomLevel;

                // The step since the previous processed point, divided by zoom. At zoom 0.5 a 10
                // pixel move gives 20 diagram units. The mouse coordinates are absolute positions
                // in diagram units.
                double offsetX = (p.X - _startDragLocation.X) / zoom;
                double offsetY = (p.Y - _startDragLocation.Y) / zoom;
                double mouseX = (p.X) / zoom;
                double mouseY = (p.Y) / zoom;
                Point nodeOldPosition = _node.Position;
                Size nodeOldSize = new Size(_node.ActualWidth, _node.ActualHeight);

                if (_node.ResizingInfo == null)
                {
                     _node.ResizingInfo = new DiagramNodeResizingInfo
                     {
                        IsResized = false,
                        OldPosition = nodeOldPosition,
                        OldSize = nodeOldSize
                     };
                }

                // The resize is computed on copies, so the real node keeps its geometry until the
                // Resizing event has been answered.
                DiagramNode clone = (DiagramNode)_node.Clone();
                clone.Position = _node.Position;
                clone.Width = _node.ActualWidth;
                clone.Height = _node.ActualHeight;
                clone.Bounds = _node.Bounds;

                DiagramResizeHandleBase resizeHandleClone = _handle.Clone();
                _manipulate.Resize(resizeHandleClone, clone, _diagram.WindowRect, mouseX, mouseY,
                                   offsetX, offsetY);
                Point nodeNewPosition = clone.Position;
                Size nodeNewSize = new Size(clone.Width, clone.Height);

                DiagramNodeResizingEventArgs nodeResizingEventArgs = new DiagramNodeResizingEventArgs(_node, nodeOldSize, nodeOldPosition, nodeNewSize, nodeNewPosition);
                _diagram.RaiseNodeResizing(nodeResizingEventArgs);

                // Updated before the cancel check, so a canceled step is dropped and is not added
                // to the next step's offset.
                _startDragLocation = p;

                if (nodeResizingEventArgs.Cancel)
                {
                    return;
                }

                _node.ResizingInfo.IsResized = true;
                _node.Position = clone.Position;
                _node.Width = clone.Width;
                _node.Height = clone.Height;
            }
        }

        protected override void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Mouse.OverrideCursor = null;

            // Runs only when MaintainAspectRatio has been set explicitly to false. It stores the
            // final width to height ratio, for example 200 by 100 gives 2, and skips a zero size
            // to avoid dividing by zero.
            if (DependencyPropertyHelper.GetValueSource(_node, DiagramNode.MaintainAspectRatioProperty).BaseValueSource != BaseValueSource.Default &&
                _node.MaintainAspectRatio == false)
            {
                double width = _node.ActualWidth;
                if (!width.Equals(0))
                {
                    if (!_node.ActualHeight.Equals(0))
                    {
                        _node.ResizeRatio = _node.ActualWidth / _node.ActualHeight;
                    }
                }
            }

            base.OnMouseLeftButtonUp(sender, e);
        }

        protected override bool EndDrag(bool cancel)
        {
            if (!cancel)
            {
                // The event reports the size and position from before the first accepted step and
                // the node's current actual size and position.
                if (_node.ResizingInfo != null && _node.ResizingInfo.IsResized)
                {
                    DiagramNodeResizingInfo resizingInfo = _node.ResizingInfo;
                    DiagramNodeResizedEventArgs nodeResizedEventArgs = new DiagramNodeResizedEventArgs(_node, resizingInfo.OldSize, resizingInfo.OldPosition, new Size(_node.ActualWidth, _node.ActualHeight), _node.Position);
                    _diagram.RaiseNodeResized(nodeResizedEventArgs);

                     _node.ResizingInfo = null;
                }
            }

            return base.EndDrag(cancel);
        }

        #endregion
    }

    internal class DiagramNodeResizingInfo
    {
        public bool IsResized { get; set; }

        public Point OldPosition { get; set; }

        public Size OldSize { get; set; }
    }
}
