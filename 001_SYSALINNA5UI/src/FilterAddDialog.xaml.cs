/*
 * Turns a report item node into a filter entry. OK copies the item and removes its output and
 * description, then sets the chosen port and/or plugin fields to the wildcard "*" and stores the
 * chosen reason. The copy is exposed through Result and the dialog closes with true.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using SYSALIN.Toolkit;

namespace SYSALIN.NA5.UI
{
    public partial class FilterAddDialog : Window
    {
        private XmlNode _reportItemNode;
        private XmlNode _result;

        public FilterAddDialog(XmlNode reportItemNode)
        {
            InitializeComponent();

            _reportItemNode = reportItemNode;

            this.DataContext = _reportItemNode;
        }

        public XmlNode Result
        {
            get { return _result; }
        }

        void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // Both wildcards together are refused: the dialog stays open and Result stays null.
            if (radioAllNvt.IsChecked == true && radioAllPort.IsChecked == true) {
                MessageBox.Show("You can not filter all NVTs AND all port");
                return;
            }

            // A deep clone keeps the caller's report item node unchanged.
            _result = _reportItemNode.CloneNode(true);

            XmlNodeHelper.DeleteChildNode(_result, "plugin_output");
            XmlNodeHelper.DeleteChildNode(_result, "description");

            if (radioAllPort.IsChecked == true) XmlNodeHelper.SetText(_result, "@port", "*");

            if (radioAllNvt.IsChecked == true) {
                XmlNodeHelper.SetText(_result, "plugin_name", "*");
                XmlNodeHelper.SetText(_result, "@pluginID", "*");
            }

            // The reason is taken from the combo box text, so typed text works as well as a listed
            // entry.
            XmlNodeHelper.SetText(_result, "reason", reasonComboBox.Text);

            this.DialogResult = true;
            this.Close();

        }
        
  
    }
}
