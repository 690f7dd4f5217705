/*
 * Extends the source-object attach so that the view model's element bindings are applied after the
 * style and custom bindings. Each of them targets a child of the view that is looked up by name.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Infragistics.Models;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Bindings;
using Infragistics.Models.Data.Bindings.Evaluation;
using DataObject = Infragistics.Models.Data.DataObject;

namespace Infragistics.Models.Presentation
{
	internal class SourceDataObjectWithViewModel : SourceDataObject
	{
		private readonly DataObject _viewModel;
		private readonly Func<string, object> _getViewChild;

		internal SourceDataObjectWithViewModel( FrameworkElement element,
			DataObject model,
			DataObject viewModel,
			Func<string, object> getViewChild,
			DataRendererBindingContext context )
			: base( element, model, context )
		{
			_viewModel = viewModel;
			_getViewChild = getViewChild;
		}

		protected override DataBinding[] ApplyBindings( UIElement element,
			StyleBindings styleBindings,
			DataObject representation,
			int extraSize )
		{
			IDataBindable bindable = _viewModel as IDataBindable;
			DataBindingElement[] bindableBindings = bindable != null ? bindable.Bindings : null;

			// Reserves one trailing slot per view-model binding through extraSize.
			DataBinding[] appliedBindings = base.ApplyBindings( element,
				styleBindings,
				representation,
				bindableBindings != null ? bindableBindings.Length : 0 );

			if ( bindableBindings != null )
				ApplyBindings( bindableBindings, _viewModel, _getViewChild, appliedBindings, appliedBindings.Length - bindableBindings.Length );

			return appliedBindings;
		}

		/// <summary>
		/// Looks up the target again only when the element name differs from the previous
		/// binding's, and throws when the lookup returns null.
		/// </summary>
		private void ApplyBindings( DataBindingElement[] bindings,
			DataObject source,
			Func<string, object> getElement,
			DataBinding[] appliedBindings,
			int offset )
		{
			string currentElementName = null;
			object currentObj = null;

			for ( int i = 0; i < bindings.Length; i++ )
			{
				DataBindingElement binding = bindings[ i ];
				if ( currentElementName != binding.ElementName )
				{
					currentElementName = binding.ElementName;
					currentObj = getElement.Invoke( currentElementName );
				}

				if ( currentObj == null )
					throw new ArgumentException( SR.BoundElementNotFound( currentElementName ) );

				appliedBindings[ offset ] = Context.Bind( source, currentObj, binding.Binding );
				offset++;
			}
		}
	}
}
