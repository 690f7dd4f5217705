/*
 * Maps a row's field collection to a Visibility for a WPF multi-binding, showing the element only
 * when the row's "BookMark" field holds text that parses as true.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace TestValvivikProject
{
    public class BookMarkConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter,
           System.Globalization.CultureInfo culture)
        {
            if (values[0] is FieldItemMetadataCollection)
            {
                // Only the first binding value is examined. The first field named "BookMark" is
                // used, and without one the method returns Collapsed.
                var field = (values[0] as FieldItemMetadataCollection).Fields.Where(x => x.Name == "BookMark").FirstOrDefault();

                if (field != null)
                {
                    // bool.Parse takes "True" or "False" in any letter case, and it throws
                    // FormatException for other text or ArgumentNullException for null.
                    return bool.Parse(field.Value) == true ? Visibility.Visible : Visibility.Collapsed;
                }
            }

            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
                                    System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("ConvertBack not supported");
        }
    }
}
