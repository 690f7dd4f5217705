/*
 * Supplies the IReportItemRenderer for a given renderable element.
 */
namespace Infragistics.Reports.Engine
{
	using Instance;

	internal interface IReportItemRendererFactory
	{
		IReportItemRenderer GetRenderer(IRenderableElement item);
	}
}
