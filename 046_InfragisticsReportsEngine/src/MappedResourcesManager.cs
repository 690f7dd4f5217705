using System.ComponentModel.Composition;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;



namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// A Converter from the byte[] arrays to Uri and backwards
    /// This object is per report engine
    /// </summary>
    [EngineService(typeof(IMappedResourcesManager))]
    internal class MappedResourcesManager : ServiceModelFacade<IMappedResourcesManager>, IMappedResourcesManager
    {
        /// <summary>
        /// Storage keys and the URL suffix used by the handler that serves resources.
        /// </summary>
        private const string ModuleName = "RESOURCES";
        private const string EntryKey = "ITEM";
        private const string HandlerMapping = "igrResource";

        private int resourcesCount;

        //  Contains mapping beetween the local file path and its generated url
        private readonly IDictionary<string, string> fileToId = new Dictionary<string, string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="MappedResourcesManager"/> class.
        /// </summary>
        /// <param name="serviceModel">The service model.</param>
        [ImportingConstructor]
        public MappedResourcesManager(IServiceModelManager serviceModel) : base(serviceModel)
        {
        }

        /// <summary>
        /// Gets the Url mapped to some external resource.
        /// </summary>
        /// <param name="resourceBytes">The resource bytes that must be mapped.</param>
        /// <param name="format">The format of the resource.</param>
        /// <param name="asAttachment">
        /// if set to <c>true</c> it will share the resource to the client.
        /// </param>
        /// <returns>The url mapped to the bytes.</returns>
        /// <remarks>The result may differ depending the conditions of running the engine.</remarks>
        public string MappedUrlFromResource(byte[] resourceBytes, string format, bool asAttachment)
        {
            // Interlocked keeps ids unique when threads map resources at the same time; ids start
            // at 1.
            var instanceId = Interlocked.Increment(ref resourcesCount);

            ReportStorage.Save(
                ModuleName,
                EntryKey,
                instanceId,
                resourceBytes);

            return string.Format(
                CultureInfo.InvariantCulture,
                "{0}/{1}/{2}.{3}.{4}.{5}",
                ServerUri.OriginalString.TrimEnd(new[] { '/' }),
                SessionId,
                format,
                instanceId,
                asAttachment,
                MappedResourcesManager.HandlerMapping);
        }

        /// <summary>
        /// Gets the URL mapped to some external resource.
        /// </summary>
        /// <param name="resourceFilePath">The resource path.</param>
        /// <param name="format">The format.</param>
        /// <param name="asAttachment">if set to <c>true</c> [as attachment].</param>
        /// <remarks>
        /// The result may differ depending the conditions of running the engine.
        /// </remarks>
        public string MappedUrlFromFile(string resourceFilePath, string format, bool asAttachment)
        {
            if (!Path.IsPathRooted(resourceFilePath))
            {
                // Relative paths are returned as they are and are not stored.
                return resourceFilePath;
            }

            if (!File.Exists(resourceFilePath))
            {
                return string.Empty;
            }

            // Each rooted file is stored only once per manager and then reuses its first URL, even
            // when later calls pass a different format or attachment flag.
            lock (fileToId)
            {
                if (!fileToId.ContainsKey(resourceFilePath))
                {
                    fileToId[resourceFilePath] = MappedUrlFromResource(
                        File.ReadAllBytes(resourceFilePath),
                        format,
                        asAttachment);
                }

                return fileToId[resourceFilePath];
            }
        }

        /// <summary>
        /// Gets the resource bytes from mapped URL.
        /// </summary>
        /// <param name="mappedUrl">The mapped URL.</param>
        /// <returns>The resource bytes mapped to the url.</returns>
        public byte[] ResourceFromMappedUrl(string mappedUrl)
        {
            DataContract.NotNull(mappedUrl, "mappedUrl");
            // Reads the id from the second dot-separated token of the last path segment, the
            // format written by MappedUrlFromResource.
            string[] tokens = mappedUrl.Substring(mappedUrl.LastIndexOf('/') + 1).Split('.');

            int instanceId = int.Parse(tokens[1], CultureInfo.InvariantCulture);

            return ReportStorage.Restore<byte[]>(ModuleName, EntryKey, instanceId);
        }

        /// <summary>
        /// Gets a value indicating whether this instance can use local storage.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance use local storage; otherwise, <c>false</c>.
        /// </value>
        public bool CanUseLocalStorage
        {
            get { return this.ReportStorage is ILocalStorage; }
        }

        /// <summary> 
        /// Saves the resource to File.
        /// </summary>
        /// <param name="resourceBytes">The resource bytes.</param>
        /// <returns>The file Path where the resource was stored.</returns>
        public string SaveResourceToFile(byte[] resourceBytes)
        {
            // Valid only when CanUseLocalStorage is true; otherwise the cast throws.
            return ((ILocalStorage)this.ReportStorage).ToFile(resourceBytes);
        }

        private Uri ServerUri
        {
            get
            {
                // A configured virtual root takes priority over the server URI.
                return Configuration.VirtualRoot ?? Configuration.ServerUri;
            }
        }

        private string SessionId
        {
            get
            {
                return Configuration.SessionId;
            }
        }
    }
}
