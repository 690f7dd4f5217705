/*
 * Edits the name in a ChangeTextVM, which is set as the data context so the XAML can bind to it;
 * the OK handler closes the dialog with a true result once the name is not blank.
 */
using System.Windows;
using System.Windows.Controls;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// Interaction logic for ChangeTextDialog.xaml
    /// </summary>
    public partial class ChangeTextDialog : Window
    {
        private ChangeTextVM _data;

        /// <summary>
        /// Construtor.
        /// </summary>
        public ChangeTextDialog(ChangeTextVM changeTextVM)
        {
            InitializeComponent();
            _data = changeTextVM;

            this.DataContext = _data;
        }

        /// <summary>
        /// Data.
        /// </summary>
        public ChangeTextVM Data
        {
            get
            {
                return _data;
            }
        }

        /// <summary>
        /// Button Ok Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // With null Data the check is skipped; a blank name such as "  " shows a message and
            // keeps the dialog open.
            if (Data != null && string.IsNullOrWhiteSpace(Data.Name))
            {
                MessageBox.Show("New Name is not supposed to be empty!");
                return;
            }

            // Closes a dialog opened with ShowDialog, which then returns true.
            this.DialogResult = true;
        }
    }
}
