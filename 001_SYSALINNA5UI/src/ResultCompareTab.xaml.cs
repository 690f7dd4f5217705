/*
 * Code-behind for the result comparison tab; it only loads the XAML-defined content and adds no
 * behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Infragistics.Windows.DataPresenter;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// Interaction logic for ResultCompareTab.xaml
    /// </summary>
    public partial class ResultCompareTab : UserControl
    {
        public ResultCompareTab()
        {
            InitializeComponent();
        }
    }
}
