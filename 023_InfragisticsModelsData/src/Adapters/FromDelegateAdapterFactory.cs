/*
 * Builds adapters by passing the source object to a stored delegate, with an untyped entry point
 * that casts to TSource first.
 */
using System;

namespace Infragistics.Models.Data.Adapters
{
	internal class FromDelegateAdapterFactory<TSource, TTarget> : IAdapterFactory<TSource, TTarget>, IAdapterFactory
		where TSource : class
		where TTarget : class
	{
		private readonly Func<TSource, TTarget> _factory;

		public FromDelegateAdapterFactory(Func<TSource, TTarget> factory)
		{
			_factory = factory;
		}

		public object CreateAdapter(object adaptedObject)
		{
			// Input of the wrong type throws InvalidCastException here, while null passes through
			// to the delegate.
			return CreateAdapter((TSource)adaptedObject);
		}

		public TTarget CreateAdapter(TSource adaptedObject)
		{
			return _factory(adaptedObject);
		}
	}
}
