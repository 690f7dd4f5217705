using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// Interaction logic for ResultTab.xaml
    /// </summary>
    public partial class ResultTab : UserControl
    {
        #region Constructors

        /// <summary>
        /// Only loads the XAML; the tree and splitter need no code-behind.
        /// </summary>
        public ResultTab()
        {
            InitializeComponent();
        }

        #endregion
    }
}
