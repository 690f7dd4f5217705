/*
 * Wraps an ordered list of value converters as one converter that acts as a fallback chain, not a
 * pipeline. Each converter is tried in list order on the original input, and the first result
 * other than DependencyProperty.UnsetValue is returned.
 */
namespace Infragistics.Controls.Primitives
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;

    /// <summary>
    /// Converter elements nested inside the group in XAML are added to Converters.
    /// </summary>
    [ContentProperty("Converters")]
    public class ValueConverterGroup : IValueConverter
    {
        private List<IValueConverter> _converters;

        public ValueConverterGroup()
        {
            // The list is created once here and has no setter, so it is never null and XAML adds
            // items to this same instance.
            this._converters = new List<IValueConverter>();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<IValueConverter> Converters
        {
            get
            {
                return this._converters;
            }
        }

        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            object returnVal = DependencyProperty.UnsetValue;
            // Every converter receives the untouched input rather than the previous converter's
            // output. An empty list, or one where every converter declines, returns UnsetValue.
            foreach (IValueConverter converter in _converters)
            {
                returnVal = converter.Convert(value, targetType, parameter, culture);
                if (returnVal != DependencyProperty.UnsetValue)
                {
                    break;
                }
            }

            return returnVal;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            object returnVal = DependencyProperty.UnsetValue;
            foreach (IValueConverter converter in _converters)
            {
                // Uses the same first-match rule and order as Convert.
                returnVal = converter.ConvertBack(value, targetType, parameter, culture);
                if (returnVal != DependencyProperty.UnsetValue)
                {
                    break;
                }
            }

            return returnVal;
        }
    }
}
