/*
 * Logs a user on: the password is read from the PasswordBox and given to LoginVM, and the result
 * of Logon decides whether the dialog closes with success. A failed logon leaves the dialog open;
 * Cancel closes it and shuts the application down.
 */
namespace SYSALIN.NA5.UI
{
	#region Namespaces

	using System.Windows;
	using System.Windows.Controls;

	#endregion Namespaces

	public partial class LoginDialog : Window
	{
		LoginVM _loginVM;

		public LoginDialog(LoginVM loginVM)
		{
			InitializeComponent();

			_loginVM = loginVM;

			this.DataContext = loginVM;
		}

		private void btnOk_Click(object sender, RoutedEventArgs e)
		{
			_loginVM.Password = pbPassword.Password;
			if (_loginVM.Logon() == false)
			{
				return;
			}

			// Stops the application treating this dialog as its main window before the dialog
			// closes.
			if (Application.Current.MainWindow == this)
			{
				Application.Current.MainWindow = null;
			}

			DialogResult = true;
			Close();
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			Close();
			Application.Current.Shutdown();
		}

	}
}
