// Stand-in for Prism 4's modularity (Microsoft.Practices.Prism.Modularity and its MEF extension):
// modules are MEF exports of IModule marked with ModuleExportAttribute.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Configuration;

namespace Microsoft.Practices.Prism.Modularity
{
    public interface IModule
    {
        void Initialize();
    }

    public interface IModuleCatalog
    {
        IEnumerable<Type> Modules { get; }
    }

    /// <summary>The module types that the application configuration file names in its "modules" section, if it has one.</summary>
    public class ConfigurationModuleCatalog : IModuleCatalog
    {
        public IEnumerable<Type> Modules
        {
            get
            {
                var section = ConfigurationManager.GetSection("modules") as System.Collections.IDictionary;
                if (section == null)
                    yield break;
                foreach (object typeName in section.Values)
                    yield return Type.GetType(Convert.ToString(typeName), true);
            }
        }
    }
}

namespace Microsoft.Practices.Prism.MefExtensions.Modularity
{
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ModuleExportAttribute : ExportAttribute
    {
        public ModuleExportAttribute(Type moduleType)
            : base(typeof(Microsoft.Practices.Prism.Modularity.IModule))
        {
            ModuleType = moduleType;
            ModuleName = moduleType.Name;
        }

        public Type ModuleType { get; private set; }

        public string ModuleName { get; private set; }
    }
}
