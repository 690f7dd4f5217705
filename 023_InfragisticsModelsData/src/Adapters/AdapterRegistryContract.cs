/*
 * Declares each IAdapterRegistry member it lists as abstract and holds no fields, so all behaviour
 * and any frozen state live in a subclass.
 */
using System;

namespace Infragistics.Models.Data.Adapters
{
#pragma warning disable 67
	internal abstract class AdapterRegistryContract : IAdapterRegistry
	{
		public abstract IAdapted<TSource> Adapt<TSource>() where TSource : class;

        /// <summary>
        /// Every generic target here is limited to reference types.
        /// </summary>
        public abstract object As<TTarget>(object adaptedObject, Action<TTarget> action) where TTarget : class;

        public abstract TResult As<TTarget, TResult>(object adaptedObject, Func<TTarget, TResult> func) where TTarget : class;

        /// <summary>
        /// Freeze and Defreeze return an IAdapterRegistry, so further calls can be chained on the
        /// returned value.
        /// </summary>
        public abstract IAdapterRegistry Defreeze();

        public abstract IAdapterRegistry Freeze();

        public abstract object Get(Type target, object adaptedObject);

        public abstract TTarget Get<TTarget>(object adaptedObject) where TTarget : class;

        public abstract bool Provides(object component, Type type);

        public abstract object Require(Type target, object adaptedObject);

        public abstract TTarget Require<TTarget>(object adaptedObject) where TTarget : class;

        public abstract object TryAs<TTarget>(object adaptedObject, Action<TTarget> action) where TTarget : class;

        public abstract TResult TryAs<TTarget, TResult>(object adaptedObject, Func<TTarget, TResult> func) where TTarget : class;
	}
#pragma warning restore 67
}
