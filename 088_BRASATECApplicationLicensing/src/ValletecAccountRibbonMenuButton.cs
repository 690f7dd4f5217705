/*
 * Ribbon menu button that shows the signed-in user's name and warns about an expiring or missing
 * sign-in. It subscribes to the Licensing sign-in and sign-out events and re-checks the sign-in
 * expiration every six hours with a DispatcherTimer. The same check also runs once in the
 * constructor and after each sign-in. Menu items open the license list as a dialog owned by the
 * ribbon's window, launch the account website, or sign the user out.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Media;
using System.Windows.Threading;

namespace BRASATEC.Application.Licensing
{
	public partial class ValletecAccountRibbonMenuButton : RibbonMenuButton
	{
		private DispatcherTimer timer;

		public ValletecAccountRibbonMenuButton()
		{
			this.InitializeComponent();
			// Skips the event hookups and timer in the designer, so the button only shows its XAML
			// defaults there.
			if (DesignerProperties.GetIsInDesignMode(this))
			{
				return;
			}
			Licensing.UserSignedIn += new Licensing.SignInEventHandler(this.Licensing_UserSignedIn);
			Licensing.UserSignedOut += new EventHandler(this.Licensing_UserSignedOut);
			if (Licensing.IsUserSignedIn)
			{
				// Brings the label and enabled state up to date when the user was already signed
				// in before this button was created.
				this.Licensing_UserSignedIn(null, null);
			}
			this.timer = new DispatcherTimer();
			this.timer.Interval = new TimeSpan(6, 0, 0);
			this.timer.Tick += new EventHandler(this.timer_Tick);
			this.timer.Start();
			DateTime? signInExpiration = Licensing.SignInExpiration;
			// Warns once the expiration is three days away or closer. For example, an expiration
			// two days from now is earlier than now plus three days, so the warning icon is shown.
			// One five days away shows the user icon.
			if (signInExpiration != null && DateTime.UtcNow.AddDays(3.0) >= signInExpiration.Value)
			{
				base.SmallImageSource = (ImageSource)base.Resources["WarningIcon"];
				this.ToolTip = string.Format("For security, you will automatically be signed out on {0}.  At that point you must sign in again.  You may also sign out manually and sign in again.", signInExpiration.Value.ToString("d", Licensing.Locale));
				return;
			}
			base.SmallImageSource = (ImageSource)base.Resources["UserIcon"];
			this.ToolTip = string.Empty;
		}

		private void Licensing_UserSignedIn(object sender, Licensing.SignInEventArgs e)
		{
			// Dispatcher.Invoke runs these updates on the button's UI thread whichever thread
			// raises the event.
			base.Dispatcher.Invoke(() => {
				base.Label = Licensing.UserName;
				base.IsEnabled = true;
				// Re-evaluates the icon and tooltip for the new sign-in's expiration.
				this.timer_Tick(null, EventArgs.Empty);
			});
		}

		private void Licensing_UserSignedOut(object sender, EventArgs e)
		{
			base.Dispatcher.Invoke(() => {
				base.Label = string.Empty;
				base.IsEnabled = false;
				base.SmallImageSource = (ImageSource)base.Resources["UserIcon"];
				this.ToolTip = string.Empty;
			});
		}

		private void LicenseInformation_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				LicenseListWindow licenseInformationWindow = new LicenseListWindow();
				DependencyObject parent;
				// Walks up the visual tree from the ribbon's parent until it reaches a Window or
				// runs out of parents.
				for (parent = base.Ribbon.Parent; (!(parent is Window) && parent != null); parent = VisualTreeHelper.GetParent(parent))
				{
				}
				if (parent != null)
				{
					licenseInformationWindow.Owner = parent as Window;
				}
				licenseInformationWindow.ShowDialog();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
			}
		}

		private void BrowseValletecAccount_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				Process.Start("http://account.example/");
			}
			catch
			{
				MessageBox.Show("The Valletec Software Account website could not be automatically launched.  Please use your web browser to visit http://account.example.", "Browse to Valletec Software Account", MessageBoxButton.OK, MessageBoxImage.Asterisk);
			}
		}

		private void SignOut_Click(object sender, RoutedEventArgs e)
		{
			Licensing.SignOut();
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			DateTime? signInExpiration = Licensing.SignInExpiration;
			// A missing expiration is treated as not signed in. Unlike the constructor, which
			// shows the user icon in that case, this shows the warning icon.
			if (signInExpiration != null)
			{
				if (DateTime.UtcNow.AddDays(3.0) < signInExpiration.Value)
				{
					base.SmallImageSource = (ImageSource)base.Resources["UserIcon"];
					this.ToolTip = string.Empty;
					return;
				}
				base.SmallImageSource = (ImageSource)base.Resources["WarningIcon"];
				this.ToolTip = string.Format("For security, you will automatically be signed out on {0}.  At that point you must sign in again.  You may also sign out manually and sign in again.", signInExpiration.Value.ToString("d", Licensing.Locale));
				return;
			}
			base.SmallImageSource = (ImageSource)base.Resources["WarningIcon"];
			this.ToolTip = "You must sign in before continuing.";
		}
	}
}
