// Stands in for the control library's shared routed event args (core assembly, Infragistics.Windows.Controls.Events): cancelable args and the command executing/executed args raised by the DataPresenter and the editors.
using System.Windows;
using System.Windows.Input;

namespace Infragistics.Windows.Controls.Events
{
	/// <summary>
	/// Routed event args whose handlers can cancel the action.
	/// </summary>
	public class CancelableRoutedEventArgs : RoutedEventArgs
	{
		public CancelableRoutedEventArgs()
		{
		}

		/// <summary>True to stop the action.</summary>
		public bool Cancel { get; set; }
	}

	/// <summary>
	/// Raised before a command runs; Cancel stops it.
	/// </summary>
	public class ExecutingCommandEventArgs : CancelableRoutedEventArgs
	{
		public ExecutingCommandEventArgs(RoutedCommand command, object parameter)
		{
			this.Command = command;
			this.Parameter = parameter;
		}

		public RoutedCommand Command { get; private set; }

		public object Parameter { get; private set; }

		/// <summary>When the command is cancelled, true lets the key that started it keep routing.</summary>
		public bool ContinueKeyRouting { get; set; }
	}

	/// <summary>
	/// Raised after a command ran.
	/// </summary>
	public class ExecutedCommandEventArgs : RoutedEventArgs
	{
		public ExecutedCommandEventArgs(RoutedCommand command, object parameter)
		{
			this.Command = command;
			this.Parameter = parameter;
		}

		public RoutedCommand Command { get; private set; }

		public object Parameter { get; private set; }
	}
}
