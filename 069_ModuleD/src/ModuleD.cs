/*
 * Defines a MEF-exported Prism module that, as soon as MEF constructs it with the region manager,
 * navigates ObjectsRegion to the view exported under the contract name ModuleDView, so the view
 * appears without any work in Initialize.
 */
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Modularity;
using System.ComponentModel.Composition;
using System;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism;

namespace ModuleD
{
    [ModuleExport(typeof(ModuleD))]
    public class ModuleD : IModule
    {
        [Import]
        public IRegionManager regionManager;
        public void Initialize()
        {
        }

        [ImportingConstructor]
        public ModuleD(IRegionManager regionMgr)
        {
            regionManager = regionMgr;
            UriQuery uriQuery = new UriQuery();
            uriQuery.Add("TabDisplayName", "ModuleDView");
            // The relative URI becomes ModuleDView?TabDisplayName=ModuleDView: the path selects
            // the exported view by name, and the query passes TabDisplayName to the navigation
            // target.
            regionManager.RequestNavigate("ObjectsRegion"
                , new Uri("ModuleDView" + uriQuery, UriKind.Relative)
                , nr =>
                {
                    Exception exception = nr.Error;
                    bool? isok = nr.Result;
                });
        }
    }
}
