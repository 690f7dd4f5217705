// Base class of the cell text measurers (auto-fit, row heights) of the Documents.Excel library.
using System;
using System.Windows;

namespace Infragistics.Documents.Excel
{
	public abstract class TextMetricsProviderBase : IDisposable
	{
		private readonly Workbook _workbook;

		protected TextMetricsProviderBase( Workbook workbook )
		{
			_workbook = workbook;
		}

		public abstract bool IsDisplayProvider { get; }

		public abstract double GetDefaultRowHeight( WorksheetCellFormatData format );

		public abstract double GetUnderlineHeight( WorksheetCellFormatData format );

		public abstract Size MeasureText( WorksheetCellFormatData format, string text, Size? proposedSize = null, bool scaleForDpi = true, bool forceSingleLine = false );

		/// <summary>
		/// Converts a size measured in screen pixels back to device-independent units.
		/// </summary>
		protected void ScaleForDpi( ref Size size )
		{
			double dpiX = Workbook.GetScreenDpi( _workbook, false ) / 96d;
			double dpiY = Workbook.GetScreenDpi( _workbook, true ) / 96d;

			size = new Size( size.Width / dpiX, size.Height / dpiY );
		}

		/// <summary>
		/// Every underline style adds its height; None and Default draw no underline.
		/// </summary>
		protected static bool ShouldAddUnderlineHeight( FontUnderlineStyle underlineStyle )
		{
			return underlineStyle != FontUnderlineStyle.None && underlineStyle != FontUnderlineStyle.Default;
		}

		public virtual void Dispose()
		{
		}
	}
}
