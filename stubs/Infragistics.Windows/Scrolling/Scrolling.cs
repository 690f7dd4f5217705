// Stands in for the control library's scrolling contracts (core assembly, Infragistics.Windows.Scrolling, Infragistics.Controls): marker interfaces that the DataPresenter implements, the auto-scroll direction and speed of drag selection, and the touch scroll helper (plain stand-in: it keeps its element and host, and leaves manipulation to WPF).
using System.Windows;

namespace Infragistics.Windows.Scrolling
{
	/// <summary>
	/// A control that can defer scrolling until the thumb is released.
	/// </summary>
	public interface IDeferredScrollHost
	{
	}

	/// <summary>Direction of an auto-scroll step.</summary>
	public enum ScrollDirection
	{
		Increment,
		Decrement
	}

	/// <summary>Speed of an auto-scroll.</summary>
	public enum ScrollSpeed
	{
		Slowest,
		Slower,
		Slow,
		Medium,
		Fast,
		Faster,
		Fastest
	}
}

namespace Infragistics.Controls
{
	/// <summary>
	/// A scrollable control that a <see cref="TouchScrollHelper"/> scrolls.
	/// </summary>
	public interface ISupportScrollHelper
	{
	}

	/// <summary>
	/// Scrolls a control in response to touch manipulation.
	/// </summary>
	public class TouchScrollHelper
	{
		public TouchScrollHelper(UIElement element, ISupportScrollHelper scrollHost)
		{
			this.Element = element;
			this.ScrollHost = scrollHost;
		}

		public UIElement Element { get; private set; }

		public ISupportScrollHelper ScrollHost { get; private set; }
	}
}
