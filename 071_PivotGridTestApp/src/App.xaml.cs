using System.Windows;

namespace PivotGridTestApp
{
    public partial class App : Application
    {
    }
}
