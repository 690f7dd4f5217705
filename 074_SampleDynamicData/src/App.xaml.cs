using System.Windows;

namespace SampleDynamicData
{
    public partial class App : Application
    {
    }
}
