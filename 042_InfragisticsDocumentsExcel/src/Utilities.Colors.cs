using System;
using System.Windows;
using System.Windows.Media;
using Infragistics.Documents.OfficeOpenXml.Core;


namespace Infragistics.Documents.Excel
{
	internal static partial class Utilities
	{
		// The HLS scale of the colour transforms: hue, luminance and saturation run 0..240.
		private const int HLSMax = 240;
		private const int RGBMax = 255;
		private const int HueUndefined = HLSMax * 2 / 3;

		#region ToWorkbookColorInfo

		public static WorkbookColorInfo ToWorkbookColorInfo( this EG_ColorChoice colorChoice, Workbook workbook )
		{
			return colorChoice.Accept( WorkbookColorInfoCreator.Instance, workbook );
		}

		public static WorkbookColorInfo ToWorkbookColorInfo( this EG_FillProperties fillProperties, Workbook workbook )
		{
			return fillProperties.Accept( WorkbookColorInfoCreator.Instance, workbook );
		}

		#endregion // ToWorkbookColorInfo

		#region ToWorkbookThemeColorType

		/// <summary>
		/// Maps a DrawingML scheme colour to the workbook theme colour; bg/tx are the light/dark
		/// aliases, and the style placeholder colour (phClr) falls back to Dark1.
		/// </summary>
		public static WorkbookThemeColorType ToWorkbookThemeColorType( this ST_SchemeColorVal value )
		{
			switch ( value )
			{
				case ST_SchemeColorVal.bg1:
				case ST_SchemeColorVal.lt1: return WorkbookThemeColorType.Light1;
				case ST_SchemeColorVal.bg2:
				case ST_SchemeColorVal.lt2: return WorkbookThemeColorType.Light2;
				case ST_SchemeColorVal.tx2:
				case ST_SchemeColorVal.dk2: return WorkbookThemeColorType.Dark2;
				case ST_SchemeColorVal.accent1: return WorkbookThemeColorType.Accent1;
				case ST_SchemeColorVal.accent2: return WorkbookThemeColorType.Accent2;
				case ST_SchemeColorVal.accent3: return WorkbookThemeColorType.Accent3;
				case ST_SchemeColorVal.accent4: return WorkbookThemeColorType.Accent4;
				case ST_SchemeColorVal.accent5: return WorkbookThemeColorType.Accent5;
				case ST_SchemeColorVal.accent6: return WorkbookThemeColorType.Accent6;
				case ST_SchemeColorVal.hlink: return WorkbookThemeColorType.Hyperlink;
				case ST_SchemeColorVal.folHlink: return WorkbookThemeColorType.FollowedHyperlink;
				default: return WorkbookThemeColorType.Dark1;
			}
		}

		#endregion // ToWorkbookThemeColorType

		#region ToColor

		/// <summary>
		/// Returns the current system colour that a DrawingML system colour names.
		/// </summary>
		public static Color ToColor( this ST_SystemColorVal value )
		{
			switch ( value )
			{
				case ST_SystemColorVal.buScrollBar: return SystemColors.ScrollBarColor;
				case ST_SystemColorVal.buBackground: return SystemColors.DesktopColor;
				case ST_SystemColorVal.buActiveCaption: return SystemColors.ActiveCaptionColor;
				case ST_SystemColorVal.buInactiveCaption: return SystemColors.InactiveCaptionColor;
				case ST_SystemColorVal.buMenu: return SystemColors.MenuColor;
				case ST_SystemColorVal.buWindow: return SystemColors.WindowColor;
				case ST_SystemColorVal.buWindowFrame: return SystemColors.WindowFrameColor;
				case ST_SystemColorVal.buMenuText: return SystemColors.MenuTextColor;
				case ST_SystemColorVal.buCaptionText: return SystemColors.ActiveCaptionTextColor;
				case ST_SystemColorVal.buActiveBorder: return SystemColors.ActiveBorderColor;
				case ST_SystemColorVal.buInactiveBorder: return SystemColors.InactiveBorderColor;
				case ST_SystemColorVal.buAppWorkspace: return SystemColors.AppWorkspaceColor;
				case ST_SystemColorVal.buHighlight: return SystemColors.HighlightColor;
				case ST_SystemColorVal.buHighlightText: return SystemColors.HighlightTextColor;
				case ST_SystemColorVal.buBtnFace: return SystemColors.ControlColor;
				case ST_SystemColorVal.buBtnShadow: return SystemColors.ControlDarkColor;
				case ST_SystemColorVal.buGrayText: return SystemColors.GrayTextColor;
				case ST_SystemColorVal.buBtnText: return SystemColors.ControlTextColor;
				case ST_SystemColorVal.buInactiveCaptionText: return SystemColors.InactiveCaptionTextColor;
				case ST_SystemColorVal.buBtnHighlight: return SystemColors.ControlLightLightColor;
				case ST_SystemColorVal.bu3dDkShadow: return SystemColors.ControlDarkDarkColor;
				case ST_SystemColorVal.bu3dLight: return SystemColors.ControlLightColor;
				case ST_SystemColorVal.buInfoText: return SystemColors.InfoTextColor;
				case ST_SystemColorVal.buInfoBk: return SystemColors.InfoColor;
				case ST_SystemColorVal.buHotLight: return SystemColors.HotTrackColor;
				case ST_SystemColorVal.buGradientActiveCaption: return SystemColors.GradientActiveCaptionColor;
				case ST_SystemColorVal.buGradientInactiveCaption: return SystemColors.GradientInactiveCaptionColor;
				case ST_SystemColorVal.buMenuHighlight: return SystemColors.MenuHighlightColor;
				case ST_SystemColorVal.buMenuBar: return SystemColors.MenuBarColor;
				default: return SystemColors.WindowTextColor;
			}
		}

		#endregion // ToColor

		#region ApplyShade / ApplyTint

		/// <summary>
		/// Darkens a colour: its luminance is multiplied by <paramref name="shade"/> (0..1).
		/// </summary>
		public static Color ApplyShade( Color color, double shade )
		{
			int h, l, s;
			ConvertRGBToHLS( color, out h, out l, out s );

			Color result = ConvertHLSToRGB( h, ClampLuminance( l * shade ), s );
			return Color.FromArgb( color.A, result.R, result.G, result.B );
		}

		/// <summary>
		/// Lightens a colour: its luminance moves the fraction <paramref name="tint"/> (0..1) of
		/// the way to white.
		/// </summary>
		public static Color ApplyTint( Color color, double tint )
		{
			int h, l, s;
			ConvertRGBToHLS( color, out h, out l, out s );

			Color result = ConvertHLSToRGB( h, ClampLuminance( l * ( 1 - tint ) + HLSMax * tint ), s );
			return Color.FromArgb( color.A, result.R, result.G, result.B );
		}

		private static int ClampLuminance( double l )
		{
			return (int)Math.Max( 0, Math.Min( MathUtilities.MidpointRoundingAwayFromZero( l ), HLSMax ) );
		}

		#endregion // ApplyShade / ApplyTint

		#region ConvertRGBToHLS / ConvertHLSToRGB

		/// <summary>
		/// Converts an RGB colour to hue, luminance and saturation on the 0..240 scale (integer
		/// arithmetic, rounded); a grey has saturation 0 and the undefined hue 160.
		/// </summary>
		public static void ConvertRGBToHLS( Color color, out int h, out int l, out int s )
		{
			int r = color.R;
			int g = color.G;
			int b = color.B;

			int max = Math.Max( r, Math.Max( g, b ) );
			int min = Math.Min( r, Math.Min( g, b ) );

			l = ( ( ( max + min ) * HLSMax ) + RGBMax ) / ( 2 * RGBMax );

			if ( max == min )
			{
				s = 0;
				h = HueUndefined;
				return;
			}

			if ( l <= HLSMax / 2 )
				s = ( ( ( max - min ) * HLSMax ) + ( ( max + min ) / 2 ) ) / ( max + min );
			else
				s = ( ( ( max - min ) * HLSMax ) + ( ( 2 * RGBMax - max - min ) / 2 ) ) / ( 2 * RGBMax - max - min );

			int rDelta = ( ( ( max - r ) * ( HLSMax / 6 ) ) + ( ( max - min ) / 2 ) ) / ( max - min );
			int gDelta = ( ( ( max - g ) * ( HLSMax / 6 ) ) + ( ( max - min ) / 2 ) ) / ( max - min );
			int bDelta = ( ( ( max - b ) * ( HLSMax / 6 ) ) + ( ( max - min ) / 2 ) ) / ( max - min );

			if ( r == max )
				h = bDelta - gDelta;
			else if ( g == max )
				h = ( HLSMax / 3 ) + rDelta - bDelta;
			else
				h = ( ( 2 * HLSMax ) / 3 ) + gDelta - rDelta;

			if ( h < 0 )
				h += HLSMax;
			if ( h > HLSMax )
				h -= HLSMax;
		}

		/// <summary>
		/// Converts hue, luminance and saturation on the 0..240 scale to an opaque RGB colour.
		/// </summary>
		public static Color ConvertHLSToRGB( int h, int l, int s )
		{
			int r, g, b;

			if ( s == 0 )
			{
				r = g = b = ( l * RGBMax ) / HLSMax;
			}
			else
			{
				int magic2;
				if ( l <= HLSMax / 2 )
					magic2 = ( l * ( HLSMax + s ) + ( HLSMax / 2 ) ) / HLSMax;
				else
					magic2 = l + s - ( ( l * s ) + ( HLSMax / 2 ) ) / HLSMax;

				int magic1 = 2 * l - magic2;

				r = ( HueToRGB( magic1, magic2, h + ( HLSMax / 3 ) ) * RGBMax + ( HLSMax / 2 ) ) / HLSMax;
				g = ( HueToRGB( magic1, magic2, h ) * RGBMax + ( HLSMax / 2 ) ) / HLSMax;
				b = ( HueToRGB( magic1, magic2, h - ( HLSMax / 3 ) ) * RGBMax + ( HLSMax / 2 ) ) / HLSMax;
			}

			return Color.FromRgb( ClampByte( r ), ClampByte( g ), ClampByte( b ) );
		}

		private static int HueToRGB( int n1, int n2, int hue )
		{
			if ( hue < 0 )
				hue += HLSMax;
			if ( hue > HLSMax )
				hue -= HLSMax;

			if ( hue < HLSMax / 6 )
				return n1 + ( ( ( n2 - n1 ) * hue + ( HLSMax / 12 ) ) / ( HLSMax / 6 ) );
			if ( hue < HLSMax / 2 )
				return n2;
			if ( hue < ( HLSMax * 2 ) / 3 )
				return n1 + ( ( ( n2 - n1 ) * ( ( ( HLSMax * 2 ) / 3 ) - hue ) + ( HLSMax / 12 ) ) / ( HLSMax / 6 ) );
			return n1;
		}

		private static byte ClampByte( int value )
		{
			return (byte)Math.Max( 0, Math.Min( value, RGBMax ) );
		}

		#endregion // ConvertRGBToHLS / ConvertHLSToRGB

		private partial class ColorTransformsApplicator
		{
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_LumMod(ColorTransform_LumMod value, Color color)
			{
				// This scales the current luminance by a percentage.
				return UpdateChannel(color, ColorChannelHSL.L, l => l * Convert.ToDouble(value.Value) / 100);
			}

			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_LumOff(ColorTransform_LumOff value, Color color)
			{
				// This adds a percentage of the 240 range to the current luminance.
				return UpdateChannel(color, ColorChannelHSL.L, l => l + 240d * Convert.ToDouble(value.Value) / 100);
			}
		}
	}
}
