/*
 * Edge resize handle: a thin strip laid along one side of an item's bounds that starts a
 * ResizeDragController when dragged. UpdatePosition both places and sizes the strip from the
 * item's viewport bounds, and UpdateSize is overridden to do nothing. Top and bottom strips show a
 * vertical sizing cursor, left and right strips a horizontal one.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.Controls.Charts.DraggingControllers;
using Infragistics.Controls.Charts.VisualData;

namespace Infragistics.Controls.Charts.Primitives
{
    /// <summary>
    /// The debugger shows each instance by its edge.
    /// </summary>
    [DebuggerDisplay("HandlePosition: {HandlePosition}")]
    public class DiagramResizeHandleLine : DiagramResizeHandleBase
    {
        #region Constructor

        internal DiagramResizeHandleLine(DiagramItem handledElement, EdgeType handlePosition)
			: base (handledElement, handlePosition )
		{
            DefaultStyleKey = typeof(DiagramResizeHandleLine);
        }
        #endregion // Constructor

        #region Reassign

        internal override void Reasign(DiagramItem element)
        {
            HandledElement = element;
            UpdatePosition();
        }

        #endregion // Reassign

        #region InitiateDrag

        protected override bool InitiateDrag(Point startPoint)
        {
            // The start point is passed on as received; with no diagram the drag is refused.
            XamDiagram diagram = this.HandledElement.Diagram;
            if (diagram != null)
            {
                ResizeDragController controller = new ResizeDragController(diagram, this, startPoint);
                
                return diagram.EditHelper.BeginDrag(
                    (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control,
                    controller);
            }
            
            return false;
        }

        #endregion // InitiateDrag

        #region PositionHandle
        /// <summary>
        /// Updates the position of the resize handle line
        /// </summary>
        internal override void UpdatePosition()
        {
            // Positioning waits until the item has a valid measure; before that the strip keeps
            // its previous place and size.
            if (HandledElement == null || !HandledElement.IsMeasureValid)
                return;

            Rect rect = HandledElement.Diagram.WorldToViewport(HandledElement.Bounds);
            Point topLeft = new Point();

            // The strip straddles its edge: it is shifted by half of UniformHeight across the edge
            // and starts at the rectangle's left or top along it. Example: viewport rect (10, 20,
            // 100, 50), UniformHeight 6 and the Right edge give Left 107 and Top 20.
            switch (HandlePosition)
            {
                case EdgeType.Left:
                    topLeft.X = rect.X - UniformHeight / 2;
                    topLeft.Y = rect.Y;
                    break;
                case EdgeType.Top:
                    topLeft.X = rect.X;
                    topLeft.Y = rect.Y - UniformHeight / 2;
                    break;
                case EdgeType.Right:
                    topLeft.X = rect.Right - UniformHeight / 2;
                    topLeft.Y = rect.Y;
                    break;
                case EdgeType.Bottom:
                    topLeft.X = rect.X;
                    topLeft.Y = rect.Bottom - UniformHeight / 2;
                    break;
                default:
                    throw new System.InvalidOperationException("ResizeHandle's position cannot accept a value of: " + HandlePosition);
            }

            Canvas.SetLeft(this, topLeft.X);
            Canvas.SetTop(this, topLeft.Y);

            // Continuing the example, a Right strip becomes 6 wide and 50 tall, while a Top strip
            // would be 100 wide and 6 tall.
            switch (HandlePosition)
            {
                    // updates the actual size of the line tht will be displayed
                case EdgeType.Top:
                case EdgeType.Bottom:
                    Width = rect.Width;
                    Height = UniformHeight;
                    break;
                case EdgeType.Left:
                case EdgeType.Right:
                    Width = UniformHeight;
                    Height = rect.Height;
                    break;
                default:
                    throw new System.InvalidOperationException("ResizeHandle's position cannot accept a value of: " + HandlePosition);
            }
        }

        /// <summary>
        /// The empty override means this strip's size is set only where UpdatePosition assigns
        /// Width and Height.
        /// </summary>
        protected override void UpdateSize()
        {
        }
        #endregion // PositionHandle

        #region ChangeCursor
        /// <summary>
        /// Sets the cursor based on the position of the handle
        /// </summary>
        internal override void ChangeCursor()
        {
            // Any other value leaves the current cursor unchanged.
            switch (HandlePosition)
            {
                case EdgeType.Top:
                case EdgeType.Bottom:
                    Cursor = Cursors.SizeNS;
                    break;
                case (EdgeType.Left):
                case (EdgeType.Right):
                    Cursor = Cursors.SizeWE;
                    break;
            }
        }
        #endregion // ChangeCursor

        internal override DiagramHandleVisualData ExportVisualData()
        {
            DiagramSideResizeHandleVisualData handle = new DiagramSideResizeHandleVisualData();
            handle.X = Canvas.GetLeft(this);
            handle.Y = Canvas.GetTop(this);
            handle.Width = ActualWidth;
            handle.Height = ActualHeight;

            // Only the fill is exported; no stroke, ZIndex, visibility or opacity is recorded for
            // edge strips.
            PrimitiveAppearanceData app = new PrimitiveAppearanceData();
            app.Fill = AppearanceHelper.FromBrush(Background);
            app.FillExtended = AppearanceHelper.FromBrushExtended(Background);

            handle.Appearance = app;

            return handle;
        }

        internal override DiagramResizeHandleBase Clone()
        {
            // This constructor calls neither UpdatePosition nor ChangeCursor itself; the base
            // properties are copied onto the clone afterwards.
            DiagramResizeHandleLine clone = new DiagramResizeHandleLine(this.HandledElement, this.HandlePosition);
            DiagramResizeHandleBase.CloneDiagramResizeHandleBasePropetries(this, clone);
            return clone;
        }
    }
}
