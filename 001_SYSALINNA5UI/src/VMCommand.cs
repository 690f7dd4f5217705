using System;
using System.Windows;
using System.Windows.Input;

namespace SYSALIN.NA5.UI
{
    /// <summary>
    /// Runs the wrapped delegate with a Wait cursor on the main window while it executes.
    /// </summary>
    public class VMCommand: ICommand
    {

        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;
        public VMCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        // Constructor that accepts a delegate that assigns the command an Execute method and allows you to enable/disable the command. 
        public VMCommand(Action<object> execute, Predicate<object> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// Without a predicate the command is always enabled.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            if (_canExecute == null)
                return true;
            return _canExecute(parameter);
        }

        /// <summary>
        /// Raised only through OnCanExecuteChanged. Bound controls re-query CanExecute only when a
        /// view model calls that method.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        // Executes the delegate that defines the method called when the user excecutes the command
        public void Execute(object parameter)
        {
            if (_execute != null)
            {
                if (Application.Current != null && Application.Current.MainWindow != null)
                    Application.Current.MainWindow.Cursor = Cursors.Wait;
                _execute(parameter);
                if (Application.Current != null && Application.Current.MainWindow != null)
                    Application.Current.MainWindow.Cursor = Cursors.Arrow;
            }
        }

        public void OnCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, EventArgs.Empty);
            }
        }
    }
}
