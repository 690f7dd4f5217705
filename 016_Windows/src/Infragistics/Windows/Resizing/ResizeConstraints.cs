using System.Windows;
namespace Infragistics.Windows.Resizing
{
    #region ResizeConstraints
    /// <summary>
    /// An object that allows setting of constraints for a particular operation when using <see cref="XamMultiColumnChooser"/>
    /// </summary>
    /// <remarks>
    /// <p class="body">Within the <see cref="XamMultiColumnChooser"/> a task can be performed by the user which performs
    /// some sort of resizing that requires configuring. For example resizing columns, the height or width of the MultiColumnChooser
    /// or the height or width of a three part <see cref="ResizingPanel"/> </p>
    /// <p class="body">This object allows access to the components of the user control that are be resized, it also provides min and max value 
    /// properties for determining the max and min values of the resizing operation. </p>
    /// </remarks>
    public class ResizeConstraints
    {
        /// <summary>
        /// this represents the bar that is being used for the resizing and is always present
        /// </summary>
        private FrameworkElement _resizerBar;

        // this represents the maximum value a user can resize to. This value is optional and can be set to -1
        // to signify no max value
        private double _maxExtent;

        // belows represents the minimum value a user can resize to. This defaults to 4 and can be set to -1
        // to signify no min value. This is set to 4 due to backwards compatibility as this condition existed
        // in the original ResizingPanel
        private double _minExtent = 4;

        // whether the user wants to resize while the mouse is dragging or only on mouse up
        private bool _resizeWhileDragging;

        // whether resizing is cancelled
        private bool _cancel;

        // this represents the area that is resized for some kind of layout purpose. This property may be null
        // as it is not applicable to the XamMultiColumnChooser
        private FrameworkElement _resizeArea;

        // flag as to whether resizing occurs in ytht xaxis or not
        private bool _resizeInXAxis;

        /// <summary>
        /// Instantiates a new instance of the <see cref="ResizeConstraints"/> class.
        /// </summary>
        /// <param name="resizerBar">resize bar being used</param>
        /// <param name="resizeArea">resize area being resized</param>
        /// <param name="resizeInXAxis">determines if resize operation is in the xaxis or not</param>
        public ResizeConstraints(FrameworkElement resizerBar, FrameworkElement resizeArea, bool resizeInXAxis)
        {
            // The bar, area and axis are set only here and have no setters, so they stay fixed for
            // the life of the object, while the limits and flags stay writable.
            _resizerBar = resizerBar;
            // Stored as given with no null check; callers of ResizeArea must allow for null.
            _resizeArea = resizeArea;
            // True means the drag changes width along the x axis; false means height along the y
            // axis.
            _resizeInXAxis = resizeInXAxis;
        }
        /// <summary>
        /// Returns/Sets a flag of whether resizing is cancelled
        /// </summary>
        /// <remarks>
        /// <p class="body">You can set this flag within the <see cref="XamMultiColumnChooser.ResizeStarted"/>, <see cref="XamMultiColumnChooser.ResizeInProgress"/>
        /// and <see cref="XamMultiColumnChooser.ResizeFinished"/> events to cancel a particular resizing operation.</p>
        /// </remarks>
        /// <seealso cref="XamMultiColumnChooser.ResizeStarted"/>
        /// <seealso cref="XamMultiColumnChooser.ResizeInProgress"/>
        /// <seealso cref="XamMultiColumnChooser.ResizeFinished"/>
        public bool Cancel
        {
            // Plain field with no side effects; it defaults to false, and nothing here resets it
            // between calls.
            get { return _cancel; }
            // Setting this only records the value; whether a resize actually stops depends on what
            // reads it.
            set { _cancel = value; }
        }

        /// <summary>
        /// Returns/Sets an optional minimum value that will be used to determine the minimum value for a resize operation
        /// </summary>
        /// <remarks>
        /// <p class="body">It is the responsibility of the user to read and set this value when dealing with the events of <see cref="XamMultiColumnChooser.ResizeStarted"/>,
        /// <see cref="XamMultiColumnChooser.ResizeInProgress"/> and <see cref="XamMultiColumnChooser.ResizeFinished"/>. If this value is not set
        /// and the associated max value is not set either, no min or max value checking will occur during resize operations.</p>
        /// <p class="note"><b>Note: </b> If this value is set to a number such as -1, neither a min value or max value test be applied</p>
        /// </remarks>
        /// <seealso cref="MaxExtent"/>
        /// <seealso cref="XamMultiColumnChooser.ResizeStarted"/>
        /// <seealso cref="XamMultiColumnChooser.ResizeInProgress"/>
        /// <seealso cref="XamMultiColumnChooser.ResizeFinished"/>
        public double MinExtent
        {
            // Defaults to 4 when never set, unlike MaxExtent, so an untouched object still carries
            // a minimum of 4 and a maximum of 0.
            get { return _minExtent; }
            // Any double is accepted, including negatives and values above MaxExtent; no ordering
            // between the two limits is enforced here.
            set { _minExtent = value; }
        }

        /// <summary>
        /// Returns/Sets and optional maximum value that will be used to determine the maximum value for a resize operation
        /// </summary>
        /// <remarks>
        /// <p class="body">It is the responsibility of the user to read and set this value when dealing with the events of <see cref="XamMultiColumnChooser.ResizeStarted"/>,
        /// <see cref="XamMultiColumnChooser.ResizeInProgress"/> and <see cref="XamMultiColumnChooser.ResizeFinished"/>. If this value is not set
        /// and the associated min value is not set either, no min or max value checking will occur during resize operations.</p>
        /// <p class="note"><b>Note: </b> If this value is set to a number such as -1, neither a min value or max value test be applied</p>
        /// </remarks>
        /// <seealso cref="MinExtent"/>
        /// <seealso cref="XamMultiColumnChooser.ResizeStarted"/>
        /// <seealso cref="XamMultiColumnChooser.ResizeInProgress"/>
        /// <seealso cref="XamMultiColumnChooser.ResizeFinished"/>
        public double MaxExtent
        {
            // Has no initializer, so it starts at 0 rather than -1; nothing here treats 0 as "no
            // maximum", and reading 0 as a real limit would cap every resize at 0.
            get { return _maxExtent; }
            // Any double is accepted with no check against MinExtent, so a maximum below the
            // minimum can be stored.
            set { _maxExtent = value; }
        }

        /// <summary>
        /// Returns/Sets a flag as to whether to resize while dragging or only at the end of a drag operation
        /// </summary>
        /// <remarks>
        /// <p class="body">Resizing can either be hooked into mouse events and respond at the end of the mouse events or resizing can be hooked directly into mouse move events and 
        /// respond directly to mouse moves occuring. This value can be set within the event handlers of the events of <see cref="XamMultiColumnChooser.ResizeStarted"/>,
        /// <see cref="XamMultiColumnChooser.ResizeInProgress"/> and <see cref="XamMultiColumnChooser.ResizeFinished"/>.</p>
        /// <p class="note"><b>Note: </b>the default value of this property is false. So if this property is not set, it will always resize on a mouse up operation only</p>
        /// </remarks>
        /// <seealso cref="XamMultiColumnChooser.ResizeStarted"/>
        /// <seealso cref="XamMultiColumnChooser.ResizeInProgress"/>
        /// <seealso cref="XamMultiColumnChooser.ResizeFinished"/>
        public bool ResizeWhileDragging
        {
            // Defaults to false, so a resize applies only at the end of the drag unless this is
            // set to true.
            get { return _resizeWhileDragging; }
            set { _resizeWhileDragging = value; }
        }

        /// <summary>
        /// Provides access to the element that is being used to resize.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property provides access to the object that is being used as the drag bar for resizing. This could be a grip, resizer bar
        ///- any kind of object. It can be tested in the events of <see cref="XamMultiColumnChooser.ResizeStarted"/>,
        /// <see cref="XamMultiColumnChooser.ResizeInProgress"/> and <see cref="XamMultiColumnChooser.ResizeFinished"/> to test which object is being
        /// used by the user to drag.</p>
        /// <p class="note"><b>Note: </b>if this method is not touched by the user, it defaults back to a ResizerBar component and an
        /// element on the XamMultiColumnChooser no editable by the user.</p>
        /// </remarks>
        public FrameworkElement ResizerBar
        {
            // Returns the instance passed to the constructor, with no null check on the way in.
            get { return _resizerBar; }
        }

        /// <summary>
        /// Provides access to the element that is being used to resize.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property provides access to the object that is being resized. In the context of the XamMultiColumnChooser this will always be null.
        /// This could be a grip, resizer bar - any kind of object. </p>
        /// </remarks>
        public FrameworkElement ResizeArea
        {
            // Returns the constructor argument unchanged, which may be null.
            get { return _resizeArea; }
        }

        /// <summary>
        /// Returns a flag as to whether resizing is occuring in an x axis or not
        /// </summary>
        /// <remarks>
        /// <p class="body">This property can be used to determine whether resizing is occuring in an x axis and not.</p>
        /// <p class="note"><b>Note: </b>a webgrid columnn resize operation always resizes in the x axis. A row resize operation always resizes in a y axis</p>
        /// </remarks>
        public bool ResizeInXAxis
        {
            // Fixed at construction; there is no setter, so the resize direction cannot change
            // partway through an operation.
            get { return _resizeInXAxis; }
        }
    }
    #endregion //ResizeConstraints
}
