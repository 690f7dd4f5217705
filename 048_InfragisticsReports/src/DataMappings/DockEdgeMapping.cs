/*
 * Translates the report model's dock edge into the control library's DockEdge, member for member,
 * for one-way binding. ConvertValue and Convert hold the same nine-case switch, so a new edge must
 * be added to both. Any unmatched value becomes InsideBottom, and ConvertBack throws
 * NotImplementedException.
 */
using System;
using Infragistics.Models.Data.Bindings;
using Infragistics.Controls;

namespace Infragistics.Reports.DataMappings
{
    internal class DockEdgeMapping : DataConverter<DockEdge, Infragistics.Controls.DockEdge>
    {
        /// <summary>
        /// A static entry point usable without a converter instance. The new modifier hides the
        /// base member of the same name, so calls through the base type do not land here.
        /// </summary>
        public static new Infragistics.Controls.DockEdge ConvertValue(DockEdge value)
        {
            switch (value)
            {
                case DockEdge.Central:
                    return Infragistics.Controls.DockEdge.Central;
                case DockEdge.InsideBottom:
                    return Infragistics.Controls.DockEdge.InsideBottom;
                case DockEdge.InsideLeft:
                    return Infragistics.Controls.DockEdge.InsideLeft;
                case DockEdge.InsideRight:
                    return Infragistics.Controls.DockEdge.InsideRight;
                case DockEdge.InsideTop:
                    return Infragistics.Controls.DockEdge.InsideTop;
                case DockEdge.OutsideBottom:
                    return Infragistics.Controls.DockEdge.OutsideBottom;
                case DockEdge.OutsideLeft:
                    return Infragistics.Controls.DockEdge.OutsideLeft;
                case DockEdge.OutsideRight:
                    return Infragistics.Controls.DockEdge.OutsideRight;
                case DockEdge.OutsideTop:
                    return Infragistics.Controls.DockEdge.OutsideTop;
                // Unlisted values, such as an out-of-range integer cast to DockEdge, map to
                // InsideBottom.
                default:
                    return Infragistics.Controls.DockEdge.InsideBottom;
            }
        }

        /// <summary>
        /// Repeats ConvertValue's switch instead of calling it, so the two must return the same
        /// edge for every input, including the default.
        /// </summary>
        public override Infragistics.Controls.DockEdge Convert(DockEdge value, IConvertContext context)
        {
            switch (value)
            {
                case DockEdge.Central:
                    return Infragistics.Controls.DockEdge.Central;
                case DockEdge.InsideBottom:
                    return Infragistics.Controls.DockEdge.InsideBottom;
                case DockEdge.InsideLeft:
                    return Infragistics.Controls.DockEdge.InsideLeft;
                case DockEdge.InsideRight:
                    return Infragistics.Controls.DockEdge.InsideRight;
                case DockEdge.InsideTop:
                    return Infragistics.Controls.DockEdge.InsideTop;
                case DockEdge.OutsideBottom:
                    return Infragistics.Controls.DockEdge.OutsideBottom;
                case DockEdge.OutsideLeft:
                    return Infragistics.Controls.DockEdge.OutsideLeft;
                case DockEdge.OutsideRight:
                    return Infragistics.Controls.DockEdge.OutsideRight;
                case DockEdge.OutsideTop:
                    return Infragistics.Controls.DockEdge.OutsideTop;
                // Kept equal to the default in ConvertValue.
                default:
                    return Infragistics.Controls.DockEdge.InsideBottom;
            }
        }

        /// <summary>
        /// Binding from the control back to the model is not supported, and any write-back call
        /// throws.
        /// </summary>
        public override DockEdge ConvertBack(Infragistics.Controls.DockEdge value, IConvertContext context)
        {
            throw new NotImplementedException();
        }
    }
}
