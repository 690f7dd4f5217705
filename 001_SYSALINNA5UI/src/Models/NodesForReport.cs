using System.Collections.Generic;
using System.Xml;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// One scan's share of a joined report: its shown and screened-out items, its scan and its
    /// session.
    /// </summary>
    public class NodesForReport
    {
        public List<XmlNode> FilteredReportItemNodeList { get; set; }
        public List<XmlNode> ScreenoutReportItemNodeList { get; set; }
        public XmlNode SessionNode { get; set; }
        public XmlNode ScanNode { get; set; }
    }
}
