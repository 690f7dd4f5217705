/*
 * Returns one stored target instance for every adapted object and ignores the input, so all
 * callers share that adapter.
 */
namespace Infragistics.Models.Data.Adapters
{
	internal class FromSingletonAdapterFactory<TSource, TTarget> : IAdapterFactory<TSource, TTarget>, IAdapterFactory
		where TSource : class
		where TTarget : class
	{
		private readonly TTarget _singleton;

		public FromSingletonAdapterFactory(TTarget singleton)
		{
			_singleton = singleton;
		}

		/// <summary>
		/// No cast is made, so input of any type, or null, still yields the singleton.
		/// </summary>
		public object CreateAdapter(object adaptedObject)
		{
			return _singleton;
		}

		public TTarget CreateAdapter(TSource adaptedObject)
		{
			return _singleton;
		}
	}
}
