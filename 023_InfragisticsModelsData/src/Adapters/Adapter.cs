namespace Infragistics.Models.Data.Adapters
{    
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;


    /// <summary>
    /// The adapters system entry point.
    /// </summary>
    public static class Adapter
    {
        /// <summary>
        /// Starts the fluent-mapping to describe an adaptation.
        /// </summary>
        /// <typeparam name="TSource">The type of the adapted object.</typeparam>
        public static IAdapted<TSource> Adapt<TSource>() where TSource : class
        {
            // Registration through the returned chain is checked against the frozen state only
            // when a With overload runs, so the registry must be defreezed before that call.
            return Instance.Adapt<TSource>();
        }

        /// <summary>
        /// Convert the given object to a specified type if they provide a <see cref="IAdapter"/> to this type.
        /// </summary>
        /// <typeparam name="TTargetType">The type of the target to convert to.</typeparam>
        /// <param name="adaptedObject">The object to convert.</param>
        /// <param name="action">The action to perform if converting is possible.</param>
        /// <returns>The adaptedObject.</returns>
        public static object As<TTargetType>(object adaptedObject, Action<TTargetType> action) where TTargetType : class
        {
            // Unlike TryAs, this throws NoAvailableAdapterException when no adapter exists and
            // returns the original object, not the adapter, so calls can be chained on the source.
            return Instance.As<TTargetType>(adaptedObject, action);
        }

        /// <summary>
        /// Convert the given object to a specified type if they provide a <see cref="IAdapter"/> to this type.
        /// </summary>
        /// <typeparam name="TTargetType">The type of the target to convert to.</typeparam>
        /// <typeparam name="TResult">The result type of the given function.</typeparam>
        /// <param name="adaptedObject">The object to convert.</param>
        /// <param name="function">The function to perform if converting is possible.</param>
        /// <returns>The result of the given function.</returns>
        public static TResult As<TTargetType, TResult>(object adaptedObject, Func<TTargetType, TResult> function) where TTargetType : class
        {
            // Throws when no adapter exists; the function always runs on a non-null adapter unless
            // the adapted object itself is null.
            return Instance.As<TTargetType, TResult>(adaptedObject, function);
        }

        /// <summary>
        /// Gets the specified type of object representing the given adapted object.
        /// </summary>
        /// <typeparam name="TTargetType">The type fo the adapted object to convert to.</typeparam>
        /// <param name="adaptedObject">The adapted object.</param>
        /// <returns>An adapter for the given object if available, otherwise null.</returns>
        /// <exception cref="IllegalStateException">When the adapter registry is in unfrozen mode.</exception>
        public static TTargetType Get<TTargetType>(object adaptedObject) where TTargetType : class
        {
            // An object that already implements the target type is returned unchanged; a null
            // object yields null without any lookup.
            return Instance.Get<TTargetType>(adaptedObject);
        }

        /// <summary>
        /// Returns whether given component instance has an adapter for the 
        /// specified component type.
        /// </summary>
        /// <param name="component">The object instance to adapt.</param>
        /// <param name="targetType">The target type to adapt to.</param>
        /// <returns>
        /// True if given component instance has an adapter for the specified component type, 
        /// otherwise false.
        /// </returns>
        public static bool Provides(object component, Type targetType)
        {
            // This checks registered factories by type only and never creates an adapter, so it
            // can be true for an object whose factory would still return null.
            return Instance.Provides(component, targetType);
        }

        /// <summary>
        /// Gets the specified type of object representing the given adapted object.
        /// </summary>
        /// <typeparam name="TTargetType">The type fo the adapted object to convert to.</typeparam>
        /// <param name="adaptedObject">The adapted object.</param>
        /// <returns>An adapter for the given object able to convert to and from the adapted object.</returns>
        /// <exception cref="NoAvailableAdapterException">When there is no adapter found for the given adapted type.</exception>
        /// <exception cref="IllegalStateException">When the adapter registry is in unfrozen mode.</exception>
        public static TTargetType Require<TTargetType>(object adaptedObject) where TTargetType : class
        {
            // When nothing is registered, this falls back to constructing the target type itself
            // and registers that factory, so a concrete target with a usable constructor succeeds
            // even without a registration.
            return Instance.Require<TTargetType>(adaptedObject);
        }

        /// <summary>
        /// Convert the given object to a specified type if they provide a <see cref="IAdapter"/> to this type.
        /// </summary>
        /// <typeparam name="TTargetType">The type of the target to convert to.</typeparam>
        /// <param name="adaptedObject">The object to convert.</param>
        /// <param name="action">The action to perform if converting is possible.</param>
        /// <returns>The adaptedObject.</returns>
        public static object TryAs<TTargetType>(object adaptedObject, Action<TTargetType> action) where TTargetType : class
        {
            // The action is skipped silently when no adapter exists; the source object is returned
            // either way.
            return Instance.TryAs<TTargetType>(adaptedObject, action);
        }

        /// <summary>
        /// Convert the given object to a specified type if they provide a <see cref="IAdapter"/> to this type.
        /// </summary>
        /// <typeparam name="TTargetType">The type of the target to convert to.</typeparam>
        /// <typeparam name="TResult">The result type of the given function.</typeparam>
        /// <param name="adaptedObject">The object to convert.</param>
        /// <param name="function">The function to perform if converting is possible.</param>
        /// <returns>The result of the given function, or the default value from the specified TResult.</returns>
        public static TResult TryAs<TTargetType, TResult>(object adaptedObject, Func<TTargetType, TResult> function) where TTargetType : class
        {
            // Returns default(TResult) when no adapter exists, so a null or zero result cannot be
            // told apart from a missing adapter.
            return Instance.TryAs<TTargetType, TResult>(adaptedObject, function);
        }

        /// <summary>
        /// The unique global adapter registry.
        /// </summary>
        public static readonly AdapterRegistry Instance = new AdapterRegistry();
    }
}
