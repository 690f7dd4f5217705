/*
 * Fallback measurer that checks its item and host are not null, keeps neither, and always returns
 * false from MeasureAndRelayout.
 */
using Infragistics.Reports.Engine;

namespace Infragistics.Reports.Engine
{
    internal class DefaultControlMeasurer: IReportItemMeasurer
    {
        internal DefaultControlMeasurer(Instance.ReportItem item, IControlMeasurerHost host)
        {
            DataContract.NotNull(item, "item");
            DataContract.NotNull(host, "host");
        }

        public IDisplacementManager Displacer { get; set; }

        public bool MeasureAndRelayout()
        {
            return false;
        }
    }
}
