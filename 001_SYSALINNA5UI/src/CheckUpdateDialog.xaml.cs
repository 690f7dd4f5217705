/*
 * Shows the given update details and reports the user's choice through DialogResult. OK and Update
 * both close with true and Skip closes with false, so a ShowDialog caller cannot tell OK from
 * Update.
 */
using System.Windows;
using System.Windows.Controls;
using SYSALIN.Toolkit;
using SYSALIN.Updater;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// Interaction logic for CheckUpdateDialog.xaml
    /// </summary>
    public partial class CheckUpdateDialog : Window
    {
        public CheckUpdateDialog(string updateDatail)
        {
            InitializeComponent();
            // The string is shown unchanged; null leaves the box empty.
            detailTextBox.Text = updateDatail;
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        void btnSkip_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

     
    }
}
