/*
 * Code-behind for the start page tab; it only loads the XAML-defined content and adds no
 * behaviour.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// Interaction logic for StartPageTab.xaml
    /// </summary>
    public partial class StartPageTab : UserControl
    {
        public StartPageTab()
        {
            InitializeComponent();
        }
    }
}
