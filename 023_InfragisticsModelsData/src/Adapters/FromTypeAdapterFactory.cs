using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Infragistics.Models.Data.Adapters;

namespace Infragistics.Models.Data.Adapters
{
	/// <summary>
	/// factory for an adapter created by reflection
	/// </summary>
	public class FromTypeAdapterFactory : IAdapterFactory
	{
		private readonly ConstructorEntry _constructor;
		private readonly DependenciesFactory _factory;

		/// <summary>
		/// Create an reflection based adapter factory with the provided source, target, and any constructor args
		/// </summary>
		/// <param name="source">a source type</param>
		/// <param name="target">a target type</param>
		/// <param name="adapterType">An adapter type subclassing the target</param>
		public FromTypeAdapterFactory(Type source, Type target, Type adapterType)
			: this(source, target, adapterType, null)
		{
		}

		/// <summary>
		/// Create an reflection based adapter factory with the provided source, target, and any constructor args
		/// </summary>
		/// <param name="source">a source type</param>
		/// <param name="target">a target type</param>
		/// <param name="adapterType">An adapter type subclassing the target</param>
		/// <param name="factory">an optioanl dependency factory used to resolve dependenceis for consutor parameters</param>
		public FromTypeAdapterFactory(Type source, Type target, Type adapterType, DependenciesFactory factory)
		{
			if (!target.IsAssignableFrom(adapterType))
				throw new InvalidAdapterTypeException(SR.AdapterRegistryAdapterTypeMustBeSubtypeofTargetType);

			// The constructor with the most parameters is chosen. On equal counts, the first one
			// found wins.
			var constructors = adapterType.GetConstructors();
			var parameterCount = -1;
			ConstructorInfo constructorInfo = null;
			for (int i = 0; i < constructors.Length; i++)
			{
				int currentParameterCount = constructors[i].GetParameters().Length;
				if (parameterCount < currentParameterCount)
				{
					constructorInfo = constructors[i];
					parameterCount = currentParameterCount;
				}
			}

            // Only a type with no public constructors reaches this point.
            if (constructorInfo == null)
				throw new InvalidAdapterTypeException(SR.AdapterRegistryAdapterTypeMustHaveASingleConstructor);

			_constructor = new ConstructorEntry(constructorInfo);
			
			// The adapted object is always passed as the first constructor argument, so that
			// parameter must accept the source type.
			if (_constructor.Parameters.Length == 0 || !_constructor.Parameters[0].IsAssignableFrom(source))
				throw new InvalidAdapterTypeException(SR.AdapterRegistryAdapterTypeMustReceiveTheAdaptedTypeAsFirstArgumentuctor);

			// Without a dependencies factory, only the adapted object can be supplied, so the
			// constructor must take exactly one parameter.
			if (factory == null && _constructor.Parameters.Length > 1)
				throw new InvalidAdapterTypeException(SR.AdapterRegistryAdapterTypeMustHaveASingleArgumentConstructorOrProvideADependenciesFactory);

			_factory = factory;
		}

		/// <summary>
		/// Create the adapter around the adapted object
		/// </summary>
		/// <param name="adaptedObject">the source object to be adapted</param>
		/// <returns>an instance already converted to this adapter's target type</returns>
		public object CreateAdapter(object adaptedObject)
		{
			object instance;
			if (_factory == null)
				instance = _constructor.Constructor.DynamicInvoke(new[] { adaptedObject });
			else
				instance = _factory.CreateWith(_constructor, new[] { adaptedObject });
				
			return instance;
		}
	}

	/// <summary>
	/// factory for an adapter created by reflection
	/// </summary>
	public class FromTypeAdapterFactory<TSource, TTarget> : FromTypeAdapterFactory, IAdapterFactory<TSource, TTarget>, IAdapterFactory
		where TSource : class
		where TTarget : class
	{
		/// <summary>
		/// Create an reflection based adapter factory with the provided source, target, and any constructor args
		/// </summary>
		/// <param name="adapterType">An adapter type subclassing the target</param>
		public FromTypeAdapterFactory(Type adapterType)
			: this(adapterType, null)
		{
		}

		/// <summary>
		/// Create an reflection based adapter factory with the provided source, target, and any constructor args
		/// </summary>
		/// <param name="adapterType">An adapter type subclassing the target</param>
		/// <param name="factory">an optioanl dependency factory used to resolve dependenceis for consutor parameters</param>
		public FromTypeAdapterFactory(Type adapterType, DependenciesFactory factory)
			: base(typeof(TSource), typeof(TTarget), adapterType, factory)
		{
		}

		/// <summary>
		/// Strongly typed create adapter method
		/// </summary>
		/// <param name="adaptedObject">the source object to be adapted</param>
		/// <returns>an instance already converted to this adapter's target type</returns>
		public TTarget CreateAdapter(TSource adaptedObject)
		{
			// The base constructor ensures the adapter type is assignable to TTarget, so the cast
			// succeeds for any constructed instance.
			return (TTarget)CreateAdapter((object)adaptedObject);
		}
	}
}
