namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// The main window's ribbon tabs. Each name is the x:Name of its tab, because XamRibbonHelper
    /// matches tabs to these values by name.
    /// </summary>
    public enum RootTabs
    {
        StartPageTab,
        SessionsTab,
        ParameterTab,
        TargetTab,
        ResultTab,
        ResultCompareTab,
        AdministrationTab
    }
}
