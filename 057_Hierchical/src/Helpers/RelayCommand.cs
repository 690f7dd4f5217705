using System;
using System.Windows.Input;

namespace Hierchical.Helpers
{
    /// <summary>
    /// Command whose can-execute state can be refreshed on demand
    /// </summary>
    public interface IRelayCommand : ICommand
    {
        void UpdateCanExecuteState();
    }

    public class RelayCommand : IRelayCommand
    {
        private readonly Predicate<object> _canExecute;
        private readonly Action<object> _executeAction;

        /// <summary>
        /// If canExecute is null, the command can always execute.
        /// </summary>
        public RelayCommand(Action<object> executeAction, Predicate<object> canExecute = null)
        {
            _canExecute = canExecute;
            _executeAction = executeAction;
        }

        #region ICommand

        /// <summary>
        /// Event for changing the status of command
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Function to verify if the command can be executed or not
        /// </summary>
        /// <param name="parameter">Parameter for the command</param>
        /// <returns></returns>
        public bool CanExecute(object parameter)
        {
            // A missing predicate evaluates to null, which is treated as true.
            return _canExecute?.Invoke(parameter) ?? true;
        }


        /// <summary>
        /// Raises the CanExecuteChanged event
        /// </summary>
        public void UpdateCanExecuteState()
        {
            // WPF controls bound to this command query CanExecute again when this event fires.
            CanExecuteChanged?.Invoke(this, new EventArgs());
        }


        /// <summary>
        /// Executing the command
        /// </summary>
        /// <param name="parameter">Parameter for the command</param>
        public void Execute(object parameter)
        {
            _executeAction?.Invoke(parameter);
            // The state is re-checked after every execution, because the action may have changed
            // what CanExecute returns.
            UpdateCanExecuteState();
        }

        #endregion
    }
}
