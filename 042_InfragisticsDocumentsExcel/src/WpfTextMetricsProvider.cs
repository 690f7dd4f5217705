using System;
using System.Collections.Generic;
using System.Windows;
using Infragistics.Controls;


namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// This measures cell text with WPF typography, scaled from 96-DPI device-independent units to
	/// the screen DPI.
	/// </summary>
	internal class WpfTextMetricsProvider : TextMetricsProviderBase
	{
		/// <summary>
		/// Run properties are cached per format. Equal format data reuse one entry, so building
		/// fonts is done once per distinct format.
		/// </summary>
		private Dictionary<WorksheetCellFormatData, IGTextRunProperties> _cachedRunProps;
		private readonly double DpiX;
		private readonly double DpiY;
		private readonly bool _isDisplayProvider;

		internal WpfTextMetricsProvider( Workbook workbook, bool isForDisplay )
			: base( workbook )
		{
			_isDisplayProvider = isForDisplay;

			_cachedRunProps = new Dictionary<WorksheetCellFormatData, IGTextRunProperties>();

			// get the scaling factor for dpi per axis
			this.DpiX = Workbook.GetScreenDpi( workbook, false ) / 96.0d;
			this.DpiY = Workbook.GetScreenDpi( workbook, true ) / 96.0d;
		}


		public override double GetDefaultRowHeight( WorksheetCellFormatData format )
		{
			IGTextRunProperties props = this.GetTextRunProperties( format );
			// Line height is the family's line spacing multiplied by the em size in
			// device-independent units.
			double height = props.Typeface.FontFamily.LineSpacing * props.FontRenderingEmSize;

			// for default row height, scale by dpi y
			return height * this.DpiY;
		}

		public override bool IsDisplayProvider
		{
			get { return _isDisplayProvider; }
		}

		public override Size MeasureText( WorksheetCellFormatData format, string text, Size? proposedSize = null, bool scaleForDpi = true, bool forceSingleLine = false )
		{
			IGTextRunProperties runProps = this.GetTextRunProperties( format );
			StringTextSource src = new StringTextSource( text, 0, text.Length, runProps );

			// If the proposed size is not specified, we don't want to wrap since 
			// we'll have infinite width. However, for wrapped text we do need to 
			// wrap in case the proposed size has an infinite width.
			//
			TextWrapping wrap = proposedSize != null && format.ComputedWrapText == true
				? TextWrapping.Wrap
				: TextWrapping.NoWrap;

			IGTextParagraphProperties paraProps = new IGTextParagraphProperties( FlowDirection.LeftToRight, runProps, wrap, IGTextAlignment.Left );

			// An absent or effectively infinite width is passed as 0.
			var width = proposedSize != null && proposedSize.Value.Width < int.MaxValue
				? proposedSize.Value.Width
				: 0;

			MultilineFormattedText mft = new MultilineFormattedText( src, runProps, paraProps, width, src.Length );

			// Trailing spaces are included so a column is sized to fit them as well.
			double metricsWidth = mft.WidthIncludingTrailingWhitespace;
			double metricsHeight = mft.Height;

			// scale to account for dpi
			Size size = new Size( metricsWidth * this.DpiX, metricsHeight * this.DpiY );

			// If underlined, we must account for the thickness of the underline as well.
			if ( TextMetricsProviderBase.ShouldAddUnderlineHeight( format.FontUnderlineStyleResolved ) )
				size.Height += GetUnderlineHeight( runProps, this.DpiY );

			if ( scaleForDpi )
				this.ScaleForDpi( ref size );

			return size;
		}

		public override double GetUnderlineHeight( WorksheetCellFormatData format )
		{
			IGTextRunProperties runProps = this.GetTextRunProperties( format );
			return GetUnderlineHeight( runProps, this.DpiY );
		}

		internal static double GetUnderlineHeight( IGTextRunProperties props, double dpiYFactor )
		{
			// the height takes into account the thickness not being a whole 
			// number so we round it to a whole number
			return MathUtilities.MidpointRoundingAwayFromZero( Math.Max( 1, props.Typeface.UnderlineThickness * props.FontRenderingEmSize ) * dpiYFactor ) * 3;
		}

		private IGTextRunProperties GetTextRunProperties( WorksheetCellFormatData format )
		{
			if ( !_cachedRunProps.TryGetValue( format, out var runProps ) )
			{
				_cachedRunProps[format] = runProps = WpfTextUtilities.CreateTextRunProperties(
					format.FontNameResolved,
					format.FontHeightResolved,
					format.FontItalicResolved == ExcelDefaultableBoolean.True,
					format.FontBoldResolved == ExcelDefaultableBoolean.True,
					format.FontStrikeoutResolved == ExcelDefaultableBoolean.True,
					format.FontSuperscriptSubscriptStyleResolved,
					null,
					format.FontUnderlineStyleResolved );
			}

			return runProps;
		}
	}
}
