// Stands in for the pivot grid's settings objects (sorting, column resizing, header areas), which no
// folder of the first commit holds.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Infragistics.Controls.Grids
{
    public class PivotSortingSettings : DependencyObjectNotifier
    {
        public PivotSortingSettings()
        {
            this.AllowSorting = true;
            this.ShowSortIndicator = true;
        }

        public XamPivotGrid Grid { get; set; }

        public bool AllowSorting { get; set; }
        public bool ShowSortIndicator { get; set; }
    }

    public class PivotColumnResizingSettings : DependencyObjectNotifier
    {
        private Popup _indicatorContainer;
        private Border _indicator;

        public PivotColumnResizingSettings()
        {
            this.AllowColumnResizing = PivotColumnResizingType.Immediate;
            this.AllowDoubleClickToSize = true;
            this.AllowMultipleColumnResize = true;
            this.MinColumnWidth = 10;
        }

        public XamPivotGrid Grid { get; set; }

        public PivotColumnResizingType AllowColumnResizing { get; set; }
        public bool AllowDoubleClickToSize { get; set; }
        public bool AllowMultipleColumnResize { get; set; }
        public double MinColumnWidth { get; set; }

        /// <summary>
        /// The line shown while a column is resized with an indicator.
        /// </summary>
        public Border Indicator
        {
            get { return _indicator ?? (_indicator = new Border { Width = 2, Background = System.Windows.Media.Brushes.Gray }); }
        }

        /// <summary>
        /// The popup that holds the indicator.
        /// </summary>
        public Popup IndicatorContainer
        {
            get { return _indicatorContainer ?? (_indicatorContainer = new Popup { Child = this.Indicator, AllowsTransparency = true }); }
        }
    }

    /// <summary>
    /// Settings of one header (drop) area of the pivot grid.
    /// </summary>
    public class HeaderAreaSettings : DependencyObjectNotifier
    {
        private object _emptyHeaderAreaContent;
        private Style _headerAreaStyle;

        public XamPivotGrid Grid { get; set; }

        public object EmptyHeaderAreaContent
        {
            get { return _emptyHeaderAreaContent; }
            set
            {
                _emptyHeaderAreaContent = value;
                this.OnPropertyChanged("EmptyHeaderAreaContent");
            }
        }

        public Style HeaderAreaStyle
        {
            get { return _headerAreaStyle; }
            set
            {
                _headerAreaStyle = value;
                this.OnPropertyChanged("HeaderAreaStyle");
            }
        }
    }

    public class RowsAreaSettings : HeaderAreaSettings
    {
    }

    public class ColumnsAreaSettings : HeaderAreaSettings
    {
    }

    public class FiltersAreaSettings : HeaderAreaSettings
    {
    }

    public class MeasuresAreaSettings : HeaderAreaSettings
    {
    }
}
