/*
 * Edits a FilterVM bound as the DataContext. Remove and Delete call straight into the view model,
 * and Delete also closes the window. Save As first asks for a name through ChangeTextDialog.
 */
using System.Windows;
using System.Windows.Controls;
using SYSALIN.Toolkit;

namespace SYSALIN.NA5.UI
{
    public partial class FilterEditDialog : Window
    {

        FilterVM _filterVM;

        public FilterEditDialog(FilterVM filterVM)
        {
            _filterVM = filterVM;

            InitializeComponent();

            this.DataContext = _filterVM;
        }

        void BtnRemove_Click(object sender, RoutedEventArgs e)
        {
            _filterVM.Remove();
        }

        void BtnSaveAs_Click(object sender, RoutedEventArgs e)
        {
            ChangeTextVM data = new ChangeTextVM();

            ChangeTextDialog dialog = new ChangeTextDialog(data);

            // The filter is saved only when the name dialog returns true; cancelling leaves it
            // unsaved.
            if (dialog.ShowDialog() == true) {
                _filterVM.Save(dialog.Data.Name);
            }
        }
  
        void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            _filterVM.Delete();
            Close();
        }
 
   }
}
