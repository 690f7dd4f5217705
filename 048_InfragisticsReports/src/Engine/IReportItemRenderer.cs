/*
 * Renders one element through a BeginRender and EndRender pair, both taking the document renderer
 * and the element and returning a RenderResult.
 */
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Reports.Engine
{
	using Instance;
	using Output;

	[SuppressMessage("Microsoft.Design", "CA1043:UseIntegralOrStringArgumentForIndexers")]
	internal partial interface IReportItemRenderer
	{
		RenderResult BeginRender(IRenderableElementRenderer document, IRenderableElement element);
		RenderResult EndRender(IRenderableElementRenderer document, IRenderableElement element);
	}
}
