/*
 * Corner resize handle drawn at one of the four corners of an item's bounds. UpdatePosition
 * centers it on that corner in viewport coordinates, ChangeCursor picks a diagonal or straight
 * sizing cursor from the item's width and height, and a drag on it starts a ResizeDragController
 * through the diagram's EditHelper. A mouse press records where inside the handle it fell, as an
 * offset from the handle's center.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.Controls.Charts.DraggingControllers;
using Infragistics.Controls.Charts.VisualData;

namespace Infragistics.Controls.Charts.Primitives
{
    public class DiagramResizeHandle : DiagramResizeHandleBase
    {
        #region Constructor

        internal DiagramResizeHandle(DiagramItem handledElement, EdgeType handlePosition)
            : base ( handledElement, handlePosition )
		{
            DefaultStyleKey = typeof(DiagramResizeHandle);
        }

        #endregion // Constructor

        #region InitiateDrag

        protected override bool InitiateDrag(Point startPoint)
        {
            XamDiagram diagram = this.HandledElement.Diagram;
            if (diagram != null)
            {
                // The start point is passed on as received, without TransformToVisual; with no
                // diagram the drag is refused.
                ResizeDragController controller = new ResizeDragController(diagram, this, startPoint);

                return diagram.EditHelper.BeginDrag(
                    (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control,
                    controller);
            }

            return false;
        }

        #endregion // InitiateDrag

        #region Reassign

        internal override void Reasign(DiagramItem element)
        {
            HandledElement = element;
            UpdatePosition();
        }

        #endregion // Reassign

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // The press point is taken in the handle's own coordinates.
            MouseDownPoint = e.GetPosition(this);

            // ClickedOffset is the distance from the handle's center on each axis. Example:
            // UniformHeight 10 and a press at (2, 7) give halfHeight 5 and an offset of (3, 2).
            double halfHeight = UniformHeight / 2;
            ClickedOffset = new Point(
                Math.Abs(MouseDownPoint.Value.X - halfHeight),
                Math.Abs(MouseDownPoint.Value.Y - halfHeight));
            // If capture fails the stored point is cleared, so no press is recorded.
            if (!CaptureMouse())
                MouseDownPoint = null;
            // The event is marked handled before the base class sees it.
            e.Handled = true;
            base.OnMouseLeftButtonDown(e);
        }
	
        #region PositionHandle
        /// <summary>
        /// Updates the position of the resize handle.
        /// </summary>
        internal override void UpdatePosition()
        {
            // Bounds are in world coordinates; the chosen corner is converted to the viewport only
            // after it is picked.
            var bounds = HandledElement.Bounds;
            Point topLeft = new Point();

            // Example: bounds (10, 20, 30, 40) with Bottom|Right pick world point (40, 60).
            switch (HandlePosition)
            {
                case EdgeType.Top | EdgeType.Left:
                    topLeft.X = bounds.X;
                    topLeft.Y = bounds.Y;
                    break;
                case EdgeType.Top | EdgeType.Right:
                    topLeft.X = bounds.Right;
                    topLeft.Y = bounds.Y;
                    break;
                case EdgeType.Left | EdgeType.Bottom:
                    topLeft.X = bounds.X;
                    topLeft.Y = bounds.Bottom;
                    break;
                case EdgeType.Bottom | EdgeType.Right:
                    topLeft.X = bounds.Right;
                    topLeft.Y = bounds.Bottom;
                    break;
                // Only the four two-edge corner values are valid; a single edge or any other
                // combination throws.
                default:
                    throw new InvalidOperationException(
                        "ResizeHandle's position cannot accept a value of: " + HandlePosition);
            }

            topLeft = HandledElement.Diagram.WorldToViewport(topLeft);
            double halfHeight = UniformHeight / 2;

            // Shifting by half of UniformHeight on both axes centers the handle on the corner.
            topLeft = new Point(topLeft.X - halfHeight, topLeft.Y - halfHeight);

            Canvas.SetLeft(this, topLeft.X);
            Canvas.SetTop(this, topLeft.Y);
        }
        #endregion // PositionHandle

        #region ChangeCursor
        /// <summary>
        /// Updates the cursor shape according to the position of the parent element.
        /// </summary>
        internal override void ChangeCursor()
        {
            Cursor cursor = null;
            // The XOR is true only when exactly one of width and height is zero. Both non-zero, or
            // both zero, gives a diagonal cursor by corner; width 50 with height 0 gives SizeNS,
            // and width 0 with height 50 gives SizeWE.
            if (!(HandledElement.Width.Equals(0) ^ HandledElement.Height.Equals(0)))
            {
                switch (HandlePosition)
                {
                    case EdgeType.Top | EdgeType.Left:
                    case EdgeType.Bottom | EdgeType.Right:
                        cursor = Cursors.SizeNWSE;
                        break;
                    case EdgeType.Left | EdgeType.Bottom:
                    case EdgeType.Top | EdgeType.Right:
                        cursor = Cursors.SizeNESW;
                        break;
                }
            }
            else
            {
                if (!(HandledElement.Width.Equals(0)) && HandledElement.Height.Equals(0))
                    cursor = Cursors.SizeNS;
                else if (HandledElement.Width.Equals(0) && !(HandledElement.Height.Equals(0)))
                    cursor = Cursors.SizeWE;
            }
            // For a position outside the four corners the cursor stays null and is assigned as
            // null.
            Cursor = cursor;
        }
        #endregion // ChangeCursor

        internal override DiagramHandleVisualData ExportVisualData()
        {
            DiagramCornerResizeHandleVisualData handle = new DiagramCornerResizeHandleVisualData();
            handle.X = Canvas.GetLeft(this);
            handle.Y = Canvas.GetTop(this);
            handle.Width = ActualWidth;
            handle.Height = ActualHeight;

            PrimitiveAppearanceData app = new PrimitiveAppearanceData();
            app.Fill = AppearanceHelper.FromBrush(Background);
            app.FillExtended = AppearanceHelper.FromBrushExtended(Background);
            app.Stroke = AppearanceHelper.FromBrush(BorderBrush);
            app.StrokeExtended = AppearanceHelper.FromBrushExtended(BorderBrush);
            app.StrokeThickness = BorderThickness.Left;
            // Besides geometry and colors, this export also carries the ZIndex, visibility and
            // opacity.
            app.CanvaZIndex = Panel.GetZIndex(this);
            app.Visibility = Visibility;
            app.Opacity = Opacity;
            handle.Appearance = app;

            return handle;
        }

        internal override DiagramResizeHandleBase Clone()
        {
            DiagramResizeHandle clone = new DiagramResizeHandle(this.HandledElement, this.HandlePosition);
            DiagramResizeHandleBase.CloneDiagramResizeHandleBasePropetries(this, clone);
            return clone;
        }
    }
}
