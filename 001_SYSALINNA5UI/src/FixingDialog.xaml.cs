/*
 * Binds a FixingVM that the caller passes in and still holds. Its single button closes the window
 * with DialogResult true.
 */
using System.Windows;
using System.Windows.Controls;
using SYSALIN.Toolkit;

namespace SYSALIN.NA5.UI
{
    public partial class FixingDialog : Window
    {
        FixingVM _fixingVM;

        public FixingDialog(FixingVM fixingVM)
        {
            InitializeComponent();

            _fixingVM = fixingVM;

            this.DataContext = _fixingVM;
        }

        void BtnOkSchedule_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

   }
}
