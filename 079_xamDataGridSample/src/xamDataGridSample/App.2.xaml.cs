using System.Windows;

namespace XamDataGridSample
{
    /// <summary>
    /// App.xaml의 상호 작용 논리입니다.
    /// </summary>
    public partial class App : Application
    {
    }
}
