#define CODE_ANALYSIS

using Infragistics.Models.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;

namespace Infragistics.Models.Data
{
	/// <summary>
	/// Provides methods for getting a data type for a specified type.
	/// </summary>
	public static class DataTypeCatalog
	{
		const string SilverlightAssemblySuffix = ".SL";

		#region Static members

		static readonly Dictionary<string, Assembly> _AssemblyCache;
		static readonly Dictionary<Assembly, string> _AssemblyNameCache;

		static readonly Dictionary<Type, DataType> _DataTypesByType;
		static readonly Dictionary<string, DataType> _DataTypesByAssemblyQualifiedName;
		static readonly Dictionary<TypeKey, DataType> _DataTypesByKey;
		static readonly Dictionary<XmlNamespaceTypeKeyWithArgs, DataType> _DataTypesByXmlNamespaceKey;

		static readonly Dictionary<XmlNamespaceTypeKey, Type> _TypesByXmlNamespaceKey;

		static readonly Dictionary<string, AssemblyNamespaceEntry[]> _XmlNamespaceContentCache;
		static readonly Dictionary<AssemblyNamespaceKey, string> _XmlNamespaceByAssemblyNamespace;

		static readonly Dictionary<string, IDataTypeLoader> _Loaders;

		static readonly MethodInfo _GetNullableInstanceMethod;

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "This code cannot be translated clearly to the field's initializers.")]
		static DataTypeCatalog()
		{
			_AssemblyCache = new Dictionary<string, Assembly>();
			_AssemblyNameCache = new Dictionary<Assembly, string>();
			_DataTypesByType = new Dictionary<Type, DataType>();
			_DataTypesByAssemblyQualifiedName = new Dictionary<string, DataType>();
			_DataTypesByKey = new Dictionary<TypeKey, DataType>();
			_DataTypesByXmlNamespaceKey = new Dictionary<XmlNamespaceTypeKeyWithArgs, DataType>();
			_TypesByXmlNamespaceKey = new Dictionary<XmlNamespaceTypeKey, Type>();
			_XmlNamespaceContentCache = new Dictionary<string, AssemblyNamespaceEntry[]>();
			_XmlNamespaceByAssemblyNamespace = new Dictionary<AssemblyNamespaceKey, string>();
			_Loaders = new Dictionary<string, IDataTypeLoader>();

			// GetInstanceFor is looked up once here and made generic for each Nullable type in
			// TryGetNullableDataType.
			_GetNullableInstanceMethod = typeof(DataNullableType).GetMethod("GetInstanceFor");

			// Built-in types are registered last, after every dictionary they are added to exists.
			RegisterBuiltInTypes();
		}

		/// <summary>
		/// Gets a collection containing all registered assemblies.
		/// </summary>
		public static IEnumerable<Assembly> RegisteredAssemblies()
		{
			return _AssemblyCache.Values.ToArray();
		}

		/// <summary>
		/// Registers an assembly under the specified assembly name.
		/// </summary>
		public static void RegisterAssembly(String assemblyName, Assembly assembly)
		{
			lock (_AssemblyCache)
			{
				Assembly internalAssembly;
				// Registering the same assembly again under the same name does nothing. A
				// different assembly under a taken name throws.
				if (_AssemblyCache.TryGetValue(assemblyName, out internalAssembly))
				{
					if (!object.ReferenceEquals(internalAssembly, assembly))
						throw new InvalidOperationException(SR.CantRegisterAssemblyUnderNameTheAssemblyIsAlreadyRegisteredUnderThatName(assembly.FullName, assemblyName, internalAssembly.FullName));
					return;
				}

				_AssemblyCache.Add(assemblyName, assembly);

				// The assembly's XML namespace definitions are read at once, even if it was loaded
				// before the load event was subscribed.
				lock (_XmlNamespaceContentCache)
				lock (_XmlNamespaceByAssemblyNamespace)
					LoadXmlNamespacesFromAssembly(assembly);
			}
		}

		/// <summary>
		/// Removes all the loaders that where registered.
		/// </summary>
		public static void ClearLoaders()
		{
			lock (_Loaders)
			{
				_Loaders.Clear();
				_LastLoaderKey = null;
				_LastLoader = null;
			}
		}

		/// <summary>
		/// Registers a loader for the specified key.
		/// </summary>
		public static void RegisterLoader(string key, IDataTypeLoader loader)
		{
			lock (_Loaders)
			{
				// A key can be registered only once. ClearLoaders must run before a loader is
				// replaced.
				if (_Loaders.ContainsKey(key))
					throw new ArgumentException(SR.DataTypeLoaderAlreadyRegistered(key));

				_Loaders.Add(key, loader);
			}
		}

		#endregion Static members

		#region Public methods

		/// <summary>
		/// Gets the data type for the specified type.
		/// </summary>
		/// <param name="assemblyQualifiedName">The assembly qualified name of the expected datatype.</param>
		/// <returns>The data type, or null if there is no data type for the specified type.</returns>
		public static DataType GetDataType(string assemblyQualifiedName)
		{
			return GetDataType(assemblyQualifiedName, true, true);
		}

		/// <summary>
		/// Gets the data type for the specified type.
		/// </summary>
		/// <param name="assemblyQualifiedName">The assembly qualified name of the expected datatype.</param>
		/// <param name="allowProxys">Determines if the DataTypeCatalog will create proxy types for CLR types if no instance has been registered.</param>
		/// <param name="throwExceptionIfNotFound">Determines whether a exception should be thrown if a type cannot be found from the assembly qualified name or the xmlNamespace and typename.</param>
		/// <returns>The data type, or null if there is no data type for the specified type.</returns>
		public static DataType GetDataType(string assemblyQualifiedName, bool allowProxys, bool throwExceptionIfNotFound)
		{
			lock (_DataTypesByAssemblyQualifiedName)
			{
				DataType dataType;
				if (_DataTypesByAssemblyQualifiedName.TryGetValue(assemblyQualifiedName, out dataType))
					return dataType;

				DataType[] typeArguments = DataType.EmptyTypes;

				string typeName;
				string assemblyName;

				// A '<' means generic arguments follow. ReadTypeArguments moves argStart past the
				// closing '>', so it must then point at the ',' that comes before the assembly
				// name.
				int argStart = assemblyQualifiedName.IndexOf('<');
				if (argStart != -1)
				{
					typeName = assemblyQualifiedName.Substring(0, argStart);
					typeArguments = ReadTypeArguments(assemblyQualifiedName, ref argStart, throwExceptionIfNotFound);

					int assemblyNameStart = argStart;
					if (assemblyNameStart >= assemblyQualifiedName.Length - 1 || assemblyQualifiedName[assemblyNameStart] != ',')
						throw new ArgumentException(SR.MissingAssemblyNameInAssemblyQualifiedName(assemblyQualifiedName));
					assemblyName = assemblyQualifiedName.Substring(assemblyNameStart + 1).Trim();

					if (Array.IndexOf(typeArguments, null) != -1)
						return null;
				}
				else
				{
					int assemblyNameStart = assemblyQualifiedName.IndexOf(',');
					if (assemblyNameStart == -1 || assemblyNameStart == assemblyQualifiedName.Length - 1)
						throw new ArgumentException(SR.MissingAssemblyNameInAssemblyQualifiedName(assemblyQualifiedName));

					typeName = assemblyQualifiedName.Substring(0, assemblyNameStart);
					// The assembly name is trimmed here, as in the generic branch above.
					assemblyName = assemblyQualifiedName.Substring(assemblyNameStart + 1).Trim();
				}

				int typeNameStart = typeName.LastIndexOf('.');
				string namespaceName;
				if (typeNameStart != -1)
				{
					// Taking the namespace from assemblyQualifiedName gives the same text as
					// taking it from typeName, because typeName is a prefix of it in both
					// branches. For "Ns.Sub.Foo, Asm" the namespace is "Ns.Sub" and the type name
					// is "Foo".
					namespaceName = assemblyQualifiedName.Substring(0, typeNameStart);
					typeName = typeName.Substring(typeNameStart + 1);
				}
				else
				{
					namespaceName = string.Empty;
				}

				dataType = GetDataType(assemblyName, namespaceName, typeName, typeArguments, allowProxys, throwExceptionIfNotFound);
				// A null result is never cached, so a failed lookup is tried again on the next
				// call.
				if (dataType != null)
					_DataTypesByAssemblyQualifiedName.Add(assemblyQualifiedName, dataType);

				return dataType;
			}
		}

		/// <summary>
		/// Gets the data type for the specified assembly name, namespace and type.
		/// </summary>
		/// <param name="assemblyName">The name of the assembly where the type exists.</param>
		/// <param name="namespaceName">The namespace where the type exists.</param>
		/// <param name="typeName">The name of the type.</param>
		/// <param name="typeArguments">The type arguments of a generic type.</param>
		/// <returns>The data type, or null if there is no data type for the specified type.</returns>
		public static DataType GetDataType(string assemblyName, string namespaceName, string typeName, DataType[] typeArguments)
		{
			return GetDataType(assemblyName, namespaceName, typeName, typeArguments, true, true);
		}

		/// <summary>
		/// Gets the data type for the specified assembly name, namespace and type.
		/// </summary>
		/// <param name="assemblyName">The name of the assembly where the type exists.</param>
		/// <param name="namespaceName">The namespace where the type exists.</param>
		/// <param name="typeName">The name of the type.</param>
		/// <param name="typeArguments">The type arguments of a generic type.</param>
		/// <param name="allowProxys">Determines whether a CLR type can be used to create a DataType proxy, if a type does not have a DataType created. If false, null will be returned for types that doesn't have a DataType.</param>
		/// <param name="throwExceptionIfNotFound">Determines whether a exception should be thrown if a type cannot be found from the assembly qualified name or the xmlNamespace and typename.</param>
		/// <returns>The data type, or null if the assembly doesnt exist, or the type does not exists in the assembly.</returns>
		public static DataType GetDataType(string assemblyName, string namespaceName, string typeName, DataType[] typeArguments, bool allowProxys, bool throwExceptionIfNotFound)
		{
			lock (_DataTypesByKey)
			{
				TypeKey key = new TypeKey(assemblyName, namespaceName, typeName, typeArguments);

				DataType dataType;
				if (_DataTypesByKey.TryGetValue(key, out dataType))
					return dataType;

				// Reflection names a generic type definition with a backtick and its arity. For
				// example, "Ns" with "List" and one argument gives "Ns.List`1", which
				// MakeGenericType then closes over the arguments' InstanceType values.
				string fullTypeName = string.IsNullOrEmpty(namespaceName) ? typeName : namespaceName + "." + typeName;
				if (typeArguments != null && typeArguments.Length > 0)
					fullTypeName = fullTypeName + "`" + typeArguments.Length;

				Assembly assembly = GetAssembly(assemblyName, throwExceptionIfNotFound);
				if (assembly != null)
				{
					Type type = assembly.GetType(fullTypeName, throwExceptionIfNotFound);
					if (type != null)
					{
						if (typeArguments != null && typeArguments.Length > 0)
						{
							type = MakeGenericType(type, typeArguments);
						}

						dataType = GetDataType(type, allowProxys, throwExceptionIfNotFound);
						if (dataType != null)
						{
							// Only non-null results are cached. The key holds the caller's
							// argument array, so it must not be changed after the call.
							_DataTypesByKey.Add(key, dataType);
							return dataType;
						}
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Gets the data type with the specified name that is part of the namespace identified by the specified xml namespace string.
		/// </summary>
		/// <param name="xmlNamespace">The xml namespace string what identifies the namespace.</param>
		/// <param name="typeName">The name of the type.</param>
		/// <param name="allowProxys">Determines whether a CLR type can be used to create a DataType proxy, if a type does not have a DataType created. If false, null will be returned for types that doesn't have a DataType.</param>
		/// <param name="throwExceptionIfNotFound">Determines whether a exception should be thrown if a type cannot be found from the assembly qualified name or the xmlNamespace and typename.</param>
		/// <returns>The data type, or null if there is no type with the specified name that is part of the namespace identified by the specified xml namespace string.</returns>
		public static DataType GetDataType(string xmlNamespace, string typeName, bool allowProxys, bool throwExceptionIfNotFound)
		{
			return GetDataType(xmlNamespace, typeName, null, allowProxys, throwExceptionIfNotFound);
		}

		/// <summary>
		/// Gets the data type with the specified name that is part of the namespace identified by the specified xml namespace string.
		/// </summary>
		/// <param name="xmlNamespace">The xml namespace string what identifies the namespace.</param>
		/// <param name="typeName">The name of the type.</param>
		/// <param name="typeArguments">The type arguments of a generic type.</param>
		/// <returns>The data type, or null if there is no type with the specified name that is part of the namespace identified by the specified xml namespace string.</returns>
		public static DataType GetDataType(string xmlNamespace, string typeName, DataType[] typeArguments)
		{
			return GetDataType(xmlNamespace, typeName, typeArguments, true, true);
		}

		/// <summary>
		/// Gets the data type with the specified name that is part of the namespace identified by the specified xml namespace string.
		/// </summary>
		/// <param name="xmlNamespace">The xml namespace string what identifies the namespace.</param>
		/// <param name="typeName">The name of the type.</param>
		/// <param name="typeArguments">The type arguments of a generic type.</param>
		/// <param name="allowProxys">Determines whether a CLR type can be used to create a DataType proxy, if a type does not have a DataType created. If false, null will be returned for types that doesn't have a DataType.</param>
		/// <param name="throwExceptionIfNotFound">Determines whether a exception should be thrown if a type cannot be found from the assembly qualified name or the xmlNamespace and typename.</param>
		/// <returns>The data type, or null if there is no type with the specified name that is part of the namespace identified by the specified xml namespace string.</returns>
		public static DataType GetDataType(string xmlNamespace, string typeName, DataType[] typeArguments, bool allowProxys, bool throwExceptionIfNotFound)
		{
			lock (_DataTypesByXmlNamespaceKey)
			{
				XmlNamespaceTypeKeyWithArgs key = new XmlNamespaceTypeKeyWithArgs(xmlNamespace, typeName, typeArguments);

				DataType dataType;
				if (_DataTypesByXmlNamespaceKey.TryGetValue(key, out dataType))
					return dataType;

				AssemblyNamespaceEntry[] xmlNamespaceContent = GetXmlNamespaceContent(xmlNamespace);
				if (xmlNamespaceContent == null)
				{
					if (throwExceptionIfNotFound)
						throw new ArgumentException(SR.XmlNamespaceNotDefined(xmlNamespace));
					else
						return null;
				}

				// Entries are tried in order and the first non-null result wins. An entry with a
				// loader key goes to its registered loader, and GetLoader throws if that key has
				// no loader. Other entries never throw here, so the next entry still gets a
				// chance.
				for (int i = 0; i < xmlNamespaceContent.Length; i++)
				{
					AssemblyNamespaceEntry anEntry = xmlNamespaceContent[i];

					if (anEntry.LoaderKey != null)
					{
						IDataTypeLoader loader = GetLoader(anEntry.LoaderKey);
						dataType = loader.Load(anEntry.AssemblyName, anEntry.NamespaceName, typeName, typeArguments);
					}
					else
					{
						dataType = GetDataType(anEntry.AssemblyName, anEntry.NamespaceName, typeName, typeArguments, allowProxys, false);
					}

					if (dataType != null)
					{
						break;
					}
				}

				if (dataType == null)
				{
					if (throwExceptionIfNotFound)
					{
						throw new ArgumentException(SR.DataTypeNotFoundInXmlNamespace(DataType.GetFullNameWithTypeArguments(string.Empty, typeName, typeArguments), xmlNamespace));
					}
				}
				else
				{
					_DataTypesByXmlNamespaceKey.Add(key, dataType);
				}

				return dataType;
			}
		}

		/// <summary>
		/// Gets the data type in the data type catalog for the specified type.
		/// </summary>
		public static DataType GetDataType(Type type)
		{
			return GetDataType(type, false);
		}

		/// <summary>
		/// Gets the data type in the data type catalog for the specified type.
		/// </summary>
		public static DataType GetDataType(Type type, bool allowProxys)
		{
			return GetDataType(type, allowProxys, true);
		}

		/// <summary>
		/// Gets the data type in the data type catalog for the specified type.
		/// </summary>
		public static DataType GetDataType(Type type, bool allowProxys, bool throwExceptionIfNotFound)
		{
			lock (_DataTypesByType)
			{
				DataType dataType;
				if (_DataTypesByType.TryGetValue(type, out dataType))
				{
					// A cached proxy is returned only when proxies are allowed. Otherwise the
					// lookup goes on and looks for a real data type, and the result can replace
					// nothing already cached because the add below keeps the existing entry.
					if (allowProxys || dataType.IsProxy == false)
						return dataType;
				}
				// Every interface maps to the DataObject data type. Nothing is cached for it.
				if (type.IsInterface)
				{
					return Infragistics.Models.Data.DataObject.DataTypeInstance;
				}

				Type dataObjectType = typeof(DataObject);
				// Abstract and sealed together is how a C# static class appears in reflection.
				bool isStatic = type.IsAbstract && type.IsSealed;

				Type dataTypeType;
				string fieldName = GetDataTypeInstanceFieldName(allowProxys, dataObjectType, isStatic, throwExceptionIfNotFound, ref dataType, type, out dataTypeType);

				if (fieldName != null)
				{
					FieldInfo field = dataTypeType.GetField(fieldName, BindingFlags.Static | BindingFlags.Public);
					if (field == null)
					{
						// A static class without the field gets null instead of an exception.
						if (isStatic)
							return null;
						else
							throw new TypeLoadException(SR.DataTypeDoesntHaveDataTypeInstanceField(dataTypeType.FullName, fieldName));
					}

					dataType = (DataType)field.GetValue(null);
				}

				if (dataType == null)
				{
					if (allowProxys)
					{
						dataType = type.IsEnum
							? (DataType)DataProxyEnumType.Create(type)
							: (DataType)DataProxyType.Create(type);
					}
				}

				// The dictionary is checked again before adding. The work above can re-enter this
				// method on the same thread, because Monitor locks are reentrant and
				// TryGetNullableDataType calls GetDataType. If an entry was added meanwhile, that
				// first instance is kept, so every caller gets the same DataType for a type.
				if (dataType != null)
				{
					DataType existingDataType;
					if (_DataTypesByType.TryGetValue(type, out existingDataType))
						dataType = existingDataType;
					else
						_DataTypesByType.Add(type, dataType);
				}
				return dataType;
			}
		}

		/// <summary>
		/// Gets the <see cref="Type"/> identified by the assembly name, namespace and type name.
		/// </summary>
		public static Type GetType(string assemblyName, string namespaceName, string typeName, bool throwExceptionIfNotFound)
		{
			// This overload throws if the assembly is not found, whatever throwExceptionIfNotFound
			// says. That flag affects only the type lookup.
			Assembly assembly = GetAssembly(assemblyName);

			string fullName = string.IsNullOrEmpty(namespaceName) ? typeName : namespaceName + "." + typeName;

			return assembly.GetType(fullName, throwExceptionIfNotFound);
		}

		/// <summary>
		/// Gets the <see cref="Type"/> with the specified name in the namespace identified by the xml namespace string.
		/// </summary>
		public static Type GetType(string xmlNamespace, string typeName, bool throwExceptionIfNotFound)
		{
			lock (_TypesByXmlNamespaceKey)
			{
				XmlNamespaceTypeKey key = new XmlNamespaceTypeKey(xmlNamespace, typeName);

				Type type;
				if (_TypesByXmlNamespaceKey.TryGetValue(key, out type))
					return type;

				AssemblyNamespaceEntry[] xmlNamespaceContent = GetXmlNamespaceContent(xmlNamespace);
				if (xmlNamespaceContent == null)
				{
					if (throwExceptionIfNotFound)
						throw new ArgumentException(SR.XmlNamespaceNotDefined(xmlNamespace));
					else
						return null;
				}

				Assembly assembly = null;
				string lastAssmblyName = null;
				for (int i = 0; i < xmlNamespaceContent.Length; i++)
				{
					AssemblyNamespaceEntry anEntry = xmlNamespaceContent[i];

					// GetAssembly is called again only when the assembly name changes, which helps
					// because entries from one assembly are usually next to each other. A missing
					// assembly is skipped instead of throwing.
					if (lastAssmblyName != anEntry.AssemblyName)
					{
						assembly = GetAssembly(anEntry.AssemblyName, false);
						lastAssmblyName = anEntry.AssemblyName;
					}

					if (assembly != null)
					{
						string fullName = string.IsNullOrEmpty(anEntry.NamespaceName) ? typeName : anEntry.NamespaceName + "." + typeName;

						type = assembly.GetType(fullName, false);

						if (type != null)
						{
							break;
						}
					}
				}

				if (type == null)
				{
					if (throwExceptionIfNotFound)
						throw new ArgumentException(SR.TypeNotFoundInXmlNamespace(typeName, xmlNamespace));
				}
				else
				{
					_TypesByXmlNamespaceKey.Add(key, type);
				}

				return type;
			}
		}

		/// <summary>
		/// Gets the <see cref="DataType"/> for the specified <see cref="Type"/> that creates a proxy type.
		/// </summary>
		public static DataType GetProxyDataType(Type type)
		{
			DataType dataType = GetDataType(type, true, true);
			// Throws when the type already has a real data type, because only proxies are returned
			// here.
			if (!dataType.IsProxy)
				throw new ArgumentException(SR.TypeAlreadyHasADataTypeCannotCreateAProxy(type.FullName));

			return dataType;
		}


		/// <summary>
		/// Gets the assembly with the specified name.
		/// </summary>
		/// <param name="assemblyName">The name of the assembly</param>
		/// <returns>The assembly, or null if the assembly could not be identified.</returns>
		public static System.Reflection.Assembly GetAssembly(string assemblyName)
		{
			return GetAssembly(assemblyName, true);
		}

		/// <summary>
		/// Gets the assembly with the specified name.
		/// </summary>
		public static System.Reflection.Assembly GetAssembly(string assemblyName, bool throwExceptionIfNotFound)
		{
			lock (_AssemblyCache)
			{
				// This one-entry cache is checked before the dictionary. It is set only to names
				// that resolved, so repeated lookups of the same assembly skip the hash.
				if (_LastAssemblyName == assemblyName)
					return _LastAssembly;

				Assembly assembly;
				if (_AssemblyCache.TryGetValue(assemblyName, out assembly))
				{
					_LastAssemblyName = assemblyName;
					_LastAssembly = assembly;
					return assembly;
				}

				// Assemblies are searched from the end of the list. That way, when several loaded
				// assemblies share a simple name, the one loaded last is chosen.
				var allAssemblies = System.AppDomain.CurrentDomain.GetAssemblies();

				for (int i = allAssemblies.Length - 1; i >= 0; i--)
				{
					if (allAssemblies[i].GetName().Name == assemblyName)
					{
						assembly = allAssemblies[i];
						break;
					}
				}

				if (assembly == null)
				{
					// A name with the ".SL" suffix falls back to the assembly without it, and the
					// result is cached under the suffixed name. The fallback passes on the same
					// throwExceptionIfNotFound flag.
					if (assemblyName.EndsWith(SilverlightAssemblySuffix, StringComparison.Ordinal))
					{
						assembly = GetAssembly(assemblyName.Substring(0, assemblyName.Length - SilverlightAssemblySuffix.Length), throwExceptionIfNotFound);
					}

					if (assembly == null)
					{
						if (throwExceptionIfNotFound)
							throw new ArgumentException(SR.AssemblyNotFound(assemblyName));

						return null;
					}
				}

				_AssemblyCache.Add(assemblyName, assembly);
				_LastAssemblyName = assemblyName;
				_LastAssembly = assembly;

				return assembly;
			}
		}
		#endregion Public methods

		#region Internal methods

		/// <summary>
		/// Returns the xml namespace for the specified assembly name and namespaceName
		/// </summary>
		/// <param name="assemblyName">The name of the assembly that the xml namespace is associated to.</param>
		/// <param name="namespaceName">The name of the namespace in the assembly that the xml namespace is associated to.</param>
		/// <returns>The xml namespace that the assembly nams and the namespace name defines. If there is no xml namespace defined, null is returned.</returns>
		public static string GetXmlNamespace(string assemblyName, string namespaceName)
		{
			lock (_XmlNamespaceContentCache)
			lock (_XmlNamespaceByAssemblyNamespace)
			{
				AssemblyNamespaceKey entry = new AssemblyNamespaceKey(assemblyName, namespaceName);

				string xmlNamespace;
				if (_XmlNamespaceByAssemblyNamespace.TryGetValue(entry, out xmlNamespace))
					return xmlNamespace;

				// When the pair is unknown, assemblies loaded since the last scan are read once
				// and the lookup is retried.
				if (UpdateXmlNamespaceContentCache() && _XmlNamespaceByAssemblyNamespace.TryGetValue(entry, out xmlNamespace))
					return xmlNamespace;

				return null;
			}
		}


		#endregion InternalMethods

		/// <summary>
		/// Key for the lookup by assembly, namespace and type name. A null and an empty type
		/// argument array count as equal, and type arguments are compared by reference, so each
		/// DataType instance must be the single one for its type.
		/// </summary>
		private struct TypeKey : IEquatable<TypeKey>
		{
			readonly string _assemblyName;
			readonly string _namespaceName;
			readonly string _typeName;
			readonly DataType[] _typeArguments;

			/// <summary>
			/// Creates a new TypeKey instance.
			/// </summary>
			public TypeKey(string assemblyName, string namespaceName, string typeName, DataType[] typeArguments)
			{
				_assemblyName = assemblyName;
				_namespaceName = namespaceName;
				_typeName = typeName;
				_typeArguments = typeArguments;
			}

			public bool Equals(TypeKey other)
			{
				if (_typeName == other._typeName && _namespaceName == other._namespaceName && _assemblyName == other._assemblyName)
				{
					if (_typeArguments == other._typeArguments)
						return true;

					if (other._typeArguments == null)
						return _typeArguments.Length == 0;

					if (_typeArguments == null)
						return other._typeArguments.Length == 0;

					if (_typeArguments.Length == other._typeArguments.Length)
					{
						for (int i = 0; i < _typeArguments.Length; i++)
							if ((object)_typeArguments[i] != (object)other._typeArguments[i])
								return false;
						return true;
					}
				}
				return false;
			}

			public override int GetHashCode()
			{
				// Only the type name feeds the hash. That keeps equal keys in the same bucket
				// whether the argument array is null or empty, but keys that differ only in
				// assembly, namespace or arguments share a bucket.
				return _typeName.GetHashCode();
			}
		}

		private struct XmlNamespaceTypeKey : IEquatable<XmlNamespaceTypeKey>
		{
			readonly string _typeName;
			readonly string _xmlNamespace;

			public XmlNamespaceTypeKey(string xmlNamespace, string typeName)
			{
				_xmlNamespace = xmlNamespace;
				_typeName = typeName;
			}

			public override int GetHashCode()
			{
				return _typeName.GetHashCode();
			}

			public bool Equals(XmlNamespaceTypeKey other)
			{
				return _typeName == other._typeName && _xmlNamespace == other._xmlNamespace;
			}

			public override bool Equals(object obj)
			{
				if (obj is XmlNamespaceTypeKey)
				{
					XmlNamespaceTypeKey otherKey = (XmlNamespaceTypeKey)obj;
					return this.Equals(otherKey);
				}
				return false;
			}
		}

		private struct XmlNamespaceTypeKeyWithArgs : IEquatable<XmlNamespaceTypeKeyWithArgs>
		{
			readonly string _typeName;
			readonly string _xmlNamespace;
			readonly DataType[] _typeArguments;

			public XmlNamespaceTypeKeyWithArgs(string xmlNamespace, string typeName, DataType[] typeArguments)
			{
				_xmlNamespace = xmlNamespace;
				_typeName = typeName;
				_typeArguments = typeArguments;
			}

			public bool Equals(XmlNamespaceTypeKeyWithArgs other)
			{
				if (_typeName == other._typeName && _xmlNamespace == other._xmlNamespace)
				{
					if (_typeArguments == other._typeArguments)
						return true;

					if (other._typeArguments == null)
						return _typeArguments.Length == 0;

					if (_typeArguments == null)
						return other._typeArguments.Length == 0;

					if (_typeArguments.Length == other._typeArguments.Length)
					{
						for (int i = 0; i < _typeArguments.Length; i++)
							if ((object)_typeArguments[i] != (object)other._typeArguments[i])
								return false;
						return true;
					}
				}
				return false;
			}

			public override bool Equals(object obj)
			{
				if (obj is XmlNamespaceTypeKeyWithArgs)
				{
					XmlNamespaceTypeKeyWithArgs xmlKey = (XmlNamespaceTypeKeyWithArgs)obj;
					return this.Equals(xmlKey);
				}
				return false;
			}

			public override int GetHashCode()
			{
				return _typeName.GetHashCode();
			}
		}

		private struct AssemblyNamespaceKey : IEquatable<AssemblyNamespaceKey>
		{
			readonly string _assemblyName;
			readonly string _namespaceName;

			public AssemblyNamespaceKey(string assemblyName, string namespaceName)
			{
				_assemblyName = assemblyName;
				_namespaceName = namespaceName;
			}

			public bool Equals(AssemblyNamespaceKey other)
			{
				return _assemblyName == other._assemblyName && _namespaceName == other._namespaceName;
			}

			public override int GetHashCode()
			{
				return _namespaceName.GetHashCode();
			}

		}

		private struct AssemblyNamespaceEntry
		{
			readonly string _assemblyName;
			readonly string _namespaceName;
			readonly string _loaderKey;

			public AssemblyNamespaceEntry(string assemblyName, string namespaceName, string loaderKey)
			{
				_assemblyName = assemblyName;
				_namespaceName = namespaceName;
				_loaderKey = loaderKey;
			}

			public string AssemblyName { get { return _assemblyName; } }
			public string NamespaceName { get { return _namespaceName; } }
			public string LoaderKey { get { return _loaderKey; } }
		}
		#region Private methods
		/// <summary>
		/// Finds the static field that holds the data type instance. DataObject types other than
		/// DataPrimitiveType use "DataTypeInstance", while DataPrimitiveType subclasses use
		/// "Instance". Static classes use "DataTypeInstance" on themselves. Arrays use
		/// DataArray&lt;element&gt; and "DataTypeInstance". Other types use a companion type
		/// "&lt;Namespace&gt;.&lt;Name&gt;DataType" in the same assembly, with field "Instance". A
		/// null return means no field applies: dataType may already be set (Nullable), or a proxy
		/// may be needed.
		/// </summary>
		private static string GetDataTypeInstanceFieldName(bool allowProxys, Type dataObjectType, bool isStatic, bool throwExceptionIfNotFound, ref DataType dataType, Type type, out Type dataTypeType)
		{
			dataTypeType = type;
			if (type.IsSubclassOf(dataObjectType) || type == dataObjectType)
			{
				if (type.IsSubclassOf(typeof(DataPrimitiveType)))
				{
					return "Instance";
				}
				else
				{
					return "DataTypeInstance";
				}
			}
			else
			{
				if (isStatic)
				{
					return "DataTypeInstance";
				}

				if (type.IsArray)
				{
					dataTypeType = typeof(DataArray<>).MakeGenericType(type.GetElementType());

					return "DataTypeInstance";
				}

				if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Nullable<>))
				{
					dataType = TryGetNullableDataType(type);
				}

				if (dataType == null)
				{
					string dataTypeName;
					if (string.IsNullOrEmpty(type.Namespace))
						dataTypeName = type.Name + "DataType";
					else
						dataTypeName = type.Namespace + "." + type.Name + "DataType";

					dataTypeType = type.Assembly.GetType(dataTypeName, false);

					// For a private nested type with no companion, the search repeats on its base
					// type.
					if (dataTypeType == null && type.IsNestedPrivate)
					{
						Type baseType = type.BaseType;

						return GetDataTypeInstanceFieldName(allowProxys, dataObjectType, isStatic, throwExceptionIfNotFound, ref dataType, baseType, out dataTypeType);
					}

					if (dataTypeType == null)
					{
						if (!allowProxys)
						{
							// With proxies allowed, a missing companion type is not an error
							// because a proxy is made instead.
							if (throwExceptionIfNotFound)
							{
								throw new TypeLoadException(SR.CouldntFindDataTypeForType(type.Name, dataTypeName));
							}
						}
					}
					else
					{
						return "Instance";
					}
				}
			}
			dataTypeType = null;
			return null;
		}

		private static Type MakeGenericType(Type type, DataType[] typeArguments)
		{
			Type[] genericArgument = new Type[typeArguments.Length];
			for (int i = 0; i < typeArguments.Length; i++)
			{
				genericArgument[i] = typeArguments[i].InstanceType;
			}

			Type genericType = type.MakeGenericType(genericArgument);
			return genericType;
		}

		/// <summary>
		/// Parses the type arguments that begin at the '&lt;' found at start. Arguments are split
		/// by ';' or the closing '&gt;' only at nesting depth 0, and the depth count lets an
		/// argument hold its own '&lt;...&gt;'. After a ';' two characters are skipped, so the
		/// separator is expected to be "; ". For "A&lt;X, a; Y, b&gt;, c" with start 1, this reads
		/// "X, a" and "Y, b", and start ends at the ',' before "c". Each argument is resolved
		/// through the assembly qualified name overload, with proxies allowed.
		/// </summary>
		private static DataType[] ReadTypeArguments(string typeFullName, ref int start, bool throwExceptionIfNotFoundType)
		{
			// The list comes from the pool and is cleared, because a pooled list may still hold
			// items from an earlier use. It is released only after ToArray has copied it.
			List<DataType> dataTypes = DataPool.Get<List<DataType>>();
			dataTypes.Clear();

			start = start + 1;

			while (start < typeFullName.Length)
			{
				int end = start;
				int count = 0;

				while (end < typeFullName.Length)
				{
					char ch = typeFullName[end];
					if ((ch == ';' || ch == '>') && count == 0)
						break;

					switch (ch)
					{
						case '<':
							count++;
							break;
						case '>':
							count--;
							break;
					}

					end++;
				}

				if (end < typeFullName.Length)
				{
					var dataType = GetDataType(typeFullName.Substring(start, end - start), true, throwExceptionIfNotFoundType);
					dataTypes.Add(dataType);

					if (typeFullName[end] == '>')
					{
						start = end + 1;
						break;
					}

					start = end + 2;
				}
				else
				{
					start = end;
				}
			}

			var result = dataTypes.ToArray();
			DataPool.Release(dataTypes);
			return result;
		}

		static Assembly _LastAssembly;
		static string _LastAssemblyName;

		/// <summary>
		/// Registers the default built-in types
		/// </summary>
		private static void RegisterBuiltInTypes()
		{
			foreach (var builtInTypeProperty in typeof(DataBuiltInTypes).GetProperties(BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.Public))
			{
				Register((DataType)builtInTypeProperty.GetValue(null, null));
			}
		}

		/// <summary>
		/// Each built-in type is registered under its assembly name and also under that name with
		/// ".SL" added or removed. This lets keys from either form resolve to it. Dictionary.Add
		/// throws if two built-in types produce the same key.
		/// </summary>
		private static void Register(DataType dataType)
		{
			TypeKey key = new TypeKey(dataType.AssemblyName, dataType.Namespace, dataType.Name, dataType.TypeArguments);
			_DataTypesByKey.Add(key, dataType);

			// If the name doesn't end with 'SL' then register it with SL name as well, so that the import of bindings defm could work correcly.
			if (dataType.AssemblyName.EndsWith(SilverlightAssemblySuffix, StringComparison.OrdinalIgnoreCase))
			{
				var assemblyName = dataType.AssemblyName.Substring(0, dataType.AssemblyName.Length - SilverlightAssemblySuffix.Length);
				TypeKey key2 = new TypeKey(assemblyName, dataType.Namespace, dataType.Name, dataType.TypeArguments);
				_DataTypesByKey.Add(key2, dataType);
			}
			else
			{
				TypeKey key2 = new TypeKey(dataType.AssemblyName + SilverlightAssemblySuffix, dataType.Namespace, dataType.Name, dataType.TypeArguments);
				_DataTypesByKey.Add(key2, dataType);
			}

			// The reverse map lets GetDataType(Type) find built-in types without the naming
			// conventions.
			_DataTypesByType.Add(dataType.InstanceType, dataType);
		}

		/// <summary>
		/// Returns a data nullable bag for the specified type, or null if the type is not a nullable.
		/// </summary>
		/// <remarks>
		/// This method uses reflection.
		/// </remarks>
		private static DataType TryGetNullableDataType(Type type)
		{
			// Builds the Nullable data type through the generic GetInstanceFor method for the
			// underlying type. The underlying data type is looked up without proxies and without
			// throwing, so it may be null when passed in.
			Type[] genericTypes = type.GetGenericArguments();
			if (genericTypes.Length == 1)
			{
				DataType basetypeDataType = GetDataType(genericTypes[0], false, false);
				MethodInfo instanceMethod = _GetNullableInstanceMethod.MakeGenericMethod(new Type[] { genericTypes[0] });
				object nullableInstance = instanceMethod.Invoke(null, new object[] { basetypeDataType });
				return nullableInstance as DataType;
			}
			return null;
		}

		static string _LastLoaderKey;
		static IDataTypeLoader _LastLoader;

		private static IDataTypeLoader GetLoader(string key)
		{
			lock (_Loaders)
			{
				if (_LastLoaderKey == key)
					return _LastLoader;

				IDataTypeLoader loader;
				if (_Loaders.TryGetValue(key, out loader))
				{
					_LastLoaderKey = key;
					_LastLoader = loader;
					return loader;
				}
				else
				{
					throw new ArgumentException(SR.DataTypeLoaderNotRegistered(key));
				}
			}
		}

		#region Private methods for the _XmlNamespaceContentCache

		static string _LastXmlNamespace;
		static AssemblyNamespaceEntry[] _LastXmlNamespaceContent;
		static List<Assembly> _PendingAssembliesToReadXmlNamespaces;

		private static AssemblyNamespaceEntry[] GetXmlNamespaceContent(string xmlNamespace)
		{
			lock (_XmlNamespaceContentCache)
			{
				// The one-entry cache holds only found namespaces, because it is set only on
				// success.
				if (_LastXmlNamespace == xmlNamespace)
					return _LastXmlNamespaceContent;

				AssemblyNamespaceEntry[] entries;
				if (_XmlNamespaceContentCache.TryGetValue(xmlNamespace, out entries))
				{
					_LastXmlNamespace = xmlNamespace;
					_LastXmlNamespaceContent = entries;

					return entries;
				}

				// A failure while scanning assemblies is wrapped so that the message names the XML
				// namespace being resolved.
				bool updated;
				try
				{
					updated = UpdateXmlNamespaceContentCache();
				}
				catch(Exception ex)
				{
					throw new InvalidOperationException(SR.XmlNamespaceNotAvailable(xmlNamespace), ex);
				}

				if (updated && _XmlNamespaceContentCache.TryGetValue(xmlNamespace, out entries))
				{
					_LastXmlNamespace = xmlNamespace;
					_LastXmlNamespaceContent = entries;

					return entries;
				}

				return null;
			}
		}

		/// <summary>
		/// On the first call this subscribes to AssemblyLoad and reads every loaded assembly. Later
		/// calls read only the assemblies queued since then. It returns false when nothing new was
		/// read, so callers can skip a second lookup.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "deployment", Justification = "Need to access the field to check if has access, and if the value is not assigned to a variable a compiler error is reported.")]
		private static bool UpdateXmlNamespaceContentCache()
		{
			lock (_XmlNamespaceContentCache)
			{
				lock (_XmlNamespaceByAssemblyNamespace)
				{
					Assembly[] assemblies;
					if (_PendingAssembliesToReadXmlNamespaces == null)
					{
						_PendingAssembliesToReadXmlNamespaces = new List<Assembly>();
						// Subscribing before calling GetAssemblies means an assembly loaded
						// between the two steps is either in the array or queued. At worst it is
						// read twice, and LoadXmlNamespacesFromAssembly skips duplicate entries.
						AppDomain.CurrentDomain.AssemblyLoad += OnAssemblyLoaded;
						assemblies = AppDomain.CurrentDomain.GetAssemblies();
					}
					else
					{
						// The queue has its own lock because OnAssemblyLoaded runs on whatever
						// thread loads an assembly, without the cache locks.
						lock (_PendingAssembliesToReadXmlNamespaces)
						{
							if (_PendingAssembliesToReadXmlNamespaces.Count == 0)
								return false;
							assemblies = _PendingAssembliesToReadXmlNamespaces.ToArray();
							_PendingAssembliesToReadXmlNamespaces.Clear();
						}
					}

					for (int i = 0; i < assemblies.Length; i++)
					{
						Assembly assembly = assemblies[i];
						LoadXmlNamespacesFromAssembly(assembly);
					}

					return true;
				}
			}
		}

		static void OnAssemblyLoaded(object sender, AssemblyLoadEventArgs e)
		{
			lock (_PendingAssembliesToReadXmlNamespaces)
			{
				_PendingAssembliesToReadXmlNamespaces.Add(e.LoadedAssembly);
			}
		}

		/// <summary>
		/// Builds the entry lists for each XML namespace an assembly declares. A list is flushed
		/// when the namespace changes between consecutive definitions. Entries already cached for
		/// that namespace from other assemblies are merged in first, so assemblies add to a
		/// namespace rather than replace it. An empty assembly name in a definition means the
		/// declaring assembly itself.
		/// </summary>
		private static void LoadXmlNamespacesFromAssembly(Assembly assembly)
		{
			var currentXmlNamespace = (string)null;
			var currentXmlNamespaceEntries = (List<AssemblyNamespaceEntry>)null;
			foreach (XmlnsDefinition definition in GetXmlnsDefinitions(assembly))
			{
				if (currentXmlNamespace != definition.XmlNamespace)
				{
					if (currentXmlNamespace == null)
					{
						currentXmlNamespaceEntries = new List<AssemblyNamespaceEntry>();
					}
					else
					{
						AddXmlNamespaceContent(currentXmlNamespace, currentXmlNamespaceEntries);
						currentXmlNamespaceEntries.Clear();
					}

					currentXmlNamespace = definition.XmlNamespace;

					AssemblyNamespaceEntry[] existingEntries;
					if (_XmlNamespaceContentCache.Count > 0 
						&& currentXmlNamespace != null 
						&& _XmlNamespaceContentCache.TryGetValue(currentXmlNamespace, out existingEntries))
					{
						currentXmlNamespaceEntries.AddRange(existingEntries);
					}
				}
				
				if (currentXmlNamespaceEntries != null)
				{
					var entry = new AssemblyNamespaceEntry(string.IsNullOrEmpty(definition.AssemblyName) ? GetAssemblyName(assembly) : definition.AssemblyName, definition.ClrNamespace, definition.LoaderKey);

					// This comparison uses the struct's default field-by-field equality, so an
					// identical assembly, namespace and loader key is stored only once.
					if (!currentXmlNamespaceEntries.Contains(entry))
					{
						currentXmlNamespaceEntries.Add(entry);
					}
				}
			}

			if (currentXmlNamespace != null)
			{
				AddXmlNamespaceContent(currentXmlNamespace, currentXmlNamespaceEntries);
			}
		}

		class XmlnsDefinition
		{
			public XmlnsDefinition(XmlnsDefinitionAttribute attribute)
			{
				this.AssemblyName = attribute.AssemblyName;
				this.ClrNamespace = attribute.ClrNamespace;
				this.XmlNamespace = attribute.XmlNamespace;
			}

			public XmlnsDefinition(DataXmlnsDefinitionAttribute attribute)
			{
				this.AssemblyName = attribute.AssemblyName;
				this.ClrNamespace = attribute.ClrNamespace;
				this.XmlNamespace = attribute.XmlNamespace;
				this.LoaderKey = attribute.LoaderKey;
			}

			public string AssemblyName { get; private set; }

			public string ClrNamespace { get; private set; }

			public string XmlNamespace { get; private set; }

			public string LoaderKey { get; private set; }
		}

		static IEnumerable<XmlnsDefinition> GetXmlnsDefinitions(Assembly assembly)
		{
			// XmlnsDefinitionAttribute entries are yielded before DataXmlnsDefinitionAttribute
			// ones. Since lookups stop at the first match, types from plain XML namespace
			// definitions take precedence within an assembly.
			var xmlnsDefinitions = assembly.GetCustomAttributes(typeof(XmlnsDefinitionAttribute), false);
			for (int i = 0; i < xmlnsDefinitions.Length; i++)
				yield return new XmlnsDefinition((XmlnsDefinitionAttribute)xmlnsDefinitions[i]);

			var dataXmlnsDefinitions = assembly.GetCustomAttributes(typeof(DataXmlnsDefinitionAttribute), false);
			for (int i = 0; i < dataXmlnsDefinitions.Length; i++)
				yield return new XmlnsDefinition((DataXmlnsDefinitionAttribute)dataXmlnsDefinitions[i]);
		}

		/// <summary>
		/// Adds a registered xml namespace and the entries associated to it.
		/// </summary>
		/// <param name="xmlNamespace">The xml namespace string</param>
		/// <param name="entires">The list of assemblies and namespaces that make up the xml namespace.</param>
		private static void AddXmlNamespaceContent(string xmlNamespace, List<AssemblyNamespaceEntry> entires)
		{
			// The cached array is replaced, not mutated, so arrays already handed out, including
			// _LastXmlNamespaceContent, stay unchanged.
			AssemblyNamespaceEntry[] xmlNamespaceContent = entires.ToArray();

			if (_XmlNamespaceContentCache.ContainsKey(xmlNamespace))
			{
				_XmlNamespaceContentCache.Remove(xmlNamespace);
			}

			_XmlNamespaceContentCache.Add(xmlNamespace, xmlNamespaceContent);

			for (int k = 0; k < xmlNamespaceContent.Length; k++)
			{
				AssemblyNamespaceEntry anEntry = xmlNamespaceContent[k];
				AssemblyNamespaceKey key = new AssemblyNamespaceKey(anEntry.AssemblyName, anEntry.NamespaceName);

				// The first XML namespace recorded for an assembly and namespace pair keeps the
				// reverse mapping. Later ones do not override it.
				if (!_XmlNamespaceByAssemblyNamespace.ContainsKey(key))
					_XmlNamespaceByAssemblyNamespace.Add(key, xmlNamespace);
			}
		}

		#endregion Private methods for the _XmlNamespaceContentCache

		internal static string GetAssemblyName(Assembly assembly)
		{
			lock (_AssemblyNameCache)
			{
				string assemblyName;
				if (_AssemblyNameCache.TryGetValue(assembly, out assemblyName))
					return assemblyName;

				assemblyName = assembly.FullName;

				int commaIndex = assemblyName.IndexOf(',');
				if (commaIndex != -1)
				{
					assemblyName = assemblyName.Substring(0, commaIndex);
				}

				_AssemblyNameCache.Add(assembly, assemblyName);

				return assemblyName;
			}
		}
		#endregion Private methods
	}
}
