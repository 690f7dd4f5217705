/*
 * Builds a MEF composition container from the engine's own assembly plus renderer assemblies, then
 * hands out the renderer registered for a report item's runtime type and the factory's platform.
 * The renderer assemblies are either the ones passed in or, when none are given, one assembly
 * picked by platform and found beside the engine's file. The constructor composes the imports
 * once, GetRenderer only reads them, and Dispose releases the container before its catalogs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using Infragistics.Reports.Engine;
using Infragistics.Reports.Instance;

using Infragistics.Reports.Licensing;

namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// Loads the appropriate renderer at runtime
    /// </summary>
    internal sealed class MefReportItemRendererFactory : IReportItemRendererFactory, IDisposable
    {
#region Constants
        /// <summary>
        /// These read constants declared below; because they are compile-time constants, they are
        /// available here regardless of declaration order.
        /// </summary>
        internal static readonly string PdfRendererAssemblyFullName = AssemblyVersion.GetFullName(PdfRendererAssemblyName);
        internal static readonly string ExcelRendererAssemblyFullName = AssemblyVersion.GetFullName(ExcelRendererAssemblyName);
#endregion
        #region Members

        private const string PdfRendererAssemblyName = "LordeDex.Reports.Pdf.v14.2";
        /// <summary>
        /// The file names are used to look for a renderer assembly stored beside the executing
        /// assembly; the simple names feed the full-name fields above.
        /// </summary>
        private const string PdfRendererAssemblyFileName = "LordeDex.Reports.Pdf.v14.2.dll";

        private const string ExcelRendererAssemblyName = "LordeDex.Reports.Excel.v14.2";
        private const string ExcelRendererAssemblyFileName = "LordeDex.Reports.Excel.v14.2.dll";

        private readonly AssemblyCatalog _thisAssembly;
        private readonly AggregateCatalog _catalogs;
        private readonly IEnumerable<Assembly> _availableRenderers;

        /// <summary>
        /// Filled by ComposeParts in the constructor; each entry creates its renderer only when
        /// Value is first read, and Shared policy means one instance per export within this
        /// container.
        /// </summary>
        [ImportMany(AllowRecomposition = true, RequiredCreationPolicy = CreationPolicy.Shared)]
        private Lazy<IReportItemRenderer, IItemRendererMetadata>[] _itemRenderers;
#endregion Members

        /// <summary>
        /// Gets the platform.
        /// </summary>
        /// <value>The platform.</value>
        public string Platform { get; private set; }

        /// <summary>
        /// Gets the container.
        /// </summary>
        /// <value>The container.</value>
        internal CompositionContainer Container { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MefReportItemRendererFactory"/> class.
        /// </summary>
        /// <param name="platform">The platform for this MEF environment, like "PDF" or "XLS"</param>
        /// <param name="availableRenderers">The available renderers.</param>
        public MefReportItemRendererFactory(string platform, IEnumerable<Assembly> availableRenderers)
        {
            _thisAssembly = new AssemblyCatalog(Assembly.GetExecutingAssembly());
            _availableRenderers = availableRenderers;
            _catalogs = new AggregateCatalog(_thisAssembly);
            // A null list selects the renderer assembly by exact, case-sensitive platform name;
            // any other platform adds nothing, leaving only this assembly's renderers. A missing
            // assembly file is skipped rather than reported.
            if(_availableRenderers==null)
            {
                switch (platform)
                {
                    case "PDF":
                    case "XPS":
                    {
                                AssemblyCatalog catalog = GetRendererAssemblyRelativeCurrentExecutingAssembly(PdfRendererAssemblyFileName);
                                if(catalog != null) _catalogs.Catalogs.Add(catalog);
                                break;
                    }
                    case "XLS":
                    case "XLSX":
                    {
                                AssemblyCatalog catalog = GetRendererAssemblyRelativeCurrentExecutingAssembly(ExcelRendererAssemblyFileName);
                                if (catalog != null) _catalogs.Catalogs.Add(catalog);
                        break;
                    }
                }
            }
            else
            {
    
                // Given assemblies replace the platform lookup entirely; even an empty list skips
                // it, which leaves only this assembly's parts.
                foreach (Assembly availableRenderer in availableRenderers)
                {
                    _catalogs.Catalogs.Add(GetAssemblyCatalogFromAssembly(availableRenderer));
                }
            }
            Container = new CompositionContainer(_catalogs);
            Platform = platform;

            // Must run after the container exists; it populates _itemRenderers, which GetRenderer
            // reads.
            Container.ComposeParts(this);
        }

        /// <summary>
        /// Returns the renderer associated with the type of the reportItem specified
        /// </summary>
        /// <param name="item">The item to get a renderer for</param>
        /// <returns></returns>
        public IReportItemRenderer GetRenderer(IRenderableElement item)
        {
            // The item type must equal the renderer's registered type exactly, so a renderer
            // registered for a base class does not match a subclass item; when several match, the
            // first in import order wins, and null is returned if none do.
            Lazy<IReportItemRenderer, IItemRendererMetadata> r = _itemRenderers.Where(
                renderer => renderer.Metadata.Platform.Contains(Platform) &&
                renderer.Metadata.ReportItemType.Equals(item.GetType())).FirstOrDefault();

            return r == null ? null : r.Value;
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes the report item renderer factory.
        /// </summary>
        public void Dispose()
        {
            // The container is disposed before the catalogs it draws parts from.
            Container.Dispose();
            _catalogs.Dispose();
            _thisAssembly.Dispose();
        }

        #endregion

        /// <summary>
        /// Gets the renderer assembly relative current executing assembly.
        /// </summary>
        /// <param name="assemblyName">Name of the assembly.</param>
        /// <returns></returns>
        private static AssemblyCatalog GetRendererAssemblyRelativeCurrentExecutingAssembly(String assemblyName)
        {
            // A null result means no file of that name sits under the engine's base path, and the
            // caller then adds no catalog.
            Assembly assembly = Assembly.GetExecutingAssembly().GetAssemblyStoredUnderSameBasePath(assemblyName);
            if (assembly != null)
            {
                return GetAssemblyCatalogFromAssembly(assembly);
            }
            return null;
        }

        private static AssemblyCatalog GetAssemblyCatalogFromAssembly(Assembly assembly)
        {
            return new AssemblyCatalog(assembly);
        }
    }
}
