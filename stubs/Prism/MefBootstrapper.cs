// Stand-in for Prism 4's MEF bootstrapper (Microsoft.Practices.Prism.MefExtensions): composes the
// catalogs into a container, sets up regions, creates the shell and initializes the modules.
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;

namespace Microsoft.Practices.Prism.MefExtensions
{
    public abstract class MefBootstrapper
    {
        private RegionManager _regionManager;
        private RegionBehaviorFactory _behaviorFactory;

        protected AggregateCatalog AggregateCatalog { get; set; }

        protected CompositionContainer Container { get; set; }

        protected DependencyObject Shell { get; set; }

        protected IModuleCatalog ModuleCatalog { get; set; }

        public void Run()
        {
            ModuleCatalog = CreateModuleCatalog();
            AggregateCatalog = new AggregateCatalog();
            ConfigureAggregateCatalog();
            foreach (Type moduleType in ModuleCatalog.Modules)
                AggregateCatalog.Catalogs.Add(new AssemblyCatalog(moduleType.Assembly));
            Container = new CompositionContainer(AggregateCatalog);
            ConfigureContainer();
            _regionManager.AdapterMappings = ConfigureRegionAdapterMappings();
            ConfigureDefaultRegionBehaviors();

            Shell = CreateShell();
            if (Shell != null)
            {
                RegionManager.SetRegionManager(Shell, _regionManager);
                RegionManager.UpdateRegions();
                InitializeShell();
            }

            foreach (Lazy<IModule> module in Container.GetExports<IModule>())
                module.Value.Initialize();
        }

        protected virtual IModuleCatalog CreateModuleCatalog()
        {
            return new ConfigurationModuleCatalog();
        }

        protected virtual void ConfigureAggregateCatalog()
        {
        }

        /// <summary>Registers the region manager, the behaviour factory and the container in the container.</summary>
        protected virtual void ConfigureContainer()
        {
            CompositionContainer container = Container;
            _behaviorFactory = new RegionBehaviorFactory(type =>
            {
                object behavior = Activator.CreateInstance(type);
                container.SatisfyImportsOnce(behavior);
                return behavior;
            });
            _regionManager = new RegionManager(null, contract => container.GetExportedValue<object>(contract));
            container.ComposeExportedValue<IRegionManager>(_regionManager);
            container.ComposeExportedValue<IRegionBehaviorFactory>(_behaviorFactory);
            container.ComposeExportedValue<IModuleCatalog>(ModuleCatalog);
            container.ComposeExportedValue(container);
        }

        protected virtual RegionAdapterMappings ConfigureRegionAdapterMappings()
        {
            RegionAdapterMappings mappings = new RegionAdapterMappings();
            mappings.RegisterMapping(typeof(ContentControl), new ContentControlRegionAdapter(_behaviorFactory));
            return mappings;
        }

        protected virtual IRegionBehaviorFactory ConfigureDefaultRegionBehaviors()
        {
            return _behaviorFactory;
        }

        protected abstract DependencyObject CreateShell();

        protected virtual void InitializeShell()
        {
        }
    }
}
