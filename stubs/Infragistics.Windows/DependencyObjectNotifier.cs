// Stands in for the control library's DependencyObjectNotifier (core assembly, Infragistics.Windows): a DependencyObject that also raises INotifyPropertyChanged; the base of the DataPresenter's Field and FieldLayout.
using System.ComponentModel;
using System.Windows;

namespace Infragistics.Windows
{
	/// <summary>
	/// A DependencyObject that raises PropertyChanged for its CLR-only properties.
	/// </summary>
	public abstract class DependencyObjectNotifier : DependencyObject, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanged for the named property.
		/// </summary>
		protected void RaisePropertyChangedEvent(string propertyName)
		{
			this.OnPropertyChanged(propertyName);
		}

		/// <summary>
		/// Raises PropertyChanged; derived classes override it to react first.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
