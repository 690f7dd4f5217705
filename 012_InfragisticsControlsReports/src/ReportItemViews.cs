using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using DataObject = Infragistics.Models.Data.DataObject;

namespace Infragistics.Controls.Reports
{
    /// <summary>
    /// Shows a report label: its text in a border, aligned inside the label's box.
    /// </summary>
    public class LabelControl : Control
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(LabelControl));
        public static readonly DependencyProperty HorizontalTextAlignmentProperty = DependencyProperty.Register("HorizontalTextAlignment", typeof(TextAlignment), typeof(LabelControl));
        public static readonly DependencyProperty VerticalTextAlignmentProperty = DependencyProperty.Register("VerticalTextAlignment", typeof(VerticalAlignment), typeof(LabelControl));
        public static readonly DependencyProperty TextDecorationsProperty = DependencyProperty.Register("TextDecorations", typeof(TextDecorationCollection), typeof(LabelControl));

        static LabelControl()
        {
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(BorderBrushProperty));
            border.SetValue(Border.BorderThicknessProperty, new TemplateBindingExtension(BorderThicknessProperty));
            border.SetValue(Border.PaddingProperty, new TemplateBindingExtension(PaddingProperty));

            var text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetValue(TextBlock.TextWrappingProperty, TextWrapping.Wrap);
            text.SetValue(TextBlock.TextProperty, new TemplateBindingExtension(TextProperty));
            text.SetValue(TextBlock.TextAlignmentProperty, new TemplateBindingExtension(HorizontalTextAlignmentProperty));
            text.SetValue(FrameworkElement.VerticalAlignmentProperty, new TemplateBindingExtension(VerticalTextAlignmentProperty));
            text.SetValue(TextBlock.TextDecorationsProperty, new TemplateBindingExtension(TextDecorationsProperty));
            border.AppendChild(text);

            TemplateProperty.OverrideMetadata(typeof(LabelControl), new FrameworkPropertyMetadata(new ControlTemplate(typeof(LabelControl)) { VisualTree = border }));
        }

        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }

        public TextAlignment HorizontalTextAlignment
        {
            get { return (TextAlignment)this.GetValue(HorizontalTextAlignmentProperty); }
            set { this.SetValue(HorizontalTextAlignmentProperty, value); }
        }

        public VerticalAlignment VerticalTextAlignment
        {
            get { return (VerticalAlignment)this.GetValue(VerticalTextAlignmentProperty); }
            set { this.SetValue(VerticalTextAlignmentProperty, value); }
        }

        public TextDecorationCollection TextDecorations
        {
            get { return (TextDecorationCollection)this.GetValue(TextDecorationsProperty); }
            set { this.SetValue(TextDecorationsProperty, value); }
        }
    }

    /// <summary>
    /// Holds the model of a report image with the stretch it is shown with.
    /// </summary>
    public class ImageView : Control
    {
        public static readonly DependencyProperty ModelProperty = DependencyProperty.Register("Model", typeof(DataObject), typeof(ImageView));
        public static readonly DependencyProperty StretchProperty = DependencyProperty.Register("Stretch", typeof(Stretch), typeof(ImageView), new PropertyMetadata(Stretch.None));

        public DataObject Model
        {
            get { return (DataObject)this.GetValue(ModelProperty); }
            set { this.SetValue(ModelProperty, value); }
        }

        public Stretch Stretch
        {
            get { return (Stretch)this.GetValue(StretchProperty); }
            set { this.SetValue(StretchProperty, value); }
        }
    }

    /// <summary>
    /// Holds the model of a report chart.
    /// </summary>
    public class ChartView : Control
    {
        public static readonly DependencyProperty ModelProperty = DependencyProperty.Register("Model", typeof(DataObject), typeof(ChartView));

        public DataObject Model
        {
            get { return (DataObject)this.GetValue(ModelProperty); }
            set { this.SetValue(ModelProperty, value); }
        }
    }
}
