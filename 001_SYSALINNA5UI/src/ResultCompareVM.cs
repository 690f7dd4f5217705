/*
 * Compares two picked scan reports host by host. Each pick command opens a scan picker, keeps a
 * deep copy of the first report chosen and calls Init. Init does nothing until both sides are set.
 * It then publishes an annotated copy of the left report through ComparingResultsNode, where every
 * item is labelled same="yes" or same="no" and right-side items are nested or appended beside the
 * left items.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using Microsoft.Windows.Controls;
using System.IO.Packaging;
namespace SYSALIN.NA5.UI
{
    internal class ResultCompareVM : VMBase
    {
        private XmlNode _leftNode;

        private VMCommand _pickLeftCommand;

        private VMCommand _pickRightCommand;
        private XmlNode _rightNode;
        private XmlNode _comparingResultsNode;

        /// <summary>
        /// Does nothing until both sides are picked. It annotates a fresh copy of the left tree and
        /// changes the stored right tree in place: matched and leftover right items are removed from
        /// the right side. Hosts found only in the right report are not added.
        /// </summary>
        public void Init()
        {
            if (_leftNode == null || _rightNode == null)
            {
                return;
            }

            XmlNode left = _leftNode.CloneNode(true);
            foreach (XmlNode h in left.SelectNodes("Report/ReportHost"))
            {
                foreach (XmlNode hh in _rightNode.SelectNodes("Report/ReportHost"))
                {
                    // Hosts are paired when their name attributes are equal. Every ReportHost must
                    // have a name attribute, or this comparison throws.
                    if (h.Attributes["name"].Value == hh.Attributes["name"].Value)
                    {
                        foreach (XmlNode i in h.SelectNodes("ReportItem"))
                        {
                            // Each left item starts with same="no" and changes to yes only when a
                            // matching item is found.
                            XmlNodeHelper.AddAttribute(i, "same", "no");
                            foreach (XmlNode j in hh.SelectNodes("ReportItem"))
                            {
                                // Items match only when their InnerXml is exactly equal, so any
                                // difference in child order or whitespace counts as a mismatch.
                                if (i.InnerXml == j.InnerXml)
                                {
                                    i.Attributes["same"].Value = "yes";
                                    XmlNodeHelper.AddChildNode(i, "ReportItem").InnerXml = j.InnerXml;
                                    // Removing the matched right item stops it from matching a
                                    // second left item. Two identical left items therefore both
                                    // match only if the right host also has two copies.
                                    hh.RemoveChild(j);
                                    break;
                                }
                            }
                        }
                        //Label rest of node
                        foreach (XmlNode j in hh.SelectNodes("ReportItem"))
                        {
                            // Each right item that is still unmatched is added to the left host as
                            // a new ReportItem with same="no", holding a copy of that right item.
                            XmlNodeHelper.AddChildNode(XmlNodeHelper.AddAttribute(XmlNodeHelper.AddChildNode(h, "ReportItem"), "same", "no"), "ReportItem").InnerXml = j.InnerXml;
                            hh.RemoveChild(j);
                        }
                    }
                }
            }
            if (_leftNode != null) ComparingResultsNode = left;
        }
        public XmlNode ComparingResultsNode
        {
            get
            {
                return _comparingResultsNode;
            }
            set
            {
                if (_comparingResultsNode != value)
                {
                    _comparingResultsNode = value;
                    OnPropetyChanged("ComparingResultsNode");
                }
            }
        }

        public VMCommand PickLeftCommand
        {
            get
            {
                if (_pickLeftCommand == null)
                {
                    _pickLeftCommand = new VMCommand(o =>
                        {
                            var pvm = new PickScanVM();
                            var d = new PickScanDialog(pvm);
                            if (d.ShowDialog() == true)
                            {
                                // A cancelled dialog or an empty report list leaves the current
                                // left side unchanged.
                                if (pvm.Report != null && pvm.Report.Count > 0)
                                {
                                    // Only the first report is used. The deep copy keeps later
                                    // edits away from the picker's nodes.
                                    _leftNode = pvm.Report[0].CloneNode(true);
                                    Init();
                                }
                            }
                        }, o =>
                        {
                            return true;
                        });
                }

                return _pickLeftCommand;
            }
        }

        public VMCommand PickRightCommand
        {
            get
            {
                if (_pickRightCommand == null)
                {
                    _pickRightCommand = new VMCommand(o =>
                        {
                            var pvm = new PickScanVM();
                            var d = new PickScanDialog(pvm);
                            if (d.ShowDialog() == true)
                            {
                                if (pvm.Report != null && pvm.Report.Count > 0)
                                {
                                    // Picking the right side replaces the tree that Init trims, so
                                    // the next comparison starts from a full right report.
                                    _rightNode = pvm.Report[0].CloneNode(true);
                                    Init();
                                }
                            }
                        }, o =>
                        {
                            return true;
                        });
                }

                return _pickRightCommand;
            }
        }
    }
}
