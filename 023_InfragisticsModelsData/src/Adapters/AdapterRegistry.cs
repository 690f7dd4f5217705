/*
 * Stores adapter factories per target type and resolves an object to an adapter for a requested
 * type. Registrations arrive from AdaptTo through InnerRegisterAdapter and are allowed only while
 * unfrozen. Lookups through Get, Require, As, TryAs and Provides are allowed only while frozen,
 * and the registry starts frozen, so callers must Defreeze, register, then Freeze. A lookup tries
 * the entry for the exact target type first, then entries whose key is assignable to it, and
 * records any hit under the requested type. Require can also fall back to a type-based factory for
 * the target type itself.
 */
namespace Infragistics.Models.Data.Adapters
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    public class AdapterRegistry : IAdapterRegistry
    {
        /// <summary>
        /// Handed to every type-based factory that AdaptTo.With&lt;TAdapter&gt;() creates; it is
        /// read when each registration is made, so set it before registering.
        /// </summary>
        public DependenciesFactory DependenciesFactory { get; set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="AdapterRegistry"/> is frozen.
        /// </summary>
        /// <value>
        /// <c>true</c> if frozen; otherwise, <c>false</c>.
        /// </value>
        public bool Frozen
        {
            get { return _frozen; }
        }

        public IAdapted<TSource> Adapt<TSource>() where TSource : class
        {
            return new Adapted<TSource>(this);
        }

        /// <summary>
        /// Goes through Require, so a missing adapter throws NoAvailableAdapterException; the
        /// original object is returned rather than the adapter, which lets calls chain on it.
        /// </summary>
        public object As<TTarget>(object adaptedObject, Action<TTarget> action) where TTarget : class
        {
            CheckFrozen();

            TTarget adapter = Require<TTarget>(adaptedObject);
            action(adapter);

            return adaptedObject;
        }

        public TResult As<TTarget, TResult>(object adaptedObject, Func<TTarget, TResult> function) where TTarget : class
        {
            CheckFrozen();

            TTarget adapter = Require<TTarget>(adaptedObject);
            return function(adapter);
        }

        /// <summary>
        /// Defreezes this <see cref="AdapterRegistry"/> to allow adapter registrations and clears all caches.
        /// </summary>
        public IAdapterRegistry Defreeze()
        {
            // Iterates over an array copy of the dictionary and clears the cached adapters of each
            // target type, so nothing built under the old registrations survives.
            foreach (KeyValuePair<System.Type, TypeAdapters> variable in _adapters.ToArray())
            {
                variable.Value.ClearCached();
            }
            _frozen = false;
            return this;
        }

        /// <summary>
        /// Freezes this <see cref="AdapterRegistry"/> and prevents registrations to prove caches' validity.
        /// </summary>
        public IAdapterRegistry Freeze()
        {
            // Only flips the flag: from now on lookups are allowed and any registration throws
            // IllegalStateException.
            _frozen = true;
            return this;
        }

        public object Get(System.Type target, object adaptedObject)
        {
            CheckFrozen();

            // A null object yields null, and an object that already is the target type is returned
            // as it is, without consulting any factory.
            if (adaptedObject == null) return null;
            if (target.IsInstanceOfType(adaptedObject)) return adaptedObject;

            return FindAdapter(adaptedObject, target);
        }

        public TTarget Get<TTarget>(object adaptedObject) where TTarget : class
        {
            return (TTarget)Get(typeof(TTarget), adaptedObject);
        }

        /// <summary>
        /// Works from types only: it checks assignability, then looks for a factory for the runtime
        /// type, and never creates an adapter.
        /// </summary>
        public bool Provides(object component, System.Type type) 
        {
            CheckFrozen();

            if (component == null) return false;
            if (type.IsAssignableFrom(component.GetType())) return true;

            return null != FindAdapterFactory(component.GetType(), type);
        }

        public object Require(System.Type target, object adaptedObject)
        {
            CheckFrozen();

            // A null object returns null here rather than throwing NoAvailableAdapterException.
            if (adaptedObject == null) return null;

            object adapter = Get(target, adaptedObject);
            if (adapter == null)
            {
                // Fallback when no registered factory applies: a type-based factory uses the
                // target type as both target and adapter type. If that type is refused with
                // InvalidAdapterTypeException, the caller sees NoAvailableAdapterException
                // instead.
                System.Type sourceType = adaptedObject.GetType();
                IAdapterFactory factory;
                try
                {
                    factory = new FromTypeAdapterFactory(sourceType, target, target);
                }
                catch (InvalidAdapterTypeException)
                {
                    throw new NoAvailableAdapterException(SR.AdapterRegistryNoAvailableAdapter(target.FullName));
                }


                TypeAdapters typeAdapters;
                // The lookup and the creation happen under one lock, so concurrent callers end up
                // sharing a single entry for the target.
                lock (_sync)
                {
                    if (!_adapters.TryGetValue(target, out typeAdapters))
                    {
                        typeAdapters = TypeAdapters.ForType(target);
                        // This writes to _adapters while frozen, under the same lock as
                        // InnerRegisterAdapter.
                        _adapters[target] = typeAdapters;
                    }
                }

                // The fallback factory is stored with the flag true, as in the other inferred
                // additions of this class, while explicit registrations pass false.
                typeAdapters.Add(sourceType, factory, true);

                adapter = factory.CreateAdapter(adaptedObject);
            }

            // Reached when Get found nothing and the fallback factory also produced null.
            if (adapter == null) throw new NoAvailableAdapterException(SR.AdapterRegistryNoAvailableAdapter(target.FullName));

            // Checked only in debug builds; in release builds the adapter is returned unchecked,
            // and Require<TTarget> then casts it.
            Debug.Assert(target.IsInstanceOfType(adapter));

            return adapter;
        }

        public TTarget Require<TTarget>(object adaptedObject) where TTarget : class
        {
            return (TTarget)Require(typeof(TTarget), adaptedObject);
        }

        public object TryAs<TTarget>(object adaptedObject, Action<TTarget> action) where TTarget : class
        {
            CheckFrozen();

            // Uses Get rather than Require, so a missing adapter skips the action instead of
            // throwing.
            TTarget adapter = this.Get<TTarget>(adaptedObject);
            if (adapter != null)
            {
                action(adapter);
            }

            return adaptedObject;
        }

        public TResult TryAs<TTarget, TResult>(object adaptedObject, Func<TTarget, TResult> function) where TTarget : class
        {
            CheckFrozen();

            TTarget adapter = this.Get<TTarget>(adaptedObject);
            // With no adapter the function is not called and default(TResult) is returned, for
            // example 0 for int or null for a reference type.
            if (adapter == null) return default(TResult);

            return function(adapter);
        }

        // Internal methods
        // ----------------
        /// <summary>
        /// Registers an adapter for the given types.
        /// </summary>
        /// <typeparam name="TSource">The type of the adapted object.</typeparam>
        /// <typeparam name="TTargetType">The type of the adapter object.</typeparam>
        /// <param name="adaptedType">Type of the adapted.</param>
        /// <param name="adapter">The adapter object.</param>
        internal void InnerRegisterAdapter<TSource, TTargetType>(System.Type adaptedType, IAdapterFactory adapter)
            where TSource : class
            where TTargetType : class
        {
            CheckUnfrozen();

            TypeAdapters typeAdapters;
            // Double-checked lookup: the first TryGetValue avoids the lock when the entry exists.
            // The second check, inside the lock, stops two threads from each creating an entry for
            // TTargetType.
            if (!_adapters.TryGetValue(typeof(TTargetType), out typeAdapters))
            {
                lock (_sync)
                {
                    if (!_adapters.TryGetValue(typeof(TTargetType), out typeAdapters))
                    {
                        typeAdapters = TypeAdapters.ForType(typeof(TTargetType));
                        _adapters[typeof(TTargetType)] = typeAdapters;
                    }
                }
            }

            // The entry is keyed by target type and receives the source type with the flag false,
            // unlike the inferred additions in Require, FindAdapter and FindAdapterFactory, which
            // pass true.
            typeAdapters.Add(adaptedType, adapter, false);
        }

        // Private methods
        // ---------------
        private void CheckFrozen()
        {
            // Guards every lookup method; the opposite check, CheckUnfrozen, guards registration.
            if (!Frozen)
            {
                throw new IllegalStateException(SR.AdapterRegistryMustBeFrozenBeforeAccessingAdapters);
            }
        }
        private void CheckUnfrozen()
        {
            if (Frozen)
            {
                throw new IllegalStateException(SR.AdapterRegistryMustBeUnfrozenBeforeAddingNewAdapter);
            }
        }

        /// <summary>
        /// Tries the exact target-type entry first, then scans every entry whose key is assignable
        /// to the target, and returns the first adapter produced. Example: a request for IBase with
        /// factories registered only under IDerived, which extends IBase, skips the first branch.
        /// The scan then matches IDerived, creates the adapter, and records it under IBase, so the
        /// next request for IBase takes the first branch.
        /// </summary>
        private object FindAdapter(object adaptedObject, System.Type targetType)
        {
            object adapter;

            TypeAdapters typeAdapters;
            if (_adapters.TryGetValue(targetType, out typeAdapters))
            {
                adapter = typeAdapters.Create(adaptedObject);
                if (adapter != null) return adapter;
            }

            foreach (KeyValuePair<System.Type, TypeAdapters> item in _adapters)
            {
                System.Type key = item.Key;
                TypeAdapters value = item.Value;
                // IsAssignableFrom is also true for the exact key itself, so an existing exact
                // entry is tried a second time in this scan.
                if (targetType.IsAssignableFrom(key))
                {
                    //key is a subtype!
                    adapter = value.Create(adaptedObject);
                    if (adapter != null)
                    {
                        // When an exact entry exists, only the factory for this runtime type is
                        // copied into it; otherwise a new entry for the target is derived from the
                        // whole subtype entry.
                        if (typeAdapters != null)
                        {
                            typeAdapters.Add(adaptedObject.GetType(), value.Get(adaptedObject.GetType()), true);
                        }
                        else _adapters[targetType] = TypeAdapters.InferredFromSubtype(value);
                        return adapter;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Runs the same search as FindAdapter but keyed by source type and returns the factory,
        /// not an adapter, so Provides can answer without creating anything; a hit is recorded the
        /// same way.
        /// </summary>
        private IAdapterFactory FindAdapterFactory(System.Type sourceType, System.Type targetType)
        {
            IAdapterFactory adapter;

            TypeAdapters typeAdapters;
            if (_adapters.TryGetValue(targetType, out typeAdapters))
            {
                adapter = typeAdapters.Get(sourceType);
                if (adapter != null) return adapter;
            }

            foreach (KeyValuePair<System.Type, TypeAdapters> item in _adapters)
            {
                System.Type key = item.Key;
                TypeAdapters value = item.Value;
                if (targetType.IsAssignableFrom(key))
                {
                    //key is a subtype!
                    adapter = value.Get(sourceType);
                    if (adapter != null)
                    {
                        if (typeAdapters != null)
                        {
                            typeAdapters.Add(sourceType, adapter, true);
                        }
                        else _adapters[targetType] = TypeAdapters.InferredFromSubtype(value);
                        return adapter;
                    }
                }
            }

            return null;
        }

        // Fields
        // ------
        private readonly IDictionary<System.Type, TypeAdapters> _adapters = new Dictionary<System.Type, TypeAdapters>();
        /// <summary>
        /// Serializes the creation of target-type entries in _adapters.
        /// </summary>
        private readonly object _sync = new object();
        /// <summary>
        /// Starts as true, so Defreeze must be called before the first registration.
        /// </summary>
        private bool _frozen = true;
    }
}
