// The member of PageBreakPaginator (a partial class of the first commit) that IReportItemPaginator
// requires and no file holds: a page break has no parts to append.
namespace Infragistics.Reports.Engine
{
	internal partial class PageBreakPaginator
	{
		public bool AppendPart(Infragistics.Reports.Instance.ReportItem part, bool lastPart)
		{
			return false;
		}
	}
}
