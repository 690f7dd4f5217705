using System.Windows;

namespace XamDataChart
{
    /// <summary>
    /// Application Entry point.
    /// </summary>
    public partial class App : Application
    {
    }
}
