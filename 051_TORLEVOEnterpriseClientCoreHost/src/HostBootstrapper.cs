using System.Windows;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.MefExtensions;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using Microsoft.Practices.Prism.Regions;
using Host.Infrastructure.Behaviour;
using Host.Infrastructure.RegionAdapters;



namespace TORLEVO.Enterprise.Client.Core.Host
{
    /// <summary>
    /// Feeds the MEF catalog from this assembly, the infrastructure assembly and each folder under
    /// Modules. It resolves the shell from the container, makes it the main window and shows it. It
    /// adds the auto-populate region behavior to the defaults and maps the docking tab group pane
    /// and the ribbon to custom region adapters. Prism's Run invokes these overrides in its own
    /// order.
    /// </summary>
    class HostBootstrapper : MefBootstrapper
    {
        protected override void ConfigureAggregateCatalog()
        {
            AggregateCatalog.Catalogs.Add(new AssemblyCatalog(typeof(HostBootstrapper).Assembly));
            AggregateCatalog.Catalogs.Add(new AssemblyCatalog(typeof(AutoPopulateExportedViewsBehavior).Assembly));

            //  Load Modules
            string modulePath = ".\\Modules";
            // With no Modules folder, only the two assembly catalogs are used.
            if (Directory.Exists(modulePath))
            {
                // Only immediate subfolders are listed, so assemblies placed directly in Modules
                // are not loaded.
                string[] modules = Directory.GetDirectories(modulePath);
                foreach (string dir in modules)
                {
                    // Each DirectoryCatalog scans only the *.dll files of that one folder, without
                    // recursion.
                    AggregateCatalog.Catalogs.Add(new DirectoryCatalog(dir));
                }
            }
        }

        protected override DependencyObject CreateShell()
        {
            return this.Container.GetExportedValue<ShellWindow>();
        }

        protected override void InitializeShell()
        {
            base.InitializeShell();

            // The cast holds because ShellWindow derives from RibbonWindow, which is a Window.
            App.Current.MainWindow = (Window)this.Shell;
            App.Current.MainWindow.Show();
        }

        protected override IRegionBehaviorFactory ConfigureDefaultRegionBehaviors()
        {
            IRegionBehaviorFactory factory = base.ConfigureDefaultRegionBehaviors();
            // AddIfMissing leaves an existing registration under this key unchanged.
            factory.AddIfMissing("AutoPopulateExportedViewsBehavior", typeof(AutoPopulateExportedViewsBehavior));
            
            return factory;
        }

        protected override RegionAdapterMappings ConfigureRegionAdapterMappings()
        {
            // Resolving the factory needs the container to be composed already, which Run does
            // before mapping adapters.
            IRegionBehaviorFactory factory = this.Container.GetExportedValue<IRegionBehaviorFactory>();
            RegionAdapterMappings mappings = base.ConfigureRegionAdapterMappings();
            
            mappings.RegisterMapping(typeof(Infragistics.Windows.DockManager.TabGroupPane), new TabGroupPaneRegionAdapter(factory));
            mappings.RegisterMapping(typeof(System.Windows.Controls.Ribbon.Ribbon), new RibbonRegionAdapter(factory));
            return mappings;
        }
        protected override IModuleCatalog CreateModuleCatalog()
        {
            // Module definitions come from the application configuration file.
            return new ConfigurationModuleCatalog();
            
        }

        protected override void ConfigureContainer()
        {
            base.ConfigureContainer();
        }
    }
}
