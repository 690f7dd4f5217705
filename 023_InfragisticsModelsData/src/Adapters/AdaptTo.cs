/*
 * Final step of the fluent registration chain: Adapter.Adapt<TSource>() gives an Adapted, its
 * To<TTarget>() gives this class, and each With overload wraps its argument in an adapter factory.
 * That factory is registered in the shared AdapterRegistry under target type TTarget for source
 * type TSource. Every overload returns the registry so further registrations can be chained. Each
 * overload fails through the registry's unfrozen check unless Defreeze was called first.
 */
namespace Infragistics.Models.Data.Adapters
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    public class AdaptTo<TSource, TTarget> : IAdaptTo<TSource, TTarget> 
        where TSource : class
        where TTarget : class
    {
        private readonly AdapterRegistry _registry;

        internal AdaptTo(AdapterRegistry registry)
        {
            _registry = registry;
        }

        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "It is the intended usage.")]
        public IAdapterRegistry With<TAdapter>() where TAdapter : TTarget
        {
            // The adapter type goes to a type-based factory together with the registry's
            // DependenciesFactory as it stands at registration time, so later changes to that
            // property do not reach this factory.
            _registry.InnerRegisterAdapter<TSource, TTarget>(typeof(TSource), 
                new FromTypeAdapterFactory<TSource, TTarget>(typeof(TAdapter), _registry.DependenciesFactory));
            return _registry;
        }

        public IAdapterRegistry With(IAdapterFactory<TSource, TTarget> factory)
        {
            _registry.InnerRegisterAdapter<TSource, TTarget>(typeof(TSource), factory);
            return _registry;
        }

        public IAdapterRegistry With(TTarget singletonAdapter)
        {
            _registry.InnerRegisterAdapter<TSource, TTarget>(typeof(TSource), 
                new FromSingletonAdapterFactory<TSource, TTarget>(singletonAdapter));
            return _registry;
        }

        public IAdapterRegistry With(Func<TSource, TTarget> factory)
        {
            _registry.InnerRegisterAdapter<TSource, TTarget>(typeof(TSource), 
                new FromDelegateAdapterFactory<TSource, TTarget>(factory));
            return _registry;
        }
    }
}
