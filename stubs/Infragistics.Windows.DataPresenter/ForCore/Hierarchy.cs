// Stands in for the base classes of the control library's core and editors assemblies that the DataPresenter derives from
// (control base, property-change notifier, adorner, tool window, value editors).
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Infragistics.Windows.Controls
{
	/// <summary>
	/// Base class of the library's controls.
	/// </summary>
	public abstract partial class IGControlBase : Control { }

	public partial class ToolWindow : ContentControl { }
	public partial class ExpansionIndicator : ToggleButtonBase { }
	public abstract class ToggleButtonBase : System.Windows.Controls.Primitives.ToggleButton { }
}

namespace Infragistics.Windows
{
	/// <summary>
	/// A DependencyObject that also raises INotifyPropertyChanged.PropertyChanged.
	/// </summary>
	public abstract partial class DependencyObjectNotifier : DependencyObject, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void RaisePropertyChangedEvent(string propertyName)
		{
			this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
				handler(this, e);
		}
	}
}

namespace Infragistics.Windows.Internal
{
	public abstract partial class AdornerEx : Adorner
	{
		protected AdornerEx(UIElement adornedElement) : base(adornedElement) { }
	}
}

namespace Infragistics.Windows.Editors
{
	public abstract partial class ValueEditor : Control { }
	public abstract partial class TextEditorBase : ValueEditor { }
	public partial class XamTextEditor : TextEditorBase { }
	public partial class XamMaskedEditor : TextEditorBase { }
	public partial class XamDateTimeEditor : XamMaskedEditor { }
	public partial class XamComboEditor : TextEditorBase { }
	public partial class XamCheckEditor : ValueEditor { }
}
