/*
 * Records one slice's angular span, its position and the ArcItem it belongs to; values are set
 * only inside the charts assembly.
 */
using System.Runtime.CompilerServices;

namespace Infragistics.Controls.Charts
{
    public class SliceItem
    {
        public SliceItem()
        {
        }

        public double StartAngle { get; internal set; }
        public double EndAngle { get; internal set; }
        [Weak]
        public ArcItem ArcItem { get; internal set; }
        public int Index { get; internal set; }
        public Slice Slice { get; internal set; }
    }
}
