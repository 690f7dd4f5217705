/*
 * Serves as the abstract base control for the resize handles of a diagram item. It sizes itself as
 * a square of UniformHeight and turns a press followed by a move into a call to InitiateDrag. A
 * left press records the point and captures the mouse. The next mouse move releases the capture
 * and passes the recorded point to InitiateDrag, and losing capture clears the pending point.
 * Derived classes supply placement, cursor, cloning, reassignment and visual export, and
 * CloneDiagramResizeHandleBasePropetries copies the shared state when they clone.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.Controls.Charts;
using Infragistics.Controls.Charts.VisualData;

namespace Infragistics.Controls.Charts.Primitives
{
    /// <summary>
    /// A resize handle of a DiagramNode.
    /// </summary>
    public abstract class DiagramResizeHandleBase : Control
    {
        #region Fields

        /// <summary>
        /// Identifies the "UniformHeight" dependency property.
        /// </summary>
        public static readonly DependencyProperty UniformHeightProperty =
            DependencyProperty.Register("UniformHeight", typeof(double), typeof(DiagramResizeHandleBase), new PropertyMetadata(8.0d, OnUniformHeightChanged));

        /// <summary>
        /// Gets the name of the <see cref="UniformHeightProperty"/> property.
        /// </summary>
        private const string UniformHeightPropertyName = "UniformHeight";
        #endregion

        #region Properties

        #region Public

        /// <summary>
        /// Gets or sets the height of a <see cref="DiagramResizeHandleBase"/>.
        /// </summary>
        public double UniformHeight
        {
            get { return (double)GetValue(UniformHeightProperty); }
            set { SetValue(UniformHeightProperty, value); }
        }

        #endregion

        #region Internal

        /// <summary>
        /// Non-null only between a left press that captured the mouse and the loss of that capture;
        /// a non-null value means a drag is pending.
        /// </summary>
        protected Point? MouseDownPoint { get; set; }

        internal Point ClickedOffset { get; set; }

        internal DiagramItem HandledElement { get; set; }

        internal EdgeType HandlePosition { get; set; }
        #endregion
        #endregion

        #region Construction

        /// <summary>
        /// A null item throws NullReferenceException. DefaultStyleKey is set to this base type, so
        /// every derived handle looks up the same default style.
        /// </summary>
        internal DiagramResizeHandleBase(DiagramItem handledElement)
        {
            if (handledElement == null)
                throw new NullReferenceException("No element to handle!");

            HandledElement = handledElement;
            this.DefaultStyleKey = typeof(DiagramResizeHandleBase);
            UpdateSize();
        }

        /// <summary>
        /// HandlePosition is assigned before UpdatePosition and ChangeCursor run.
        /// </summary>
        internal DiagramResizeHandleBase(DiagramItem handledElement, EdgeType handlePosition) : this(handledElement)
        {
            HandlePosition = handlePosition;
            UpdatePosition();
            ChangeCursor();
        }

        #endregion

        #region Private/Internal

        #region Internal - events callbacks
        private static void OnUniformHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DiagramResizeHandleBase)d).OnUniformHeightChanged((double)e.OldValue, (double)e.NewValue);
        }

        #endregion // Internal - events    

        #region Protected/Internal - event handling methods  
        #region OnManipulationStarting
        protected abstract bool InitiateDrag(Point startPoint);
        #endregion //OnManipulationStarting

        #region UpdatePosition
        internal abstract void UpdatePosition();
        #endregion //UpdatePosition

        #region UniformHeight

        /// <summary>
        /// Called when the value of the <see cref="UniformHeight"/> a property is changed
        /// </summary>
        /// <param name="oldValue"> value of UniformHeight property</param>
        /// <param name="newValue"></param>

        protected virtual void OnUniformHeightChanged(double oldValue, double newValue)
        {
            // Size is updated first, so UpdatePosition runs with the new Width and Height already
            // set.
            UpdateSize();
            UpdatePosition();
        }         
		#endregion // UniformHeight
        #endregion //protected/internal - event handling methods

        #region Internal - ExportVisualData
        internal abstract DiagramHandleVisualData ExportVisualData();

        #endregion // Internal - ExportVisualData

        #region Internal - Methods
        
        #region Reasign
        internal abstract void Reasign(DiagramItem element);

        #endregion //Reasign

        #region ChangeCursor
        internal abstract void ChangeCursor();
        #endregion //ChangeCursor

        #region Clone
        internal abstract DiagramResizeHandleBase Clone();

        #endregion //Clone

        #region CloneDiagramResizeHandleBasePropetries
		/// <summary>
		/// Clones the properties related to DiagramResizeHandleBase.
		/// </summary>
		/// <param name="source">Source DiagramResizeHandleBase object.</param>
		/// <param name="target">DiagramResizeHandleBase that will be cloned.</param>
        internal static void CloneDiagramResizeHandleBasePropetries(DiagramResizeHandleBase source, DiagramResizeHandleBase target)
        {            
            target.MouseDownPoint = source.MouseDownPoint;
            target.ClickedOffset = source.ClickedOffset;
            target.HandledElement = source.HandledElement;
            target.HandlePosition = source.HandlePosition;
            target.UniformHeight = source.UniformHeight;
            // Copies the rendered size, not the Width and Height values that were set, so the
            // clone matches what is on screen.
            target.Width = source.ActualWidth;
            target.Height = source.ActualHeight;
        }

		#endregion //CloneDiagramResizeHandleBasePropetries

		#region UpdateSize
		/// <summary>
		/// Updates DiagramResizeHandleBase's visual size.
		/// </summary>
        protected virtual void UpdateSize()
		{
			// The handle is always square, with both sides equal to UniformHeight.
			this.Width = this.UniformHeight;
			this.Height = this.UniformHeight;
		}
		#endregion //UpdateSize

        #endregion // Methods

        #endregion

        #region Event Handling Methods

        #region OnMouseLeftButtonDown
        protected override void OnMouseLeftButtonDown( MouseButtonEventArgs e )
        {
            // A press that was already handled elsewhere starts no drag here.
            if ( e.Handled )
            {
                base.OnMouseLeftButtonDown( e );
                return;
            }

            this.MouseDownPoint = e.GetPosition( this );

            // If capture fails, no drag is pending, so a later mouse move will not start one.
            if ( !this.CaptureMouse() )
            {
                this.MouseDownPoint = null;
            }
            
            // Marking the press handled keeps ordinary handlers further along the route, such as
            // the handled item, from also reacting to it.
            e.Handled = true;
            base.OnMouseLeftButtonDown( e );
        }

        #endregion

        #region OnMouseMove
        protected override void OnMouseMove( MouseEventArgs e )
        {
            base.OnMouseMove( e );
            if ( this.MouseDownPoint != null )
            {
                // The point is copied before the capture is released, because losing capture runs
                // OnLostMouseCapture, which clears MouseDownPoint. That also means InitiateDrag is
                // called only once per press.
                Point clickedPoint = this.MouseDownPoint.Value;
                this.ReleaseMouseCapture();
                InitiateDrag( clickedPoint );
            }
            e.Handled = true;
        }
        #endregion

        protected override void OnLostMouseCapture(MouseEventArgs e)
        {
            base.OnLostMouseCapture(e);

            this.MouseDownPoint = null;
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            // While the diagram's edit helper reports a drag in progress, the override cursor set
            // for the drag is kept when the pointer leaves the handle.
            if (this.HandledElement.Diagram != null && !this.HandledElement.Diagram.EditHelper.IsDragging)
            {
                Mouse.OverrideCursor = null;
            }

            base.OnMouseLeave(e);
        }

        #region OnMouseLeftButtonUp
        protected override void OnMouseLeftButtonUp( MouseButtonEventArgs e )
        {
            this.EndMouseCapture();

            base.OnMouseLeftButtonUp( e );

            e.Handled = true;
        }
        #endregion

        #region Internal Helper Methods

        #region EndMouseCapture

        /// <summary>
        /// Releases only while a press is pending, and releasing clears the pending point through
        /// OnLostMouseCapture.
        /// </summary>
        private void EndMouseCapture()
        {
            if ( this.MouseDownPoint != null )
            {
                this.ReleaseMouseCapture();
            }
        } 
        #endregion

        #endregion // Internal Helper Methods

        #endregion

    }

}
