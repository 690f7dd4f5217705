using System.Windows;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// Edits a user (name, role, password and password options); OK saves it when UserVM.Check
    /// passes.
    /// </summary>
    public partial class UserEditDialog : Window
    {
        private readonly UserVM _userVM;

        public UserEditDialog(UserVM userVM)
        {
            InitializeComponent();
            _userVM = userVM;
            DataContext = _userVM.UserNode;
            // A stored user keeps its name, which is its id.
            nameTextBox.IsReadOnly = _userVM.IsEditing;
            mustChangeCheckBox.IsChecked = _userVM.UserNode.GetText("must_change_password_at_next_logon") == "yes";
            neverExpiresCheckBox.IsChecked = _userVM.UserNode.GetText("password_never_expires") == "yes";
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // PasswordBox values cannot be bound, so both are copied in by hand.
            _userVM.Password = passwordBox.Password;
            _userVM.ConfirmedPassword = confirmPasswordBox.Password;
            _userVM.UserNode.SetText("must_change_password_at_next_logon", mustChangeCheckBox.IsChecked == true ? "yes" : "no");
            _userVM.UserNode.SetText("password_never_expires", neverExpiresCheckBox.IsChecked == true ? "yes" : "no");

            if (_userVM.Check())
            {
                _userVM.Save();
                DialogResult = true;
            }
        }
    }
}
