/*
 * A waiting window whose title and caption come from the constructor arguments.
 */
using System.Windows;
using System.Windows.Controls;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// CancellableWaitingDialog.xaml 的交互逻辑
    /// </summary>
    public partial class CancellableWaitingDialog : Window
    {
        public CancellableWaitingDialog(string title, string caption)
        {
            // Runs first so captionTextBox exists when its text is assigned.
            InitializeComponent();
            this.Title = title;
            this.captionTextBox.Text = caption;
        }
    }
}
