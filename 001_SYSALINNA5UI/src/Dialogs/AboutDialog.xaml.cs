using System.Windows;

namespace SYSALIN.NA5.UI
{
    /// <summary>Shows the program's version and the versions of the files beside it.</summary>
    public partial class AboutDialog : Window
    {
        public AboutDialog()
        {
            InitializeComponent();
            DataContext = new AboutVM();
        }
    }
}
