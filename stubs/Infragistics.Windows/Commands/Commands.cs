// Stands in for the control library's command infrastructure (core assembly, Infragistics.Windows.Commands): a control's command set with the minimum state each command needs, which the DataPresenter checks before it runs a command.
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Infragistics.Windows.Commands
{
	/// <summary>
	/// A control that runs commands and reports its state as bit flags.
	/// </summary>
	public interface ICommandHost
	{
		/// <summary>
		/// Returns which of the queried state bits are currently set.
		/// </summary>
		long GetCurrentState(long statesToQuery);
	}

	/// <summary>
	/// A command with the state bits that must be set (minimum state) for it to run.
	/// </summary>
	public class CommandWrapper
	{
		public CommandWrapper(RoutedCommand command, long minimumState)
		{
			if (command == null)
				throw new ArgumentNullException("command");

			this.Command = command;
			this.MinimumState = minimumState;
		}

		public CommandWrapper(RoutedCommand command)
			: this(command, 0L)
		{
		}

		public RoutedCommand Command { get; private set; }

		public long MinimumState { get; private set; }
	}

	/// <summary>
	/// A command to run with its parameter and the object the parameter came from.
	/// </summary>
	public class ExecuteCommandInfo
	{
		public ExecuteCommandInfo(RoutedCommand command, object parameter, object parameterSource)
		{
			this.RoutedCommand = command;
			this.Parameter = parameter;
			this.ParameterSource = parameterSource;
		}

		public RoutedCommand RoutedCommand { get; private set; }

		public object Parameter { get; private set; }

		public object ParameterSource { get; private set; }
	}

	/// <summary>
	/// Base of a control's command set.
	/// </summary>
	public abstract class CommandsBase
	{
	}

	/// <summary>
	/// The command set of controls of type T: the derived class registers its commands with <see cref="RegisterCommands"/>.
	/// </summary>
	public abstract class Commands<T> : CommandsBase
	{
		private static readonly Dictionary<RoutedCommand, CommandWrapper> _wrappers = new Dictionary<RoutedCommand, CommandWrapper>();

		/// <summary>
		/// Registers the commands of the set (called by the derived class).
		/// </summary>
		protected static void RegisterCommands(IEnumerable<CommandWrapper> wrappers)
		{
			lock (_wrappers)
			{
				foreach (CommandWrapper wrapper in wrappers)
					_wrappers[wrapper.Command] = wrapper;
			}
		}

		/// <summary>
		/// Returns the registered wrapper of the command, or null.
		/// </summary>
		public static CommandWrapper GetCommandWrapper(RoutedCommand command)
		{
			CommandWrapper wrapper = null;

			if (command != null)
			{
				lock (_wrappers)
					_wrappers.TryGetValue(command, out wrapper);
			}

			return wrapper;
		}

		/// <summary>
		/// True when the host has every state bit the command needs. A command with no registered minimum state may always run.
		/// </summary>
		public static bool IsMinimumStatePresentForCommand(ICommandHost host, RoutedCommand command)
		{
			CommandWrapper wrapper = GetCommandWrapper(command);

			if (wrapper == null || wrapper.MinimumState == 0L)
				return true;

			if (host == null)
				return false;

			long minimum = wrapper.MinimumState;
			return (host.GetCurrentState(minimum) & minimum) == minimum;
		}
	}
}
