/*
 * Middle step of the fluent chain: it keeps the registry and fixes TSource, so To<TTarget>() can
 * build the AdaptTo that performs the registration.
 */
namespace Infragistics.Models.Data.Adapters
{
    public class Adapted<TSource> : IAdapted<TSource> where TSource : class
    {
        private readonly AdapterRegistry _registry;

        internal Adapted(AdapterRegistry registry)
        {
            _registry = registry;
        }

        public IAdaptTo<TSource, TTarget> To<TTarget>() where TTarget : class
        {
            return new AdaptTo<TSource, TTarget>(_registry);
        }
    }
}
