/*
 * Hosts a report processor behind a MarshalByRefObject so it can be driven from another
 * application domain. Initialize must run before any other member: it parses the serialized
 * report, builds the service model, creates the processor and post-processor, forwards the
 * processor's events to the caller's callbacks and installs an assembly resolver. Each request
 * wraps the caller's remote callback in a local action, so results and errors travel back through
 * that callback. Page and fragment results are written as XML and sent with the data sources found
 * by visitor passes, which all share the post-processor's collection.
 */
namespace Infragistics.Reports.Engine
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using Infragistics.Models.Data;
    using Infragistics.Models.Data.Serialization;
    using Infragistics.Reports;
    using Infragistics.Reports.Client;
    using Infragistics.Reports.Instance;
    using Infragistics.Reports.Logging;
    using Infragistics.Reports.Server;
    using Microsoft.Win32;
    using Page = Infragistics.Reports.Instance.Page;

    /// <summary>
    /// Exposes report processor remotely.
    /// </summary>
    internal class RemoteReportProcessor : MarshalByRefObject
    {
        /// <summary>
        /// Shared by all instances. Requests and resolver tracing both log through it.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger("Engine");
        private IPostProcessor _postProcessor;
        private IReportProcessor _reportProcessor;
        private Report _reportDefinition;
        private IReportProcessingCallbacks _callbacks;
        private IServiceModelManager _serviceModel;
        /// <summary>
        /// Search folders for the assembly resolver, in lookup order: the registry-derived folder
        /// first, then the caller's paths.
        /// </summary>
        private List<string> _assemblyPaths;

        /// <summary>
        /// Each read builds new settings that list the report definition as an external document
        /// for the XML writer. The batch methods read it once, before their loops, and reuse it.
        /// </summary>
        private DataXmlWriterSettings WritterSettings
        {
            get
            {
                return new DataXmlWriterSettings
                {
                    ExternalDocuments = new[]
                    {
                        new DataDocument(_reportDefinition)
                    }
                };
            }
        }

        /// <summary>
        /// Returning null gives the remoting lease an infinite lifetime, so the proxy stays valid
        /// for as long as the host domain lives.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Sets every field the other members use, so it must be called first. Calling it again
        /// adds a second AssemblyResolve handler to the domain and a new set of event
        /// subscriptions.
        /// </summary>
        internal void Initialize(IEnumerable<string> assemblyPaths, string serializedReport, IDictionary<string, ConnectionStringData> connectionStrings, IReportProcessingCallbacks callbacks)
        {
            Logger.Info(LogSR.RemoteReportProcessor_InitializeStart);

            // A new list on each call, so paths from an earlier call are not kept.
            this._assemblyPaths = new List<string>();
            // Registry.GetValue returns null when the key or value is missing, and then no extra
            // folder is added.
            object assemblyPath = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\WCFRIAServices\\v1.0", "InstallPath", null);
            if (assemblyPath != null)
            {
                // If the value is not a string, the cast yields null and the relative folder is
                // combined with an empty base.
                string silverlightLibraries = Path.Combine(assemblyPath as string ?? string.Empty, @"v1.0\Libraries\Silverlight");

                this._assemblyPaths.Add(silverlightLibraries);
            }

            // A null path list is allowed and only skips this step.
            if (assemblyPaths != null)
            {
                foreach (string path in assemblyPaths)
                {
                    this._assemblyPaths.Add(path);
                }
            }

            Logger.LogEvent(LogLevel.Trace, LogSR.RemoteReportProcessor_AssemblyPaths, this._assemblyPaths);
            // Stored before the event handlers are attached below, because every handler forwards
            // to it.
            this._callbacks = callbacks;
            Report report = DataXmlReader.LoadFromString<Report>(serializedReport, new DataXmlReaderSettings(DataXmlFormat.Default));
            // Each initialization gets a fresh GUID as its session id, so two processors never
            // share a session.
            var config = new ServiceModelConfiguration
            {
                EngineMode = EngineMode.RemoteServer,
                SessionId = Guid.NewGuid().ToString(),
                ReportDefinition = report,
                ConnectionStrings = connectionStrings
            };

            // The post-processor and the processor below are both built on this one service model.
            this._serviceModel = ServiceModelBuilder.Setup(config);

            this._postProcessor = new PostProcessorVisitor(this._serviceModel);
            this._reportDefinition = report;
            this._reportProcessor = new ReportProcessor(this._serviceModel);

            this._reportProcessor.ProcessReportStarted += this.ReportProcessorProcessReportStarted;
            this._reportProcessor.ProcessReportCompleted += this.ReportProcessorProcessReportCompleted;
            this._reportProcessor.RepaginationCompleted += this.ReportProcessorRepaginationCompleted;
            this._reportProcessor.CancelProcessingCompleted += this.ReportProcessorCancelProcessingCompleted;
            this._reportProcessor.PageAvailable += this.ReportProcessorPageAvailable;

            // Hooked last, after _assemblyPaths is filled, because the handler walks that list.
            System.AppDomain.CurrentDomain.AssemblyResolve += this.CurrentDomainAssemblyResolve;
            Logger.Info(LogSR.RemoteReportProcessor_InitializeEnd);
        }

        /// <summary>
        /// The five handlers below forward each processor event unchanged to the callbacks passed
        /// to Initialize.
        /// </summary>
        internal void ReportProcessorPageAvailable(object sender, PageAvailableEventArgs e)
        {
            this._callbacks.ReportProcessorPageAvailable(sender, e);
        }

        internal void ReportProcessorCancelProcessingCompleted(object sender, ReportProcessorEventArgs e)
        {
            this._callbacks.ReportProcessorCancelProcessingCompleted(sender, e);
        }

        internal void ReportProcessorRepaginationCompleted(object sender, ReportProcessorEventArgs e)
        {
            this._callbacks.ReportProcessorRepaginationCompleted(sender, e);
        }

        internal void ReportProcessorProcessReportCompleted(object sender, ReportProcessorEventArgs e)
        {
            this._callbacks.ReportProcessorProcessReportCompleted(sender, e);
        }

        internal void ReportProcessorProcessReportStarted(object sender, ReportProcessorEventArgs e)
        {
            this._callbacks.ReportProcessorProcessReportStarted(sender, e);
        }

        /// <summary>
        /// Gets the report definition.
        /// </summary>
        public Report ReportDefinition
        {
            get { return this._reportDefinition; }
        }

        #region Get Pages Methods

        /// <summary>
        /// The remote callback's Invoke methods become the local action's delegates. The callback
        /// is a MarshalByRefObject, so invoking it runs on the object in the domain where it was
        /// created.
        /// </summary>
        internal void ProcessReport(IDictionary<string, string> parameters, PageSettingsData pageSettingsData, RemoteAsyncReportProcessorAction<int> callback)
        {
            Logger.Info(LogSR.RemoteReportProcessor_ProcessReportStart);
            this._reportProcessor.ProcessReport(parameters, pageSettingsData, new AsyncReportProcessorAction<int>
            {
                AsyncError = callback.InvokeAsyncError,
                Result = callback.InvokeResult
            });
        }

        internal void Repaginate(PageSettingsData pageSettingsData, RemoteAsyncReportProcessorAction<int> callback)
        {
            this._reportProcessor.Repaginate(pageSettingsData, new AsyncReportProcessorAction<int>
            {
                AsyncError = callback.InvokeAsyncError,
                Result = callback.InvokeResult,
            });
        }

        /// <summary>
        /// Unhooks page, start, completion and repagination events first, so no more progress
        /// reaches the caller. CancelProcessingCompleted stays hooked, so the cancel completion is
        /// still forwarded.
        /// </summary>
        internal void CancelProcessing(bool cleanReportResources, RemoteAsyncReportProcessorAction<bool> callback)
        {
            this._reportProcessor.PageAvailable -= this.ReportProcessorPageAvailable;
            this._reportProcessor.ProcessReportCompleted -= this.ReportProcessorProcessReportCompleted;
            this._reportProcessor.ProcessReportStarted -= this.ReportProcessorProcessReportStarted;
            this._reportProcessor.RepaginationCompleted -= this.ReportProcessorRepaginationCompleted;

            this._reportProcessor.CancelProcessing(cleanReportResources, new AsyncReportProcessorAction<bool>
            {
                AsyncError = callback.InvokeAsyncError,
                Result = callback.InvokeResult
            });
        }

        internal void HasEndedCancelProcessing(RemoteAsyncReportProcessorAction<bool> callback)
        {
            this._reportProcessor.HasEndedCancelProcessing(new AsyncReportProcessorAction<bool>
            {
                AsyncError = callback.InvokeAsyncError,
                Result = callback.InvokeResult,
            });
        }

        /// <summary>
        /// This overload reports through a callback; the overload after it returns the answer
        /// directly.
        /// </summary>
        internal void HasEndedProcessing(RemoteAsyncReportProcessorAction<bool> callback)
        {
            this._reportProcessor.HasEndedProcessing(new AsyncReportProcessorAction<bool>
            {
                AsyncError = callback.InvokeAsyncError,
                Result = callback.InvokeResult,
            });
        }

        internal bool HasEndedProcessing()
        {
            return this._reportProcessor.HasEndedProcessing();
        }

        internal bool HasEndedRepaginating()
        {
            return this._reportProcessor.HasEndedRepaginating();
        }

        /// <summary>
        /// The processor gives back a Page object. The lambda turns it into one XML string plus its
        /// data sources before the result crosses back to the caller.
        /// </summary>
        internal void GetPage(int pageNumber, RemoteAsyncReportProcessorAction<ReportPageRange> callback)
        {
            this._reportProcessor.GetPage(pageNumber, new AsyncReportProcessorAction<Page>
            {
                AsyncError = callback.InvokeAsyncError,
                Result = page =>
                {
                    // GetDataSources clears the shared collection on each call. Taking a list here
                    // keeps this page's sources.
                    var serializedDataSource = this.GetDataSources(page).ToList();

                    var result = new ReportPageRange
                    {
                        Pages = new List<string> { DataXmlWriter.SaveToString(page, this.WritterSettings) },
                        SerializedReportDataSources = serializedDataSource,
                    };

                    callback.InvokeResult(result);
                },
            });
        }

        /// <summary>
        /// The range string goes to the processor unparsed. The result merges all matching pages
        /// into one ReportPageRange.
        /// </summary>
        internal void GetPageRange(string range, RemoteAsyncReportProcessorAction<ReportPageRange> callback)
        {
            this._reportProcessor.GetPageRange(range, new AsyncReportProcessorAction<IEnumerable<Page>>
            {
                AsyncError = callback.InvokeAsyncError,
                Result = pages =>
                 {
                     var pageRange = new ReportPageRange
                                     {
                                         Pages = new List<string>(),
                                         SerializedReportDataSources = new List<SerializedReportDataSource>(),
                                     };

                     // Read once so the whole range uses one settings object.
                     var writterSettings = this.WritterSettings;
                     foreach (var page in pages)
                     {
                         pageRange.Pages.Add(DataXmlWriter.SaveToString(page, writterSettings));
                         // Already a list, so the next page's Clear on the shared collection does
                         // not change it.
                         var serializedDataSources = this.GetDataSources(page);
                         // Skips a data source the range already holds. For example, if pages 1
                         // and 2 both use source "A", it is added only once.
                         foreach (var ds in serializedDataSources.Where(ds => !pageRange.ContainsSerializedReportDataSource(ds)))
                         {
                             pageRange.SerializedReportDataSources.Add(ds);
                         }
                     }

                     callback.InvokeResult(pageRange);
                 },
            });
        }

        /// <summary>
        /// Works like GetPageRange, but for fragments, and each XML string is sent as UTF-8 bytes
        /// rather than as a string.
        /// </summary>
        internal void GetFragments(RemoteAsyncReportProcessorAction<ReportFragments> callback)
        {
            // Unlike the other request methods, a null callback is rejected up front here.
            DataContract.NotNull(callback, "callback");

            this._reportProcessor.GetFragments(new AsyncReportProcessorAction<IEnumerable<Fragment>>
            {
                AsyncError = callback.InvokeAsyncError,
                Result = fragments =>
                 {
                     var enc = new UTF8Encoding();
                     var reportFragments = new ReportFragments
                                             {
                                                 Fragments = new List<byte[]>(),
                                                 SerializedReportDataSources = new List<SerializedReportDataSource>(),
                                             };

                     var writterSettings = this.WritterSettings;
                     foreach (var fragment in fragments)
                     {
                         reportFragments.Fragments.Add(enc.GetBytes(DataXmlWriter.SaveToString(fragment, writterSettings)));
                         var serializedDataSources = this.GetDataSources(fragment);
                         // Drops sources the result already holds, so a source shared by several
                         // fragments appears once.
                         foreach (var ds in serializedDataSources.Where(ds => !reportFragments.ContainsSerializedReportDataSource(ds)))
                         {
                             reportFragments.SerializedReportDataSources.Add(ds);
                         }
                     }

                     callback.InvokeResult(reportFragments);
                 },
            });
        }

        internal void PageCount(RemoteAsyncReportProcessorAction<int> callback)
        {
            this._reportProcessor.PageCount(new AsyncReportProcessorAction<int>
            {
                AsyncError = callback.InvokeAsyncError,
                Result = callback.InvokeResult
            });
        }

        internal void GetParametersValues(IDictionary<string, string> selectedParametersValues, RemoteAsyncReportProcessorAction<IEnumerable<Parameter>> callback)
        {
            this._reportProcessor.GetParametersValues(selectedParametersValues, new AsyncReportProcessorAction<IEnumerable<Parameter>>
            {
                AsyncError = callback.InvokeAsyncError,
                Result = callback.InvokeResult
            });
        }

        /// <summary>
        /// Runs the post-processor over the page, which fills its SerializedDataSources. The merge
        /// visitor then walks the page against that collection, and each key and byte value becomes
        /// an id and a UTF-8 string.
        /// </summary>
        private IEnumerable<SerializedReportDataSource> GetDataSources(Page page)
        {
            // The collection lives on the post-processor and outlives calls, so it is cleared
            // first. A null page therefore yields an empty list.
            this._postProcessor.SerializedDataSources.Clear();
            if (page != null)
            {
                page.Process(this._postProcessor);

                var dataSourceVisitor = new DataSourceMergeVisitor(page, this._postProcessor.SerializedDataSources);
                dataSourceVisitor.VisitEnter();
            }

            // ToList copies the entries now. A lazy query would read the collection after the next
            // call has cleared it.
            return this._postProcessor.SerializedDataSources
                .Select(dataSet => new SerializedReportDataSource
                                   {
                                       ReportDataSourceId = dataSet.Key,
                                       ReportDataSource = Encoding.UTF8.GetString(dataSet.Value),
                                   })
                .ToList();
        }

        /// <summary>
        /// The fragment version of the page method above, with a merge visitor made for fragments.
        /// It follows the same clear-then-fill order on the shared collection.
        /// </summary>
        private IEnumerable<SerializedReportDataSource> GetDataSources(Fragment fragment)
        {
            this._postProcessor.SerializedDataSources.Clear();
            if (fragment != null)
            {
                fragment.Process(this._postProcessor);

                var dataSourceVisitor = new FragmentDataSourceMergeVisitor(fragment, this._postProcessor.SerializedDataSources);
                dataSourceVisitor.VisitEnter();
            }

            return this._postProcessor.SerializedDataSources
                .Select(dataSet => new SerializedReportDataSource
                {
                    ReportDataSourceId = dataSet.Key,
                    ReportDataSource = Encoding.UTF8.GetString(dataSet.Value),
                })
                .ToList();
        }

        #endregion

        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.Reflection.Assembly.LoadFrom", Justification = "Is part of the workaround.")]
        private Assembly CurrentDomainAssemblyResolve(object sender, ResolveEventArgs args)
        {
            Logger.LogEvent(LogLevel.Trace, "Try to resolve assembly: {0}", args.Name);
            var commaIndex = args.Name.IndexOf(',');
            if (commaIndex == -1)
            {
                commaIndex = args.Name.Length;
            }

            // In each folder, Foo.dll is tried before Foo.exe. The first file that exists is
            // loaded, so earlier folders win.
            foreach (var path in this._assemblyPaths)
            {
                string pathDll = Path.Combine(path, args.Name.Substring(0, commaIndex) + ".dll");

                if (File.Exists(pathDll))
                {
                    if (Logger.ShouldLogLevel(LogLevel.Trace))
                    {
                        Logger.LogEvent(LogLevel.Trace, "Found dll: {0}", pathDll);
                    }

                    return Assembly.LoadFrom(pathDll);
                }

                string pathExe = Path.Combine(path, args.Name.Substring(0, commaIndex) + ".exe");
                if (File.Exists(pathExe))
                {
                    if (Logger.ShouldLogLevel(LogLevel.Trace))
                    {
                        Logger.LogEvent(LogLevel.Trace, "Found exe: {0}", pathExe);
                    }

                    return Assembly.LoadFrom(pathExe);
                }
            }

            Logger.LogEvent(LogLevel.Trace, "Not found");
            // Returning null lets the load fail as it would without this handler.
            return null;               
        }
    }
}
