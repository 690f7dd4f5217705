using System;
using System.Windows;
using System.Windows.Controls;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// CheckingUpdateDialog.xaml 的交互逻辑
    /// </summary>
    public partial class CheckingUpdateDialog : Window
    {
        public CheckingUpdateDialog()
        {
            InitializeComponent();
            btnCancel.Click += (sender, e) =>
            {
                if (Cancelled != null) Cancelled();
                Close();
            };
        }

        /// <summary>Raised when the user cancels the check.</summary>
        public event Action Cancelled;
    }
}
