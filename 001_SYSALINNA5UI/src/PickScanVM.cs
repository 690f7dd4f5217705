/*
 * Exposes the sessions XML node of the shared application view model as Root. Assigning
 * SelectedScan stores that scan's report nodes matching the XPath filter in Report.
 */
using System.Xml;

namespace SYSALIN.NA5.UI
{
    #region PickScanVM
    public class PickScanVM :  VMBase
    {
        public XmlNode Root { get { return NAVM.Instance.SessionsVM.SessionsNode;  } }

        public PickScanVM()
        {
        }

        public XmlNode SelectedScan
        {
            set 
            {
                // Assigning null throws a NullReferenceException here.
                Report = value.SelectNodes("reports/report[type='nessus']");
            }
        }
        public XmlNodeList Report { get; private set; }
    }
    #endregion
}
