/*
 * Maps a model flag to a WPF flow direction: true gives RightToLeft and false gives LeftToRight;
 * converting back throws NotImplementedException.
 */
using System.Windows;
using Infragistics.Models.Data.Bindings;

namespace Infragistics.Reports.DataMappings
{
    internal class FlowDirectionMapping : DataConverter<bool, System.Windows.FlowDirection>
    {
        public override System.Windows.FlowDirection Convert(bool value, IConvertContext context)
        {
            return value ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
        }

        public override bool ConvertBack(System.Windows.FlowDirection value, IConvertContext context)
        {
            // Only model-to-view binding is supported.
            throw new System.NotImplementedException();
        }
    }
}
