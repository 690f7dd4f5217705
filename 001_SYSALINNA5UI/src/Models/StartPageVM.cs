namespace SYSALIN.NA5.UI
{
    /// <summary>The start page's view model; the page shows fixed text only.</summary>
    public class StartPageVM : VMBase
    {
    }
}
