/*
 * Turns an image definition into a positioned image instance. ProcessItem sizes the instance from
 * the definition, or from the boundaries where a dimension is unset, and asks the host to resolve
 * bindings. Then, depending on the host configuration's server-processing flag, it replaces inline
 * bytes or a rooted file path with a URL from the host's resource manager. The host serves both as
 * processor host and, through a cast, as the facade that supplies configuration and storage.
 */
using System;
using System.Linq.Expressions;
using Infragistics.Reports.Instance;

namespace Infragistics.Reports.Engine
{
	internal class ImageProcessor : IReportItemProcessor
	{
		#region Methods
		#region Methods.Private
		#region Methods.Private.Static

		/// <summary>
		/// Registered by the attribute as the factory for image definitions; a non-image item fails
		/// the direct cast.
		/// </summary>
		[ControlProcessorFactory(typeof(Infragistics.Reports.Image))]
		internal static IReportItemProcessor ImageProcessorFactory(Infragistics.Reports.ReportItem item, IControlProcessorHost host)
		{
			return new ImageProcessor((Infragistics.Reports.Image)item, host);
		}

		#endregion
		#endregion
		#endregion
		#region Constructor
		internal ImageProcessor(Infragistics.Reports.Image image, IControlProcessorHost host)
		{
			this.Image = image;
			this.Host = host;

			ProcessingStatus = ProcessingStatus.None;
		}
		#endregion
		#region Methods
		#region Methods.Public
		#region Methods.Public.IReportItemProcessor

		/// <inheritdoc />
		public Instance.ReportItem ProcessItem(Rectangle boundaries)
		{
			Infragistics.Reports.DataContract.NotNull(boundaries, "boundaries");

			try
			{
				// A dimension whose value is NaN or 0 counts as unset and takes the boundaries
				// size, so an unsized image in 200×50 px boundaries becomes 200×50.
				double imageWidthInPx = (!double.IsNaN(Image.Width.Value) && !Image.Width.Value.Equals(0)) ? Image.Width.InPixels : boundaries.Width;
				double imageHeightInPx = (!double.IsNaN(Image.Height.Value) && !Image.Height.Value.Equals(0)) ? Image.Height.InPixels : boundaries.Height;
				var resultingImage = new Instance.Image(Image);

				resultingImage.PositionXInPx = boundaries.Left; //position of the top, left corner
				resultingImage.PositionYInPx = boundaries.Top;

				resultingImage.HeightInPx = imageHeightInPx;
				resultingImage.WidthInPx = imageWidthInPx;

				Instance.Image effectiveImage = resultingImage;
				// Bindings are resolved first, so the storage checks below read the bound
				// ImageBytes and ImageUrl.
				Host.ResolveBindings(effectiveImage);
				if (ImageMappingRequired(effectiveImage))
				{
					// Once stored, the image is referenced by the returned URL only; bytes and
					// name are cleared.
					effectiveImage.ImageUrl = SaveImageInReportStorage(effectiveImage.ImageBytes, effectiveImage.ImageUrl);
					effectiveImage.ImageBytes = null;
					effectiveImage.ImageName = System.String.Empty;
				}
				else
					if (CanUseFromLocalStorage(effectiveImage))
					{
						effectiveImage.ImageUrl = SaveImageInLocalStorage(effectiveImage.ImageBytes);
						effectiveImage.ImageBytes = null;
						effectiveImage.ImageName = System.String.Empty;
					}

				ProcessingStatus = ProcessingStatus.Processed;
				return effectiveImage;
			}
			catch (Exception ex)
			{
				// Any failure is rethrown with the image-processing message and the original as
				// inner exception; ProcessingStatus is then not set to Processed.
				throw new InternalProcessorException(SR.ImageProcessingErrorMsg, ex);
			}
		}

		/// <summary>
		/// Gets the status of the processing
		/// </summary>
		/// <value>The status of the processing.</value>
		public ProcessingStatus ProcessingStatus
		{
			get;
			private set;
		}
		/// <summary>
		/// Gets the report item passed to the constructor
		/// </summary>
		public Infragistics.Reports.ReportItem ReportItemDefinition
		{
			get
			{
				return Image;
			}
		}
		/// <summary>
		/// Called when some user operation requests that the processing to be cancelled.
		/// </summary>
		public void Cancel()
		{
			this.Host.Cancel();
		}
		/// <summary>
		/// Restarts this instance.
		/// </summary>
		public void Restart()
		{
			// Resets only the status; no state from the previous ProcessItem call is kept in this
			// processor.
			DataContract.Precondition(() => (this.ProcessingStatus == ProcessingStatus.None) || (this.ProcessingStatus == ProcessingStatus.Processed), SR.CannotRestartUnfinishedProccessingcursor);
			this.ProcessingStatus = ProcessingStatus.None;
		}


		#endregion
		#endregion
		#region Methods.Private

		private bool ImageMappingRequired(Instance.Image image)
		{
			// Mapping applies to non-empty bytes or to a rooted path not starting with '/': a
			// drive path such as C:\img\a.png is mapped, while /img/a.png and relative paths are
			// kept.
			return (IsServerProcessing &&
				((image.ImageBytes != null && image.ImageBytes.Length > 0) ||
				(!string.IsNullOrEmpty(image.ImageUrl) && System.IO.Path.IsPathRooted(image.ImageUrl) && !image.ImageUrl.StartsWith("/", System.StringComparison.Ordinal))));
		}

		private bool CanUseFromLocalStorage(Instance.Image image)
		{
			// Off the server, only non-empty bytes are stored, and only when the resource manager
			// allows local storage.
			return !IsServerProcessing && image.ImageBytes != null && image.ImageBytes.Length > 0 && ResourcesManager.CanUseLocalStorage;
		}

		private string SaveImageInReportStorage(byte[] imageBytes, string imageUrl)
		{
			// Bytes take precedence over the URL.
			if (imageBytes != null)
			{
				return ResourcesManager.MappedUrlFromResource(imageBytes, "image", false);
			}
			else
			{
				return ResourcesManager.MappedUrlFromFile(imageUrl, "image", false);
			}
		}

		private string SaveImageInLocalStorage(byte[] imageBytes)
		{
			return ResourcesManager.SaveResourceToFile(imageBytes);
		}

		private IServiceModelConfiguration Configuration
		{
			get
			{
				// Requires the host to implement IServiceModelFacade too; otherwise the cast gives
				// null and this access throws.
				return (Host as IServiceModelFacade).Configuration;
			}
		}

		private bool IsServerProcessing
		{
			get
			{
				return Configuration.IsServerProcessing;
			}
		}

		private IMappedResourcesManager ResourcesManager
		{
			get
			{
				return (Host as IServiceModelFacade).ResourcesManager;
			}
		}
		#endregion
		#endregion
		#region Properties
		#region Properties.Private
		/// <summary>
		/// Gets or sets the image.
		/// </summary>
		/// <value>
		/// The image.
		/// </value>
		private Infragistics.Reports.Image Image
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the host.
		/// </summary>
		/// <value>
		/// The host.
		/// </value>
		private IControlProcessorHost Host
		{
			get;
			set;
		}
		#endregion
		#endregion
	}
}
