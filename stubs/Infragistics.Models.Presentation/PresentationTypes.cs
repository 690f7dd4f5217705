// Stands in for the Models.Presentation types that no file of the first commit holds (view and
// render contracts, ViewModel, StyleBindings, StylePartMetadata, IDataBindable); written from their
// callers in DataRenderer, RenderedObject, SourceDataObject and DataRendererBindingContext.
using System;
using System.Windows;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Bindings;
using DataObject = Infragistics.Models.Data.DataObject;

namespace Infragistics.Models.Presentation
{
	/// <summary>Finds the named elements of a view.</summary>
	public interface IObjectFinder
	{
		object Find(string name);
	}

	/// <summary>A view to render: its content model, its view model and its named elements.</summary>
	public interface IViewInstance : IObjectFinder
	{
		DataObject Content { get; }
		ViewModel ViewModel { get; }
	}

	/// <summary>The model behind a view; when it is IDataBindable its bindings go to the view's named elements.</summary>
	public abstract class ViewModel : DataObject
	{
	}

	/// <summary>An object that carries bindings to named elements.</summary>
	public interface IDataBindable
	{
		DataBindingElement[] Bindings { get; }
	}

	/// <summary>What the render gives to initialize methods and custom renders.</summary>
	public interface IRenderContext
	{
		UIElement Root { get; }
	}

	/// <summary>The model and rendered object an element was rendered from.</summary>
	internal interface ISourceDataObject
	{
		DataObject Model { get; }
		RenderedObject RenderedObject { get; }
	}

	/// <summary>A representation a custom render gives for an object: a data object to render or a ready element.</summary>
	public interface ICustomRepresentation
	{
		object Instance { get; }
		object GetChild(string name);
	}

	/// <summary>Hooks of a custom render into the data renderer.</summary>
	public interface ICustomRender
	{
		ICustomRepresentation GetCustomRepresentation(DataObject obj, IRenderContext context);
		int GetCustomBindings(DataObject representation, out object customBindingsContext);
		void ApplyCustomBindings(DataObject representation, object customBindingsContext, DataBindingContext context, DataBinding[] appliedBindings, int offset, IRenderContext renderContext);
		void NotifyBeginObjectRender(RenderedObject renderedObject);
		void NotifyBeginInvokeAction(IRenderContext context);
		void NotifyEndInvokeAction();
	}

	/// <summary>Metadata of a style part: the method run on a new element after its bindings are applied.</summary>
	public class StylePartMetadata : DataObject
	{
		public Action<object, object, IRenderContext> InitializeMethod { get; set; }
	}

	/// <summary>The style of a data type: the element type to create (the group's target type) and the bindings to apply.</summary>
	internal class StyleBindings
	{
		private static readonly StylePartMetadata _EmptyMetadata = new StylePartMetadata();
		private readonly StylePartMetadata _metadata;
		private readonly DataBindingGroup _bindings;

		public StyleBindings(StylePartMetadata metadata, DataBindingGroup bindings)
		{
			_metadata = metadata ?? _EmptyMetadata;
			_bindings = bindings;
		}

		public StylePartMetadata Metadata { get { return _metadata; } }

		public DataBindingDefinition[] Bindings { get { return _bindings.Bindings; } }

		public int BindingCount { get { return _bindings.Bindings.Length; } }

		public FrameworkElement NewInstance()
		{
			return (FrameworkElement)Activator.CreateInstance(_bindings.ToType);
		}
	}
}
