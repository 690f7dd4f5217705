/*
 * Wraps a GDI+ bitmap as a background image and converts it on demand into a WPF tile brush,
 * caching that brush per horizontal DPI. Callers read the source pixel size from the properties
 * and pass the current DPI to ToBrush.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using Infragistics.Controls.Grids.Primitives;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Drawing;

namespace Infragistics.Controls.Grids.Core
{
    // Added to support image backgrounds
    internal class SpreadsheetImageBackground
    {
        #region Members

        readonly Bitmap		_bitmap;
        readonly System.Drawing.Imaging.ImageFormat	    _preferredFormat;

        System.Windows.Media.Brush _brush;
        /// <summary>
        /// NaN never equals any value, so the first ToBrush call always builds a brush.
        /// </summary>
        double _brushDpi = double.NaN;

        #endregion // Members

        #region Constructor

        internal SpreadsheetImageBackground(Bitmap bitmap, System.Drawing.Imaging.ImageFormat preferredFormat)
        {
            _bitmap = bitmap;
            _preferredFormat = preferredFormat;
        } 
        #endregion Constructor

        #region Methods

        internal System.Windows.Media.Brush ToBrush(double dpiX, double dpiY)
        {
            // Only dpiX is compared, so a change in dpiY alone returns the cached brush.
            if(dpiX != _brushDpi)
            {
                // This is set before conversion. If the bitmap is null or conversion yields null,
                // later calls at this DPI return the earlier brush, or null, without retrying.
                _brushDpi = dpiX;

                if(_bitmap != null)
                {
                    ImageSource imageSource = SpreadsheetUtilities.ConvertToImageSource(_bitmap, _preferredFormat);
                    if(imageSource != null)
                        _brush = SpreadsheetUtilities.CreateTileBrush(imageSource, dpiX, dpiY);
                } 
            }

            return _brush;
        }

        #endregion // Methods

        #region Properties

        internal Bitmap Bitmap
        {
            get { return _bitmap; }
        }

        internal double PixelWidth
        {
            // Both size properties read the bitmap directly and expect it to be non-null.
            get { return _bitmap.Width; }
        }

        internal double PixelHeight
        {
            get { return _bitmap.Height; }
        } 

        #endregion // Properties
    }
}
