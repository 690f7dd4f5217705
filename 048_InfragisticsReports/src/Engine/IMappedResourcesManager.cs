using Infragistics.Models.Data;

namespace Infragistics.Reports.Engine
{
	/// <summary>
	/// The MappedResorcesManager is responsible for finding attachments in a rtx and mapping the to URLs.
	/// </summary>
	internal interface IMappedResourcesManager : IEngineService
	{
		/// <summary>
		/// Maps resource bytes or a file path to a URL. ResourceFromMappedUrl maps such a URL back
		/// to the bytes.
		/// </summary>
		string MappedUrlFromResource(byte[] resourceBytes, string format, bool asAttachment);

		string MappedUrlFromFile(string resourceFilePath, string format, bool asAttachment);

		byte[] ResourceFromMappedUrl(string resourceUrl);

		/// <summary>
		/// When false, SaveResourceToFile cannot use local storage.
		/// </summary>
		bool CanUseLocalStorage { get; }

		string SaveResourceToFile(byte[] resourceBytes);
	}
}
