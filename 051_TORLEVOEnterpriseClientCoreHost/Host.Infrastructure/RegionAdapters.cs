using System.Collections.Specialized;
using System.Linq;
using System.Windows.Controls.Ribbon;
using System.Windows.Data;
using Host.Infrastructure.BaseClasses;
using Infragistics.Windows.DockManager;
using Microsoft.Practices.Prism.Regions;

namespace Host.Infrastructure.RegionAdapters
{
    /// <summary>
    /// Shows each view of a region as a content pane of a tab group pane, headed by the view's tab
    /// name; the active view's pane is selected, and a pane goes when its view leaves the region.
    /// </summary>
    public class TabGroupPaneRegionAdapter : RegionAdapterBase<TabGroupPane>
    {
        public TabGroupPaneRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory)
            : base(regionBehaviorFactory)
        {
        }

        protected override void Adapt(IRegion region, TabGroupPane regionTarget)
        {
            region.Views.CollectionChanged += (s, e) =>
            {
                if (e.NewItems != null)
                {
                    foreach (object view in e.NewItems)
                    {
                        ContentPane pane = new ContentPane { Content = view };
                        if (view is UserControlBase)
                            pane.SetBinding(ContentPane.HeaderProperty, new Binding("TabDisplayName") { Source = view });
                        else
                            pane.Header = view.GetType().Name;
                        regionTarget.Items.Add(pane);
                    }
                }
                if (e.OldItems != null)
                {
                    foreach (object view in e.OldItems)
                    {
                        ContentPane pane = PaneOf(regionTarget, view);
                        if (pane != null)
                            regionTarget.Items.Remove(pane);
                    }
                }
            };
            region.ActiveViews.CollectionChanged += (s, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                    regionTarget.SelectedItem = PaneOf(regionTarget, e.NewItems[0]);
            };
        }

        private static ContentPane PaneOf(TabGroupPane target, object view)
        {
            return target.Items.OfType<ContentPane>().FirstOrDefault(p => p.Content == view);
        }

        protected override IRegion CreateRegion()
        {
            return new Region();
        }
    }

    /// <summary>Adds the ribbon tabs that modules put into the region to the ribbon, and removes them again.</summary>
    public class RibbonRegionAdapter : RegionAdapterBase<Ribbon>
    {
        public RibbonRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory)
            : base(regionBehaviorFactory)
        {
        }

        protected override void Adapt(IRegion region, Ribbon regionTarget)
        {
            region.Views.CollectionChanged += (s, e) =>
            {
                if (e.NewItems != null)
                    foreach (object view in e.NewItems)
                        regionTarget.Items.Add(view);
                if (e.OldItems != null)
                    foreach (object view in e.OldItems)
                        regionTarget.Items.Remove(view);
            };
        }

        protected override IRegion CreateRegion()
        {
            return new Region();
        }
    }
}
