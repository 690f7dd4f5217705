using System;
using System.Reflection;

namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// Caches metadata for serialization and reflection, and each cache can be reset on its own.
    /// </summary>
    internal interface ITypeMetadataManager : IEngineService
    {
        #region Dragon Meta-Data

        /// <summary>
        /// Clears the cached serialization metadata so the next lookup builds it again.
        /// </summary>
        void ResetDragonCache();

        /// <summary>
        /// Maps a data type to the name it is written under when serialized; the GetMetadata
        /// overload that takes a string reverses this lookup.
        /// </summary>
        string GetSerializationName(Infragistics.Models.Data.DataType dataType);

        IDragonMetadata GetMetadata(Infragistics.Models.Data.DataType dataType);

        IDragonMetadata GetMetadata(string serializationName);

        #endregion Dragon Meta-Data

        #region Reflection Meta-Data

        /// <summary>
        /// Clears the reflection cache, for example after new types or assemblies become available.
        /// </summary>
        void ResetReflectionCache();

        /// <summary>
        /// Gets all the static properties of the given type.
        /// </summary>
        PropertyInfo[] GetStaticProperties(Type type);

        /// <summary>
        /// Gets the static property with the given name for the given type.
        /// </summary>
        PropertyInfo GetStaticProperty(Type type, string property);

        /// <summary>
        /// Gets all the static fields of the given type.
        /// </summary>
        FieldInfo[] GetStaticFields(Type type);

        /// <summary>
        /// Gets the static field with the given name for the given type.
        /// </summary>
        FieldInfo GetStaticField(Type type, string field);

        /// <summary>
        /// Gets all the static methods of the given type.
        /// </summary>
        MethodInfo[] GetStaticMethods(Type type);

        /// <summary>
        /// Gets all the static methods with the given name for the given type.
        /// </summary>
        MethodInfo[] GetStaticMethods(Type type, string method);

        /// <summary>
        /// Gets all the static methods based on the name and the provided arguments. This method does not support overloads at the moment.
        /// </summary>
        MethodInfo[] GetStaticMethod(Type type, string method, params Type[] arguments);

        /// <summary>
        /// Gets all the instance properties of the given type.
        /// </summary>
        PropertyInfo[] GetInstanceProperties(Type type);

        /// <summary>
        /// Gets all the instance properties with the given name for the given type.
        /// </summary>
        PropertyInfo GetInstanceProperty(Type type, string property);

        /// <summary>
        /// Gets all the instance properties of the given object.
        /// </summary>
        PropertyInfo[] GetInstanceProperties(object obj);

        /// <summary>
        /// Gets all the instance properties with the given name for the given object.
        /// </summary>
        PropertyInfo GetInstanceProperty(object obj, string property);

        /// <summary>
        /// Gets all the instance fields for the given type.
        /// </summary>
        FieldInfo[] GetInstanceFields(Type type);

        /// <summary>
        /// Gets all the instance fields with the given name for the given type.
        /// </summary>
        FieldInfo GetInstanceField(Type type, string field);

        /// <summary>
        /// Gets all the instance fields of the given object.
        /// </summary>
        FieldInfo[] GetInstanceFields(object obj);

         /// <summary>
        /// Gets all the instance fields with the given name for the given object.
        /// </summary>
        FieldInfo GetInstanceField(object obj, string field);

        /// <summary>
        /// Gets all the instance methods of a given type.
        /// </summary>
        MethodInfo[] GetInstanceMethods(Type type);

        /// <summary>
        /// Gets all the instance methods with the given name for the given type.
        /// </summary>
        MethodInfo[] GetInstanceMethods(Type type, string method);

        /// <summary>
        /// Gets all the instance methods with the given name based on the given arguments, by the given type. This method does not support overloads at the moment.
        /// </summary>
        MethodInfo[] GetInstanceMethod(Type type, string method, params Type[] arguments);

        /// <summary>
        /// Gets all the instance methods of the given object.
        /// </summary>
        MethodInfo[] GetInstanceMethods(object obj);

        /// <summary>
        /// Gets all the instance methods with the given name for the given object.
        /// </summary>
        MethodInfo[] GetInstanceMethods(object obj, string method);

        /// <summary>
        /// Gets all the instance methods with the given name based on the given arguments by the given object. This method does not support overloads at the moment.
        /// </summary>
        MethodInfo[] GetInstanceMethod(object obj, string method, params Type[] arguments);

        /// <summary>
        /// Gets the property info by a given property name for a given object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="property">Name of the property.</param>
        PropertyInfo GetPropertyInfo(object obj, string property);

        /// <summary>
        /// Gets the Field info by a given field name for a given object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="field">Name of the field.</param>
        FieldInfo GetFieldInfo(object obj, string field);

        /// <summary>
        /// Gets the value of a property or field for a given type. Neither is case sensitive for the search.
        /// </summary>
        object GetStaticValue(Type type, string property, bool considerProperties, bool considerFields);

        /// <summary>
        /// Gets the value of a property or field for a given object. Neither is case sensitive for the search.
        /// </summary>
        object GetInstanceValue(object obj, string property, bool considerProperties, bool considerFields);

        #endregion Reflection Meta-Data
    }

}
