using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Threading;


namespace Infragistics.Models.Data.Adapters
{

	/// <summary>
	/// A very simple dependency injection framework for non ioc projects.  Aspects which differ from typical ioc dependency injection tools is that:
	/// Everything is constructor dependency oriented and there is no attribute/property decoration
	/// If in governed by a master ioc tool (for example, unity, or castle windsor), then there is no need to use this class, use that master ioc
	/// If not in governed by any master ioc, then it usually means there is no need to support configuration.  Therefore this lightweight class is enough
	/// Last factory to register (e.g. stack based) supercedes all other registered factories
	/// Factories:
	///   Support named instans, some tool widgets might need to be created from configuration where they are created by name, this facilitates that
	///   Type instance.  As a package, the dependency factory has a concept of implicitly registerred factory to create a new type with the appropriate constructor, this creates a new instance of the required each time it is used
	///   Constructor Arguments - each factory supports customization of its constructor arguments.  Without customization, the constructor is bound to other 'type instance' factories in this dependency factory package.
	///     Factories which are registerred must with a constructor argument of same type are used in that constructor argument
	/// Type keys - factories are registred to external interfaces or base types and not to actual implementations
	/// </summary>
	public class DependenciesFactory
	{
		/// <summary>
		/// Keyed by the concrete type passed to CreateWith(Type, ...). The first call fixes the
		/// constructor, so later calls for the same type reuse it even when their first arguments
		/// differ.
		/// </summary>
		private readonly Dictionary<Type, ConstructorEntry> _constructorCache = new Dictionary<Type, ConstructorEntry>();
		/// <summary>
		/// Typed factories. Every Binding.To overwrites the entry, so the last registration wins.
		/// Bind(Type) uses Add instead and throws if the type is already registered.
		/// </summary>
		private readonly Dictionary<Type, IDependencyFactory<object>> _factories = new Dictionary<Type, IDependencyFactory<object>>();
		/// <summary>
		/// Named factories. They are separate from the typed ones, so a name never takes part in
		/// constructor argument resolution.
		/// </summary>
		private readonly Dictionary<string, IDependencyFactory<object>> _namedFactories = new Dictionary<string, IDependencyFactory<object>>();

		/// <summary>
		/// Defines a binding to a factory, bind(string).To<TType>(), only side affects from fluent calls is registering the factory, create, createWith[named], are not available on this binding
		/// </summary>
		/// <param name="name">the name of the factory to bind to</param>
		/// <returns>Named binding</returns>
		public NamedBinding Bind(string name)
		{
			return new NamedBinding(this, name);
		}

		/// <summary>
		/// Binds the type to a factory that creates a new instance on each create, resolving constructor arguments from registerred types automatically
		/// </summary>
		/// <param name="type"></param>
		public void Bind(Type type)
		{
			// Add throws ArgumentException on a duplicate key, unlike the indexer assignments in
			// Binding. Each Create goes through CreateWith with no first arguments, so a new
			// instance is built every time despite the factory's name.
			_factories.Add(type, new SingletonFactory(this, type));
		}

		/// <summary>
		/// Defines a binding to type, bind<TType>().To(()=>new TType()) , only side affects of fluent calls is registering a factory, create, createmwith[typed], are not available on this binding
		/// </summary>
		/// <typeparam name="TFrom">the type to be created</typeparam>
		/// <returns>A typed binding instance</returns>
		public Binding<TFrom> Bind<TFrom>() where TFrom : class
		{
			return new Binding<TFrom>(this);
		}

		/// <summary>
		/// Binds the type to a singleton instance created with a throw away default factory instance with the provided arguments
		/// </summary>
		/// <typeparam name="TFrom">Type implemented by the specialization</typeparam>
		/// <typeparam name="TInstance">Type to be bound</typeparam>
		/// <param name="args">constructor arguments </param>
		public void BindSingleton<TFrom, TInstance>(params object[] args) where TInstance : class, TFrom where TFrom : class
		{
            InitializeTypeFactory<TFrom, TInstance> initializer = Bind<TFrom>().To<TInstance>();

            // A null or empty args leaves CreateWithArguments unset, so the type factory falls
            // back to an empty first-argument array.
            if (args != null && args.Length > 0)
            	initializer.CreateWith(args).AsSingleton();
            else
	            initializer.AsSingleton();
		}

		/// <summary>
		/// Gets an object instance from a factory factory, type and name added via Bind().  
		/// Other fluent binding methods will require an actual creation (unless AsSingleton was used), if get is called on those, an exception will be thrown
		/// </summary>
		/// <typeparam name="T">Type created by the factory, will cast result of create to this type before returning</typeparam>
		/// <param name="throwExceptionIfNotFound"></param>
		/// <returns>the instance created by the factory, factory creation will not returns null, lack of factory will cause an exception unless throwExceptionNotFound is set to false</returns>
		public T Create<T>(bool throwExceptionIfNotFound = true)
		{
			return ((T)Create(typeof(T), throwExceptionIfNotFound));
		}

		/// <summary>
		/// Gets an object instance from a factory registerred with the name
		/// <see cref="Bind(string)"/>
		/// </summary>
		/// <param name="name">name of the factory to use</param>
		/// <param name="throwExceptionIfNotFound"></param>
		/// <returns>the instance created by the factory, factory creation will not returns null, lack of factory will cause an exception unless throwExceptionNotFound is set to false</returns>
		public object Create(string name, bool throwExceptionIfNotFound = true)
		{
			IDependencyFactory<object> value;

			// A named factory that has been replaced by AsSingleton is found here just like the
			// original.
			if (_namedFactories.TryGetValue(name, out value))
				return value.Create();

			if (!throwExceptionIfNotFound)
				return null;

			throw new FactoryException(SR.DependenciesFactoryNoRegisteredFactoryForTheName(name));
		}

		/// <summary>
		/// return a new instance for a given type using the dependencies factories
		/// Notes:
		///  Factories - if a named or typed factory was registerred with the name or type, that factory will be used.
		///  Implicit factories - if no factory exists for the type, an implicit instance factory will be registerred for the type.  The type must be a conrete type (not an interface nor abstract)
		///  Constructors - the constructor for the new instance will be selected based on the registered factories.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="throwExceptionIfNotFound"></param>
		/// <returns></returns>
		public object Create(Type type, bool throwExceptionIfNotFound = true)
		{
			IDependencyFactory<object> factory;
			if (!_factories.TryGetValue(type, out factory))
			{
				// Only concrete types get an implicit factory. Interfaces and abstract types must
				// be bound explicitly.
				if (type.IsInterface || type.IsAbstract)
				{
					if (!throwExceptionIfNotFound)
						return null;


					throw new FactoryException(SR.DependenciesFactoryNoRegisteredFactoryForTheType(type.FullName));
				}

				// The factory is built through reflection because the closed generic
				// TypeFactory<type> needs a runtime type argument. It is handed this instance so
				// it can resolve its own constructor dependencies.
				factory = (IDependencyFactory<object>)typeof(TypeFactory<>)
					.MakeGenericType(new[] { type })
					.GetConstructor(_DependenciesFactoryTypeArray)
					.Invoke(_selfArray);

				// The implicit factory is cached, so later Creates for the type reuse it. An
				// explicit Bind<T>() made afterwards overwrites it through the indexer.
				_factories.Add(type, factory);
			}

			return factory.Create();
		}

		private static readonly Type[] _DependenciesFactoryTypeArray = new[] { typeof(DependenciesFactory) };

		private readonly object[] _selfArray;

		/// <summary>
		/// Initialize with no factories registerred
		/// </summary>
		public DependenciesFactory()
		{
			// Allocated once so every implicit factory construction can pass the same argument
			// array to Invoke.
			_selfArray = new[] { this };
		}

		/// <summary>
		/// all types with a registerred factory
		/// </summary>
		public IEnumerable<Type> ExportedTypes
		{
			get
			{
				// The keys are enumerated lazily, so registering a factory while enumerating
				// throws InvalidOperationException.
				foreach (var type in _factories.Keys)
					yield return type;
			}
		}

		/// <summary>
		/// Selects the constructor to use, finds the constructors ordered by most arguments casting any firstArguments to that type without consideration of any other arguments.
		/// then creates the instance of the type by getting all arguments from factories
		/// Notes:
		///  Factories - if a typed factory was registerred with for the constructor type, that factory will be used.
		///  Implicit factories - if no factory exists for the type, an implicit instance factory will be registerred for the type.  The type must be a conrete type (not an interface nor abstract)
		///  Constructors - the constructor for the new instance will be selected based on the registered factories.
		/// </summary>
		/// <typeparam name="T">the type to create</typeparam>
		/// <param name="firstArguments"></param>
		/// <returns></returns>
		public T CreateWith<T>(params object[] firstArguments)
		{
			return (T)CreateWith(typeof(T), firstArguments);
		}

		/// <summary>
		/// <see cref="CreateWith"/>
		/// </summary>
		/// <param name="type">the type to create</param>
		/// <param name="firstArguments"></param>
		/// <returns></returns>
		public object CreateWith(Type type, params object[] firstArguments)
		{
			ConstructorEntry entry;
			if (!_constructorCache.TryGetValue(type, out entry))
			{
				ConstructorInfo info = FindConstructorForFirstArguments(type, firstArguments);

				// A null result means no public constructor had at least as many parameters as
				// there were first arguments with compatible leading types.
				if (info != null)
				{
					entry = new ConstructorEntry(info);
					_constructorCache.Add(type, entry);
				}
				else
				{
					throw new FactoryException(SR.DependenciesFactoryNoValidConstructorFound(type.FullName));
				}
			}

			return CreateWith(entry, firstArguments);
		}

		internal object Create(ConstructorEntry entry)
		{
			// A new empty array is used, so every parameter is resolved from factories.
			return CreateWith(entry, new object[0]);
		}

		internal object CreateWith(ConstructorEntry entry, params object[] firstArguments)
		{
			var parameterTypeArray = entry.Parameters;
			// For example, 3 first arguments against a 2-parameter constructor fail here before
			// any argument slot is touched.
			if (firstArguments.Length > parameterTypeArray.Length)
			{
				throw new FactoryException(SR.DependenciesFactoryMoreFirstArgumentsThanActualArguments);
			}

			// This buffer is shared per ConstructorEntry, so this method is not reentrant for the
			// same entry. A nested Create for a dependency with the same entry would overwrite the
			// slots.
			var arguments = entry.PreallocArguments;

			try
			{
				int i;
				for (i = 0; i < firstArguments.Length; i++)
					arguments[i] = firstArguments[i];

				IDependencyFactory<object> factory;
				// The remaining parameters are resolved by exact parameter type. An unregistered
				// concrete type gets an implicit factory, and an unregistered interface throws.
				for (; i < parameterTypeArray.Length; i++)
				{
					if (_factories.TryGetValue(parameterTypeArray[i], out factory))
						arguments[i] = factory.Create();
					else
						arguments[i] = Create(parameterTypeArray[i], throwExceptionIfNotFound: true);
				}

				var instance = entry.Constructor.DynamicInvoke(arguments);
				return instance;
			}
			finally
			{
				// The buffer is cleared even when resolution or the constructor throws, so created
				// objects are not kept alive by the cache.
				Array.Clear(entry.PreallocArguments, 0, entry.PreallocArguments.Length);
			}
		}

		private static ConstructorInfo FindConstructorForFirstArguments(Type type, object[] firstArguments)
		{
			ConstructorInfo constructorInfo = null;
			var constructorBaseArgumentCount = -1;

			foreach (var constructor in type.GetConstructors())
			{
				var parameters = constructor.GetParameters();
				// The search skips constructors too short for the first arguments, and any
				// constructor no longer than the best found so far. The longest compatible
				// constructor wins, and on a tie the first one encountered is kept.
				if (parameters.Length < firstArguments.Length || constructorBaseArgumentCount >= parameters.Length)
					continue;

				var valid = true;
				for (int i = 0; i < firstArguments.Length; i++)
				{
					// A null first argument matches any parameter type, value types included. In
					// that case the invoke may fail later instead.
					if (firstArguments[i] != null && !parameters[i].ParameterType.IsAssignableFrom(firstArguments[i].GetType()))
					{
						valid = false;
						break;
					}
				}

				if (valid)
				{
					constructorBaseArgumentCount = parameters.Length;
					constructorInfo = constructor;
				}
			}

			return constructorInfo;
		}

		[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "This class is accessed but not created directly, the api is more cleaner without exposing this class as part of the namespace's classes.")]
		public class Binding<T> where T : class
		{
			private readonly DependenciesFactory _factory;

			internal Binding(DependenciesFactory factory)
			{
				_factory = factory;
			}

			/// <summary>
			/// Bind the type to a single instance
			/// </summary>
			/// <param name="instance">The instance to return from create</param>
			public void To(T instance)
			{
				// Every Create returns this same instance, with no initializers or Initialized
				// event.
				_factory._factories[typeof(T)] = new SingletonFactory<T>(instance);
			}

			/// <summary>
			/// Bind the type to a delegte factory
			/// </summary>
			/// <typeparam name="TInstance"></typeparam>
			/// <param name="factory"></param>
			/// <returns></returns>
			public Initialize<T, TInstance> To<TInstance>(Func<TInstance> factory) where TInstance : class, T
			{
				var delegateFactory = new DelegateFactory<TInstance>(factory);
				// The mapping is registered for T, not TInstance, so Create<TInstance>() does not
				// see this binding.
				_factory._factories[typeof(T)] = delegateFactory;

				return new Initialize<T, TInstance>(_factory, delegateFactory);
			}

			/// <summary>
			/// Binding the type to a generic type factory.  Implicit constructor argument factory resolution is available with this factory binding.
			/// By default, generic type factory implies there truly is no need for a decoupled factory to create instances in complex way, but rather uses the default constructor.
			/// </summary>
			/// <typeparam name="TInstance">the type to create</typeparam>
			/// <returns>An initializer for the actual binding, as well as the ability to define constructor arguments for this binding.</returns>
			public InitializeTypeFactory<T, TInstance> To<TInstance>() where TInstance : class, T
			{
				var typeFactory = new TypeFactory<TInstance>(_factory);
				// The binding is registered immediately. Later calls to CreateWith or InitWith
				// mutate this same factory object.
				_factory._factories[typeof(T)] = typeFactory;
				return new InitializeTypeFactory<T, TInstance>(_factory, typeFactory);
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "This class is accessed but not created directly, the api is more cleaner without exposing this class as part of the namespace's classes.")]
		public class Initialize<T, TInstance> where TInstance : class, T
		{
			private readonly DependenciesFactory _dependenciesFactory;
			private readonly IInitializableFactory<TInstance> _factory;

			internal Initialize(DependenciesFactory dependenciesFactory, IInitializableFactory<TInstance> factory)
			{
				_dependenciesFactory = dependenciesFactory;
				_factory = factory;
			}

			internal IInitializableFactory<TInstance> Factory
			{
				get { return _factory; }
			}

			/// <summary>
			/// Makes the factory a singleton, replacing the det factory with a single factory after the initial create
			/// </summary>
			public void AsSingleton()
			{
				// The swap happens on the first Create, after the initializers have run. Until
				// that first Create happens, nothing is cached.
				_factory.Initialized += (sender, args) =>
					{
						// The singleton is stored under T, and the original factory becomes
						// unreachable from the typed map.
						_dependenciesFactory._factories[typeof(T)] = new SingletonFactory<TInstance>(args.Instance);
					};
			}

			/// <summary>
			/// A delegate initializer to be invoked after creation of the instance
			/// </summary>
			/// <param name="initializer">delegate to instance resulting from the factory's create</param>
			/// <returns>self, to continue the fluent interface.</returns>
			public Initialize<T, TInstance> InitWith(Action<TInstance> initializer)
			{
				// Initializers run in the order they were added, on every instance the factory
				// creates. After an AsSingleton swap they stop running.
				_factory.Initializers.Add(initializer);
				return this;
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "This class is accessed but not created directly, the api is more cleaner without exposing this class as part of the namespace's classes.")]
		public class InitializeTypeFactory<T, TInstance> : Initialize<T, TInstance> where TInstance : class, T
		{
			internal InitializeTypeFactory(DependenciesFactory dependenciesFactory, TypeFactory<TInstance> factory) : base(dependenciesFactory, factory)
			{
			}

			/// <summary>
			/// Defines the constructor arguments to be used when creating the instance associated with the binding
			/// </summary>
			/// <param name="args">any argument of compatible type will be provided to the instance creation as a constructor argument.  Any argument incompatible a constructor argument will cause an exception</param>
			/// <returns></returns>
			public Initialize<T, TInstance> CreateWith(params object[] args)
			{
				((TypeFactory<TInstance>)Factory).CreateWithArguments = args;
				// A later call replaces the previously stored arguments rather than appending to
				// them.
				return this;
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "This class is accessed but not created directly, the api is more cleaner without exposing this class as part of the namespace's classes.")]
		public class NamedBinding
		{
			private readonly DependenciesFactory _factory;
			private readonly string _name;

			internal NamedBinding(DependenciesFactory factory, string name)
			{
				_factory = factory;
				_name = name;
			}
			/// <summary>
			/// Bind the type to a single instance
			/// </summary>
			/// <param name="instance">The instance to return from create</param>
			public void To<TInstance>(TInstance instance) where TInstance : class
			{
				_factory._namedFactories[_name] = new SingletonFactory<TInstance>(instance);
			}

			/// <summary>
			/// Bind a delegate factory to the name defined for this binding
			/// </summary>
			/// <param name="factory">the delegate factory to use for everyt create</param>
			/// <returns>self to continue the fluent api</returns>
			public NamedInitialize<TInstance> To<TInstance>(Func<TInstance> factory) where TInstance : class
			{
				var delegateFactory = new DelegateFactory<TInstance>(factory);
				_factory._namedFactories[_name] = delegateFactory;

				return new NamedInitialize<TInstance>(_factory, _name, delegateFactory);
			}

			/// <summary>
			/// Associates a factory that will create a builtin TType instance the defined manner (constructor, resolving dependencies from other factories) 
			/// </summary>
			/// <typeparam name="TInstance">a type for which if no factory is registerred, a basic factory instance is implictly created with the type</typeparam>
			/// <returns>an initializer for the binding, settign it as a singleton, etc</returns>
			public NamedInitialize<TInstance> To<TInstance>() where TInstance : class
			{
				var typeFactory = new TypeFactory<TInstance>(_factory);
				_factory._namedFactories[_name] = typeFactory;
				return new NamedInitialize<TInstance>(_factory, _name, typeFactory);
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "This class is accessed but not created directly, the api is more cleaner without exposing this class as part of the namespace's classes.")]
		public class NamedInitialize<TInstance> where TInstance : class
		{
			private readonly DependenciesFactory _dependenciesFactory;
			private readonly IInitializableFactory<TInstance> _factory;
			private readonly string _name;

			internal NamedInitialize(DependenciesFactory dependenciesFactory, string name, IInitializableFactory<TInstance> factory)
			{
				_dependenciesFactory = dependenciesFactory;
				_factory = factory;
				_name = name;
			}

			/// <summary>
			/// Sets the instance to be singleton, replaces the named factory when the first instance is created
			/// </summary>
			public void AsSingleton()
			{
				_factory.Initialized += (sender, args) =>
				{
					// The swap mirrors the typed AsSingleton, but it replaces the named entry
					// instead.
					_dependenciesFactory._namedFactories[_name] = new SingletonFactory<TInstance>(args.Instance);
				};
			}

			/// <summary>
			/// Registers a method that will be invoked whenever an instance is created with this factory
			/// </summary>
			/// <param name="initializer"></param>
			/// <returns></returns>
			public NamedInitialize<TInstance> InitWith(Action<TInstance> initializer)
			{
				_factory.Initializers.Add(initializer);
				return this;
			}
		}

		internal class InitializedEventArgs<T> : EventArgs
		{
			internal InitializedEventArgs(T instance)
			{
				Instance = instance;
			}

			public T Instance { get; private set; }
		}

		internal class DelegateFactory<T> : IInitializableFactory<T>, IDependencyFactory<T>
		{
			private readonly Func<T> _factory;
			private IList<Action<T>> _initializers;

			public DelegateFactory(Func<T> factory)
			{
				_factory = factory;
			}

			public IList<Action<T>> Initializers
			{
				get
				{
					if (_initializers == null)
						Interlocked.CompareExchange(ref _initializers, new List<Action<T>>(), null);
					return _initializers;
				}
			}

			public T Create()
			{
				var instance = _factory();
				// The field is read directly so that Create never allocates a list when no
				// initializers were added.
				if (_initializers != null)
				{
					foreach (var initializer in _initializers)
						initializer(instance);
				}

				// The event is raised last, after the initializers, so a singleton swap captures a
				// fully initialized instance.
				if (Initialized != null)
					Initialized(this, new InitializedEventArgs<T>(instance));

				return instance;
			}

			public event EventHandler<InitializedEventArgs<T>> Initialized;
		}

		internal class SingletonFactory : IDependencyFactory<object>
		{
			private readonly DependenciesFactory _factory;
			private readonly Type _type;

			public SingletonFactory(DependenciesFactory factory, Type type)
			{
				_factory = factory;
				_type = type;
			}

			public object Create()
			{
				// Every call constructs a new instance, so the class does not return a shared
				// object.
				return _factory.CreateWith(_type, new object[0]);
			}
		}

		internal class SingletonFactory<T> : IDependencyFactory<T>
		{
			private readonly T _singleton;

			public SingletonFactory(T singleton)
			{
				_singleton = singleton;
			}

			public T Create()
			{
				return _singleton;
			}
		}

		internal class TypeFactory<T> : IInitializableFactory<T>, IDependencyFactory<T>
		{
			private static readonly object[] _EmptyArgumentArray = new object[0];

			private readonly ConstructorEntry _constructorEntry;
			private readonly DependenciesFactory _factory;

			private IList<Action<T>> _initializers;

			public TypeFactory(DependenciesFactory factory)
			{
				_factory = factory;
				// The first public constructor is used, not the longest one, unless the stored
				// arguments outnumber its parameters. A type with no public constructor throws
				// IndexOutOfRangeException here.
				_constructorEntry = new ConstructorEntry(typeof(T).GetConstructors()[0]);
			}

			public IList<Action<T>> Initializers
			{
				get
				{
					if (_initializers == null)
						Interlocked.CompareExchange(ref _initializers, new List<Action<T>>(), null);
					return _initializers;
				}
			}

			public object[] CreateWithArguments { set; get; }

			public T Create()
			{
				// The stored arguments are only leading values. The rest of the parameters are
				// resolved through the owning DependenciesFactory.
				var arguments = CreateWithArguments ?? _EmptyArgumentArray;
				var entry = _constructorEntry;
				if (arguments.Length > entry.Parameters.Length)
				{
					var info = FindConstructorForFirstArguments(typeof(T), arguments);
					if (info == null)
						throw new FactoryException(SR.DependenciesFactoryNoValidConstructorFound(typeof(T).FullName));
					entry = new ConstructorEntry(info);
				}

				var instance = (T)_factory.CreateWith(entry, arguments);
				if (_initializers != null)
				{
					foreach (var initializer in _initializers)
						initializer(instance);
				}

				if (Initialized != null)
					Initialized(this, new InitializedEventArgs<T>(instance));

				return instance;
			}

			public event EventHandler<InitializedEventArgs<T>> Initialized;
		}

		/// <summary>
		/// The interface is covariant, which lets a factory for any reference type be stored as
		/// IDependencyFactory&lt;object&gt;.
		/// </summary>
		internal interface IDependencyFactory<out T>
		{
			T Create();
		}

		internal interface IInitializableFactory<T> : IDependencyFactory<T>
		{
			IList<Action<T>> Initializers { get; }

#pragma warning disable 67
			event EventHandler<InitializedEventArgs<T>> Initialized;
#pragma warning restore 67
		}
	}
}
