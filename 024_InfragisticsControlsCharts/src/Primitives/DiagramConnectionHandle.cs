/*
 * Draggable marker for one end of a diagram connection. It sits centered on the connection's start
 * or end point on the handles canvas and, when dragged, hands control to a
 * ConnectionDrawingController through the diagram's EditHelper. UpdatePosition recomputes its
 * place from the connection's world coordinates whenever HandlesManager moves or reassigns
 * handles.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.Controls.Charts.DraggingControllers;
using Infragistics.Controls.Charts.VisualData;
using System.Windows.Media;
 
namespace Infragistics.Controls.Charts.Primitives
{
    public class DiagramConnectionHandle : DiagramResizeHandleBase
    {
        /// <summary>
        /// Chooses which endpoint, Start or End, this handle follows.
        /// </summary>
        DiagramConnectionHandleType _connectionHandleType;
        /// <summary>
        /// The same object as HandledElement, cast once so endpoint positions can be read directly;
        /// Reasign sets both together.
        /// </summary>
        DiagramConnection _connection;

        #region Constructor

        internal DiagramConnectionHandle(DiagramItem handledElement, DiagramConnectionHandleType type)
            : base( handledElement )
		{
            if (handledElement == null)
            {
                throw new NullReferenceException("No element to handle!");
            }

            DefaultStyleKey = typeof(DiagramConnectionHandle);
            // The cast throws InvalidCastException unless the handled item is a DiagramConnection.
            _connection = (DiagramConnection)handledElement;
            _connectionHandleType = type;
            UpdatePosition();
            ChangeCursor();
        }

        #endregion // Constructor

        #region UpdatePosition

        /// <summary>
        /// Updates the position of the handles.
        /// </summary>
        internal override void UpdatePosition()
        {
            Point point = new Point();
            // A type other than Start or End leaves the point at world (0, 0) before conversion.
            switch (_connectionHandleType)
            {
                case DiagramConnectionHandleType.Start:
                    point = _connection.StartPosition;
                    break;
                case DiagramConnectionHandleType.End:
                    point = _connection.EndPosition;
                    break;
            }

            point = _connection.Diagram.WorldToViewport(point);

            // UniformHeight is used on both axes, so the handle is centered only if it is square.
            // Example: an endpoint at viewport (100, 50) with UniformHeight 10 gives Left 95 and
            // Top 45.
            Canvas.SetLeft(this, point.X - UniformHeight / 2);
            Canvas.SetTop(this, point.Y - UniformHeight / 2);
        }

        #endregion // UpdatePosition

        #region Reassign

        internal override void Reasign(DiagramItem element)
        {
            HandledElement = element;
            _connection = (DiagramConnection)element;
            UpdatePosition();
        }

        #endregion // Reassign

        /// <summary>
        /// Sets cursor for the handle.
        /// </summary>
        internal override void ChangeCursor()
        {
                Cursor = XamDiagram.s_connectionDrawCursor;
        }

        protected override bool InitiateDrag(Point startPoint)
        {
            XamDiagram diagram = this.HandledElement.Diagram;
            if (diagram != null)
            {
                // The drag start arrives in the handle's own coordinates and is converted into the
                // diagram's before the controller gets it.
                GeneralTransform gt = this.TransformToVisual(diagram);


                startPoint = gt.Transform(startPoint);

                ConnectionDrawingController controller = new ConnectionDrawingController(diagram,
                   _connection, this._connectionHandleType, startPoint);

                // Whether Control is held is passed to BeginDrag, and its result is returned; with
                // no diagram the drag is refused.
                return diagram.EditHelper.BeginDrag((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control, controller);
            }

            return false;
        }

        internal override DiagramHandleVisualData ExportVisualData()
        {
            DiagramConnectionDrawingHandleVisualData handle = new DiagramConnectionDrawingHandleVisualData();
            handle.X = Canvas.GetLeft(this);
            handle.Y = Canvas.GetTop(this);
            handle.Width = ActualWidth;
            handle.Height = ActualHeight;

            PrimitiveAppearanceData app = new PrimitiveAppearanceData();
            app.Fill = AppearanceHelper.FromBrush(Background);
            app.FillExtended = AppearanceHelper.FromBrushExtended(Background);
            app.Stroke = AppearanceHelper.FromBrush(BorderBrush);
            app.StrokeExtended = AppearanceHelper.FromBrushExtended(BorderBrush);
            // Only the left border thickness is exported as the stroke width.
            app.StrokeThickness = BorderThickness.Left;
            handle.Appearance = app;

            return handle;
        }

        internal override DiagramResizeHandleBase Clone()
        {
            // The constructor already computes position and cursor; the shared base properties are
            // copied onto the clone afterwards.
            DiagramConnectionHandle clone = new DiagramConnectionHandle(this.HandledElement, this._connectionHandleType);
            DiagramResizeHandleBase.CloneDiagramResizeHandleBasePropetries(this, clone);
            return clone;
        }
    }
}
