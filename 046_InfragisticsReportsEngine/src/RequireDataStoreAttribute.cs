/*
 * Holds a pair of types, a data-store requirements type and a loader type. Both are set once in
 * the constructor and cannot be changed afterwards.
 */
namespace Infragistics.Reports.Engine {
    using System;

    internal sealed class RequireDataStoreAttribute : Attribute {
        public RequireDataStoreAttribute(Type dataStoreRequirementsType, Type dataStoreLoaderType) {
            DataStoreRequirementsType = dataStoreRequirementsType;
            DataStoreLoaderType = dataStoreLoaderType;
        }
        public Type DataStoreRequirementsType { get; private set; }
        public Type DataStoreLoaderType { get; private set; }
    }
}
