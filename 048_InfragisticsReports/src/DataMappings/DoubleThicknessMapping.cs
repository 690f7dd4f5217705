/*
 * Turns a model Thickness into a WPF Thickness in pixels, replacing each negative side with 0;
 * writing back throws.
 */
using System.Windows;
using Infragistics.Models.Data.Bindings;

namespace Infragistics.Reports.DataMappings
{
    internal class DoubleThicknessMapping : DataConverter<Thickness, System.Windows.Thickness>
    {
        public override System.Windows.Thickness Convert(Thickness value, IConvertContext context)
        {
            // A uniform thickness uses Left for all four sides. Because NaN >= 0 is false, a NaN
            // side also becomes 0.
            if (value.IsUniformWidth)
                return new System.Windows.Thickness(value.Left.InPixels >= 0 ? value.Left.InPixels : 0);
            
            // For example, sides 4, -1, 4, 2 give 4, 0, 4, 2.
            return new System.Windows.Thickness(value.Left.InPixels >= 0 ? value.Left.InPixels : 0,
                                         value.Top.InPixels >= 0 ? value.Top.InPixels : 0,
                                         value.Right.InPixels >= 0 ? value.Right.InPixels : 0,
                                         value.Bottom.InPixels >= 0 ? value.Bottom.InPixels : 0);
        }

        public override Thickness ConvertBack(System.Windows.Thickness value, IConvertContext context)
        {
            throw new System.NotImplementedException();
        }
    }
}
