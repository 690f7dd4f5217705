using System;
using System.Collections.Generic;
using Infragistics.Reports;
using Instance = Infragistics.Reports.Instance;

namespace Infragistics.Controls.Reports
{
    /// <summary>
    /// Declares properties and methods for downloading images embedded in report definition.
    /// </summary>
    internal interface IImagesDownloader
    {
        /// <summary>
        /// Occurs when download of image is completed.
        /// </summary>
        event EventHandler<ImageDownloadEventArgs> DownloadCompleted;

        /// <summary>
        /// Downloads images embedded in provided collection.
        /// </summary>
        /// <param name="imagesToDownload">The collection of embedded images to download.</param>
        void DownloadImages(IEnumerable<Instance.Image> imagesToDownload);

        /// <summary>
        /// Downloads provided image, if it was not downloaded already.
        /// </summary>
        /// <param name="imageToDownload">The image to download</param>
        void DownloadImage(Instance.Image imageToDownload);
        
        /// <summary>
        /// Gets the number of all images already downloaded by this downloader.
        /// </summary>
        int DownloadedImagesCount { get; }
        
        /// <summary>
        /// Gets the result of downloading of provided image.
        /// </summary>
        /// <param name="imageToDownload">The image to get results of downloading for.</param>
        /// <returns>Object containing results of downloaded image.</returns>
        ImageDownloadResult GetDownloadedImageResult(Instance.Image imageToDownload);

        /// <summary>
        /// Cleans all downloaded images data.
        /// </summary>
        void CleanDownloadedImages();
    }
}
