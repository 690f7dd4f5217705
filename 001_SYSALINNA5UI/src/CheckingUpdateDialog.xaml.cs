using System.Windows;
using System.Windows.Controls;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// CheckingUpdateDialog.xaml 的交互逻辑
    /// </summary>
    public partial class CheckingUpdateDialog : Window
    {
    }
}
