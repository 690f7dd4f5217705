// Stands in for the control library's IGControlBase (core assembly, Infragistics.Windows.Controls): the base class of its WPF controls (the DataPresenter's DataPresenterBase). It hands each control's command set to the control.
using System.Windows.Controls;
using Infragistics.Windows.Commands;

namespace Infragistics.Windows.Controls
{
	/// <summary>
	/// Base class of the library's controls.
	/// </summary>
	public abstract class IGControlBase : Control
	{
		protected IGControlBase()
		{
		}

		/// <summary>
		/// The commands the control supports; null when it has none.
		/// </summary>
		protected internal virtual CommandsBase Commands
		{
			get { return null; }
		}
	}
}
