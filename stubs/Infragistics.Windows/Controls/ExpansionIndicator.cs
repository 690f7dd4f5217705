// Stands in for the control library's ExpansionIndicator (core assembly): the expand/collapse arrow whose peer is 049's ExpansionIndicatorAutomationPeer.
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.AutomationPeers;

namespace Infragistics.Controls.Primitives
{
	/// <summary>
	/// A two-state expand/collapse indicator; a click flips <see cref="IsExpanded"/>.
	/// </summary>
	public class ExpansionIndicator : Control
	{
		static ExpansionIndicator()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ExpansionIndicator), new FrameworkPropertyMetadata(typeof(ExpansionIndicator)));
		}

		public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register("IsExpanded",
			typeof(bool), typeof(ExpansionIndicator), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		public bool IsExpanded
		{
			get { return (bool)this.GetValue(IsExpandedProperty); }
			set { this.SetValue(IsExpandedProperty, value); }
		}

		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonUp(e);

			if (!e.Handled && this.IsEnabled)
			{
				this.IsExpanded = !this.IsExpanded;
				e.Handled = true;
			}
		}

		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new ExpansionIndicatorAutomationPeer(this);
		}
	}
}
