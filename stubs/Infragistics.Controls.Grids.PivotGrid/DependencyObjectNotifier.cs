// Stands in for the control library's DependencyObject base that also raises PropertyChanged
// (namespace Infragistics), which no folder of the first commit holds.
using System.ComponentModel;
using System.Windows;

namespace Infragistics
{
    public abstract class DependencyObjectNotifier : DependencyObject, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
