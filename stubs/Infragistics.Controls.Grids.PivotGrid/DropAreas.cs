// Stands in for the pivot grid's field drop areas (the rows, columns, filters and measures areas of
// its template): plain controls that show the area's items and its empty-area content.
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Grids.Primitives
{
    public class FieldsDropAreaControl : ItemsControl
    {
        public static readonly DependencyProperty EmptyContentProperty =
            DependencyProperty.Register("EmptyContent", typeof(object), typeof(FieldsDropAreaControl), new PropertyMetadata(null));

        public object EmptyContent
        {
            get { return this.GetValue(EmptyContentProperty); }
            set { this.SetValue(EmptyContentProperty, value); }
        }

        public XamPivotGrid Grid { get; set; }

        protected internal virtual void DropAreaSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var settings = sender as HeaderAreaSettings;
            if (settings != null && e.PropertyName == "HeaderAreaStyle" && settings.HeaderAreaStyle != null)
            {
                this.Style = settings.HeaderAreaStyle;
            }
        }
    }

    public class RowsFieldDropAreaControl : FieldsDropAreaControl
    {
    }

    public class ColumnsFieldDropAreaControl : FieldsDropAreaControl
    {
    }

    public class FiltersFieldDropAreaControl : FieldsDropAreaControl
    {
    }

    public class MeasuresFieldDropAreaControl : FieldsDropAreaControl
    {
    }
}
