/*
 * Extension methods on Type that list its properties, fields or methods through reflection, in
 * separate static and instance groups, and return an empty array instead of throwing when the type
 * is null.
 */
using System;
using System.Reflection;
using Infragistics.Reports;

namespace Infragistics.Reports.Engine
{
	internal static class ReflectionExtensions 
	{
		const BindingFlags StaticFlags = BindingFlags.Static | BindingFlags.Public;
		/// <summary>
		/// Unlike StaticFlags this includes NonPublic, so instance lookups also return private and
		/// protected members, while static lookups see only public ones.
		/// </summary>
		const BindingFlags InstanceFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static PropertyInfo[] GetStaticProperties(this Type type)
		{
			return type != null 
				? type.GetProperties(StaticFlags) 
				: new PropertyInfo[0];
		}
        
		public static PropertyInfo[] GetInstanceProperties(this Type type)
		{
			return type != null
				? type.GetProperties(InstanceFlags) 
				: new PropertyInfo[0];
		}
		
		public static FieldInfo[] GetStaticFields(this Type type)
		{
			return type != null 
				? type.GetFields(StaticFlags) 
				: new FieldInfo[0];
		}

		public static FieldInfo[] GetInstanceFields(this Type type)
		{
			return type != null
				? type.GetFields(InstanceFlags)
				: new FieldInfo[0];
		}
		
		public static MethodInfo[] GetStaticMethods(this Type type)
		{
			return type != null 
				? type.GetMethods(StaticFlags) 
				: new MethodInfo[0];
		}

		public static MethodInfo[] GetInstanceMethods(this Type type)
		{
			return type != null
				? type.GetMethods(InstanceFlags)
				: new MethodInfo[0];
		}		
	}
}
