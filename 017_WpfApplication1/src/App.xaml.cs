using System.Windows;

namespace WpfApplication1
{
    /// <summary>
    /// App
    /// </summary>
    public partial class App : System.Windows.Application
    {
    }
}
