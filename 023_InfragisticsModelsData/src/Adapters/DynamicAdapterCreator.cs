using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Reflection.Emit;

namespace Infragistics.Models.Data.Adapters
{
	/// <summary>
	/// static class to dynamically create a specific interface implementation providing access to a given instance
	/// </summary>
	public static class DynamicAdapterCreator
	{
		private static ModuleBuilder _Builder;

		/// <summary>
		/// Adapts an object to an instance of provided interface type
		/// If the instance already implements the interface, it is returned as is.
		/// </summary>
		/// <typeparam name="T">The interface to adapt to</typeparam>
		/// <param name="source">the instance to adapt to interface</param>
		/// <param name="newTypeName">A defined new type name, defaults to the source type namespace and name followed by AdapterTo and the interface name</param>
		/// <param name="typeAttributes">Type attributes to be applied to the new type, best used to specify serialization attributes.  Use with caution!</param>
		/// <returns>an interface remapping the instance's public 'type' methods to an interface declared by T</returns>
		public static T Adapt<T>(object source, string newTypeName = null, Type[] typeAttributes = null) where T : class
		{
			if (!typeof(T).IsInterface)
				throw new ArgumentException(SR.AdaptTypeMustBeAnInterface("T"));

			// An object that already implements T is returned unwrapped. Because the check uses
			// "as", a null source returns null here.
			var adapter = source as T;
			if (adapter != null || source == null)
				return adapter;

			var sourceType = source.GetType();
			var moduleBuilder = GetModuleBuilder();
			var dynamicTypeName = newTypeName ?? ((sourceType.Namespace != null ? sourceType.Namespace + "." : "") + sourceType.Name + "AdapterTo" + typeof(T).Name);

			// Generated types are cached by name in the shared dynamic assembly. Two different
			// source types given the same newTypeName would reuse the first type, and the
			// Castclass would fail at call time.
			var dynamicType = moduleBuilder.Assembly.GetType(dynamicTypeName, false);
			if (dynamicType == null)
			{
				// Each typeAttributes entry needs a public parameterless constructor, because the
				// attribute is built with no arguments.
				var typeBuilder = moduleBuilder.DefineType(dynamicTypeName, TypeAttributes.Public, typeof(DynamicAdapter), new[] { typeof(T) });
				typeBuilder.AddInterfaceImplementation(typeof(T));

				if (typeAttributes != null)
					for (int i = 0; i < typeAttributes.Length; i++)
						typeBuilder.SetCustomAttribute(new CustomAttributeBuilder(typeAttributes[i].GetConstructor(Type.EmptyTypes), new object[0]));

				// The methods declared on T and on its base interfaces are implemented, and
				// property accessors appear here as get_ and set_ methods.
				foreach (var method in GetInterfaceMethods(typeof(T)))
				{
					var parameters = method.GetParameters();
					var paramTypes = new Type[parameters.Length];
					for (int i = 0; i < parameters.Length; i++)
						paramTypes[i] = parameters[i].ParameterType;
						
					var methodBuilder = typeBuilder.DefineMethod(method.Name, MethodAttributes.Virtual | MethodAttributes.Public, method.ReturnType, paramTypes);

					var il = methodBuilder.GetILGenerator();
					il.Emit(OpCodes.Ldarg_0);
					il.Emit(OpCodes.Callvirt, typeof(DynamicAdapter).GetProperty("Adapted").GetGetMethod());
					// The cast to the concrete source type lets the call bind directly to that
					// type's method, instead of going through reflection.
					il.Emit(OpCodes.Castclass, sourceType);
					// Argument 0 is the adapter itself, so the interface parameters are arguments
					// 1 through n.
					for (int i = 1; i < parameters.Length + 1; i++)
						il.Emit(OpCodes.Ldarg, i);
					// The source must expose a public method with the same name and exactly the
					// same parameter types.
					var sourceMethod = sourceType.GetMethod(method.Name, paramTypes);
					if (sourceMethod == null)
						throw new MissingMethodException(SR.AdaptSourceTypeMissingMethod(sourceType.FullName, sourceType.Name));
					// Interface methods are always virtual, so in practice Callvirt is chosen.
					if (method.IsVirtual)
						il.Emit(OpCodes.Callvirt, sourceMethod);
					else
						il.Emit(OpCodes.Call, sourceMethod);
					il.Emit(OpCodes.Ret);
				}

				dynamicType = typeBuilder.CreateType();
			}

			var dynamicInstance = (DynamicAdapter)Activator.CreateInstance(dynamicType);
			dynamicInstance.Adapted = source;

			return dynamicInstance as T;
		}

		private static MethodInfo[] GetInterfaceMethods(Type type)
		{
			var methods = new List<MethodInfo>(type.GetMethods());
			foreach (var baseInterface in type.GetInterfaces())
				methods.AddRange(baseInterface.GetMethods());
			return methods.ToArray();
		}

		private static ModuleBuilder GetModuleBuilder()
		{
			// This lazy initialization has no lock, so concurrent first calls may define separate
			// dynamic assemblies.
			if (_Builder == null)
			{
				var assemblyName = new AssemblyName(typeof(DynamicAdapterCreator).Namespace + ".DynamicAdapters");
				var assemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Run);
				_Builder = assemblyBuilder.DefineDynamicModule(typeof(DynamicAdapterCreator).Namespace + ".DynamicAdapters.dll");
			}
			return _Builder;
		}
	}

	/// <summary>
	/// Base class for dynamic adapted types
	/// </summary>
	public abstract class DynamicAdapter
	{
		/// <summary>
		/// The adapted instance, although access to it is public, semanticall only intended for the generated class, do not use this property on DynamicAdapter typed instances!
		/// </summary>
		public object Adapted { get; internal set; }
	}
}
