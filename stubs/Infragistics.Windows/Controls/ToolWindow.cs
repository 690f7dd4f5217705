// Stands in for the control library's ToolWindow (core assembly, Infragistics.Windows.Controls): the floating window in which the DataPresenter shows its custom filter dialog. Plain stand-in: it shows its content in an ordinary WPF Window.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.Controls
{
	/// <summary>
	/// A window-like element with a title; <see cref="ShowDialog"/> shows it modally over the window of an owner element.
	/// </summary>
	public class ToolWindow : ContentControl
	{
		public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title",
			typeof(string), typeof(ToolWindow), new FrameworkPropertyMetadata(string.Empty));

		public static readonly DependencyProperty ResizeModeProperty = DependencyProperty.Register("ResizeMode",
			typeof(ResizeMode), typeof(ToolWindow), new FrameworkPropertyMetadata(ResizeMode.CanResize));

		public string Title
		{
			get { return (string)this.GetValue(TitleProperty); }
			set { this.SetValue(TitleProperty, value); }
		}

		public ResizeMode ResizeMode
		{
			get { return (ResizeMode)this.GetValue(ResizeModeProperty); }
			set { this.SetValue(ResizeModeProperty, value); }
		}

		public ToolWindowStartupLocation WindowStartupLocation { get; set; }

		/// <summary>The result the dialog closed with.</summary>
		public bool? DialogResult { get; set; }

		/// <summary>Raised before the window closes; setting Cancel keeps it open.</summary>
		public event CancelEventHandler Closing;

		/// <summary>
		/// Shows the tool window modally, owned by the window that holds owner, and calls closedCallback with the result when it closes.
		/// </summary>
		public void ShowDialog(FrameworkElement owner, Action<ToolWindow, bool?> closedCallback)
		{
			Window window = new Window();
			window.Content = this;
			window.Title = this.Title;
			window.ResizeMode = this.ResizeMode;
			window.SizeToContent = SizeToContent.WidthAndHeight;
			window.ShowInTaskbar = false;

			Window ownerWindow = owner != null ? Window.GetWindow(owner) : null;
			if (ownerWindow != null)
			{
				window.Owner = ownerWindow;
				window.WindowStartupLocation = this.WindowStartupLocation == ToolWindowStartupLocation.CenterOwnerWindow
					? System.Windows.WindowStartupLocation.CenterOwner
					: System.Windows.WindowStartupLocation.CenterScreen;
			}

			window.Closing += delegate(object sender, CancelEventArgs e)
			{
				CancelEventHandler handler = this.Closing;
				if (handler != null)
					handler(this, e);
			};

			window.ShowDialog();
			window.Content = null;

			if (closedCallback != null)
				closedCallback(this, this.DialogResult);
		}
	}

	/// <summary>Where a tool window first appears.</summary>
	public enum ToolWindowStartupLocation
	{
		Manual,
		CenterOwnerWindow,
		CenterScreen
	}
}
