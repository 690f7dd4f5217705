/*
 * Measure that keeps its default format string itself, since defaultFormat is not passed to the
 * base; the remaining arguments, including group name and aggregator, go to the base measure.
 */
using Infragistics.Olap;

namespace Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008
{
    public class Measure : Data.Base.Measure
    {
        #region Constructor

        public Measure(string name, string uniqueName, string caption, string description, string defaultFormat, string groupName, MeasureAggregator aggregator)
            : base(name, uniqueName, caption, description, groupName, aggregator)
        {
            DefaultFormatString = defaultFormat;
        }

        #endregion

        #region Properties

        public string DefaultFormatString { get; private set; }

        #endregion
    }
}
