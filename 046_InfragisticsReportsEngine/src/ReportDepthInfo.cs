/*
 * Holds page header sections back until the first section that is neither a page header, report
 * header nor page footer, then passes them to the accept action ahead of that section and stops
 * collecting. Later page headers pass through unchanged.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Reports.Engine
{
	using Infragistics.Reports.Instance;
    internal class ReportDepthInfo : ReportItemDepthInfo, IReportDepthInfo
    {
        internal ReportDepthInfo()
        {
            this.PageHeaders = new List<ReportItem>();
        }

        private IList<ReportItem> PageHeaders { get; set; }

        private bool PageHeaderProcessingDone { get; set; }

        public bool IsPageHeaderSection(ReportItem section, Action<ReportItem> acceptHeader)
        {
            if (!this.PageHeaderProcessingDone)
            {
                if (section.RelatedReportItem is PageHeaderSection)
                {
                    this.PageHeaders.Add(section);
                    // True tells Accept(Fragment) to skip this section, since it is replayed
                    // later.
                    return true;
                }
                else if (!(section.RelatedReportItem is ReportHeaderSection) && !(section.RelatedReportItem is PageFooterSection))
                {
                    foreach (var pageHeader in this.PageHeaders)
                    {
                        acceptHeader(pageHeader);
                    }

                    this.PageHeaders.Clear();
                    this.PageHeaderProcessingDone = true;
                }
            }

            return false;
        }
    }
}
