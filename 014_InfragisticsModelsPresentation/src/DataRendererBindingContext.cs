/*
 * Supplies the binding context for one rendering pass of a DataRenderer, giving bindings access to
 * the renderer, model, view model and the RenderedObject that maps UI elements to data objects.
 * Child-added notifications are queued and delivered later through the renderer to the
 * RenderedObject. Conversions that produce UI elements must be bracketed by ConvertedUIElement and
 * ConvertedUIElementBindingApplied, as RenderConverter and the binding-group overrides do. The
 * queue is flushed when the outermost bracket closes, but only if nothing was queued before it
 * opened; DataRenderer.RenderInternal also flushes from zero after the top-level render.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Bindings;
using Infragistics.Models.Data.Bindings.Evaluation;
using DataObject = Infragistics.Models.Data.DataObject;

namespace Infragistics.Models.Presentation
{
    internal class DataRendererBindingContext : DataBindingContext, IRenderContext
    {
        private readonly DataRenderer _renderer;
        private readonly DataObject _model;
        private readonly ViewModel _viewModel;
        private readonly RenderedObject _renderedObject;
        /// <summary>
        /// Pending child-added notifications, in the order they were queued; drained by
        /// FlushNotifications.
        /// </summary>
        private readonly List<NotificationEntry> _notifications;

        /// <summary>
        /// _depth counts open conversion brackets; _offset is the queue length when the outermost
        /// bracket opened, and a nonzero value makes the flush at bracket close be skipped.
        /// </summary>
        private int _depth;
        private int _offset;

        public DataRendererBindingContext(DataRenderer renderer, DataObject model, ViewModel viewModel, RenderedObject renderedObject, DataObject settings)
            : base(settings)
        {
            _renderer = renderer;
            _model = model;
            _viewModel = viewModel;
            _renderedObject = renderedObject;
            _notifications = new List<NotificationEntry>();
        }

        public bool IsDesignMode
        {
            get { return _renderer.IsDesignMode; }
        }

        public DataRenderer Renderer
        {
            get { return _renderer; }
        }

        public DataObject Model
        {
            get { return _model; }
        }

        public ViewModel ViewModel
        {
            get { return _viewModel; }
        }

        public RenderedObject RenderedObject
        {
            get { return _renderedObject; }
        }

        UIElement IRenderContext.Root
        {
            get { return _renderedObject.Representation; }
        }

        internal int NotificationCount
        {
            get { return _notifications.Count; }
        }

        /// <summary>
        /// Brackets the render itself, so notifications queued while rendering obj are flushed on
        /// return when nothing was pending before. A null view model and a null evaluation make
        /// RenderObject register detach-on-unload against the owner instead of an evaluation
        /// dependency.
        /// </summary>
        public UIElement Render(DataObject obj)
        {
            ConvertedUIElement();
            var result = _renderer.RenderObject(obj, null, _renderedObject.Owner, null, this, null);
            ConvertedUIElementBindingApplied();
            return result;
        }

        /// <summary>
        /// Returns null unless the view model implements IDataBindable; otherwise it returns one
        /// binding per entry of its Bindings, in the same order, each binding the view model to the
        /// element the finder returns for that entry's ElementName.
        /// </summary>
        public DataBinding[] ApplyBindings(DataObject view, IObjectFinder finder, ViewModel viewModel)
        {
            if (viewModel != null)
            {
                var bindable = viewModel as IDataBindable;
                if (bindable != null)
                {
                    var elementSources = bindable.Bindings;

                    var bindings = new DataBinding[elementSources.Length];

                    for (var i = 0; i < elementSources.Length; i++)
                    {
                        var elementSource = elementSources[i];
                        var element = finder.Find(elementSource.ElementName);
                        bindings[i] = Bind(viewModel, element, elementSource.Binding);
                    }

                    return bindings;
                }
            }

            return null;
        }

        private struct NotificationEntry
        {
            private readonly UIElement _visual;
            private readonly DataObject _model;

            public NotificationEntry(UIElement visual, DataObject model)
            {
                _visual = visual;
                _model = model;
            }

            public UIElement Visual
            {
                get { return _visual; }
            }

            public DataObject Model
            {
                get { return _model; }
            }
        }

        /// <summary>
        /// Only queues the entry; the RenderedObject is told later, when FlushNotifications runs.
        /// </summary>
        public void NotifyChildAdded(UIElement visual, DataObject obj)
        {
            _notifications.Add(new NotificationEntry(visual, obj));
        }

        public DataObject ToDataObject(UIElement element)
        {
            return _renderedObject.ToDataObject(element);
        }

        public UIElement ToUIElement(DataObject obj)
        {
            // Takes the first element mapped to obj, or null when none is mapped.
            return _renderedObject.ToUIElement(obj).FirstOrDefault();
        }

        public IEnumerable<DataObject> FindObjects(MouseEventArgs mouseEventArgs)
        {
            return _renderedObject.FindObjects(mouseEventArgs);
        }

        /// <summary>
        /// Passing the evaluation makes the new source object a dependency of that evaluation
        /// rather than of the owner's unload; the caller must already have opened a bracket, as
        /// RenderConverter.Convert does.
        /// </summary>
        internal UIElement RenderObject(DataObject obj, DataEvaluation evaluation)
        {
            return _renderer.RenderObject(obj, null, _renderedObject.Owner, null, this, evaluation);
        }

        internal void ConvertedUIElement()
        {
            // Only the outermost bracket records the offset, so nested conversions share it.
            if (_depth == 0)
            {
                _offset = NotificationCount;
            }

            _depth++;
        }

        internal void ConvertedUIElementBindingApplied()
        {
            _depth--;

            // Example: with an empty queue, Convert opens depth 1 with offset 0, nested renders
            // queue three entries, and closing back to depth 0 flushes all three.
            if (_depth == 0 && _offset == 0)
            {
                FlushNotifications(0);
            }
        }

        /// <summary>
        /// Delivers entries from offset up to the count captured on entry; handlers may queue more
        /// entries while this runs.
        /// </summary>
        internal void FlushNotifications(int offset)
        {
            if (_notifications.Count > 0)
            {
                var count = _notifications.Count;

                try
                {
                    for (var i = offset; i < count; i++)
                    {
                        var notification = _notifications[i];
                        // ItemsControl visuals get a layout pass before their notification is
                        // sent.
                        if (notification.Visual is ItemsControl)
                        {
                            notification.Visual.UpdateLayout();
                        }

                        _renderer.NotifyChildAdded(notification.Visual, notification.Model, this);
                    }
                }
                finally
                {
                    // Example: offset 0, count 3, and two entries added during the loop; the first
                    // three are removed and the call recurses from zero to deliver the remaining
                    // two. With a nonzero offset, the entries before it are also delivered by that
                    // recursive call.
                    if (offset == 0 && _notifications.Count == count)
                    {
                        _notifications.Clear();
                    }
                    else
                    {
                        _notifications.RemoveRange(offset, count - offset);
                        if (_notifications.Count > 0)
                        {
                            FlushNotifications(0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A FrameworkElement created from a DataObject opens a conversion bracket and is attached
        /// to the RenderedObject at once. OnBindingGroupAppliedObject closes the bracket under the
        /// same test, so the two tests must stay matched.
        /// </summary>
        protected override void OnBindingGroupCreatedObject(object source, object newObject, DataEvaluation evaluation)
        {
            var ui = newObject as FrameworkElement;

            if (ui != null)
            {
                var obj = source as DataObject;

                if (obj != null)
                {
                    ConvertedUIElement();
                    _renderedObject.Attach(ui, obj, null, evaluation);
                }
            }

            base.OnBindingGroupCreatedObject(source, newObject, evaluation);
        }

        protected override void OnBindingGroupAppliedObject(object source, object newObject, DataEvaluation evaluation)
        {
            var ui = newObject as FrameworkElement;

            if (ui != null)
            {
                var obj = source as DataObject;

                if (obj != null)
                {
                    ConvertedUIElementBindingApplied();
                }
            }

            base.OnBindingGroupAppliedObject(source, newObject, evaluation);
        }

        /// <summary>
        /// When a custom render is present, it is told before the base handling, both here and at
        /// the end of the action.
        /// </summary>
        protected override void OnBeginInvokeAction()
        {
            var customRender = _renderer.CustomRender;
            if (customRender != null)
            {
                customRender.NotifyBeginInvokeAction(this);
            }

            base.OnBeginInvokeAction();
        }

        protected override void OnEndInvokeAction()
        {
            var customRender = _renderer.CustomRender;
            if (customRender != null)
            {
                customRender.NotifyEndInvokeAction();
            }

            base.OnEndInvokeAction();
        }
    }
}
