// The colour value of the Excel workbook model: an RGB colour, a theme colour, or Automatic,
// optionally with a tint (-1 darkest .. 1 lightest).
using System;
using System.Windows.Media;

namespace Infragistics.Documents.Excel
{
	public class WorkbookColorInfo
	{
		public static readonly WorkbookColorInfo Automatic = new WorkbookColorInfo();

		private readonly Color? _color;
		private readonly WorkbookThemeColorType? _themeColorType;
		private readonly double? _tint;

		private WorkbookColorInfo()
		{
		}

		public WorkbookColorInfo( Color color )
		{
			_color = color;
		}

		public WorkbookColorInfo( WorkbookThemeColorType themeColorType )
		{
			_themeColorType = themeColorType;
		}

		public WorkbookColorInfo( WorkbookThemeColorType themeColorType, double tint )
		{
			_themeColorType = themeColorType;
			_tint = tint;
		}

		public Color? Color
		{
			get { return _color; }
		}

		public WorkbookThemeColorType? ThemeColorType
		{
			get { return _themeColorType; }
		}

		public double? Tint
		{
			get { return _tint; }
		}

		/// <summary>
		/// Returns the RGB colour this value stands for in the workbook: a negative tint darkens
		/// the luminance by that fraction, a positive one moves it that fraction towards white.
		/// Automatic resolves to the window text colour (black).
		/// </summary>
		public Color GetResolvedColor( Workbook workbook )
		{
			Color color;
			if ( _color != null )
				color = _color.Value;
			else if ( _themeColorType != null )
				color = workbook.GetThemeColor( _themeColorType.Value );
			else
				return Colors.Black;

			if ( _tint == null || _tint.Value == 0 )
				return color;

			if ( _tint.Value < 0 )
				return Utilities.ApplyShade( color, 1 + _tint.Value );

			return Utilities.ApplyTint( color, _tint.Value );
		}
	}
}
