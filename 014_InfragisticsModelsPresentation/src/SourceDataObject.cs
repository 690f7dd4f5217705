/*
 * Links one framework element to its model object and to the bindings applied to it within a
 * binding context. Attach tags the element with this instance, announces the child to the context
 * and builds the binding array once. Detach clears the tag, unbinds every non-null binding and
 * reports the removal to the rendered object. RegisterDetachOnUnload stores the attach arguments
 * on the owner or visual and hooks Unloaded, so unloading detaches and reloading re-attaches from
 * the stored data. Evaluation and unbind callbacks both end in Detach.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Models;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Bindings;
using Infragistics.Models.Data.Bindings.Evaluation;
using DataObject = Infragistics.Models.Data.DataObject;

namespace Infragistics.Models.Presentation
{
	internal class SourceDataObject : IEvaluationDependency, IDataUnbindable, ISourceDataObject
	{
		#region Private members

		/// <summary>
		/// Holds the AttachData stored by RegisterDetachOnUnload, so AttachOnLoad can repeat Attach
		/// with the same arguments after an unload.
		/// </summary>
		private static readonly DependencyProperty _AttachDataProperty = DependencyProperty.RegisterAttached( "AttachData", typeof( AttachData ), typeof( SourceDataObject ) );
		/// <summary>
		/// Shared zero-length result; it keeps _appliedBindings non-null after an Attach that
		/// produced no bindings, so that state differs from never attached.
		/// </summary>
		private static readonly DataBinding[] _EmptyBindings = new DataBinding[ 0 ];

		private readonly FrameworkElement _element;
		private readonly DataObject _model;
		private readonly DataRendererBindingContext _context;
		/// <summary>
		/// Null while not attached; set once per Attach and cleared again by Detach.
		/// </summary>
		private DataBinding[] _appliedBindings;

		private class AttachData
		{
			private readonly StyleBindings _styleBindings;
			private readonly DataObject _representation;

			public AttachData( StyleBindings styleBindings,
				DataObject representation )
			{
				_styleBindings = styleBindings;
				_representation = representation;
			}

			public StyleBindings StyleBindings
			{
				get { return _styleBindings; }
			}

			public DataObject Representation
			{
				get { return _representation; }
			}
		}

		#endregion // Private members

		#region Constructors

		internal SourceDataObject(
			FrameworkElement element,
			DataObject model,
			DataRendererBindingContext context )
		{
			_element = element;
			_model = model;
			_context = context;
		}

		#endregion // Constructors

		#region Private methods

		/// <summary>
		/// Each load handler unsubscribes itself and subscribes the opposite one, so only one of
		/// Loaded and Unloaded is hooked at a time and repeated unload/load cycles never stack
		/// handlers.
		/// </summary>
		private void DetachOnUnload( object sender, EventArgs args )
		{
			FrameworkElement frameworkElement = (FrameworkElement)sender;
			frameworkElement.Unloaded -= DetachOnUnload;
			frameworkElement.Loaded += AttachOnLoad;

			Detach();
		}

		private void AttachOnLoad( object sender, EventArgs args )
		{
			FrameworkElement frameworkElement = (FrameworkElement)sender;
			frameworkElement.Loaded -= AttachOnLoad;
			frameworkElement.Unloaded += DetachOnUnload;


			AttachData attachData = (AttachData)frameworkElement.GetValue( _AttachDataProperty );
			try
			{
				// This will result in adding of the representation to the rendered object
				// and associated actions (like subscriptions to events).
				Attach( attachData.StyleBindings, attachData.Representation );
			}
			finally
			{
				// Runs even when Attach throws, so notifications queued by the context during the
				// attempt are still flushed.
				_context.FlushNotifications( 0 );
			}
		}

		/// <summary>
		/// Writes one binding per style definition, starting at offset; offset is passed by ref so
		/// the caller knows where the next kind of binding begins.
		/// </summary>
		private void ApplyStyleBindings( StyleBindings styleBindings,
			DataObject source,
			UIElement element,
			DataBinding[] appliedBindings,
			ref int offset )
		{
			foreach ( DataBindingDefinition binding in styleBindings.Bindings )
			{
                DataBindingRelation relation = _context.GetRelation( source, element );
				appliedBindings[ offset ] = _context.Bind( relation, binding );
				offset++;
			}
		}

		#endregion // Private methods

		#region ISourceDataObject Members
		/// <summary>
		/// Gets the associated <see cref="DataObject"/>.
		/// </summary>
		public DataObject Model { get { return _model; } }

		/// <summary>
		/// Gets the associated <see cref="RenderedObject"/>.
		/// </summary>
		public RenderedObject RenderedObject { get { return _context.RenderedObject; } }

		#endregion // ISourceDataObject Members

		#region Internal methods

		internal DataRendererBindingContext Context
		{
			get { return _context; }
		}

		internal DataBinding[] AppliedBindings
		{
			get { return _appliedBindings; }
		}

		/// <summary>
		/// Throws if the element already carries any source object, including this one, so a second
		/// Attach without a Detach fails. The element is tagged before the child-added notice and
		/// before the bindings are built.
		/// </summary>
		public void Attach( StyleBindings styleBindings, DataObject representation )
		{
			ISourceDataObject existing = DataRenderer.GetSourceDataObject( _element );
			if ( existing != null )
				throw new InvalidOperationException( SR.FrameworkElementAlreadyAttachedOrTagged );

			DataRenderer.SetSourceDataObject( _element, this );

			if ( _appliedBindings == null )
			{
				_context.NotifyChildAdded( _element, _model );
				_appliedBindings = ApplyBindings( _element, styleBindings, representation, 0 );

				// Keeps the attached state non-null when an override of ApplyBindings returns
				// null.
				if ( _appliedBindings == null )
					_appliedBindings = _EmptyBindings;
			}
		}

		/// <summary>
		/// Returns quietly when nothing was ever attached, and throws when the element is tagged by
		/// a different object. For example, with no tag but leftover bindings, existing is null,
		/// which is not this, so it throws.
		/// </summary>
		public void Detach()
		{
			ISourceDataObject existing = DataRenderer.GetSourceDataObject( _element );
			if ( existing == null && _appliedBindings == null )
				return;

			if ( !object.ReferenceEquals( existing, this ) )
				throw new InvalidOperationException( SR.FrameworkElementNotAttachedToPart );

			DataRenderer.SetSourceDataObject( _element, null );

			// The removal notice is sent only when bindings exist, which means Attach reached its
			// binding step.
			if ( _appliedBindings != null )
			{
				for ( int i = 0; i < _appliedBindings.Length; i++ )
				{
					DataBinding binding = _appliedBindings[ i ];
					if ( binding != null )
						binding.Unbind();
				}

				_appliedBindings = null;

				if ( _context.RenderedObject != null )
					_context.RenderedObject.NotifyChildHasBeenRemoved( _element, _model );
			}
		}

		/// <summary>
		/// Sizes the array as style bindings plus extraSize plus custom bindings. Example: 3 style,
		/// extraSize 2 and 1 custom give 6 slots. Slots 0 to 2 hold the style bindings, slot 3 the
		/// custom one, and slots 4 and 5 are left for the caller.
		/// </summary>
		protected virtual DataBinding[] ApplyBindings( UIElement element, StyleBindings styleBindings, DataObject representation, int extraSize )
		{
			int count = ( styleBindings != null ? styleBindings.BindingCount : 0 ) + extraSize;
			object customBindingsContext = null;

			ICustomRender customRender = _context.Renderer.CustomRender;
			if ( customRender != null )
				count += customRender.GetCustomBindings( representation, out customBindingsContext );

			if ( count == 0 )
				return _EmptyBindings;

			int offset = 0;
			DataBinding[] appliedBindings = new DataBinding[ count ];
			if ( styleBindings != null )
			{
				// We determined that certain controls don't re-templatize if the DataContext
				// is set before initialization. So we will templatize before applying the 
				// DataBindings.
				Control control = element as Control;
				if ( control != null )
					control.ApplyTemplate();

				ApplyStyleBindings( styleBindings, representation, element, appliedBindings, ref offset );
			}

			// Custom bindings go right after the style ones; they are skipped when the style
			// bindings already fill the array.
			if ( offset < appliedBindings.Length && customRender != null )
				customRender.ApplyCustomBindings( representation, customBindingsContext, _context, appliedBindings, offset, _context );

			if ( null != styleBindings )
			{
				Action<object, object, IRenderContext> act = styleBindings.Metadata.InitializeMethod;

				// We need to raise the method after the bindings have been applied otherwise we 
				// may call methods before binding them to a source.
				//
				// We need to pass in the element not the datacontext which isn't yet on it.
				//
				if ( null != act )
					act( representation, element, _context );
			}

			return appliedBindings;
		}

		#endregion // Internal methods

		#region IEvaluationDependency Members
		void IEvaluationDependency.UnregisterDependencies( IEvaluationSource source1, IEvaluationSource source2 )
		{
			this.Detach();
		}

		#endregion
		#region IDataUnbindable Members

		void IDataUnbindable.Unbind()
		{
			this.Detach();
		}
		#endregion //IDataUnbindable Members

		/// <summary>
		/// Uses the owner when one is given and the visual otherwise; UnregisterDetachOnUnload must
		/// be given the same choice to undo this.
		/// </summary>
		internal void RegisterDetachOnUnload( FrameworkElement owner,
			FrameworkElement visual,
			StyleBindings styleBindings,
			DataObject representation )
		{
			AttachData data = new AttachData( styleBindings, representation );

			if ( owner != null )
			{
				owner.SetValue( _AttachDataProperty, data );
				owner.Unloaded += DetachOnUnload;
			}
			else
			{
				visual.SetValue( _AttachDataProperty, data );
				visual.Unloaded += DetachOnUnload;
			}
		}

		/// <summary>
		/// Removes both handlers because either one may be hooked, depending on whether the element
		/// is currently loaded.
		/// </summary>
		internal void UnregisterDetachOnUnload( FrameworkElement owner, FrameworkElement visual )
		{
			if ( owner != null )
			{
				owner.SetValue( _AttachDataProperty, null );
				owner.Unloaded -= DetachOnUnload;
				owner.Loaded -= AttachOnLoad;
			}
			else
			{
				visual.SetValue( _AttachDataProperty, null );
				visual.Unloaded -= DetachOnUnload;
				visual.Loaded -= AttachOnLoad;
			}
		}
	}
}
