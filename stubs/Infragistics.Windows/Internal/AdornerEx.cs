// Stands in for the control library's AdornerEx (core assembly, Infragistics.Windows.Internal): the base of its adorners (the DataPresenter's tree-line renderer); it lets an adorner host child visuals.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Infragistics.Windows.Internal
{
	/// <summary>
	/// An adorner that can host child elements, which it measures and arranges over the adorned element.
	/// </summary>
	public abstract class AdornerEx : Adorner
	{
		private readonly List<UIElement> _children = new List<UIElement>();

		protected AdornerEx(UIElement adornedElement)
			: base(adornedElement)
		{
		}

		protected void AddVisualChildInternal(UIElement child)
		{
			_children.Add(child);
			this.AddVisualChild(child);
		}

		protected void RemoveVisualChildInternal(UIElement child)
		{
			if (_children.Remove(child))
				this.RemoveVisualChild(child);
		}

		protected override int VisualChildrenCount
		{
			get { return _children.Count; }
		}

		protected override Visual GetVisualChild(int index)
		{
			return _children[index];
		}

		protected override Size MeasureOverride(Size constraint)
		{
			foreach (UIElement child in _children)
				child.Measure(constraint);

			return base.MeasureOverride(constraint);
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			foreach (UIElement child in _children)
				child.Arrange(new Rect(finalSize));

			return finalSize;
		}
	}
}
