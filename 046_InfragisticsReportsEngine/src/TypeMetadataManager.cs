/*
 * Caches reflection data per type and maps report data types to short serialization names and
 * back. Callers ask for the static or instance properties, fields or methods of a type or object.
 * Each request goes through a Check method, which builds the member array and a case-insensitive
 * name lookup under a lock on the shared type cache. A second cache, keyed by serialization name,
 * holds one DragonMetadata per name, built either from a DataType or from a name that is resolved
 * back to a full type name through the registered namespace prefixes. Whenever both locks are
 * held, the dragon cache lock is taken before the namespace lock.
 */
#pragma warning disable 1591

namespace Infragistics.Reports.Engine
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.Composition;
	using System.Linq;
	using System.Reflection;
	using System.Text.RegularExpressions;

	/// <summary>
	/// Engine service behind ITypeMetadataManager. All of its state lives in three dictionaries,
	/// and each one is guarded by locking on the dictionary itself.
	/// </summary>
	[EngineService(typeof(ITypeMetadataManager))]
	internal class TypeMetadataManager : ServiceModelFacade<ITypeMetadataManager>, ITypeMetadataManager
	{
		/// <summary>
		/// Maps a namespace to its serialization prefix. An empty prefix means that types in that
		/// namespace are written by their bare name.
		/// </summary>
		private readonly Dictionary<string, string> namespaces = new Dictionary<string, string>();
		/// <summary>
		/// Keyed by serialization name, such as "m:Chart" or "Chart". Both GetMetadata overloads
		/// read and fill this cache, so they share entries.
		/// </summary>
		private readonly Dictionary<string, IDragonMetadata> dragoncache = new Dictionary<string, IDragonMetadata>();
		/// <summary>
		/// Holds TypeMetadata struct values, so a lookup returns a copy of the stored entry.
		/// </summary>
		private readonly Dictionary<Type, TypeMetadata> metadatacache = new Dictionary<Type, TypeMetadata>();

		[ImportingConstructor]
		internal TypeMetadataManager(IServiceModelManager serviceModel) : base(serviceModel)
		{
			// Bare names are resolved by probing the empty-prefix namespaces in the dictionary's
			// enumeration order, so registration order affects which type an unprefixed name
			// resolves to.
			this.AddNamespace("Infragistics.Reports.Instance", string.Empty);
			// Types in this namespace are written as "m:Name", and "m" is resolved back to this
			// namespace.
			this.AddNamespace("Infragistics.Reports", "m");
			// The data model's own types (the DataId that holds an object's Uuid) are written by
			// their bare name, as PropertySerializer.WritePropertyIndex writes an owner type.
			this.AddNamespace("Infragistics.Models.Data", string.Empty);
		}

		public void ResetDragonCache()
		{
			lock (this.dragoncache)
			{
				// Entries are rebuilt on demand, so the next GetMetadata call for a name creates a
				// new DragonMetadata instance.
				this.dragoncache.Clear();
			}
		}

		public string GetSerializationName(Infragistics.Models.Data.DataType dataType)
		{
			DataContract.NotNull(dataType, "dataType");
			return this.GetSerializationName(dataType.Namespace, dataType.Name);
		}

		public IDragonMetadata GetMetadata(Infragistics.Models.Data.DataType dataType)
		{
			DataContract.NotNull(dataType, "dataType");
			lock (this.dragoncache)
			{
				// The key is computed inside the dragon cache lock. GetSerializationName then
				// takes the namespace lock nested inside it, which keeps the lock order fixed.
				string key = this.GetSerializationName(dataType);
				IDragonMetadata metadata;
				if (!this.dragoncache.TryGetValue(key, out metadata))
				{
					// The first request for a name creates its entry. Later requests, including
					// string lookups of the same name, get the same instance back.
					this.dragoncache[key] = metadata = new DragonMetadata(dataType);
				}
				return metadata;
			}
		}

		public IDragonMetadata GetMetadata(string serializationName)
		{
			lock (this.dragoncache)
			{
				IDragonMetadata metadata;
				if (!this.dragoncache.TryGetValue(serializationName, out metadata))
				{
					// Names are resolved against the assembly that defines Report. For example,
					// "m:Chart" becomes "Infragistics.Reports.Chart" without any check that the
					// type exists.
					this.dragoncache[serializationName] = metadata = new DragonMetadata(this.GetFullName(serializationName, typeof(Report).Assembly));
				}
				return metadata;
			}
		}

		public void ResetReflectionCache()
		{
			lock (this.metadatacache)
			{
				this.metadatacache.Clear();
			}
		}

		// Properties

		public PropertyInfo[] GetStaticProperties(Type type)
		{
			return this.CheckStaticProperties(type).StaticProperties;
		}

		public PropertyInfo GetStaticProperty(Type type, string property)
		{
			return this.CheckStaticProperties(type).GetStaticProperty(property);
		}

		//Field

		public FieldInfo[] GetStaticFields(Type type)
		{
			return this.CheckStaticFields(type).StaticFields;
		}

		public FieldInfo GetStaticField(Type type, string field)
		{
			return this.CheckStaticFields(type).GetStaticField(field);
		}

		// Methods

		public MethodInfo[] GetStaticMethods(Type type)
		{
			return this.CheckStaticMethods(type).StaticMethods;
		}

		public MethodInfo[] GetStaticMethods(Type type, string method)
		{
			return this.CheckStaticMethods(type).GetStaticMethods(method);
		}

		public MethodInfo[] GetStaticMethod(Type type, string method, params Type[] arguments)
		{
			// Exact matches win. Only when no overload has exactly the given parameter types are
			// overloads with assignable parameter types returned. For example, with Foo(object)
			// and arguments {typeof(string)}, the exact pass finds nothing and the compatible pass
			// returns Foo. The result can hold several overloads.
			MethodInfo[] methods = this.GetStaticMethods(type, method);
			MethodInfo[] exact = methods.Where(m => ExactParameters(m.GetParameters(), arguments)).ToArray();
			if (!exact.Any())
				return methods.Where(m => CompatibleParameters(m.GetParameters(), arguments)).ToArray();
			return exact;
		}

		// Properties

		public PropertyInfo[] GetInstanceProperties(Type type)
		{
			return this.CheckInstanceProperties(type).InstanceProperties;
		}

		public PropertyInfo GetInstanceProperty(Type type, string property)
		{
			return this.CheckInstanceProperties(type).GetInstanceProperty(property);
		}

		//Field

		public FieldInfo[] GetInstanceFields(Type type)
		{
			return this.CheckInstanceFields(type).InstanceFields;
		}

		public FieldInfo GetInstanceField(Type type, string field)
		{
			return this.CheckInstanceFields(type).GetInstanceField(field);
		}

		// Methods

		public MethodInfo[] GetInstanceMethods(Type type)
		{
			return this.CheckInstanceMethods(type).InstanceMethods;
		}

		public MethodInfo[] GetInstanceMethods(Type type, string method)
		{
			return this.CheckInstanceMethods(type).GetInstanceMethods(method);
		}

		public MethodInfo[] GetInstanceMethod(Type type, string method, params Type[] arguments)
		{
			MethodInfo[] methods = this.GetInstanceMethods(type, method);
			MethodInfo[] exact = methods.Where(m => ExactParameters(m.GetParameters(), arguments)).ToArray();
			if (!exact.Any())
				return methods.Where(m => CompatibleParameters(m.GetParameters(), arguments)).ToArray();
			return exact;
		}

		// Properties

		public PropertyInfo[] GetInstanceProperties(object obj)
		{
			// A null object yields an empty array or null instead of an exception. The Type
			// overloads, by contrast, reach a dictionary lookup that throws on a null key.
			if (obj == null)
				return new PropertyInfo[0];
			return this.GetInstanceProperties(obj.GetType());
		}

		public PropertyInfo GetInstanceProperty(object obj, string property)
		{
			if (obj == null)
				return null;
			return this.GetInstanceProperty(obj.GetType(), property);
		}

		//Field

		public FieldInfo[] GetInstanceFields(object obj)
		{
			if (obj == null)
				return new FieldInfo[0];
			return this.GetInstanceFields(obj.GetType());
		}

		public FieldInfo GetInstanceField(object obj, string field)
		{
			if (obj == null)
				return null;
			return this.GetInstanceField(obj.GetType(), field);
		}

		// Methods

		public MethodInfo[] GetInstanceMethods(object obj)
		{
			if (obj == null)
				return new MethodInfo[0];
			return this.GetInstanceMethods(obj.GetType());
		}

		public MethodInfo[] GetInstanceMethods(object obj, string method)
		{
			if (obj == null)
				return new MethodInfo[0];
			return this.GetInstanceMethods(obj.GetType(), method);
		}

		public MethodInfo[] GetInstanceMethod(object obj, string method, params Type[] arguments)
		{
			if (obj == null)
				return new MethodInfo[0];
			return this.GetInstanceMethod(obj.GetType(), method, arguments);
		}

		public PropertyInfo GetPropertyInfo(object obj, string property)
		{
			return this.GetInstanceProperty(obj, property);
		}

		public FieldInfo GetFieldInfo(object obj, string field)
		{
			return this.GetInstanceField(obj, field);
		}

		public object GetStaticValue(Type type, string property, bool considerProperties, bool considerFields)
		{
			// Properties are tried before fields under the same case-insensitive name, so a
			// property shadows a field. A null result can mean a missing member, disabled flags or
			// a member whose value really is null.
			if (considerProperties)
			{
				PropertyInfo info = this.GetStaticProperty(type, property);
				if (info != null)
					return info.GetValue(null, null);
			}

			if (considerFields)
			{
				FieldInfo info = this.GetStaticField(type, property);
				if (info != null)
					return info.GetValue(null);
			}

			return null;
		}

		public object GetInstanceValue(object obj, string property, bool considerProperties, bool considerFields)
		{
			// A null object or a name that matches nothing gives null. As in GetStaticValue, a
			// property takes precedence over a field.
			if (obj != null)
				if (considerProperties)
				{
					PropertyInfo info = this.GetInstanceProperty(obj.GetType(), property);
					if (info != null)
						return info.GetValue(obj, null);
				}

			if (obj != null)
				if (considerFields)
				{
					FieldInfo info = this.GetInstanceField(obj.GetType(), property);
					if (info != null)
						return info.GetValue(obj);
				}

			return null;
		}

		// Check Type and fill Cache

		private TypeMetadata CheckStaticProperties(Type type)
		{
			// The whole check runs under the type cache lock, so concurrent first lookups for a
			// type do not build two entries.
			lock (this.metadatacache)
			{
				TypeMetadata metadata;
				if (!this.metadatacache.TryGetValue(type, out metadata))
				{
					PropertyInfo[] properties = type.GetStaticProperties();
					// Names are grouped case-insensitively and the first member of each group is
					// kept. For example, if both "Name" and "name" exist, looking up "NAME"
					// returns whichever came first in the reflected array.
					var dict = properties.GroupBy(ppt => ppt.Name, StringComparer.OrdinalIgnoreCase).ToDictionary(grp => grp.Key, grp => grp.FirstOrDefault(), StringComparer.OrdinalIgnoreCase);
					this.metadatacache[type] = metadata = new TypeMetadata() { StaticProperties = properties, StaticPropertiesByName = dict };
				}

				// An entry may already exist because another Check method created it for this type
				// with only its own member group filled. In that case this group is still null and
				// is computed here before being returned.
				if (metadata.StaticProperties == null)
				{
					metadata.StaticProperties = type.GetStaticProperties();
					metadata.StaticPropertiesByName = metadata.StaticProperties.GroupBy(ppt => ppt.Name, StringComparer.OrdinalIgnoreCase).ToDictionary(grp => grp.Key, grp => grp.FirstOrDefault(), StringComparer.OrdinalIgnoreCase);
				}
				return metadata;
			}
		}

		private TypeMetadata CheckStaticFields(Type type)
		{
			lock (this.metadatacache)
			{
				TypeMetadata metadata;
				if (!this.metadatacache.TryGetValue(type, out metadata))
				{
					FieldInfo[] fields = type.GetStaticFields();
					var dict = fields.GroupBy(ppt => ppt.Name, StringComparer.OrdinalIgnoreCase).ToDictionary(grp => grp.Key, grp => grp.FirstOrDefault(), StringComparer.OrdinalIgnoreCase);
					this.metadatacache[type] = metadata = new TypeMetadata() { StaticFields = fields, StaticFieldsByName = dict };
				}

				if (metadata.StaticFields == null)
				{
					metadata.StaticFields = type.GetStaticFields();
					metadata.StaticFieldsByName = metadata.StaticFields.GroupBy(fld => fld.Name, StringComparer.OrdinalIgnoreCase).ToDictionary(grp => grp.Key, grp => grp.FirstOrDefault(), StringComparer.OrdinalIgnoreCase);
				}
				return metadata;
			}
		}

		private TypeMetadata CheckStaticMethods(Type type)
		{
			lock (this.metadatacache)
			{
				TypeMetadata metadata;
				if (!this.metadatacache.TryGetValue(type, out metadata))
				{
					MethodInfo[] methods = type.GetStaticMethods();
					// Methods keep every member of each name group, so all overloads of a name
					// stay available for the parameter matching in GetStaticMethod.
					var dict = methods.GroupBy(mth => mth.Name, StringComparer.OrdinalIgnoreCase).ToDictionary(grp => grp.Key, grp => grp.ToArray(), StringComparer.OrdinalIgnoreCase);
					this.metadatacache[type] = metadata = new TypeMetadata() { StaticMethods = methods, StaticMethodsByName = dict };
				}

				if (metadata.StaticMethods == null)
				{
					metadata.StaticMethods = type.GetStaticMethods();
					metadata.StaticMethodsByName = metadata.StaticMethods.GroupBy(mth => mth.Name, StringComparer.OrdinalIgnoreCase).ToDictionary(grp => grp.Key, grp => grp.ToArray(), StringComparer.OrdinalIgnoreCase);
				}
				return metadata;
			}
		}

		private TypeMetadata CheckInstanceProperties(Type type)
		{
			lock (this.metadatacache)
			{
				TypeMetadata metadata;
				if (!this.metadatacache.TryGetValue(type, out metadata))
				{
					PropertyInfo[] properties = type.GetInstanceProperties();
					var dict = properties.GroupBy(ppt => ppt.Name, StringComparer.OrdinalIgnoreCase).ToDictionary(grp => grp.Key, grp => grp.FirstOrDefault(), StringComparer.OrdinalIgnoreCase);
					this.metadatacache[type] = metadata = new TypeMetadata() { InstanceProperties = properties, InstancePropertiesByName = dict };
				}

				if (metadata.InstanceProperties == null)
				{
					metadata.InstanceProperties = type.GetInstanceProperties();
					metadata.InstancePropertiesByName = metadata.InstanceProperties.GroupBy(ppt => ppt.Name, StringComparer.OrdinalIgnoreCase).ToDictionary(grp => grp.Key, grp => grp.FirstOrDefault(), StringComparer.OrdinalIgnoreCase);
				}
				return metadata;
			}
		}

		private TypeMetadata CheckInstanceFields(Type type)
		{
			lock (this.metadatacache)
			{
				TypeMetadata metadata;
				if (!this.metadatacache.TryGetValue(type, out metadata))
				{
					FieldInfo[] fields = type.GetInstanceFields();
					var dict = fields.GroupBy(ppt => ppt.Name, StringComparer.OrdinalIgnoreCase).ToDictionary(grp => grp.Key, grp => grp.FirstOrDefault(), StringComparer.OrdinalIgnoreCase);
					this.metadatacache[type] = metadata = new TypeMetadata() { InstanceFields = fields, InstanceFieldsByName = dict };
				}

				if (metadata.InstanceFields == null)
				{
					metadata.InstanceFields = type.GetInstanceFields();
					metadata.InstanceFieldsByName = metadata.InstanceFields.GroupBy(fld => fld.Name, StringComparer.OrdinalIgnoreCase).ToDictionary(grp => grp.Key, grp => grp.FirstOrDefault(), StringComparer.OrdinalIgnoreCase);
				}
				return metadata;
			}
		}

		private TypeMetadata CheckInstanceMethods(Type type)
		{
			lock (this.metadatacache)
			{
				TypeMetadata metadata;
				if (!this.metadatacache.TryGetValue(type, out metadata))
				{
					MethodInfo[] methods = type.GetInstanceMethods();
					// As with static methods, each name maps to all of its overloads so that
					// GetInstanceMethod can filter them by parameter types.
					var dict = methods.GroupBy(mth => mth.Name, StringComparer.OrdinalIgnoreCase).ToDictionary(grp => grp.Key, grp => grp.ToArray(), StringComparer.OrdinalIgnoreCase);
					this.metadatacache[type] = metadata = new TypeMetadata() { InstanceMethods = methods, InstanceMethodsByName = dict };
				}

				if (metadata.InstanceMethods == null)
				{
					metadata.InstanceMethods = type.GetInstanceMethods();
					metadata.InstanceMethodsByName = metadata.InstanceMethods.GroupBy(mth => mth.Name, StringComparer.OrdinalIgnoreCase).ToDictionary(grp => grp.Key, grp => grp.ToArray(), StringComparer.OrdinalIgnoreCase);
				}
				return metadata;
			}
		}

		// Namespace

		private void AddNamespace(string ns, string prefix)
		{
			lock (this.namespaces)
			{
				// The indexer overwrites the prefix of a namespace that is already registered.
				this.namespaces[ns] = prefix;
			}
		}

		private string GetSerializationName(string ns, string typeName)
		{
			lock (this.namespaces)
			{
				// The indexer throws if the namespace was never registered. Only the
				// namespaces added in the constructor are known.
				string prefix = this.namespaces[ns];
				// For example, ("Infragistics.Reports", "Chart") gives "m:Chart", while
				// ("Infragistics.Reports.Instance", "Chart") gives "Chart". The format uses the
				// invariant culture.
				return string.IsNullOrEmpty(prefix) ? typeName : string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}:{1}", prefix, typeName);
			}
		}

		private string GetFullName(string typeName, params Assembly[] assemblies)
		{
			// The prefix group is a single word character followed by a colon. The name is the
			// first run of word characters after it, so "m:Chart" splits into "m" and "Chart".
			Regex pattern = new Regex(@"((?<prefix>\w)\:)?(?<name>\w+)", RegexOptions.IgnoreCase);
			Match match = pattern.Match(typeName);
			string prefix = match.Groups["prefix"].Value;
			string name = match.Groups["name"].Value;
			string ns = this.GetNamespace(prefix, name, assemblies);
			// An unknown prefix, or a bare name that no probed namespace resolves, leaves the name
			// unqualified.
			if (!string.IsNullOrEmpty(ns))
				return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.{1}", ns, name);
			return name;
		}

		private string GetNamespace(string prefix, string name, params Assembly[] assemblies)
		{
			lock (this.namespaces)
			{
				if (!string.IsNullOrEmpty(prefix))
					return this.namespaces.Where(kp => kp.Value == prefix).FirstOrDefault().Key;

				// Takes each empty-prefix namespace in turn and returns the first one for which
				// some given assembly defines "{ns}.{name}". If none does, the result is null.
				return this.namespaces.Where(kp => string.IsNullOrEmpty(kp.Value)).Select(kp => kp.Key).FirstOrDefault(ns => assemblies.Any(a => a.GetType(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.{1}", ns, name)) != null));
			}
		}

		// Utility

		private static bool ExactParameters(ParameterInfo[] parameters, params Type[] arguments)
		{
			// Requires the same parameter count and identical types in every position. Subclasses
			// and interfaces do not match here.
			return parameters.Length == arguments.Length && Enumerable.Range(0, parameters.Length).All(i => parameters[i].ParameterType == arguments[i]);
		}

		private static bool CompatibleParameters(ParameterInfo[] parameters, params Type[] arguments)
		{
			// A parameter matches when its type accepts the argument type, for example object
			// accepts string. The count must still match, so optional parameters are not skipped.
			return parameters.Length == arguments.Length && Enumerable.Range(0, parameters.Length).All(i => parameters[i].ParameterType.IsAssignableFrom(arguments[i]));
		}

		// Structs

		private struct TypeMetadata
		{
			/// <summary>
			/// Each array is filled by its own Check method, and member groups that have not been
			/// requested yet stay null.
			/// </summary>
			public PropertyInfo[] StaticProperties;
			public FieldInfo[] StaticFields;
			public MethodInfo[] StaticMethods;
			public PropertyInfo[] InstanceProperties;
			public FieldInfo[] InstanceFields;
			public MethodInfo[] InstanceMethods;

			/// <summary>
			/// All six lookups are built with StringComparer.OrdinalIgnoreCase. The property and
			/// field lookups map each name to one member, and the method lookups map it to every
			/// overload.
			/// </summary>
			public Dictionary<string, PropertyInfo> StaticPropertiesByName;
			public Dictionary<string, FieldInfo> StaticFieldsByName;
			public Dictionary<string, MethodInfo[]> StaticMethodsByName;
			public Dictionary<string, PropertyInfo> InstancePropertiesByName;
			public Dictionary<string, FieldInfo> InstanceFieldsByName;
			public Dictionary<string, MethodInfo[]> InstanceMethodsByName;

			public PropertyInfo GetStaticProperty(string property)
			{
				// This is only called on a value from CheckStaticProperties, which has filled this
				// dictionary. An unknown name gives null.
				if (!this.StaticPropertiesByName.ContainsKey(property))
					return null;
				return this.StaticPropertiesByName[property];
			}

			public PropertyInfo GetInstanceProperty(string property)
			{
				if (!this.InstancePropertiesByName.ContainsKey(property))
					return null;
				return this.InstancePropertiesByName[property];
			}

			public FieldInfo GetStaticField(string field)
			{
				if (!this.StaticFieldsByName.ContainsKey(field))
					return null;
				return this.StaticFieldsByName[field];
			}

			public FieldInfo GetInstanceField(string field)
			{
				if (!this.InstanceFieldsByName.ContainsKey(field))
					return null;
				return this.InstanceFieldsByName[field];
			}

			public MethodInfo[] GetStaticMethods(string method)
			{
				// A name with no methods gives a new empty array rather than null, so callers can
				// filter the result without a null check.
				if (!this.StaticMethodsByName.ContainsKey(method))
					return new MethodInfo[0];
				return this.StaticMethodsByName[method];
			}

			public MethodInfo[] GetInstanceMethods(string method)
			{
				if (!this.InstanceMethodsByName.ContainsKey(method))
					return new MethodInfo[0];
				return this.InstanceMethodsByName[method];
			}
		}
	}
}

#pragma warning restore 1591
