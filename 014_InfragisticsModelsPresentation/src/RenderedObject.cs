using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Infragistics.Models;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Bindings;
using Infragistics.Models.Data.Bindings.Evaluation;
using DataObject = Infragistics.Models.Data.DataObject;

namespace Infragistics.Models.Presentation
{

	/// <summary>
	/// An object which encapsulates the genereated model and view.
	/// </summary>
	public class RenderedObject : IDisposable
	{
		#region Private members

		/// <summary>
		/// Attached slot that carries each element's RenderData, so load and unload handlers can
		/// find it again from the sender alone.
		/// </summary>
		private static readonly DependencyProperty _RenderDataProperty = DependencyProperty.RegisterAttached( "RenderData", typeof( RenderData ), typeof( RenderedObject ) );
		/// <summary>
		/// Each value is either a single UIElement or a UIElement[] whose used slots come first and
		/// whose free slots are null at the end; null when mappings are not stored.
		/// </summary>
		private readonly Dictionary<DataObject, object> _objectToUIElement;

		private DataRendererBindingContext _context;

		#endregion //Private members

		#region Constructors

		internal RenderedObject( FrameworkElement owner, bool storeMappings, bool nonUIRender )
		{
			this.Owner = owner;
			this.NonUIRender = nonUIRender;
			if ( storeMappings )
				_objectToUIElement = new Dictionary<DataObject, object>();
		}

		#endregion //Constructors

		#region Public members

		/// <summary>
		/// Gets the element that "owns" the rendered (created) object.
		/// </summary>
		public FrameworkElement Owner { get; private set; }

		/// <summary>
		/// Returns whether the rendered object is rendered with <see cref="DataRenderSettings.NonUI"/> enabled.
		/// </summary>
		public bool NonUIRender { get; private set; }

		/// <summary>
		/// Gets the UI representation of the <see cref="Model"/>.
		/// </summary>
		public UIElement Representation { get; internal set; }

		/// <summary>
		/// Gets the current rendering context.
		/// </summary>
		public IRenderContext RenderContext { get { return _context; } }

		/// <summary>
		/// Gets whether the <see cref="RenderedObject"/> is storing
		/// mappings between <see cref="UIElement"/> and <see cref="DataObject"/>.
		/// </summary>
		/// <value><c>true</c> if the mappings are stored.</value>
		public bool StoreMappings { get { return _objectToUIElement != null; } }

		/// <summary>
		/// Gets the model which has been generated.
		/// </summary>
		public DataObject Model { get { return _context.Model; } }

		/// <summary>
		/// Gets the view model which has been used as a base for generating the model and which is bound to the <see cref="Representation"/>
		/// or <c>null</c> if the rendering was done without view model.
		/// </summary>
		public ViewModel ViewModel { get { return _context.ViewModel; } }

		/// <summary>
		/// Returns the <see cref="DataObject"/> which corresponds to the specified <see cref="UIElement"/>.
		/// </summary>
		/// <param name="element">View</param>
		/// <returns></returns>
		public DataObject ToDataObject( UIElement element )
		{
			return ToDataObject( element, true );
		}

		/// <summary>
		/// Returns the <see cref="DataObject"/> which corresponds to the specified <see cref="UIElement"/>
		/// or <c>null</c> if no such object exists.
		/// </summary>
		/// <param name="element">View</param>
		/// <param name="throwExceptionIfNotFound"><c>true</c> to throw an exception if the specified <paramref name="element"/> can't be mapped to any data object.</param>
		/// <returns></returns>
		[SuppressMessage( "Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "We only track UIElement, not DependencyObject" )]
		public DataObject ToDataObject( UIElement element, bool throwExceptionIfNotFound )
		{
			ISourceDataObject sourceDataObject = DataRenderer.GetSourceDataObject( element );
			// Elements tagged by another RenderedObject, or whose source has no model, count as
			// not found here.
			if ( sourceDataObject == null || sourceDataObject.RenderedObject != this || sourceDataObject.Model == null )
			{
				if ( throwExceptionIfNotFound )
					throw new ArgumentException( SR.InvalidVisualRepresentationInArgument( typeof( UIElement ).Name, typeof( RenderedObject ).Name ) );

				return null;
			}

			return sourceDataObject.Model;
		}

		/// <summary>
		/// Returns the <see cref="UIElement"/> which is the UI representation of the specified <paramref name="obj"/>.
		/// </summary>
		/// <remarks>
		/// <p>
		/// Several <see cref="UIElement">UIElements</see> can represent the same <see cref="DataObject"/> instance. For 
		/// example the items data object in a <see cref="ListBox"/> is represented by the <see cref="ListBox"/> itself
		/// as well as by a <see cref="ListBoxItem"/> in its items collection.
		/// </p>
		/// </remarks>
		/// <param name="obj"></param>
		/// <returns></returns>
		public IEnumerable<UIElement> ToUIElement( DataObject obj )
		{
			// Throws only on the first MoveNext, because this is an iterator method.
			if ( _objectToUIElement == null )
				throw new InvalidOperationException( SR.MappingNotStoredInRenderedElement );
			object result;
			if ( _objectToUIElement.TryGetValue( obj, out result ) )
			{
				UIElement element = result as UIElement;
				if ( element != null )
				{
					yield return element;
				}
				else
				{
					UIElement[] elements = result as UIElement[];
					if ( elements != null )
					{
						for ( int i = 0; i < elements.Length; i++ )
						{
							UIElement e = elements[ i ];
							// The first null marks the end of the used entries.
							if ( e == null )
								break;

							yield return e;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns a sequence of <see cref="DataObject">DataObjects</see> which are found under the specified
		/// <see cref="MouseEventArgs"/>.
		/// </summary>
		/// <param name="mouseEventArgs"></param>
		/// <returns></returns>
		public IEnumerable<DataObject> FindObjects( MouseEventArgs mouseEventArgs )
		{
			if ( this.Representation != null )
			{
				// Walks from the deepest visual hit up to the root, so the innermost data object
				// comes first and FindTopmostObject returns it.
				HitTestResult hitTestResult = VisualTreeHelper.HitTest( this.Representation, mouseEventArgs.GetPosition( this.Representation ) );
				if ( hitTestResult != null )
				{
					DependencyObject obj = hitTestResult.VisualHit;
					while ( obj != null )
					{
						UIElement element = obj as UIElement;
						if ( element != null )
						{
							DataObject dataObject = ToDataObject( element, false );
							if ( dataObject != null )
							{
								yield return dataObject;
							}
						}

						obj = VisualTreeHelper.GetParent( obj );
					}
				}
			}
		}

		/// <summary>
		/// Returns the <see cref="DataObject"/> that is displayed under the specified <see cref="MouseEventArgs"/>.
		/// </summary>
		/// <param name="mouseEventArgs"></param>
		/// <returns>The <see cref="DataObject"/> that is displayed under the specified <see cref="MouseEventArgs"/> or null if no such is found.</returns>
		public DataObject FindTopmostObject( MouseEventArgs mouseEventArgs )
		{
			return this.FindObjects( mouseEventArgs ).FirstOrDefault();
		}

		/// <summary>
		/// Releases all resources used by this instance.
		/// </summary>
		public void Dispose()
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}

		#endregion //Public members

		#region Internal members

		internal void Attach( FrameworkElement element, DataObject model, ICustomRepresentation customRepresentation, DataEvaluation evaluation )
		{
			RenderData renderData = new RenderData( this, element, model, customRepresentation );
			element.SetValue( _RenderDataProperty, renderData );

			// Without an evaluation, load and unload events drive bindings. With one, the
			// evaluation calls back through UnregisterDependencies when it drops the dependency.
			if ( evaluation == null )
			{
				element.Unloaded += OnElementUnloaded;
			}
			else
			{
				evaluation.RegisterDependency( renderData );
			}

			// The context is notified before bindings are applied, so listeners see the child
			// before its bindings exist.
			_context.NotifyChildAdded( element, model );
			AddElement( renderData );
		}

		/// <summary>
		/// Called for each child element; with mappings on, both directions are recorded.
		/// </summary>
		internal void NotifyChildHasBeenAdded( UIElement element, DataObject dataObject )
		{
			if ( this.StoreMappings )
			{
				AddObjectToUIElementMapping( element, dataObject );
				AddUIElementToObjectMapping( element, dataObject );
			}

			if ( ChildAdded != null )
				ChildAdded( this, new RenderedObjectEventArgs( element, dataObject ) );
		}

		internal void NotifyChildHasBeenRemoved( UIElement element, DataObject dataObject )
		{
			if ( this.StoreMappings )
			{
				RemoveObjectToUIElementMapping( element, dataObject );
				RemoveUIElementToObjectMapping( element );
			}

			if ( ChildRemoved != null )
				ChildRemoved( this, new RenderedObjectEventArgs( element, dataObject ) );
		}

		internal void SetContext( DataRendererBindingContext context )
		{
			_context = context;
		}

		/// <summary>
		/// Releases all unmanaged resources used by this instance and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing"><c>true</c> if managed resources should also be released.</param>
		protected virtual void Dispose( bool disposing )
		{
			// Only the root representation registered the load and unload handlers, so only it
			// needs unregistering.
			SourceDataObject sourceDataObject = DataRenderer.GetSourceDataObject( this.Representation ) as SourceDataObject;
			if ( sourceDataObject != null )
				sourceDataObject.UnregisterDetachOnUnload( this.Owner, (FrameworkElement)this.Representation );

			if ( _objectToUIElement != null )
			{
				// Copied to an array because Detach raises removal notifications that edit the
				// dictionary during the loop.
				var elements = _objectToUIElement.Values.SelectMany( v => v as UIElement[] ?? new[] { v } ).ToArray();
				foreach ( object result in elements )
				{
					// Elements held in arrays are flattened above; free null slots are skipped here.
					DependencyObject element = result as DependencyObject;
					if ( element != null )
					{
						SourceDataObject elementSourceDataObject = DataRenderer.GetSourceDataObject( element ) as SourceDataObject;
						if ( elementSourceDataObject != null )
							elementSourceDataObject.Detach();
					}
				}
			}
		}

		#endregion //Internal members

		#region Private members

		private class RenderData : IEvaluationDependency, IDataUnbindable
		{
			private readonly RenderedObject _renderedObject;
			private readonly FrameworkElement _element;
			private readonly DataObject _model;
			private readonly ICustomRepresentation _customRepresentation;
			private DataBinding[] _appliedBindings;

			public RenderData( RenderedObject renderedObject,
				FrameworkElement element,
				DataObject model,
				ICustomRepresentation customRepresentation )
			{
				_renderedObject = renderedObject;
				_element = element;
				_model = model;
				_customRepresentation = customRepresentation;
			}

			public DataObject Model { get { return _model; } }

			public bool Added { get; set; }

			/// <summary>
			/// Runs once; _appliedBindings stays null when there are no bindings, so later calls
			/// recount and find none again.
			/// </summary>
			public void ApplyBindings( DataRendererBindingContext context )
			{
				if ( _appliedBindings == null )
				{
					int count = 0;
					IDataBindable bindable = _model as IDataBindable;

					if ( bindable != null )
						count += bindable.Bindings.Length;

					object customBindingsContext = null;
					ICustomRender customRender = context.Renderer.CustomRender;
					if ( customRender != null )
						count += customRender.GetCustomBindings( _model, out customBindingsContext );

					if ( count > 0 )
					{
						_appliedBindings = new DataBinding[ count ];
						int i = 0;

						if ( bindable != null )
						{
							foreach ( DataBindingElement binding in bindable.Bindings )
							{
								object element = _customRepresentation.GetChild( binding.ElementName );
								// A binding whose element name cannot be resolved leaves a null
								// slot rather than throwing.
								if ( element == null )
									_appliedBindings[ i ] = null;
								else
									_appliedBindings[ i ] = context.Bind( _model, element, binding.Binding );

								i++;
							}
						}

						if ( customBindingsContext != null )
						{
							customRender.ApplyCustomBindings( _model,
								customBindingsContext,
								context,
								_appliedBindings,
								i,
								context );
						}
					}
				}
			}

			public void Unbind()
			{
				_renderedObject.RemoveElement( _element, this );
			}

			public void UnregisterDependencies( IEvaluationSource source1, IEvaluationSource source2 )
			{
				Unbind();
			}

		}

		private static void RemoveUIElementToObjectMapping( UIElement element )
		{
			DataRenderer.SetSourceDataObject( element, null );
		}

		private class UIElementSourceDataObject : ISourceDataObject
		{
			private readonly DataObject _model;
			private readonly RenderedObject _renderedObject;

			public UIElementSourceDataObject( DataObject model, RenderedObject renderedObject )
			{
				_model = model;
				_renderedObject = renderedObject;
			}

			public DataObject Model { get { return _model; } }

			public RenderedObject RenderedObject { get { return _renderedObject; } }
		}

		private void AddUIElementToObjectMapping( UIElement element, DataObject dataObject )
		{
			ISourceDataObject sourceDataObject = DataRenderer.GetSourceDataObject( element );
			if ( sourceDataObject != null )
			{
				if ( sourceDataObject is UIElementSourceDataObject )
					throw new ArgumentException( SR.MappingAlreadyDefinedForUIElement( element ) );

				return;
			}

			DataRenderer.SetSourceDataObject( element, new UIElementSourceDataObject( dataObject, this ) );
		}

		/// <summary>
		/// Storage grows from one element, to an array of two, to a doubled array when full. For
		/// example a third element on a full array of 2 copies it into an array of 4 and writes
		/// index 2, leaving index 3 null.
		/// </summary>
		private void AddObjectToUIElementMapping( UIElement frameworkElement, DataObject dataObject )
		{
			object lasMapping;
			if ( !_objectToUIElement.TryGetValue( dataObject, out lasMapping ) )
			{
				//Single UIElement
				_objectToUIElement.Add( dataObject, frameworkElement );
				return;
			}

			UIElement[] mappedElements = lasMapping as UIElement[];
			if ( mappedElements == null )
			{
				//Two UIElements
				mappedElements = new UIElement[ 2 ];
				mappedElements[ 0 ] = (UIElement)lasMapping;
				mappedElements[ 1 ] = frameworkElement;

				_objectToUIElement[ dataObject ] = mappedElements;
				return;
			}

			//3 or more UIElements
			int length = mappedElements.Length;
			// Counts the used prefix by trimming trailing nulls left behind by removals.
			while ( length > 0 && mappedElements[ length - 1 ] == null )
				length--;

			if ( length < mappedElements.Length )
			{
				mappedElements[ length ] = frameworkElement;
				return;
			}

			UIElement[] newMappedElements = new UIElement[ mappedElements.Length * 2 ];
			mappedElements.CopyTo( newMappedElements, 0 );
			newMappedElements[ length ] = frameworkElement;

			_objectToUIElement[ dataObject ] = newMappedElements;

		}

		/// <summary>
		/// Removal shifts later entries left and nulls the last slot, so used entries stay
		/// contiguous and ToUIElement can stop at the first null. An array that empties stays in
		/// the dictionary as all nulls, and a second add of the same element is stored twice.
		/// </summary>
		private void RemoveObjectToUIElementMapping( UIElement frameworkElement, DataObject dataObject )
		{
			object lasMapping;
			if ( _objectToUIElement.TryGetValue( dataObject, out lasMapping ) )
			{
				UIElement mappedElement = lasMapping as UIElement;
				// A single element is removed without checking that it is the element passed in.
				if ( mappedElement != null )
				{
					_objectToUIElement.Remove( dataObject );
					return;
				}

				UIElement[] mappedElements = (UIElement[])lasMapping;
				for ( int i = 0; i < mappedElements.Length; i++ )
				{
					if ( mappedElements[ i ] == frameworkElement )
					{
						Array.Copy( mappedElements, i + 1, mappedElements, i, mappedElements.Length - ( i + 1 ) );
						mappedElements[ mappedElements.Length - 1 ] = null;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Handlers swap on each transition, so an element has exactly one of Loaded or Unloaded
		/// wired at a time.
		/// </summary>
		private void OnElementUnloaded( object sender, RoutedEventArgs e )
		{
			FrameworkElement frameworkElement = (FrameworkElement)sender;
			frameworkElement.Unloaded -= OnElementUnloaded;
			frameworkElement.Loaded += OnElementLoaded;

			RenderData renderData = (RenderData)frameworkElement.GetValue( _RenderDataProperty );
			RemoveElement( frameworkElement, renderData );
		}

		private void OnElementLoaded( object sender, RoutedEventArgs e )
		{
			FrameworkElement frameworkElement = (FrameworkElement)sender;
			frameworkElement.Loaded -= OnElementLoaded;
			frameworkElement.Unloaded += OnElementUnloaded;

			RenderData renderData = (RenderData)frameworkElement.GetValue( _RenderDataProperty );
			try
			{
				AddElement( renderData );
			}
			finally
			{
				// Flushes pending notifications even if applying bindings throws.
				_context.FlushNotifications( 0 );
			}
		}

		/// <summary>
		/// The Added flag keeps repeated load events from applying bindings twice and repeated
		/// unloads from notifying twice.
		/// </summary>
		private void AddElement( RenderData renderData )
		{
			if ( !renderData.Added )
			{
				renderData.Added = true;
				renderData.ApplyBindings( _context );
			}
		}

		private void RemoveElement( UIElement frameworkElement, RenderData renderData )
		{
			if ( renderData.Added )
			{
				renderData.Added = false;

				NotifyChildHasBeenRemoved( frameworkElement, renderData.Model );
			}
		}

		#endregion //Private members

		#region Events

		/// <summary>
		/// Occurres when an element has been added to the <see cref="RenderedObject">RenderedObject's</see> visual representation.
		/// </summary>
		public event EventHandler<RenderedObjectEventArgs> ChildAdded;

		/// <summary>
		/// Occurres when an element has been removed from the <see cref="RenderedObject">RenderedObject's</see> visual representation.
		/// </summary>
		public event EventHandler<RenderedObjectEventArgs> ChildRemoved;

		#endregion //Events

	}

	/// <summary>
	/// Describes the generated model and view.
	/// </summary>
	public class RenderedObjectEventArgs : EventArgs
	{
		private readonly UIElement _element;
		private readonly DataObject _obj;

		/// <summary>
		/// Constructs a new instance of <see cref="RenderedObjectEventArgs"/> class.
		/// </summary>
		/// <param name="frameworkElement"></param>
		/// <param name="obj"></param>
		public RenderedObjectEventArgs( UIElement frameworkElement, DataObject obj )
		{
			_element = frameworkElement;
			_obj = obj;
		}

		/// <summary>
		/// Gets the model structure which has been rendered.
		/// </summary>
		public DataObject DataObject { get { return _obj; } }

		/// <summary>
		/// Gets the visual representation of the model structure.
		/// </summary>
		public UIElement Element { get { return _element; } }
	}
}
