/*
 * Converts DrawingML colour and fill elements into WorkbookColorInfo values, and supplies shared
 * integer comparers. WorkbookColorInfoCreator builds a theme, RGB or system colour from a colour
 * choice and then passes it to ApplyColorTransforms. That method keeps simple luminance changes on
 * a theme colour as a tint. Otherwise it resolves the colour to RGB and runs every transform
 * through ColorTransformsApplicator in document order. The applicator edits one HSL channel on a
 * 0–240 scale, or hands shade and tint to Utilities helpers, and returns its input colour if a
 * step throws. Each visitor and comparer is a stateless singleton reached through its Instance
 * field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Infragistics.Documents.OfficeOpenXml.Core;



namespace Infragistics.Documents.Excel
{
	internal static partial class Utilities
	{
		private class WorkbookColorInfoCreator : IEG_ColorChoiceVisitor<Workbook, WorkbookColorInfo>, IEG_FillPropertiesVisitor<Workbook, WorkbookColorInfo>
		{
			private WorkbookColorInfoCreator() { }

			#region IEG_ColorChoiceVisitor<WorkbookColorInfo> Members

			WorkbookColorInfo IEG_ColorChoiceVisitor<Workbook, WorkbookColorInfo>.VisitCT_SchemeColor(CT_SchemeColor value, Workbook workbook)
			{
				var color = new WorkbookColorInfo(value.Value.ToWorkbookThemeColorType());

				ApplyColorTransforms(value, workbook, ref color);

				return color;
			}

			WorkbookColorInfo IEG_ColorChoiceVisitor<Workbook, WorkbookColorInfo>.VisitCT_SRgbColor(CT_SRgbColor value, Workbook workbook)
			{
				var color = new WorkbookColorInfo(value.Value);

				ApplyColorTransforms(value, workbook, ref color);

				return color;
			}

			WorkbookColorInfo IEG_ColorChoiceVisitor<Workbook, WorkbookColorInfo>.VisitCT_SysColor(CT_SysColor value, Workbook workbook)
			{
				// A bare windowText system colour maps to Automatic rather than a fixed RGB value.
				// Any transform on it sends it down the concrete colour path below.
				if( value.Value == ST_SystemColorVal.buWindowText && value.ColorTransforms.Count == 0 )
					return WorkbookColorInfo.Automatic;

				var color = new WorkbookColorInfo(value.Value.ToColor());

				ApplyColorTransforms(value, workbook, ref color);

				return color;
			}

			#endregion // IEG_ColorChoiceVisitor<WorkbookColorInfo> Members

			#region IEG_FillPropertiesVisitor<WorkbookColorInfo> Members

			/// <summary>
			/// Picture, group and empty fills have no single colour, so these visits yield null
			/// instead of a colour.
			/// </summary>
			WorkbookColorInfo IEG_FillPropertiesVisitor<Workbook, WorkbookColorInfo>.VisitCT_BlipFillProperties(CT_BlipFillProperties value, Workbook workbook)
			{
				return null;
			}

			WorkbookColorInfo IEG_FillPropertiesVisitor<Workbook, WorkbookColorInfo>.VisitCT_GroupFillProperties(CT_GroupFillProperties value, Workbook workbook)
			{
				return null;
			}

			WorkbookColorInfo IEG_FillPropertiesVisitor<Workbook, WorkbookColorInfo>.VisitCT_NoFillProperties(CT_NoFillProperties value, Workbook workbook)
			{
				return null;
			}

			WorkbookColorInfo IEG_FillPropertiesVisitor<Workbook, WorkbookColorInfo>.VisitCT_SolidFillProperties(CT_SolidFillProperties value, Workbook workbook)
			{
				return value.Value.ToWorkbookColorInfo(workbook);
			}

			#endregion // IEG_FillPropertiesVisitor<WorkbookColorInfo> Members

			/// <summary>
			/// Replaces color through the ref parameter. When there are no transforms the caller's
			/// value is left exactly as built.
			/// </summary>
			private static void ApplyColorTransforms(EG_ColorChoice colorChoice, Workbook workbook, ref WorkbookColorInfo color)
			{
				if( colorChoice.ColorTransforms.Count == 0 )
					return;

				// Only an untinted theme colour can absorb luminance transforms as a tint.
				// Non-theme colours, or theme colours that already carry a tint, go straight to
				// the RGB fallback.
				if( color.ThemeColorType != null && color.Tint == null )
				{
					if( colorChoice.ColorTransforms.Count == 1 )
					{
						// A lone lumMod becomes a negative factor. For example, lumMod 75 gives
						// (100 - 75) / -100 = -0.25, and lumMod 100 gives 0.
						var lumMod = colorChoice.ColorTransforms[0] as ColorTransform_LumMod;
						if( lumMod != null )
						{
							// Convert to a light/dark factor (without tint)
							color = new WorkbookColorInfo(color.ThemeColorType.Value, (100 - (double)lumMod.Value) / -100);
							return;
						}
					}
					else if( colorChoice.ColorTransforms.Count == 2 )
					{
						var lumMod = colorChoice.ColorTransforms[0] as ColorTransform_LumMod;
						var lumOff = colorChoice.ColorTransforms[1] as ColorTransform_LumOff;
						// The pair may appear in either order, so the slots are retried swapped
						// when neither matched the lumMod-then-lumOff order. If only one slot
						// matched, nothing is swapped and the pair falls through to RGB.
						if( lumMod == null && lumOff == null )
						{
							lumMod = colorChoice.ColorTransforms[1] as ColorTransform_LumMod;
							lumOff = colorChoice.ColorTransforms[0] as ColorTransform_LumOff;
						}

						// This only counts as a tint when lumMod + lumOff equals 100 (for example
						// 60 + 40). The lumOff factor (0.4) then lightens the colour. Other pairs fall
						// through to RGB.
						if( lumMod != null && lumOff != null && Math.Abs( (double)( lumMod.Value + lumOff.Value ) - 100 ) < .00001 )
						{
							// Convert to a light/dark factor with tint
							color = new WorkbookColorInfo(color.ThemeColorType.Value, (double)lumOff.Value / 100);
							return;
						}
					}
				}

				// As a fallback, we need to convert the original value + color transforms to a more standard RGB representation
				var newColor = color.GetResolvedColor(workbook);

				// Each transform receives the previous result, so their order in the element
				// changes the final colour.
				foreach( var transform in colorChoice.ColorTransforms )
					newColor = transform.Accept<Color, Color>(ColorTransformsApplicator.Instance, newColor);

				// The stored result is a plain RGB colour, and any theme reference is dropped.
				color = new WorkbookColorInfo(newColor);
			}

			public static readonly WorkbookColorInfoCreator Instance = new WorkbookColorInfoCreator();
		}

		private partial class ColorTransformsApplicator : IEG_ColorTransformVisitor<Color, Color>
		{
			#region IEG_ColorTransformVisitor<Color, Color> Members

			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Sat(ColorTransform_Sat value, Color color)
			{
				// Sat sets saturation outright and ignores the current value. For example, 50
				// becomes 240 * 50 / 100 = 120.
				return UpdateChannel(color, ColorChannelHSL.S, s => (240d * Convert.ToDouble(value.Value) / 100));
			}

			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_SatMod(ColorTransform_SatMod value, Color color)
			{
				// SatMod scales the current saturation. With s = 200 and a value of 50 the result
				// is 100.
				return UpdateChannel(color, ColorChannelHSL.S, s => s * Convert.ToDouble(value.Value) / 100);
			}

			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_SatOff(ColorTransform_SatOff value, Color color)
			{
				// SatOff adds an offset on the 0–240 scale. 200 plus an offset of 40 gives 296,
				// which UpdateChannel clamps to 240.
				return UpdateChannel(color, ColorChannelHSL.S, s => s + 240d * Convert.ToDouble(value.Value) / 100);
			}

			/// <summary>
			/// A failure inside ApplyShade is swallowed and the colour passes through unchanged, so
			/// one bad transform does not abort the chain.
			/// </summary>
			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Shade(ColorTransform_Shade value, Color color)
			{
				try
				{
					color = Utilities.ApplyShade(color, (double)value.Value / 100);
				}
				catch( Exception )
				{ }

				return color;
			}

			Color IEG_ColorTransformVisitor<Color, Color>.VisitColorTransform_Tint(ColorTransform_Tint value, Color color)
			{
				try
				{
					// The tint percentage is inverted before use. For example, a tint of 75 is
					// passed as 1 - 0.75 = 0.25.
					color = Utilities.ApplyTint(color, 1 - (double)value.Value / 100);
				}
				catch( Exception )
				{ }

				return color;
			}

			#endregion // IEG_ColorTransformVisitor<Color> Members

			/// <summary>
			/// Rounds the delegate's result away from zero and clamps it to 0–255 before writing
			/// one ARGB channel. Unlisted channel values fall to the alpha case. Any exception
			/// returns the input colour.
			/// </summary>
			private static Color UpdateChannel(Color color, ColorChannelRGB channel, Func<double> getNewValue)
			{
				try
				{
					// While the color transform is specified as a decimal, it is 
					// stored in a short so we cannot preserve the decimal after
					// reading it so we lose a little accuracy in our computation.
					// We'll round away from 0 to reduce the percieved rounding issues.
					byte value = (byte)Math.Max(0, Math.Min(MathUtilities.MidpointRoundingAwayFromZero(getNewValue()), 255));

					switch( channel )
					{
						default:
						case ColorChannelRGB.A:
							return Color.FromArgb( value, color.R, color.G, color.B );
						case ColorChannelRGB.R:
							return Color.FromArgb( color.A, value, color.G, color.B );
						case ColorChannelRGB.G:
							return Color.FromArgb( color.A, color.R, value, color.B );
						case ColorChannelRGB.B:
							return Color.FromArgb( color.A, color.R, color.G, value );
					}
				}
				catch( Exception )
				{
					return color;
				}
			}

			private static Color UpdateChannel(Color color, ColorChannelHSL channel, Func<int, double> getNewValueFromOriginal)
			{
				try
				{
					int h, l, s;
					// The out parameters come back in h, l, s order, while the enum lists H, S, L.
					// Keep the matching by name, not by position.
					ConvertRGBToHLS(color, out h, out l, out s);

					int originalValue;
					switch( channel )
					{
						default:
						case ColorChannelHSL.H:
							originalValue = h;
							break;
						case ColorChannelHSL.S:
							originalValue = s;
							break;
						case ColorChannelHSL.L:
							originalValue = l;
							break;
					}

					// While the color transform is specified as a decimal, it is 
					// stored in a short so we cannot preserve the decimal after
					// reading it so we lose a little accuracy in our computation.
					// We'll round away from 0 to reduce the percieved rounding issues.
					int newValue = (int)Math.Max(0, Math.Min(MathUtilities.MidpointRoundingAwayFromZero(getNewValueFromOriginal(originalValue)), 240d));

					// newValue has been rounded and clamped to 0–240, the range of this HLS scale.
					// Only the chosen channel changes, and the other two keep the values read
					// above.
					switch( channel )
					{
						default:
						case ColorChannelHSL.H:
							// ConvertHLSToRGB takes hue, lightness, saturation in that order,
							// which is why the S case passes newValue last.
							return ConvertHLSToRGB( newValue, l, s );
						case ColorChannelHSL.L:
							return ConvertHLSToRGB( h, newValue, s );
						case ColorChannelHSL.S:
							return ConvertHLSToRGB( h, l, newValue );
					}
				}
				catch( Exception )
				{
					// Any failure in conversion or in the delegate leaves the colour as it was.
					return color;
				}
			}

			public enum ColorChannelHSL
			{
				H,
				S,
				L,
			}

			public enum ColorChannelRGB
			{
				A,
				R,
				G,
				B,
			}
			public static readonly ColorTransformsApplicator Instance = new ColorTransformsApplicator();
		}

		/// <summary>
		/// Orders ints with explicit comparisons rather than subtraction. Extremes such as
		/// int.MinValue against 1 therefore still give -1, and the result is always exactly -1, 0
		/// or 1.
		/// </summary>
		public class Int32Comparer : Comparer<int>
		{
			private Int32Comparer()
			{ }

			#region Comparer<int> Members

			public override int Compare( int x, int y )
			{
				if( x < y )
					return -1;

				if( y < x )
					return 1;

				return 0;
			}

			#endregion

			public static readonly Int32Comparer Instance = new Int32Comparer();
		}

		/// <summary>
		/// Same pattern as Int32Comparer for shorts, returning only -1, 0 or 1.
		/// </summary>
		public class Int16Comparer : Comparer<short>
		{
			private Int16Comparer()
			{ }

			#region Comparer<short> Members

			public override int Compare( short x, short y )
			{
				if( x < y )
					return -1;

				if( y < x )
					return 1;

				return 0;
			}

			#endregion

			public static readonly Int16Comparer Instance = new Int16Comparer();
		}
	}
}
