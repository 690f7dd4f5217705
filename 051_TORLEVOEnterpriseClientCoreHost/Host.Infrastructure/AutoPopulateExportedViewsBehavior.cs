using System;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Regions;

namespace Host.Infrastructure.Behaviour
{
    /// <summary>Metadata of a view exported for a region: the name of the region it goes into.</summary>
    public interface IViewRegionRegistration
    {
        string RegionName { get; }
    }

    /// <summary>Exports a view for the named region; the region shows it as soon as it is created.</summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ViewExportAttribute : ExportAttribute, IViewRegionRegistration
    {
        public ViewExportAttribute(string regionName)
            : base(typeof(object))
        {
            RegionName = regionName;
        }

        public string RegionName { get; private set; }
    }

    /// <summary>
    /// Region behaviour that adds to its region every view exported (through MEF) for that region's
    /// name, so modules need not navigate to views that are always shown.
    /// </summary>
    public class AutoPopulateExportedViewsBehavior : RegionBehavior
    {
        [ImportMany(AllowRecomposition = true)]
        public Lazy<object, IViewRegionRegistration>[] RegisteredViews { get; set; }

        protected override void OnAttach()
        {
            if (RegisteredViews == null)
                return;
            foreach (Lazy<object, IViewRegionRegistration> view in RegisteredViews)
            {
                if (view.Metadata.RegionName == Region.Name)
                    Region.Add(view.Value);
            }
        }
    }
}
