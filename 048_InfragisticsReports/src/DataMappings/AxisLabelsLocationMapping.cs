/*
 * Translates the report model's axis-label location into the chart control's enum with the same
 * member names, in one direction only. Convert delegates to the static ConvertValue, which can be
 * called without a converter instance. ConvertBack throws NotImplementedException, so any binding
 * that writes back through this converter fails.
 */
using System;
using Infragistics.Controls.Charts;
using Infragistics.Models.Data.Bindings;

namespace Infragistics.Reports.DataMappings
{
    internal class AxisLabelsLocationMapping : DataConverter<AxisLabelsLocation, Infragistics.Controls.Charts.AxisLabelsLocation>
    {
        /// <summary>
        /// The new modifier hides a base member named ConvertValue, so calls made through the base
        /// type reach that member instead of this one.
        /// </summary>
        public static new Infragistics.Controls.Charts.AxisLabelsLocation ConvertValue(AxisLabelsLocation value)
        {
            switch (value)
            {
                case AxisLabelsLocation.InsideBottom:
                    return Infragistics.Controls.Charts.AxisLabelsLocation.InsideBottom;
                case AxisLabelsLocation.InsideLeft:
                    return Infragistics.Controls.Charts.AxisLabelsLocation.InsideLeft;
                case AxisLabelsLocation.InsideRight:
                    return Infragistics.Controls.Charts.AxisLabelsLocation.InsideRight;
                case AxisLabelsLocation.InsideTop:
                    return Infragistics.Controls.Charts.AxisLabelsLocation.InsideTop;
                case AxisLabelsLocation.OutsideBottom:
                    return Infragistics.Controls.Charts.AxisLabelsLocation.OutsideBottom;
                case AxisLabelsLocation.OutsideLeft:
                    return Infragistics.Controls.Charts.AxisLabelsLocation.OutsideLeft;
                case AxisLabelsLocation.OutsideRight:
                    return Infragistics.Controls.Charts.AxisLabelsLocation.OutsideRight;
                case AxisLabelsLocation.OutsideTop:
                    return Infragistics.Controls.Charts.AxisLabelsLocation.OutsideTop;
                // Any value outside the eight listed, such as an undefined integer cast to the
                // enum, falls back to OutsideTop.
                default:
                    return Infragistics.Controls.Charts.AxisLabelsLocation.OutsideTop;
            }
        }

        public override Infragistics.Controls.Charts.AxisLabelsLocation Convert(AxisLabelsLocation value, IConvertContext context)
        {
            return ConvertValue(value);
        }

        public override AxisLabelsLocation ConvertBack(Infragistics.Controls.Charts.AxisLabelsLocation value, IConvertContext context)
        {
            throw new NotImplementedException();
        }
    }
}
