/*
 * Shared base that lets view models tell bindings when a property changes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace WpfApplication3
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged = null;

        /// <summary>
        /// Without an argument, CallerMemberName passes in the caller's name. The properties here
        /// pass their names explicitly.
        /// </summary>
        public void RaisePropertyChanged([CallerMemberName] string property = null)
        {
            PropertyChanged?.Invoke(this,
                new PropertyChangedEventArgs(property));
        }
    }
}
