// Stand-in for the XamDialogWindow control (dialog-window assembly): a plain ContentControl placed in
// a panel of the host window. Show makes it visible, CenterDialogWindow centres it in its parent;
// IsModal is kept but blocks nothing (no chrome, moving, resizing or modal layer).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls.Interactions")]

namespace Infragistics.Controls.Interactions
{
	public class XamDialogWindow : ContentControl
	{
		public static readonly DependencyProperty IsModalProperty = DependencyProperty.Register("IsModal",
			typeof(bool), typeof(XamDialogWindow), new PropertyMetadata(false));

		public bool IsModal
		{
			get { return (bool)this.GetValue(IsModalProperty); }
			set { this.SetValue(IsModalProperty, value); }
		}

		public void Show()
		{
			this.Visibility = Visibility.Visible;
		}

		public void CenterDialogWindow()
		{
			this.HorizontalAlignment = HorizontalAlignment.Center;
			this.VerticalAlignment = VerticalAlignment.Center;
		}
	}
}
