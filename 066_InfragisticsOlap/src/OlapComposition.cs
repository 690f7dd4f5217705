/*
 * Builds objects by constructor injection. AddOlapPart records a class together with the types of
 * its constructor arguments; ResolveOlapPart later finds a registered class assignable to the
 * requested type and fills each argument from the caller's parameters or, recursively, from other
 * registrations. OlapContainer<T> keeps one composition per key type and picks it from the runtime
 * type of the first parameter passed to Resolve.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace Infragistics.Olap
{
	public class OlapComposition : IOlapComposition
	{
		/// <summary>
		/// Maps each registered class to every connector list added for it; a null entry means the
		/// class is created with no arguments.
		/// </summary>
		private readonly Dictionary<Type, List<Type[]>> _parts = new Dictionary<Type, List<Type[]>>();

		public void AddOlapPart<T>(params Type[] interfaceConnectors) where T : class
		{
			Type type = typeof(T);

			if (!type.IsClass)
			{
				throw new ArgumentException(OlapResources.GetString("ClassRequired"));
			}

			// An empty list is stored as null, so AddOlapPart<T>() and AddOlapPart<T>(new Type[0])
			// both register creation without arguments.
			if (interfaceConnectors != null && interfaceConnectors.Length == 0)
			{
				interfaceConnectors = null;
			}

			if (!HasProperConstructor(type, interfaceConnectors))
			{
				throw new ArgumentException(OlapResources.GetString("MissingConstructor"));
			}

			List<Type[]> list;

			// Registering a class again appends another connector list; resolution tries the lists
			// in the order they were added.
			if (!_parts.TryGetValue(type, out list))
			{
				_parts.Add(type, new List<Type[]> { interfaceConnectors});
			}
			else
			{
				list.Add(interfaceConnectors);
			}
		}

		public T ResolveOlapPart<T>(params object[] parameters) where T : class
		{
			return ResolveOlapPart(typeof(T), parameters) as T;
		}

		private static bool HasProperConstructor(Type mainType, Type[] interfaceConnectors)
		{
			if (interfaceConnectors == null)
			{
				return true;
			}
			// Example: connectors {string} against a constructor taking (object) fail this exact
			// lookup but pass the fallback below, since object is assignable from string.
			if (mainType.GetConstructor(interfaceConnectors) != null)
			{
				return true;
			}

			// Fallback when no constructor matches exactly: each connector type must be assignable
			// to the parameter type at the same position.
			foreach (ConstructorInfo constructorInfo in mainType.GetConstructors())
			{
				ParameterInfo[] parameterInfos = constructorInfo.GetParameters();

				if (parameterInfos.Length == interfaceConnectors.Length)
				{
					bool ok = true;
					for (int i = 0; i < parameterInfos.Length; i++)
					{
						if (!parameterInfos[i].ParameterType.IsAssignableFrom(interfaceConnectors[i]))
						{
							ok = false;
						}
					}
					if (ok)
					{
						return true;
					}
				}
			}

			return false;
		}

		private object ResolveOlapPart(Type partType, params object[] parameters)
		{
			object ret;

			// A supplied parameter that already fits the requested type wins over any
			// registration; this is how callers hand in leaf dependencies.
			if (parameters != null)
			{
				foreach (var param in parameters)
				{
					if (partType.IsAssignableFrom(param.GetType()))
					{
						return param;
					}
				}
			}

			// Registrations are scanned in dictionary order, and the first key assignable to the
			// requested type whose connector list can be filled is built.
			foreach (var keyValuePair in _parts)
			{
				if (partType.IsAssignableFrom(keyValuePair.Key))
				{
					var infices = keyValuePair.Value;
					foreach (var infice in infices)
					{
						if (infice == null)
						{
							// For a class request, the registered key is created as well.
							if (partType.IsClass)
							{
								ret = Activator.CreateInstance(keyValuePair.Key);
								return ret;
							}
							ret = Activator.CreateInstance(keyValuePair.Key);
							return ret;
						}
						object[] subParts = new object[infice.Length];
						bool ok = false;
						// A list needing more arguments than parameters were passed is skipped.
						// Example: Foo registered with {IBar} and called with one IBar instance
						// gives 1 <= 1, IBar resolves to that instance, and Foo is created with
						// it.
						if (subParts.Length <= parameters.Length)
						{
							for (int i = 0; i < infice.Length; i++)
							{
								Type subPartType = infice[i];

								subParts[i] = ResolveOlapPart(subPartType, parameters);
								// One unresolvable argument abandons this list; the flag then
								// blocks construction and the next list or key is tried.
								if (subParts[i] == null)
								{
									ok = true;
									break;
								}
							}
							if (!ok)
							{
								ret = Activator.CreateInstance(keyValuePair.Key, subParts);
								return ret;
							}
						}
					}
				}
			}

			// Null tells the caller nothing could be built; the generic overload's as-cast also
			// yields null when the built object does not fit T.
			return null;
		}

	}

    public class OlapContainer<T> where T : class
    {
		/// <summary>
		/// One lazily created container per T, shared by all callers through Instance.
		/// </summary>
		private static OlapContainer<T> _instance;

		public static OlapContainer<T> Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new OlapContainer<T>();
				}
				return _instance;
			}
		}

		private readonly Dictionary<Type, IOlapComposition> _olapCompositions = new Dictionary<Type, IOlapComposition>();

		public void Register(Type type, IOlapComposition composition)
        {
	        // Dictionary.Add throws ArgumentException if the key type is already registered.
	        _olapCompositions.Add(type, composition);
        }

		public bool IsRegistered(Type type)
		{
			return _olapCompositions.ContainsKey(type);
		}

		private const string ParametersPropertyName = "parameters";

		public T Resolve(params object[] parameters)
        {
            if ( parameters != null && parameters.Length > 0)
            {
                // Only the first parameter selects the composition; all parameters are then handed
                // to it for resolution.
                var typeToQueryKey = parameters[0].GetType();

				if (_olapCompositions.ContainsKey(typeToQueryKey))
                {
                    var container = _olapCompositions[typeToQueryKey];

                    var result = container.ResolveOlapPart<T>(parameters);

                    if (result != null)
                    {
                        return result;
                    }
                }
            }

			// Reached when no parameters are given, the first parameter's type has no composition,
			// or that composition returns null.
			throw new ArgumentOutOfRangeException(ParametersPropertyName, OlapResources.GetString("NotSupportedObjectType"));
        }
    }
}
