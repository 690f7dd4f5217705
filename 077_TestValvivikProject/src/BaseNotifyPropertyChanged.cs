/*
 * Gives derived models one PropertyChanged event for WPF bindings, and RaisePropertyChanged fills
 * in the caller's member name when none is passed.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TestValvivikProject
{
    /// <summary>
    /// Base class to support property change notification
    /// </summary>
    public abstract class BaseNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged([CallerMemberName]string propertyName = "")
        {
            // Raising is skipped when no handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
