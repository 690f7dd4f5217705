using System;
using System.Windows.Input;

namespace Infragistics.Controls.Reports
{
    /// <summary>
    /// A command that runs a delegate and asks another whether it can run.
    /// </summary>
    public sealed class DelegateCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Func<object, bool> _canExecute;

        /// <summary>
        /// Initializes a new instance of the <see cref="DelegateCommand"/> class.
        /// </summary>
        public DelegateCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            this._execute = execute;
            this._canExecute = canExecute;
        }

        /// <summary>
        /// Occurs when <see cref="CanExecute"/> may give another answer.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Returns whether the command can run; true when no predicate was given.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return this._canExecute == null || this._canExecute(parameter);
        }

        /// <summary>
        /// Runs the command.
        /// </summary>
        public void Execute(object parameter)
        {
            this._execute(parameter);
        }

        /// <summary>
        /// Raises <see cref="CanExecuteChanged"/>.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            EventHandler handler = this.CanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
