// Stands in for the control library's resizing contracts (core assembly, Infragistics.Windows.Resizing): the interfaces the DataPresenter implements to let the user resize fields and records, and the ResizeController that drives a resize. The controller is a plain stand-in (no mouse tracking of its own).
using System.Windows;
using System.Windows.Input;

namespace Infragistics.Windows.Resizing
{
	/// <summary>
	/// An element whose children can be resized by dragging.
	/// </summary>
	public interface IResizeHost
	{
		/// <summary>The element resizing happens in.</summary>
		FrameworkElement RootElement { get; }

		/// <summary>The controller that drives resizes in this host.</summary>
		ResizeController Controller { get; }

		void AddResizerBar(FrameworkElement resizerBar);

		void RemoveResizerBar(FrameworkElement resizerBar);

		bool CanResize(FrameworkElement resizableItem, bool resizeInXAxis);

		FrameworkElement GetResizeAreaForItem(FrameworkElement resizableItem);

		Cursor GetResizeCursor(FrameworkElement resizableItem, bool resizeInXAxis, Cursor cursor);

		void InitializeResizeConstraints(FrameworkElement resizeArea, FrameworkElement resizableItem, ResizeConstraints constraints);

		void Resize(FrameworkElement resizableItem, bool resizeInXAxis, double delta);
	}

	/// <summary>
	/// A resize host that can size an item to its content (double-click on the resize edge).
	/// </summary>
	public interface IAutoResizeHost
	{
		bool PerformAutoSize(FrameworkElement resizableItem, bool resizeInXAxis);
	}

	/// <summary>
	/// An element that tells the host what it resizes (a field, a record...).
	/// </summary>
	public interface IResizableElement
	{
		object ResizeContext { get; }
	}

	/// <summary>
	/// Drives the resize operations of one host.
	/// </summary>
	public class ResizeController
	{
		public ResizeController(IResizeHost host)
		{
			this.Host = host;
		}

		public IResizeHost Host { get; private set; }
	}

	/// <summary>
	/// When a resize is applied: while dragging (Immediate) or when the drag ends (Deferred).
	/// </summary>
	public enum ResizingMode
	{
		Default,
		Deferred,
		Immediate
	}
}
