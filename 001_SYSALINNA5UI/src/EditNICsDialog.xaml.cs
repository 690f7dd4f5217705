/*
 * Loads NIC settings into a NICsVM and binds its NICsNode. OK applies Done and closes with true
 * only when Check passes; otherwise the dialog stays open.
 */
using System.Windows;
using System.Windows.Markup;
using SYSALIN.Toolkit;

namespace SYSALIN.NA5.UI
{
    public partial class EditNICsDialog : Window
    {
        NICsVM _nicsVM;

        public EditNICsDialog()
        {
            InitializeComponent();
            _nicsVM = new NICsVM();
            _nicsVM.Load();
            DataContext = _nicsVM.NICsNode;
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (_nicsVM.Check()) {
                _nicsVM.Done();
                this.DialogResult = true;
                this.Close();
            }
        }
    }
}
