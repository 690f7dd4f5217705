using System;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Bindings;
using Infragistics.Models.Data.Bindings.Evaluation;

namespace Infragistics.Models.Presentation
{
    /// <summary>
    /// Provides functionality for converting a DataObject to its UI element representation.
    /// </summary>
    public class RenderConverter : IDataConverter
    {
        #region Methods

        /// <summary>
        /// Converts a value that will be converted to a UI element.
        /// </summary>
        /// <param name="value">The value that is produced by the binding source.</param>
        /// <param name="context">A DataEvaluation instance.</param>
        /// <returns>The UI element corresponding to the incoming DataObject.</returns>
        /// <exception cref="System.ArgumentException">
        /// Thrown if passed a value that isn't a DataObject.
        /// </exception>
        public object Convert(object value, IConvertContext context)
        {
            // Null converts to null without opening a conversion level.
            if (value == null)
            {
                return null;
            }

            var obj = value as DataObject;
            if (obj == null)
            {
                throw new ArgumentException(SR.ObjectCannotBeRenderItMustBeADataObject(value.GetType().Name));
            }

            // The context must be a DataEvaluation whose binding context is a
            // DataRendererBindingContext; otherwise these casts throw InvalidCastException.
            var dataEvaluation = ((DataEvaluation)context);
            var renderer = ((DataRendererBindingContext)dataEvaluation.BindingContext);

            // Opens a conversion level so child notifications stay queued.
            // NotifyConvertBindingApplied closes it once the result is bound.
            renderer.ConvertedUIElement();
            return renderer.RenderObject(obj, dataEvaluation);
        }

        /// <summary>
        /// ConvertBack method for the converter. This is a one way converter and this method always rasies an exception.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="context">Converter context.</param>
        /// <returns>Not applicable.</returns>
        /// <exception cref="System.NotSupportedException">
        /// Always thrown by the method.
        /// </exception>
        public object ConvertBack(object value, IConvertContext context)
        {
            // One-way converter: a UI element is never turned back into a data object.
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// Notification that the converted value has been bound to a target. This notificationis used to do cleanup after
        /// a value has been converted to a UI element.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="result">The already converted result.</param>
        /// <param name="context">Converter context.</param>
        public void NotifyConvertBindingApplied(object value, object result, IConvertContext context)
        {
            // Same cast requirements as Convert.
            var dataEvaluation = ((DataEvaluation)context);
            var renderer = ((DataRendererBindingContext)dataEvaluation.BindingContext);

            renderer.ConvertedUIElementBindingApplied();
        }

        /// <summary>
        /// Notification that the converted value target has been applied to the source. This notification is not supported currently.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="result">The already converted result.</param>
        /// <param name="context">Converter context.</param>
        public void NotifyConvertBackBindingApplied(object value, object result, IConvertContext context)
        {
            throw new NotSupportedException();
        }
    }
}
