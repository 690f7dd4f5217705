using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Reports.Controls
{
	using Thickness = System.Windows.Thickness;
    /// <summary>
    /// Represents a custom table.
    /// </summary>
    public sealed class CustomTable : ContentControl
    {
        #region Properties

        #region RowProperty

        /// <summary>
        /// Identifies the Row attached property.
        /// </summary>
        public static readonly DependencyProperty RowProperty =
            DependencyProperty.RegisterAttached("Row", typeof(int), typeof(CustomTable),
                                                new PropertyMetadata(0));

        #endregion //RowProperty

        #region RowSpanProperty

        /// <summary>
        /// Identifies the RowSpan attached property.
        /// </summary>
        public static readonly DependencyProperty RowSpanProperty =
            DependencyProperty.RegisterAttached("RowSpan", typeof(int), typeof(CustomTable),
                                                new PropertyMetadata(1));

        #endregion //RowSpanProperty

        #region ColumnProperty

        /// <summary>
        /// Identifies the Column attached property.
        /// </summary>
        public static readonly DependencyProperty ColumnProperty =
            DependencyProperty.RegisterAttached("Column", typeof(int), typeof(CustomTable),
                                                new PropertyMetadata(0));

        #endregion //ColumnProperty

        #region ColumnSpanProperty

        /// <summary>
        /// Identifies the ColumnSpan attached property.
        /// </summary>
        public static readonly DependencyProperty ColumnSpanProperty =
            DependencyProperty.RegisterAttached("ColumnSpan", typeof(int), typeof(CustomTable),
                                                new PropertyMetadata(1));

        #endregion //ColumnSpanProperty

        #region CellBackgroundProperty

        /// <summary>
        /// Identifies the CellBackground attached property.
        /// </summary>
        public static readonly DependencyProperty CellBackgroundProperty =
            DependencyProperty.RegisterAttached("CellBackground", typeof(Brush), typeof(CustomTable),
                                                new PropertyMetadata(new SolidColorBrush(Colors.Transparent)));

        #endregion //CellBackgroundProperty

        #region CellBorderBrushProperty

        /// <summary>
        /// Identifies the CellBorderBrush dependency property.
        /// </summary>
        public static readonly DependencyProperty CellBorderBrushProperty =
            DependencyProperty.Register("CellBorderBrush", typeof(Brush), typeof(CustomTable),
                                        new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        #endregion //CellBorderBrushProperty

        #region CellBorderThicknessProperty

        /// <summary>
        /// Identifies the CellBorderThickness dependency property.
        /// </summary>
        public static readonly DependencyProperty CellBorderThicknessProperty =
            DependencyProperty.Register("CellBorderThickness", typeof(double), typeof(CustomTable),
                                        new PropertyMetadata(Table.DefaultCellBorderThickness.InPixels));

        #endregion //CellBorderThicknessProperty

        #region GridLinesBrushProperty

        /// <summary>
        /// Identifies the GridLinesBrush dependency property.
        /// </summary>
        public static readonly DependencyProperty GridLinesBrushProperty =
            DependencyProperty.Register("GridLinesBrush", typeof(Brush), typeof(CustomTable),
                                        new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        #endregion //GridLinesBrushProperty

        #region GridLinesThicknessProperty

        /// <summary>
        /// Identifies the GridLinesThickness dependency property.
        /// </summary>
        public static readonly DependencyProperty GridLinesThicknessProperty =
            DependencyProperty.Register("GridLinesThickness", typeof(double), typeof(CustomTable),
                                        new PropertyMetadata(Table.DefaultCellBorderThickness.InPixels));

        #endregion //GridLinesThicknessProperty

        #region CellRectsProperty

        /// <summary>
        /// Identifies the CellRects dependency property.
        /// </summary>
        public static readonly DependencyProperty CellRectsProperty =
            DependencyProperty.Register("CellRects", typeof(Collection<Rect>), typeof(CustomTable),
                                        new PropertyMetadata(OnCellRectsPropertyChanged));

        #endregion //CellRectsProperty

        #region GetCellBackground

        /// <summary>
        /// Gets the value of the CellBackground attached property from the specified dependency object.
        /// </summary>
        public static Brush GetCellBackground(DependencyObject obj)
        {
            // A null object yields the registered default, a transparent brush, instead of
            // throwing.
            if (obj == null)
                return (Brush)CellBackgroundProperty.GetMetadata(typeof(CustomTable)).DefaultValue;

            return (Brush)obj.GetValue(CellBackgroundProperty);
        } //GetCellBackground

        #endregion //GetCellBackground

        #region SetCellBackground

        /// <summary>
        /// Sets the value of the CellBackground attached property of the specified dependency object.
        /// </summary>
        public static void SetCellBackground(DependencyObject obj, Brush value)
        {
            // A null object is ignored, so setting on null is a silent no-op.
            if (obj != null)
                obj.SetValue(CellBackgroundProperty, value);
        } //SetCellBackground

        #endregion //SetCellBackground

        #region GetRow

        /// <summary>
        /// Gets the value of the Row attached property from the specified dependency object.
        /// </summary>
        public static int GetRow(DependencyObject obj)
        {
            // A null object yields the registered default row 0.
            if (obj == null)
                return (int)RowProperty.GetMetadata(typeof(CustomTable)).DefaultValue;

            return (int)obj.GetValue(RowProperty);
        } //GetRow

        #endregion //GetRow

        #region SetRow

        /// <summary>
        /// Sets the value of the Row attached property of the specified dependency object.
        /// </summary>
        public static void SetRow(DependencyObject obj, int value)
        {
            if (obj != null)
                obj.SetValue(RowProperty, value);
        } //SetRow

        #endregion //SetRow

        #region GetRowSpan

        /// <summary>
        /// Gets the value of the RowSpan attached property from the specified dependency object.
        /// </summary>
        public static int GetRowSpan(DependencyObject obj)
        {
            // A null object yields the registered default span of 1.
            if (obj == null)
                return (int)RowSpanProperty.GetMetadata(typeof(CustomTable)).DefaultValue;

            return (int)obj.GetValue(RowSpanProperty);
        } //GetRowSpan

        #endregion //GetRowSpan

        #region SetRowSpan

        /// <summary>
        /// Sets the value of the RowSpan attached property of the specified dependency object.
        /// </summary>
        public static void SetRowSpan(DependencyObject obj, int value)
        {
            if (obj != null)
                obj.SetValue(RowSpanProperty, value);
        } //SetRowSpan

        #endregion //SetRowSpan

        #region GetColumn

        /// <summary>
        /// Gets the value of the Column attached property from the specified dependency object.
        /// </summary>
        public static int GetColumn(DependencyObject obj)
        {
            // A null object yields the registered default column 0.
            if (obj == null)
                return (int)ColumnProperty.GetMetadata(typeof(CustomTable)).DefaultValue;

            return (int)obj.GetValue(ColumnProperty);
        } //GetColumn

        #endregion //GetColumn

        #region SetColumn

        /// <summary>
        /// Sets the value of the Column attached property of the specified dependency object.
        /// </summary>
        public static void SetColumn(DependencyObject obj, int value)
        {
            if (obj != null)
                obj.SetValue(ColumnProperty, value);
        } //SetColumn

        #endregion //SetColumn

        #region GetColumnSpan

        /// <summary>
        /// Gets the value of the ColumnSpan attached property from the specified dependency object.
        /// </summary>
        public static int GetColumnSpan(DependencyObject obj)
        {
            // A null object yields the registered default span of 1.
            if (obj == null)
                return (int)ColumnSpanProperty.GetMetadata(typeof(CustomTable)).DefaultValue;

            return (int)obj.GetValue(ColumnSpanProperty);
        } //GetColumnSpan

        #endregion //GetColumnSpan

        #region SetColumnSpan

        /// <summary>
        /// Sets the value of the ColumnSpan attached property of the specified dependency object.
        /// </summary>
        public static void SetColumnSpan(DependencyObject obj, int value)
        {
            if (obj != null)
                obj.SetValue(ColumnSpanProperty, value);
        } //SetColumnSpan

        #endregion //SetColumnSpan

        #region CellBorderBrush

        /// <summary>
        /// Gets or sets the cell border brush.
        /// </summary>
        public Brush CellBorderBrush
        {
            get { return (Brush)GetValue(CellBorderBrushProperty); }
            set { SetValue(CellBorderBrushProperty, value); }
        } 
        
        #endregion //CellBorderBrush

        #region CellBorderThickness

        /// <summary>
        /// Gets or sets the cell border thickness.
        /// </summary>
        public double CellBorderThickness
        {
            get { return (double)GetValue(CellBorderThicknessProperty); }
            set { SetValue(CellBorderThicknessProperty, value); }
        } 

        #endregion //CellBorderThickness

        #region GridLinesBrush

        /// <summary>
        /// Gets or sets the grid lines brush.
        /// </summary>
        public Brush GridLinesBrush
        {
            get { return (Brush)GetValue(GridLinesBrushProperty); }
            set { SetValue(GridLinesBrushProperty, value); }
        } 

        #endregion //GridLinesBrush

        #region GridLinesThickness

        /// <summary>
        /// Gets or sets the grid lines thickness.
        /// </summary>
        public double GridLinesThickness
        {
            get { return (double)GetValue(GridLinesThicknessProperty); }
            set { SetValue(GridLinesThicknessProperty, value); }
        } 

        #endregion //GridLinesThickness

        #region CellRects

        /// <summary>
        /// Gets or sets the cell rects.
        /// </summary>
        public Collection<Rect> CellRects
        {
            get { return (Collection<Rect>)GetValue(CellRectsProperty); }
            set { SetValue(CellRectsProperty, value); }
        }

        #endregion //CellRects

        #region Children

        /// <summary>
        /// Children and CellRects are paired by index: child i is placed in CellRects[i].
        /// </summary>
        private ObservableCollection<UIElement> _children;

        /// <summary>
        /// Gets or sets the table children.
        /// </summary>
        public ObservableCollection<UIElement> Children
        {
            get { return _children; }
            // Replacing the collection does not move the CollectionChanged handler, so adds to a
            // new collection no longer trigger a render.
            set { this._children = value; }
        }

        #endregion //Children

        #endregion //Properties

        #region Constructor
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomTable"/> class.
        /// </summary>
        public CustomTable()
        {
            // The handler must be attached before CellRects is set, because setting CellRects
            // renders at once.
            this._children = new ObservableCollection<UIElement>();
            this._children.CollectionChanged += this.OnChildrenCollectionChanged;
            // Setting CellRects here fires OnCellRectsPropertyChanged, which renders an empty
            // table while both counts are zero.
            this.CellRects = new Collection<Rect>();
            this.IsTabStop = false;
        } 

        #endregion //Constructor

        #region CLR Event Handlers

        #region OnCellRectsPropertyChanged

        /// <summary>
        /// Any new CellRects collection re-renders the table; adding items to the same collection
        /// does not, since only the property value change is observed.
        /// </summary>
        private static void OnCellRectsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CustomTable table = (CustomTable)d;
            table.Render();
        }

        #endregion //OnCellRectsPropertyChanged

        #region OnChildrenCollectionChanged

        private void OnChildrenCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Rendering waits until the last child is added, so the table is drawn once, when the
            // counts match, rather than after every insert.
            if (e.Action == NotifyCollectionChangedAction.Add
                && Children.Count == CellRects.Count)
            {
                this.Render();
            }
        }

        #endregion //OnChildrenCollectionChanged

        #endregion //CLR Event Handlers

        #region Private Methods
        
        private void Render()
        {
            // Both collections must exist and have equal counts, because RenderInternal indexes
            // CellRects by child position.
            if (this.CellRects == null || this.Children == null)
            {
                return;
            }

            if (this.CellRects.Count != this.Children.Count)
            {
                return;
            }

            this.RenderInternal();
        }

        private Canvas _mainPanel;


        /// <summary>
        /// Rebuilds the whole visual tree on each call: outer border, grid holder, then one canvas
        /// per cell, each positioned absolutely from its rect.
        /// </summary>
        private void RenderInternal()
        {

            // The canvas is created once and reused; later renders only clear and refill it.
            if (_mainPanel == null)
            {
                _mainPanel = new Canvas {Background = new SolidColorBrush(Colors.Transparent)};

                this.Content = _mainPanel;


            }

            _mainPanel.Width = this.Width;
            _mainPanel.Height = this.Height;
            // Clearing first drops the cells from the previous render, so nothing is drawn twice.
            foreach (Canvas oldCell in _mainPanel.Children.OfType<Canvas>())
                oldCell.Children.Clear();
            _mainPanel.Children.Clear();

            // Clipping to the control size hides cell borders that the negative margins below push
            // outside the table.
            _mainPanel.Clip = new RectangleGeometry { Rect = new Rect(0, 0, this.Width, this.Height)} ;

            Border tableBorder;
            tableBorder = new Border
                          {
                              BorderThickness = this.BorderThickness,
                              BorderBrush = this.BorderBrush,
                              Width = this.Width,
                              Height = this.Height,

                          };

            _mainPanel.Children.Add(tableBorder);


            Border gridHolder;

            // The holder draws only the right and bottom grid lines; each cell draws its own left
            // and top ones, so lines shared by two cells are drawn once.
            gridHolder = new Border
                         {
                             Margin = this.BorderThickness,
                             BorderThickness = new Thickness(0, 
                                                             0, 
                                                             this.GridLinesThickness, 
                                                             this.GridLinesThickness),
                             BorderBrush = this.GridLinesBrush,
                             Width = this.Width - this.BorderThickness.Left - this.BorderThickness.Right,
                             Height = this.Height - this.BorderThickness.Top - this.BorderThickness.Bottom
                         };

            _mainPanel.Children.Add(gridHolder);

            
            int i = 0;

            // Children that are not FrameworkElement are skipped without consuming a rect, so one
            // of them shifts later children onto earlier rects.
            foreach (FrameworkElement child in this.Children.OfType<FrameworkElement>())
            {
                Control childAsControl = child as Control;

                if (childAsControl != null)
                {
                    // Cell content is kept out of tab navigation, in line with the table itself.
                    childAsControl.IsTabStop = false;
                }

                // Rects are in table coordinates; the cell canvas is placed at X, Y.
                Rect cellRect = CellRects[i++];

                // Creating the cell
                Canvas cell = new Canvas
                              {
                                  Width = cellRect.Width,
                                  Height = cellRect.Height
                              };

                Canvas.SetLeft(cell, cellRect.X);
                Canvas.SetTop(cell, cellRect.Y);

                _mainPanel.Children.Add(cell);

                // Register the border
                Border tableCellBorder = new Border
                                         {
                                             Margin = new Thickness(-this.GridLinesThickness),
                                             BorderThickness = new Thickness(this.GridLinesThickness,
                                                                             this.GridLinesThickness,
                                                                             0,
                                                                             0),
                                             BorderBrush = this.GridLinesBrush,
                                             Width = cellRect.Width + 2 * this.GridLinesThickness,
                                             Height = cellRect.Height + 2 * this.GridLinesThickness
                                         };

                cell.Children.Add(tableCellBorder);

                // Arrange the element
                child.Width = cellRect.Width;
                // The child is forced to the exact cell size, overriding any size it already had.
                child.Height = cellRect.Height;

                cell.Children.Add(child);
            }
        }


        #endregion //Private Methods
    }
}
