using System.ComponentModel;
using System.Windows;

namespace Infragistics.Controls.Reports
{
    /// <summary>
    /// A freezable that reports its property changes. As a freezable held in a property of an
    /// element, it takes that element's inheritance context, so bindings on it see the element's
    /// data context.
    /// </summary>
    public abstract class BindingContextPropagator : Freezable, INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> for the named property.
        /// </summary>
        protected internal void RaisePropertyChangedEvent(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
