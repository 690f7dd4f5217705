/*
 * Asks the user to pick a scan from a combo of XmlNode items bound to PickScanVM. Ok will not
 * close without a choice, and otherwise stores the chosen node in SelectedScan.
 */
namespace SYSALIN.NA5.UI
{
	#region Namespaces

	using System.Windows;
	using System.Windows.Controls;
	using System.Xml;


	#endregion Namespaces

	public partial class PickScanDialog : Window
	{
		PickScanVM _pickScanVM;

		public PickScanDialog(PickScanVM pickScanVM)
		{
			InitializeComponent();

			_pickScanVM = pickScanVM;

			this.DataContext = _pickScanVM;
		}

		private void btnOk_Click(object sender, RoutedEventArgs e)
		{
			if (ScansComboBox.SelectedItem == null)
			{
				MessageBox.Show("Please select a Scan");
				return;
			}

			_pickScanVM.SelectedScan = ScansComboBox.SelectedItem as XmlNode;

			DialogResult = true;
			Close();
		}

	}
}
