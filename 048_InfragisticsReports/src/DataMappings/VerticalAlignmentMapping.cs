/*
 * Turns alignment text into WPF vertical and horizontal alignments. Only the exact string Stretch
 * is honoured, and everything else is centred.
 */
using System.Windows;
using Infragistics.Models.Data.Bindings;

namespace Infragistics.Reports.DataMappings
{
    internal class VerticalAlignmentMapping : DataConverter<string, VerticalAlignment>
    {
        public override VerticalAlignment Convert(string value, IConvertContext context)
        {
            // The match is ordinal and case-sensitive, so null, Top and stretch all give Center.
            if (value != null && value.Equals("Stretch"))
            {
                return VerticalAlignment.Stretch;
            }

            return VerticalAlignment.Center;
        }

        public override string ConvertBack(VerticalAlignment value, IConvertContext context)
        {
            // Returns the enum name, so Top becomes the text Top, which Convert then reads back as
            // Center.
            return value.ToString();
        }
    }

    internal class HorizontalAlignmentMapping : DataConverter<string, HorizontalAlignment>
    {
        public override HorizontalAlignment Convert(string value, IConvertContext context)
        {
            if (value != null && value.Equals("Stretch"))
            {
                return HorizontalAlignment.Stretch;
            }

            return HorizontalAlignment.Center;
        }

        public override string ConvertBack(HorizontalAlignment value, IConvertContext context)
        {
            return value.ToString();
        }
    }

}
