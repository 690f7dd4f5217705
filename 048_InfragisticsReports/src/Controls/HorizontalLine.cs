using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Infragistics.Reports.Controls
{
    /// <summary>
    /// Represents a horizontal line.
    /// </summary>
    public class HorizontalLine : Grid
    {
        #region Members
        private readonly Line _line;
        private Canvas _canvas;
        #endregion //Members

        #region Properties

        #region ViewerWidth
        
        /// <summary>
        /// Setting the viewer width also stretches the line end to the same width.
        /// </summary>
        public double ViewerWidth
        {
            get { return Width; }
            set { Width = value; X2 = value;}
        }
        #endregion //ViewerWidth
        #region Stroke

        /// <summary>
        /// Gets or sets the Stroke property.
        /// </summary>
        public Brush Stroke
        {
            get { return _line.Stroke; }
            set { _line.Stroke = value; }
        } //Stroke

        #endregion //Stroke

        #region StrokeThickness

        /// <summary>
        /// Gets or sets the StrokeThickness property.
        /// </summary>
        public double StrokeThickness
        {
            get { return this._line.StrokeThickness; }
            set
            {
                // The equality check also keeps a first set to the current value from dividing by
                // it; a zero thickness on either side leaves the dashes unscaled.
                if (_line.StrokeThickness != value)
                {
                    // Dash lengths are in units of stroke thickness, so keeping their absolute
                    // length means scaling by old/new; going from thickness 1 to 2 turns dash 4
                    // into 2, still 4 pixels.
                    double ratio = _line.StrokeThickness / value;
                    _line.StrokeThickness = value;
                    if (double.IsInfinity(ratio) || ratio == 0 || _line.StrokeDashArray == null)
                        return;

                    var newArr = new DoubleCollection();

                    foreach (var t in _line.StrokeDashArray)
                    {
                        double point = (double) t;
                        newArr.Add(point*ratio);
                    }
                    _line.StrokeDashArray = newArr;
                }
            }
        } //StrokeThickness

        #endregion //StrokeThickness

        #region StrokeDashArray

        /// <summary>
        /// Gets or sets the StrokeDashArray property.
        /// </summary>
        public DoubleCollection StrokeDashArray
        {
            get { return this._line.StrokeDashArray; }
            set
            {
                // Incoming dashes are treated as absolute lengths and divided by the current
                // thickness; e.g. 6 at thickness 2 is stored as 3. Set thickness first, or its
                // later change rescales these.
                if (value != null)
                {
                    var newArr = new DoubleCollection();

                    foreach (var t in value)
                    {
                        double point = (double)t;
                        newArr.Add(point / _line.StrokeThickness);
                    }
                    _line.StrokeDashArray = newArr;
                }
                else
                {
                    // Null is passed through unscaled.
                    _line.StrokeDashArray = value;
                }
            }
        } //StrokeDashArray

        #endregion //StrokeDashArray
        
        #region X1

        /// <summary>
        /// Gets or sets the X1 property.
        /// </summary>
        public double X1
        {
            get { return this._line.X1; }
            set { this._line.X1 = value; }
        } //X1

        #endregion //X1

        #region X2

        /// <summary>
        /// Gets or sets the X2 property.
        /// </summary>
        public double X2
        {
            get { return this._line.X2; }
            set { this._line.X2 = value; }
        } //X2

        #endregion //X2
        
        #region Y1

        /// <summary>
        /// Gets or sets the Y1 property.
        /// </summary>
        public double Y1
        {
            get { return this._line.Y1; }
            set { this._line.Y1 = value; }
        } //Y1

        #endregion //Y1

        #region Y2

        /// <summary>
        /// Gets or sets the Y2 property.
        /// </summary>
        public double Y2
        {
            get { return this._line.Y2; }
            set { this._line.Y2 = value; }
        } //Y2

        #endregion //Y2

        #endregion //Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="HorizontalLine"/> class.
        /// </summary>
        public HorizontalLine()
        {
            Background = new SolidColorBrush(Colors.Transparent);
            _line = new Line();

            // The line sits in a vertically centered canvas, so it is drawn through the middle of
            // the grid's height.
            _canvas = new Canvas()
                      {
                          VerticalAlignment = VerticalAlignment.Center,
                          
                      };

            _canvas.Children.Add(_line);
            Children.Add(_canvas);

            _canvas.Loaded += OnLoaded;
            this._canvas.Unloaded += OnUnloaded;
        }
        #endregion //Constructor

        #region CLR Event Handlers

        /// <summary>
        /// SizeChanged is only watched while loaded and is removed on unload, so an unloaded line
        /// holds no handler.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            _canvas.SizeChanged += OnSizeChanged;
            // The end point is synced to the current width on load, since no size change may
            // follow.
            if (!double.IsNaN(ActualWidth))
            {
                X2 = ActualWidth;
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            _canvas.SizeChanged -= OnSizeChanged;
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            X2 = e.NewSize.Width;
        }
        #endregion //CLR Event Handlers
    }
}
