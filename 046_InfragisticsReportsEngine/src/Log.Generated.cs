/*
 * Serves localized message strings from the LogSR resources embedded in this assembly, one static
 * string property per resource key, with the key spelled exactly as the property name. Reading a
 * property fetches the shared ResourceManager, creating it on first use, and asks it for that key
 * in the culture held by Culture. Renaming a property without renaming its resource entry makes
 * that lookup return null. Setting Culture before a read changes which translation later reads
 * return, and leaving it null falls back to the current thread's UI culture.
 */
namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// The attributes mark the type as tool-made, and DebuggerNonUserCode makes the debugger step
    /// over its members instead of stopping inside the resource lookups.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class LogSR {

        /// <summary>
        /// Cached manager that stays null until the first ResourceManager read; every string
        /// property goes through it, so the embedded resource set is located once and later lookups
        /// reuse the manager's per-culture cache.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Culture passed to every lookup; when null, ResourceManager uses the thread's current UI
        /// culture, and a culture without its own entry falls back through its parent cultures to
        /// the neutral resources.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// All other members are static, so an instance holds nothing; the constructor is internal
        /// so only this assembly can create one, and the suppression stops the analyzer from
        /// reporting it as never called.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LogSR() {
        }
        
        /// <summary>
        /// EditorBrowsable Advanced hides this from the default completion list, but it can still
        /// be called to look up keys that have no property of their own.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is built lazily rather than when the type loads, so nothing is
                // located until a string is first read. The base name must match the full name of
                // the embedded resource in this assembly; a mismatch shows up as
                // MissingManifestResourceException on the first GetString, not here.
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Infragistics.Reports.Engine.LogSR", typeof(LogSR).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// The backing field is static, so setting this affects every later read on every thread;
        /// the getters do not cache the returned text, so a change takes effect on the next
        /// property read.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Each property from here on passes its own name as the key; GetString returns null
        /// instead of throwing when the resolved resource set lacks the key, so callers that format
        /// the text should expect null if an entry is removed.
        /// </summary>
        internal static string CustomAssembliesExportProvider_AssemblyAddedToCatalog {
            get {
                return ResourceManager.GetString("CustomAssembliesExportProvider_AssemblyAddedToCatalog", resourceCulture);
            }
        }
        
        internal static string CustomAssembliesExportProvider_AssemblyLoaded {
            get {
                return ResourceManager.GetString("CustomAssembliesExportProvider_AssemblyLoaded", resourceCulture);
            }
        }
        
        /// <summary>
        /// The NonPagedReportVisitor keys are looked up independently of each other; the manager
        /// loads a culture's resource set once and keeps it, so repeated reads only do a dictionary
        /// lookup.
        /// </summary>
        internal static string NonPagedReportVisitor_ExportingFragment {
            get {
                return ResourceManager.GetString("NonPagedReportVisitor_ExportingFragment", resourceCulture);
            }
        }
        
        internal static string NonPagedReportVisitor_MergingFragment {
            get {
                return ResourceManager.GetString("NonPagedReportVisitor_MergingFragment", resourceCulture);
            }
        }
        
        internal static string NonPagedReportVisitor_ProcessingFragment {
            get {
                return ResourceManager.GetString("NonPagedReportVisitor_ProcessingFragment", resourceCulture);
            }
        }
        
        /// <summary>
        /// PreviewRenderingEngineFactory keys; the Start and End entries take the same lookup path
        /// and differ only in key, so their text comes entirely from the resource entries.
        /// </summary>
        internal static string PreviewRenderingEngineFactory_CreateLocalEngineEnd {
            get {
                return ResourceManager.GetString("PreviewRenderingEngineFactory_CreateLocalEngineEnd", resourceCulture);
            }
        }
        
        internal static string PreviewRenderingEngineFactory_CreateLocalEngineStart {
            get {
                return ResourceManager.GetString("PreviewRenderingEngineFactory_CreateLocalEngineStart", resourceCulture);
            }
        }
        
        internal static string PreviewRenderingEngineFactory_CreateLoggerFactory {
            get {
                return ResourceManager.GetString("PreviewRenderingEngineFactory_CreateLoggerFactory", resourceCulture);
            }
        }
        
        internal static string PreviewRenderingEngineFactory_Exception {
            get {
                return ResourceManager.GetString("PreviewRenderingEngineFactory_Exception", resourceCulture);
            }
        }
        
        internal static string PreviewRenderingEngineFactory_RemoteLoggerCreate {
            get {
                return ResourceManager.GetString("PreviewRenderingEngineFactory_RemoteLoggerCreate", resourceCulture);
            }
        }
        
        internal static string PreviewRenderingEngineFactory_RemoteLoggerRegister {
            get {
                return ResourceManager.GetString("PreviewRenderingEngineFactory_RemoteLoggerRegister", resourceCulture);
            }
        }
        
        internal static string PreviewRenderingEngineFactory_ReportProcessorInitialize {
            get {
                return ResourceManager.GetString("PreviewRenderingEngineFactory_ReportProcessorInitialize", resourceCulture);
            }
        }
        
        /// <summary>
        /// RemoteReportProcessor keys; GetString returns the stored text unchanged, so any
        /// placeholders in it are left for the caller to fill, for example with string.Format,
        /// which throws FormatException when arguments are missing.
        /// </summary>
        internal static string RemoteReportProcessor_AssemblyFoundDll {
            get {
                return ResourceManager.GetString("RemoteReportProcessor_AssemblyFoundDll", resourceCulture);
            }
        }
        
        internal static string RemoteReportProcessor_AssemblyFoundExe {
            get {
                return ResourceManager.GetString("RemoteReportProcessor_AssemblyFoundExe", resourceCulture);
            }
        }
        
        internal static string RemoteReportProcessor_AssemblyNotFound {
            get {
                return ResourceManager.GetString("RemoteReportProcessor_AssemblyNotFound", resourceCulture);
            }
        }
        
        internal static string RemoteReportProcessor_AssemblyPaths {
            get {
                return ResourceManager.GetString("RemoteReportProcessor_AssemblyPaths", resourceCulture);
            }
        }
        
        internal static string RemoteReportProcessor_AssemblyResolver {
            get {
                return ResourceManager.GetString("RemoteReportProcessor_AssemblyResolver", resourceCulture);
            }
        }
        
        internal static string RemoteReportProcessor_InitializeEnd {
            get {
                return ResourceManager.GetString("RemoteReportProcessor_InitializeEnd", resourceCulture);
            }
        }
        
        internal static string RemoteReportProcessor_InitializeStart {
            get {
                return ResourceManager.GetString("RemoteReportProcessor_InitializeStart", resourceCulture);
            }
        }
        
        internal static string RemoteReportProcessor_ProcessReportStart {
            get {
                return ResourceManager.GetString("RemoteReportProcessor_ProcessReportStart", resourceCulture);
            }
        }
        
        /// <summary>
        /// ReportInstanceModelBuilder keys, read in the same culture as every other group, so
        /// messages from different groups stay in one language for a given Culture setting.
        /// </summary>
        internal static string ReportInstanceModelBuilder_BuildReportEnd {
            get {
                return ResourceManager.GetString("ReportInstanceModelBuilder_BuildReportEnd", resourceCulture);
            }
        }
        
        internal static string ReportInstanceModelBuilder_BuildReportStart {
            get {
                return ResourceManager.GetString("ReportInstanceModelBuilder_BuildReportStart", resourceCulture);
            }
        }
        
        internal static string ReportInstanceModelBuilder_Exception {
            get {
                return ResourceManager.GetString("ReportInstanceModelBuilder_Exception", resourceCulture);
            }
        }
        
        internal static string ReportInstanceModelBuilder_InternalEngineException {
            get {
                return ResourceManager.GetString("ReportInstanceModelBuilder_InternalEngineException", resourceCulture);
            }
        }
        
        /// <summary>
        /// ReportProcessor keys; every read goes through the ResourceManager getter, so whichever
        /// property is read first creates the manager.
        /// </summary>
        internal static string ReportProcessor_CreateDataEvaluationContext {
            get {
                return ResourceManager.GetString("ReportProcessor_CreateDataEvaluationContext", resourceCulture);
            }
        }
        
        internal static string ReportProcessor_CreateParameters {
            get {
                return ResourceManager.GetString("ReportProcessor_CreateParameters", resourceCulture);
            }
        }
        
        internal static string ReportProcessor_CreateReportDataSourceManager {
            get {
                return ResourceManager.GetString("ReportProcessor_CreateReportDataSourceManager", resourceCulture);
            }
        }
        
        internal static string ReportProcessor_CreateReportPlanner {
            get {
                return ResourceManager.GetString("ReportProcessor_CreateReportPlanner", resourceCulture);
            }
        }
        
        internal static string ReportProcessor_ProcessStart {
            get {
                return ResourceManager.GetString("ReportProcessor_ProcessStart", resourceCulture);
            }
        }
        
        internal static string ReportProcessor_ValidateReport {
            get {
                return ResourceManager.GetString("ReportProcessor_ValidateReport", resourceCulture);
            }
        }
        
        /// <summary>
        /// ReportProcessorPreviewAdapter keys; each is a separate lookup that shares nothing with
        /// the others except the manager and the culture.
        /// </summary>
        internal static string ReportProcessorPreviewAdapter_AppDomainCreated {
            get {
                return ResourceManager.GetString("ReportProcessorPreviewAdapter_AppDomainCreated", resourceCulture);
            }
        }
        
        internal static string ReportProcessorPreviewAdapter_AppDomainSetup {
            get {
                return ResourceManager.GetString("ReportProcessorPreviewAdapter_AppDomainSetup", resourceCulture);
            }
        }
        
        internal static string ReportProcessorPreviewAdapter_ConnectionStrings {
            get {
                return ResourceManager.GetString("ReportProcessorPreviewAdapter_ConnectionStrings", resourceCulture);
            }
        }
        
        internal static string ReportProcessorPreviewAdapter_CreateReportProcessor {
            get {
                return ResourceManager.GetString("ReportProcessorPreviewAdapter_CreateReportProcessor", resourceCulture);
            }
        }
        
        internal static string ReportProcessorPreviewAdapter_InitAppDomainEnd {
            get {
                return ResourceManager.GetString("ReportProcessorPreviewAdapter_InitAppDomainEnd", resourceCulture);
            }
        }
        
        internal static string ReportProcessorPreviewAdapter_InitAppDomainStart {
            get {
                return ResourceManager.GetString("ReportProcessorPreviewAdapter_InitAppDomainStart", resourceCulture);
            }
        }
        
        internal static string ReportProcessorPreviewAdapter_InitializeReportProcessorEnd {
            get {
                return ResourceManager.GetString("ReportProcessorPreviewAdapter_InitializeReportProcessorEnd", resourceCulture);
            }
        }
        
        internal static string ReportProcessorPreviewAdapter_InitializeReportProcessorStart {
            get {
                return ResourceManager.GetString("ReportProcessorPreviewAdapter_InitializeReportProcessorStart", resourceCulture);
            }
        }
        
        internal static string ReportProcessorPreviewAdapter_ReportProcessorCreated {
            get {
                return ResourceManager.GetString("ReportProcessorPreviewAdapter_ReportProcessorCreated", resourceCulture);
            }
        }
        
        /// <summary>
        /// ReportVisitorBase keys; no getter checks its result, so a missing entry comes back to
        /// the caller as null.
        /// </summary>
        internal static string ReportVisitorBase_ExportAborted {
            get {
                return ResourceManager.GetString("ReportVisitorBase_ExportAborted", resourceCulture);
            }
        }
        
        internal static string ReportVisitorBase_ExportCanceled {
            get {
                return ResourceManager.GetString("ReportVisitorBase_ExportCanceled", resourceCulture);
            }
        }
        
        internal static string ReportVisitorBase_ExportFinished {
            get {
                return ResourceManager.GetString("ReportVisitorBase_ExportFinished", resourceCulture);
            }
        }
        
        internal static string ReportVisitorBase_ExportingPage {
            get {
                return ResourceManager.GetString("ReportVisitorBase_ExportingPage", resourceCulture);
            }
        }
        
        internal static string ReportVisitorBase_ExportInitiated {
            get {
                return ResourceManager.GetString("ReportVisitorBase_ExportInitiated", resourceCulture);
            }
        }
        
        /// <summary>
        /// RuntimeServiceManager keys, the last group, built the same way as every group above: one
        /// lookup by property name in the current Culture.
        /// </summary>
        internal static string RuntimeServiceManager_Ended {
            get {
                return ResourceManager.GetString("RuntimeServiceManager_Ended", resourceCulture);
            }
        }
        
        internal static string RuntimeServiceManager_Error {
            get {
                return ResourceManager.GetString("RuntimeServiceManager_Error", resourceCulture);
            }
        }
        
        internal static string RuntimeServiceManager_LoaderException {
            get {
                return ResourceManager.GetString("RuntimeServiceManager_LoaderException", resourceCulture);
            }
        }
        
        internal static string RuntimeServiceManager_MissingReportAssembly {
            get {
                return ResourceManager.GetString("RuntimeServiceManager_MissingReportAssembly", resourceCulture);
            }
        }
        
        internal static string RuntimeServiceManager_Started {
            get {
                return ResourceManager.GetString("RuntimeServiceManager_Started", resourceCulture);
            }
        }
    }
}
