/*
 * Maps object types to adapter factories and caches one adapter per object. Create checks the
 * cache, then resolves a factory through Get, which tries the exact type, then its interfaces,
 * then its base types. One lock guards all state. A version counter, bumped on every change, lets
 * Create notice edits made while a factory ran outside the lock. ClearCached keeps only the
 * factories that were added explicitly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Models.Data.Adapters
{
	internal class TypeAdapters
	{
		#region Variables

		private readonly AdapterCache _cache;
		private readonly Type _targetType;

		private volatile int _version;
		private readonly IDictionary<Type, FactoryEntry> _factories = new Dictionary<Type, FactoryEntry>();

		private readonly object _sync = new object();

		#endregion Variables

		#region Construction

		private TypeAdapters(Type targetType)
		{
			_targetType = targetType;
			_cache = new AdapterCache(targetType);
		}

		/// <summary>
		/// Copies every factory and marks each one inferred, so a ClearCached on this instance
		/// removes all of them.
		/// </summary>
		private TypeAdapters(TypeAdapters subtypeAdapters)
			: this(subtypeAdapters._targetType)
		{
			foreach (var entry in subtypeAdapters._factories)
				this.Add(entry.Key, entry.Value.Factory, true);
		}

		#endregion Construction

		#region Methods

		public static TypeAdapters ForType(Type targetType)
		{
			return new TypeAdapters(targetType);
		}

		public static TypeAdapters InferredFromSubtype(TypeAdapters subtypeAdapters)
		{
			return new TypeAdapters(subtypeAdapters);
		}

		public void Add(Type adaptedType, IAdapterFactory adapter, bool inferred)
		{
			lock (_sync)
			{
				_factories[adaptedType] = new FactoryEntry(adapter, inferred);

				_version++;
			}
		}

		public void ClearCached()
		{
			lock (_sync)
			{
				_cache.Clear();

				// Enumerates a snapshot, because removing from a Dictionary while enumerating it
				// throws.
				foreach (var entry in _factories.ToArray())
				{
					if (entry.Value.Inferred)
						_factories.Remove(entry.Key);
				}

				_version++;
			}
		}

		public object Create(object adaptedObject)
		{
			int cacheVersion = _version;

			object adapter;

			lock (_sync)
			{
				if (_cache.TryGetValue(adaptedObject, out adapter))
					return adapter;
			}

			var factory = this.Get(adaptedObject.GetType());

			if (factory != null)
			{
				adapter = factory.CreateAdapter(adaptedObject);

				lock (_sync)
				{
					// The version moved, so another thread may have cached an adapter for this
					// object while the factory ran. That adapter is returned and the new one is
					// dropped, keeping one adapter per object.
					if (cacheVersion != _version)
					{
						object cachedAdapter;

						if (_cache.TryGetValue(adaptedObject, out cachedAdapter))
							return cachedAdapter;
					}

					_cache.Add(adaptedObject, adapter);
					_version++;
				}

				return adapter;
			}

			return null;
		}

		public IAdapterFactory Get(Type adaptedType)
		{
			lock (_sync)
			{
				FactoryEntry entry;

				if (_factories.TryGetValue(adaptedType, out entry))
					return entry.Factory;

				Type[] interfaces = adaptedType.GetInterfaces();

				if (_factories.TryGetValue(adaptedType, out entry))
					return entry.Factory;

				// The first interface that resolves to a factory is stored as an inferred entry
				// for this type, so the next call finds it directly. Interfaces are tried before
				// the base type, so an interface factory outranks a base-class one.
				foreach(var i in interfaces)
				{
					var f = Get(i);

					if (f != null)
					{
						_factories.Add(adaptedType, new FactoryEntry(f, true));
						_version++;

						return f;
					}
				}
			}

			// Base-type matches are not cached for the derived type. Reaching the null base of
			// object yields null.
			var @base = adaptedType.BaseType;

			if (@base != null)
				return this.Get(@base);

			return null;
		}

		#endregion Methods

		#region FactoryEntry

		private class FactoryEntry
		{
			private readonly IAdapterFactory _factory;
			private readonly bool _inferred;

			public FactoryEntry(IAdapterFactory factory, bool inferred)
			{
				_factory = factory;
				_inferred = inferred;
			}

			public IAdapterFactory Factory
			{
				get
				{
					return _factory;
				}
			}

			public bool Inferred
			{
				get
				{
					return _inferred;
				}
			}
		}

		#endregion FactoryEntry
	}
}
