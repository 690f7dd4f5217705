/*
 * Converts the model's Color into a WPF SolidColorBrush and back, passing the color's Value text
 * through Utilities.ParseColor.
 */
using System.Windows.Media;
using Infragistics.Models.Data.Bindings;

namespace Infragistics.Reports
{
    internal class ColorMapping : DataConverter<Color, Brush>
    {
        public override Brush Convert(Color value, IConvertContext context)
        {
            Color color = value;
            return new SolidColorBrush(Utilities.ParseColor(color.Value));
        }

        public override Color ConvertBack(Brush value, IConvertContext context)
        {
            // A null brush maps to the model color named Transparent.
            if (value == null)
                return new Color("Transparent");

            return new Color(value.ToString());
        }
    }
}
