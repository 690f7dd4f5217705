/*
 * Two-call rendering, BeginRender and EndRender, each returning an Output.RenderResult.
 */
namespace Infragistics.Reports.Instance
{
    internal interface IRenderableElementRenderer
    {
        Output.RenderResult BeginRender(IRenderableElement element);

        Output.RenderResult EndRender(IRenderableElement element);
    }
}
