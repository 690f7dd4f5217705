// Stands in for the control library's AdornerEx (core assembly, Infragistics.Windows.Internal): the base of its adorners (the DataPresenter's tree-line renderer).
using System.Windows;
using System.Windows.Documents;

namespace Infragistics.Windows.Internal
{
	/// <summary>
	/// The base of the library's adorners.
	/// </summary>
	public abstract class AdornerEx : Adorner
	{
		protected AdornerEx(UIElement adornedElement)
			: base(adornedElement)
		{
		}
	}
}
