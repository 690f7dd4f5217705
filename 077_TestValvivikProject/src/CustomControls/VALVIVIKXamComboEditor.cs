/*
 * Extends the Infragistics XamComboEditor with six properties, registered as attached on this type
 * and reached through static get and set accessors. They cover two image sources, two icon
 * visibility flags, a watermark text and a SelectedPanelistValue string.
 * XamEditComboValueBehaviour binds the editor's inner text box to SelectedPanelistValue.
 */
using System.Windows;
using System.Windows.Media;

namespace TestValvivikProject.CustomControls
{
    public class VALVIVIKXamComboEditor : Infragistics.Controls.Editors.XamComboEditor
    {
        /// <summary>
        /// ImageSrc and AltImageSrc are registered with empty metadata, so both read as null until
        /// a value is set.
        /// </summary>
        public static readonly DependencyProperty ImageSrcProperty =
           DependencyProperty.RegisterAttached("ImageSrc", typeof(ImageSource), typeof(VALVIVIKXamComboEditor), new PropertyMetadata());
        public static readonly DependencyProperty AltImageSrcProperty =
            DependencyProperty.RegisterAttached("AltImageSrc", typeof(ImageSource), typeof(VALVIVIKXamComboEditor), new PropertyMetadata());
        /// <summary>
        /// Both visibility flags default to Visible, so the icons show unless a caller or style
        /// collapses them.
        /// </summary>
        public static readonly DependencyProperty SearchIconVisibleProperty =
            DependencyProperty.RegisterAttached("SearchIconVisible", typeof(Visibility), typeof(VALVIVIKXamComboEditor), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty LabelIconVisibleProperty =
            DependencyProperty.RegisterAttached("LabelIconVisible", typeof(Visibility), typeof(VALVIVIKXamComboEditor), new PropertyMetadata(Visibility.Visible));
        /// <summary>
        /// Watermark defaults to an empty string rather than null.
        /// </summary>
        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.RegisterAttached("Watermark", typeof(string), typeof(VALVIVIKXamComboEditor), new PropertyMetadata(""));
        /// <summary>
        /// Holds the text typed in the inner text box. XamEditComboValueBehaviour binds to it by
        /// the path string SelectedPanelistValue, so this registered name and that string must stay
        /// the same. It has no default, so it starts as null.
        /// </summary>
        public static readonly DependencyProperty SelectedPanelistValueProperty =
            DependencyProperty.RegisterAttached("SelectedPanelistValue", typeof(string), typeof(VALVIVIKXamComboEditor), new PropertyMetadata());

        /// <summary>
        /// The accessors accept any DependencyObject because the properties are registered as
        /// attached. The casts assume the stored value has the registered type.
        /// </summary>
        public static ImageSource GetImageSrc(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(ImageSrcProperty);
        }

        public static void SetImageSrc(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(ImageSrcProperty, value);
        }

        public static ImageSource GetAltImageSrc(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(AltImageSrcProperty);
        }

        public static void SetAltImageSrc(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(AltImageSrcProperty, value);
        }

        public static Visibility GetSearchIconVisible(DependencyObject obj)
        {
            return (Visibility)obj.GetValue(SearchIconVisibleProperty);
        }

        public static void SetSearchIconVisible(DependencyObject obj, Visibility value)
        {
            obj.SetValue(SearchIconVisibleProperty, value);
        }

        public static Visibility GetLabelIconVisible(DependencyObject obj)
        {
            return (Visibility)obj.GetValue(LabelIconVisibleProperty);
        }

        public static void SetLabelIconVisible(DependencyObject obj, Visibility value)
        {
            obj.SetValue(LabelIconVisibleProperty, value);
        }

        public static string GetWatermark(DependencyObject obj)
        {
            return (string)obj.GetValue(WatermarkProperty);
        }

        public static void SetWatermark(DependencyObject obj, string value)
        {
            obj.SetValue(WatermarkProperty, value);
        }
        public static string GetSelectedPanelistValue(DependencyObject obj)
        {
            return (string)obj.GetValue(SelectedPanelistValueProperty);
        }

        public static void SetSelectedPanelistValue(DependencyObject obj, string value)
        {
            obj.SetValue(SelectedPanelistValueProperty, value);
        }
    }
}
