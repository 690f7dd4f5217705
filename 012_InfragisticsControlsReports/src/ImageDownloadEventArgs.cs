using System;
using System.Windows.Media.Imaging;
using Instance = Infragistics.Reports.Instance;

namespace Infragistics.Controls.Reports
{
    /// <summary>
    /// The outcome of downloading one report image: the bitmap, or the error it failed with.
    /// </summary>
    internal sealed class ImageDownloadResult
    {
        public ImageDownloadResult(BitmapSource bitmap, Exception error)
        {
            this.Bitmap = bitmap;
            this.Error = error;
        }

        public BitmapSource Bitmap { get; private set; }

        public Exception Error { get; private set; }
    }

    /// <summary>
    /// Event data naming the image whose download finished and its outcome.
    /// </summary>
    internal sealed class ImageDownloadEventArgs : EventArgs
    {
        public ImageDownloadEventArgs(Instance.Image image, ImageDownloadResult result)
        {
            this.Image = image;
            this.Result = result;
        }

        public Instance.Image Image { get; private set; }

        public ImageDownloadResult Result { get; private set; }
    }
}
