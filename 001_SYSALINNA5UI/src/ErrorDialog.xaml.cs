/*
 * Shows an error XML node through data binding. Its button only closes the window, so ShowDialog
 * returns false.
 */
using System.Windows;
using System.Xml;
using SYSALIN.Toolkit;

namespace SYSALIN.NA5.UI
{
    public partial class ErrorDialog : Window
    {
        public ErrorDialog(XmlNode errorNode)
        {
            InitializeComponent();

            this.DataContext = errorNode;
        }

        void BtnOkSchedule_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

    }
}
