using System.Windows;
using System.Windows.Controls;
using SYSALIN.Toolkit;
using SYSALIN.Updater;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// Interaction logic for DownloadUpdateDialog.xaml
    /// </summary>
    public partial class DownloadUpdateDialog : Window
    {
        public DownloadUpdateDialog()
        {
        }

       

      
    }
}
