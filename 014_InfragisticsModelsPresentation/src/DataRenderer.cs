using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Bindings;
using Infragistics.Models.Data.Bindings.Evaluation;
using DataObject = Infragistics.Models.Data.DataObject;

namespace Infragistics.Models.Presentation
{
    /// <summary>
    /// Provides configurable services for rendering a user interface from a data model.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Use a data renderer to construct a user interface (rendering) from a data model.
    /// </para>
    /// <para>
    /// A data renderer must be configured with styles. A style consists of a style type and
    /// a list of bindings. The style type is a data type that defines possible member types,
    /// and the bindings property is a data object to which the style type has been applied.
    /// </para>
    /// <para>
    /// Styles are specified by calling the <see cref="AddStyles(DataType)"/> and
    /// <see cref="AddStyles(DataType, DataType)"/> methods.
    /// </para>
    /// <para>
    /// A binding is a class that describes how to set the value of a member. It can be a just
    /// a <see cref="DataPartProperty"/> object or it can have additional members that controls
    /// when and how the value is set.
    /// </para>
    /// <para>
    /// A data renderer matches up the the type of objects in a data model with those in the style.
    /// In order to render an object, a style must exist that describes how to set the value
    /// of all of its members. If this is not possible, an exception will occur.
    /// In cases where only partial style information is needed, use the full style and leave
    /// the unused members empty.
    /// </para>
    /// <para>
    /// Style information is applied first to the most derived type in the class hierarchy.
    /// If a style for that type does not exist, it is then applied to the base type.
    /// This process continues until a style type exists for an entire class hierarchy.
    /// </para>
    /// </remarks>
    public class DataRenderer
    {
        #region Member Variables

        // List of all style entries, in the order they appear in the style template.
        // This is an ordered list because there can be more than one style that is
        // defined (as opposed to just using a dictionary, where there can be only style for a type).
        private readonly List<StylesEntry> _styles;

        // Cache of styles keyed by type, for performance of getting a style for a type.
        private readonly Dictionary<Type, StyleBindings> _stylesCache;

        /// <summary>
        /// Optional settings object handed to the base of every binding context this renderer
        /// creates. A null value is passed on unchanged.
        /// </summary>
        private readonly DataObject _settings;

        private readonly bool _isDesignMode;

        private readonly ICustomRender _customRender;

        #endregion // Member Variables

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public DataRenderer()
            : this(false, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="isDesignMode">true indicates that the view is being render in design time; otherwise, false.</param>
        /// <param name="customRender">If supplied, the custom render to use when processing a data model.</param>
        public DataRenderer(bool isDesignMode, ICustomRender customRender)
            : this(isDesignMode, customRender, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="isDesignMode">true indicates that the view is being render in design time; otherwise, false.</param>
        /// <param name="customRender">If supplied, the custom render to use when processing a data model.</param>
        /// <param name="settings">If supplied, the custom settings data object.</param>
        public DataRenderer(bool isDesignMode, ICustomRender customRender, DataObject settings)
        {
            _isDesignMode = isDesignMode;
            _customRender = customRender;
            // Entries keep their insertion order and lookups scan them front to back. For the same
            // type, styles from earlier AddStyles calls therefore win over later ones.
            _styles = new List<StylesEntry>();
            // Filled lazily by GetStyle and never cleared. Styles added after a type has been
            // rendered do not change the style already resolved for that type.
            _stylesCache = new Dictionary<Type, StyleBindings>();
            _settings = settings;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Indicates whether this view/view model is being rendering at designtime. To set the value, use the constructor.
        /// </summary>
        public bool IsDesignMode
        {
            get { return _isDesignMode; }
        }

        /// <summary>
        /// Custom render if supplied; otherwise, null.
        /// </summary>
        public ICustomRender CustomRender
        {
            get { return _customRender; }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Adds default styles used for rendering.
        /// </summary>
        /// <param name="bindings">
        /// Bindings for styles. A bindings is a data type template of DataBindings.
        /// The source type indicates which type the style is for. These
        /// bindings can contain IfMemberDefined members to conditionally apply
        /// bindings.
        /// </param>
        /// <remarks>
        /// <para>
        /// This method can be called more than once. If styles for the same type have
        /// been added more than once, then the styles added first take precedence.
        /// </para>
        /// <para>
        /// If styles for a type have not been added, then the styles for a base type
        /// will be applied.
        /// </para>
        /// </remarks>
        public void AddStyles(DataType bindings)
        {
            // A null base type marks a default entry. At each level of the class hierarchy it is
            // tried after the namespace-matched entries.
            _styles.Add(new StylesEntry(null, bindings));
        }

        /// <summary>
        /// Adds styles for the specified base type used for rendering.
        /// </summary>
        /// <param name="bindings">
        /// Bindings for styles. A bindings is a data type template of DataBindings.
        /// The source type indicates which type the style is for. These
        /// bindings can contain IfMemberDefined members to conditionally apply
        /// bindings.
        /// </param>
        /// <remarks>
        /// <para>
        /// The base type allows the styles to override styles of a common or base
        /// type. For example, styles for the base type Control could be overridden
        /// for a specific library by defining a styles template for Control taking
        /// precedence over the default control styles.
        /// </para>
        /// </remarks>
        public void AddStyles(DataType baseType, DataType bindings)
        {
            // This entry is consulted only for types whose namespace equals baseType's namespace
            // (see GetTypeStyle).
            _styles.Add(new StylesEntry(baseType, bindings));
        }

        /// <summary>
        /// Renders a view against a view model that will be rendered into the specified owner.
        /// </summary>
        /// <param name="view">The view and view model to render. The view will be searching using its own FindView method.</param>
        /// <param name="owner">The owner element that will contain the rendering of the view/view model.</param>
        /// <param name="renderSettings">Rendering settings.</param>
        /// <returns>
        /// Render object that provides information about the rendering. The returned object is
        /// also suitable for use with binding functions on view models and views that reference
        /// UI elements.
        /// </returns>
        /// <remarks>
        /// Note that the DataObject returned when looking up a "ViewModel" named data object within a view model
        /// is a special instance that has a generated root. As a result, its ToUIElement method will not work
        /// and instead its binding equivalent On().ToUIElement() function will evaluate to the right rendering, which
        /// allows the derived class to be used within a template (which eventually results in a call to ToUIElement
        /// on the returned element). If directly calling the ToUIElement method, use the computed result instead.
        /// </remarks>
        public RenderedObject Render(IViewInstance view, FrameworkElement owner, RenderSettings renderSettings)
        {
            // The view's Find method becomes the child lookup given to the source object created
            // for the view model.
            return RenderInternal(view.Content, view.ViewModel, view.Find, owner, renderSettings);
        }

        /// <summary>
        /// Renders an object that will be rendered into the specified owner.
        /// </summary>
        /// <param name="obj">The object to render.</param>
        /// <param name="owner">The owner element that will contain the rendering of the view/view model.</param>
        /// <param name="renderSettings">Rendering settings.</param>
        /// <returns>
        /// Render object that provides information about the rendering. The returned object is
        /// also suitable for use with binding functions on view models and views that reference
        /// UI elements.
        /// </returns>
        public RenderedObject Render(DataObject obj, FrameworkElement owner, RenderSettings renderSettings)
        {
            // With no view model, the root is attached through a plain SourceDataObject.
            return RenderInternal(obj, null, null, owner, renderSettings);
        }

        /// <summary>
        /// Renders an object that will be rendered into the specified owner.
        /// </summary>
        /// <param name="obj">The object to render.</param>
        /// <param name="owner">The owner element that will contain the rendering of the view/view model.</param>
        /// <param name="storeMappings">if true, indicates that object mappings will be stored during rendering. Use off when
        /// mappings won't be queried to improve memory performance.</param>
        /// <returns>
        /// Render object that provides information about the rendering. The returned object is
        /// also suitable for use with binding functions on view models and views that reference
        /// UI elements.
        /// </returns>
        public RenderedObject Render(DataObject obj, FrameworkElement owner, bool storeMappings)
        {
            return Render(obj, owner, new RenderSettings { StoreMappings = storeMappings, NonUI = false });
        }

        /// <summary>
        /// Renders a view against a view model that will be renderered into the specified owner.
        /// </summary>
        /// <param name="view">The view and view model to render. The view will be searching using its own FindView method.</param>
        /// <param name="owner">The owner element that will contain the rendering of the view/view model.</param>
        /// <param name="storeMappings">
        /// if true, indicates that object mappings will be stored during rendering. Use off when
        /// mappings won't be queried to improve memory performance.
        /// </param>
        /// <returns>
        /// Render object that provides information about the rendering. The returned object is
        /// also suitable for use with binding functions on view models and views that reference
        /// UI elements.
        /// </returns>
        /// <remarks>
        /// Note that the DataObject returned when looking up a "ViewModel" named data object within a view model
        /// is a special instance that has a generated root. As a result, its ToUIElement method will not work
        /// and instead its binding equivalent On().ToUIElement() function will evaluate to the right rendering, which
        /// allows the derived class to be used within a template (which eventually results in a call to ToUIElement
        /// on the returned element). If directly calling the ToUIElement method, use the computed result instead.
        /// </remarks>
        public RenderedObject Render(IViewInstance view, FrameworkElement owner, bool storeMappings)
        {
            return Render(view, owner, new RenderSettings { StoreMappings = storeMappings, NonUI = false });
        }

        /// <summary>
        /// Renders the UI for the business logic and stores the UIElement/DataObject mappings only
        /// for the top level elements. If the user needs, further UI elements can be found through
        /// reflection or BindingGroup evaluation calls.
        /// </summary>
        /// <param name="view">The view and view model to render. The view will be searching using its own FindView method.</param>
        /// <param name="owner">The owner for rendered objects.</param>
        /// <returns>
        /// Render object that provides information about the rendering. The returned object is
        /// also suitable for use with binding functions on view models and views that reference
        /// UI elements.
        /// </returns>
        /// <remarks>
        /// Note that the DataObject returned when looking up a "ViewModel" named data object within a view model
        /// is a special instance that has a generated root. As a result, its ToUIElement method will not work
        /// and instead its binding equivalent On().ToUIElement() function will evaluate to the right rendering, which
        /// allows the derived class to be used within a template (which eventually results in a call to ToUIElement
        /// on the returned element). If directly calling the ToUIElement method, use the computed result instead.
        /// </remarks>
        public RenderedObject RenderNonUI(IViewInstance view, FrameworkElement owner)
        {
            return Render(view, owner, new RenderSettings { StoreMappings = false, NonUI = true });
        }

        /// <summary>
        /// Registered without metadata, so reading it from an element it was never set on yields
        /// null.
        /// </summary>
        internal static readonly DependencyProperty SourceDataObjectProperty = DependencyProperty.RegisterAttached(
            "SourceDataObject",
            typeof(ISourceDataObject),
            typeof(DataRenderer),
            null);

        internal static void SetSourceDataObject(DependencyObject obj, ISourceDataObject value)
        {
            obj.SetValue(SourceDataObjectProperty, value);
        }

        internal static ISourceDataObject GetSourceDataObject(DependencyObject obj)
        {
            return (ISourceDataObject)obj.GetValue(SourceDataObjectProperty);
        }

        /// <summary>
        /// Renders one data object into a UI element. A null evaluation marks a top-level render
        /// whose cleanup follows the owner's unload. Otherwise the result is registered as a
        /// dependency of the evaluation.
        /// </summary>
        internal UIElement RenderObject(DataObject obj, DataObject viewModel, FrameworkElement owner, Func<string, object> getViewChild, DataRendererBindingContext context, DataEvaluation evaluation)
        {
            var renderObj = obj;

            if (_customRender != null)
            {
                // A non-null custom representation replaces the style-based rendering of obj. A
                // null result falls through to normal rendering.
                var representation = _customRender.GetCustomRepresentation(obj, context);
                if (representation != null)
                {
                    // From here on the original object acts as the view model for its
                    // representation.
                    viewModel = obj;

                    // A DataObject representation is still rendered through the styles below,
                    // resolving children via the representation's GetChild.
                    var representationDataObject = representation.Instance as DataObject;
                    if (representationDataObject != null)
                    {
                        renderObj = representationDataObject;
                        getViewChild = representation.GetChild;
                    }
                    else
                    {
                        // Any other instance must be a FrameworkElement, or the cast throws. It is
                        // mapped to obj and returned with no style lookup and no unload
                        // registration.
                        var ui = (FrameworkElement)representation.Instance;
                        context.RenderedObject.Attach(ui, obj, representation, evaluation);
                        return ui;
                    }
                }
            }

            var objectType = renderObj.GetDataType();

            // When a custom representation replaced obj, the style comes from the representation's
            // type. Throws ArgumentException if no style covers the type hierarchy.
            var style = GetStyle(objectType.InstanceType);

            var visual = style.NewInstance();
            // A non-UI render still creates the visual from the style but attaches with null
            // bindings.
            var styleBindings = context.RenderedObject.NonUIRender ? null : style;

            SourceDataObject sourceObject;

            if (viewModel == null)
            {
                // The source object always refers to the original obj, while Attach below receives
                // renderObj. The two differ only when a custom representation was a DataObject.
                sourceObject = new SourceDataObject(visual, obj, context);
            }
            else
            {
                sourceObject = new SourceDataObjectWithViewModel(visual, obj, viewModel, getViewChild, context);
            }

            // Top-level renders detach when the owner unloads. Renders made inside an evaluation
            // are tied to that evaluation instead.
            if (evaluation == null)
            {
                sourceObject.RegisterDetachOnUnload(owner, visual, styleBindings, renderObj);
            }
            else
            {
                evaluation.RegisterDependency(sourceObject);
            }

            sourceObject.Attach(styleBindings, renderObj);

            return visual;
        }

        internal void NotifyChildAdded(UIElement visual, DataObject obj, DataRendererBindingContext context)
        {
            context.RenderedObject.NotifyChildHasBeenAdded(visual, obj);
        }

        #endregion // Methods

        #region Private Methods

        /// <summary>
        /// The returned RenderedObject belongs to the caller, which disposes it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
           "Microsoft.Reliability",
           "CA2000:Dispose objects before losing scope",
           Justification = "Should be disposed by caller.")]
        private RenderedObject RenderInternal(DataObject content, ViewModel viewModel, Func<string, object> getViewChild, FrameworkElement owner, RenderSettings renderSettings)
        {
            var renderedObject = new RenderedObject(owner, renderSettings.StoreMappings, renderSettings.NonUI);

            // Handlers are subscribed before rendering, so children added during the initial
            // render already raise these events.
            if (renderSettings.OnChildAdded != null)
            {
                renderedObject.ChildAdded += renderSettings.OnChildAdded;
            }

            if (renderSettings.OnChildRemoved != null)
            {
                renderedObject.ChildRemoved += renderSettings.OnChildRemoved;
            }


            // Each render gets its own context, so queued child notifications and conversion depth
            // are kept per call.
            var context = new DataRendererBindingContext(this, content, viewModel, renderedObject, _settings);
            renderedObject.SetContext(context);

            
            if (_customRender != null)
            {
                _customRender.NotifyBeginObjectRender(renderedObject);
            }

            try
            {
                renderedObject.Representation = RenderObject(content, viewModel, owner, getViewChild, context, null);
            }
            finally
            {
                // Runs even if rendering throws, so child-added notifications queued so far are
                // still delivered.
                context.FlushNotifications(0);
            }

            return renderedObject;
        }

        /// <summary>
        /// Resolved styles are cached per concrete type. A failed lookup throws before anything is
        /// cached, so it is retried on the next call.
        /// </summary>
        private StyleBindings GetStyle(Type type)
        {
            StyleBindings bindings;

            if (!_stylesCache.TryGetValue(type, out bindings))
            {
                bindings = GetTypeStyle(type);
                _stylesCache.Add(type, bindings);
            }

            return bindings;
        }

        /// <summary>
        /// Walks from type up through its base types. At each level, entries whose BaseType
        /// namespace equals that level's namespace are tried first, then default entries, each in
        /// insertion order. So a default style for a derived type beats a namespace-matched style
        /// for its base. For example, with a namespaced Control style and a default style for a
        /// class deriving from Control, the derived class uses the default style.
        /// </summary>
        private StyleBindings GetTypeStyle(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                for (var i = 0; i < _styles.Count; i++)
                {
                    var entry = _styles[i];

                    // An entry whose BaseType namespace differs is skipped at this level. It may
                    // still match at a base level in its own namespace.
                    if (entry.BaseType != null && entry.BaseType.Namespace == t.Namespace)
                    {
                        var bindings = entry.GetBindingsFor(t);
                        if (bindings != null)
                        {
                            return bindings;
                        }
                    }
                }

                for (var i = 0; i < _styles.Count; i++)
                {
                    var entry = _styles[i];

                    if (entry.BaseType == null)
                    {
                        var bindings = entry.GetBindingsFor(t);
                        if (bindings != null)
                        {
                            return bindings;
                        }
                    }
                }
            }

            // Reached when no level of the hierarchy, up to and including System.Object, has a
            // style.
            throw new ArgumentException(SR.StyleNotDefined(type.Name, type.FullName));
        }

        #endregion // Private Methods

        #region Internal Helper Classes

        // This class represents a set of styles and attributes about the entire set.
        private class StylesEntry
        {
            /// <summary>
            /// Bindings are built lazily on first lookup, keyed by each DataBindings member's
            /// SourceType. Members that are not DataBindings are ignored.
            /// </summary>
            private readonly DataType _bindingsDataType;
            private Dictionary<Type, StyleBindings> _styleBindings;

            public StylesEntry(DataType baseType, DataType bindingsDataType)
            {
                BaseType = baseType;
                _bindingsDataType = bindingsDataType;
            }

            public DataType BaseType
            {
                get;
                private set;
            }

            /// <summary>
            /// Loads bindings on the first call. Returns null when this entry has nothing for
            /// exactly this type; base types are not searched here.
            /// </summary>
            public StyleBindings GetBindingsFor(Type type)
            {
                if (_styleBindings == null)
                {
                    LoadStyleBindings();
                }

                StyleBindings bindings;

                if (_styleBindings != null && _styleBindings.TryGetValue(type, out bindings))
                {
                    return bindings;
                }

                return null;
            }

            private void LoadStyleBindings()
            {
                if (_styleBindings == null)
                {
                    // Capacity is the member count times 1.5, truncated: 10 members give 15, 3
                    // give 4.
                    _styleBindings = new Dictionary<Type, StyleBindings>((int)(_bindingsDataType.Members.Count * 1.5));

                    for (var i = 0; i < _bindingsDataType.Members.Count; i++)
                    {
                        var dataBindings = _bindingsDataType.Members[i] as DataBindings;
                        if (dataBindings != null)
                        {
                            StyleBindings dummy;
                            // Two DataBindings members with the same SourceType throw here, at the
                            // first lookup rather than when AddStyles is called.
                            if (_styleBindings.TryGetValue(dataBindings.SourceType, out dummy))
                            {
                                throw new InvalidOperationException(SR.CannotDefineMultipleBindingEntriesForTheSameType);
                            }

                            _styleBindings.Add(dataBindings.SourceType, new StyleBindings(dataBindings.GetMetadata<StylePartMetadata>(), dataBindings.GetBindings()));
                        }
                    }
                }
            }
        }

        #endregion // Internal Helper Classes
    }
}
