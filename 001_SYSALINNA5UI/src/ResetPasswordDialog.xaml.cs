/*
 * Changes the user's password. The caption depends on whether the change is forced, and Ok copies
 * both PasswordBox values into UserVM. The model is saved and the dialog closed only when Check
 * returns true; otherwise the dialog stays open.
 */
namespace SYSALIN.NA5.UI
{
	#region Namespaces

	using System.Windows;
	using System.Windows.Controls;

	#endregion Namespaces

	public partial class ResetPasswordDialog : Window
	{
		UserVM _userVM;

		public ResetPasswordDialog(UserVM userVM, bool force = false)
		{
			InitializeComponent();

			_userVM = userVM;

			this.DataContext = _userVM;

			if (force)
			{
				captionTextBlock.Text = "Policy requires you change your password now";
			}
			else
			{
				captionTextBlock.Text = "Change your password";
			}
		}

		private void btnOk_Click(object sender, RoutedEventArgs e)
		{
			_userVM.Password = passwordBox.Password;
			_userVM.ConfirmedPassword = confirmPasswordBox.Password;

			if (_userVM.Check() == true)
			{
				_userVM.Save();
				DialogResult = true;
				Close();
			}
		}
	}
}
