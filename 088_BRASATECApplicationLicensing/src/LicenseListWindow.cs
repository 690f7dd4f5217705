/*
 * Shows the license list in a data grid, loading it asynchronously when the window opens while a
 * wait cursor is displayed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BRASATEC.Application.Licensing
{
	public partial class LicenseListWindow : Window
	{
		public LicenseListWindow()
		{
			this.InitializeComponent();
		}

		private async void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// The wait cursor applies across the whole application until it is reset once the list
			// has been assigned.
			Mouse.OverrideCursor = Cursors.Wait;
			IEnumerable<Licensing.LicenseDisplayInfo> licenses = await Licensing.GetLicenseDisplayInfo();
			this.datagrid.ItemsSource = licenses;
			Mouse.OverrideCursor = null;
		}
	}
}
