/*
 * Removes repeated child elements from each ReportItem under Report/ReportHost, keeping the first
 * child of each name. It then scans again and throws if any ReportItem still has two children with
 * the same name. The node passed in must be the parent of the Report element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Documents;

namespace SYSALIN.NA5.UI
{
    public class NessusHelper
    {
        public static void NormalizeNessusReport(XmlNode report)
        {
            foreach (XmlNode reportItemNode in report.SelectNodes("Report/ReportHost/ReportItem"))
            {
                List<string> historyNames = new List<string>();
                // Children are copied into a list first, so deletions do not alter the collection
                // being looped over.
                List<XmlNode> itemNodes = new List<XmlNode>();
                foreach (XmlNode node in reportItemNode.ChildNodes)
                    itemNodes.Add(node);
                foreach (XmlNode itemNode in itemNodes)
                {
                    string name = itemNode.Name;
                    if (historyNames.Contains(name))
                        XmlNodeHelper.Delete(itemNode);
                    else
                        historyNames.Add(name);
                }
            }
            // Second pass only verifies the result; its exception message carries the offending
            // ReportItem's inner XML.
            foreach (XmlNode reportItemNode in report.SelectNodes("Report/ReportHost/ReportItem"))
            {
                List<string> names = new List<string>();
                foreach (XmlNode node in reportItemNode.ChildNodes)
                {
                    string name = node.Name;
                    if (names.Contains(name))
                        throw new Exception("duplicate name : " + name + "   for : " + reportItemNode.InnerXml);
                    names.Add(name);
                }
            }
        }
    }
}
