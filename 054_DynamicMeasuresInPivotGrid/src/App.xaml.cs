using System.Windows;

namespace DynamicMeasuresInPivotGrid
{
    public partial class App : Application
    {
    }
}
