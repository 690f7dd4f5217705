// Stands in for core-assembly types that the DataPresenter names in namespaces where core does not (yet) have them:
// DependencyObjectNotifier in Infragistics.Windows (core has it in .Helpers, which Field.2/Field.7 do not import) and
// the ExpansionIndicator under Infragistics.Windows.Controls.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Infragistics.Windows.Controls
{
	/// <summary>
	/// The expand/collapse toggle shown on expandable records.
	/// </summary>
	public partial class ExpansionIndicator : ToggleButton { }
}

namespace Infragistics.Windows
{
	/// <summary>
	/// A DependencyObject that also raises INotifyPropertyChanged.PropertyChanged.
	/// </summary>
	public abstract partial class DependencyObjectNotifier : DependencyObject, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChangedEvent(string propertyName)
		{
			this.OnPropertyChanged(propertyName);
		}

		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
