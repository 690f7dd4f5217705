/*
 * Maps the model's font style to WPF FontStyles and back, keeping only the difference between
 * italic and normal.
 */
using System.Windows;
using Infragistics.Models.Data.Bindings;

namespace Infragistics.Reports.DataMappings
{
    internal class FontStyleMapping : DataConverter<FontStyle, System.Windows.FontStyle>
    {
        public static new System.Windows.FontStyle ConvertValue(FontStyle value)
        {
            switch (value)
            {
                case FontStyle.Italic:
                    return System.Windows.FontStyles.Italic;
                case FontStyle.Normal:
                    return System.Windows.FontStyles.Normal;
                // Any member other than Italic, listed or not, renders as Normal.
                default:
                    return System.Windows.FontStyles.Normal;
            }
        }

        public override System.Windows.FontStyle Convert(FontStyle value, IConvertContext context)
        {
            return ConvertValue(value);
        }

        public override FontStyle ConvertBack(System.Windows.FontStyle value, IConvertContext context)
        {
            if (value == FontStyles.Italic)
                return FontStyle.Italic;

            // Every non-italic WPF style, including Oblique, comes back as Normal, so Oblique does
            // not survive a round trip.
            return FontStyle.Normal;
        }
    }
}
