// Written for the rich-text document model's missing character formatting (CharacterSettings, FontSettings,
// RichTextFont, ThemeFontType, RunVerticalAlignment), the metrics provider contract and the classification of
// characters into the four font slots of ECMA-376 (Serialization.CharacterType), as far as 063's font
// specification cache uses them.
using System;

namespace Infragistics.Documents.RichText
{
	/// <summary>
	/// Vertical placement of a run.
	/// </summary>
	public enum RunVerticalAlignment
	{
		Baseline,
		Superscript,
		Subscript,
	}

	/// <summary>
	/// The fonts of a document theme.
	/// </summary>
	public enum ThemeFontType
	{
		/// <summary>The heading font.</summary>
		Major,
		/// <summary>The body font.</summary>
		Minor,
	}

	/// <summary>
	/// A font: either a font name or a font of the document theme.
	/// </summary>
	public struct RichTextFont : IEquatable<RichTextFont>
	{
		// The Office theme's Latin fonts, which the theme fonts resolve to.
		private const string MajorThemeFontName = "Calibri Light";
		private const string MinorThemeFontName = "Calibri";

		private readonly string _name;
		private readonly ThemeFontType? _themeFont;

		public RichTextFont(string name)
		{
			_name = name;
			_themeFont = null;
		}

		public RichTextFont(ThemeFontType themeFont)
		{
			_name = null;
			_themeFont = themeFont;
		}

		/// <summary>The font name, or null for a theme font.</summary>
		public string Name
		{
			get { return _name; }
		}

		/// <summary>
		/// The name of the font to use: the font's own name, or the name of the theme font.
		/// </summary>
		internal string GetResolvedFontName(DocumentRootNode rootNode, CharacterSettings settings, char sampleCharacter)
		{
			if (_themeFont == null)
				return _name;

			return _themeFont == ThemeFontType.Major ? MajorThemeFontName : MinorThemeFontName;
		}

		public bool Equals(RichTextFont other)
		{
			return _name == other._name && _themeFont == other._themeFont;
		}

		public override bool Equals(object obj)
		{
			return obj is RichTextFont && this.Equals((RichTextFont)obj);
		}

		public override int GetHashCode()
		{
			return _name != null ? _name.GetHashCode() : _themeFont.GetHashCode();
		}

		public static implicit operator RichTextFont(string name)
		{
			return new RichTextFont(name);
		}

		public static implicit operator RichTextFont(ThemeFontType themeFont)
		{
			return new RichTextFont(themeFont);
		}
	}

	/// <summary>
	/// The fonts of the four kinds of characters; a font left null is not set.
	/// </summary>
	public class FontSettings
	{
		public RichTextFont? Ascii { get; set; }

		public RichTextFont? HighAnsi { get; set; }

		public RichTextFont? EastAsia { get; set; }

		public RichTextFont? ComplexScript { get; set; }

		internal RichTextFont? GetFont(Serialization.CharacterType characterType)
		{
			switch (characterType)
			{
				case Serialization.CharacterType.HighAnsi: return this.HighAnsi;
				case Serialization.CharacterType.EastAsian: return this.EastAsia;
				case Serialization.CharacterType.ComplexScript: return this.ComplexScript;
				default: return this.Ascii;
			}
		}
	}

	/// <summary>
	/// Formatting of runs of characters; a property left null is not set.
	/// </summary>
	public class CharacterSettings
	{
		private FontSettings _fontSettings;

		public bool? AllCaps { get; set; }
		public bool? Bold { get; set; }
		public bool? ComplexScriptBold { get; set; }
		public bool? ComplexScriptItalics { get; set; }
		public Extent? ComplexScriptFontSize { get; set; }
		public bool? DoubleStrikeThrough { get; set; }
		public bool? Emboss { get; set; }
		public bool? Engrave { get; set; }
		public Extent? FontKerning { get; set; }
		public Extent? FontSize { get; set; }
		public bool? Italics { get; set; }
		public bool? Shadow { get; set; }
		public bool? SmallCaps { get; set; }
		public Extent? Spacing { get; set; }
		public bool? StrikeThrough { get; set; }
		public RunVerticalAlignment? VerticalAlignment { get; set; }

		/// <summary>
		/// Gets or sets the fonts; an empty FontSettings is made on first read.
		/// </summary>
		public FontSettings FontSettings
		{
			get
			{
				if (_fontSettings == null)
					_fontSettings = new FontSettings();

				return _fontSettings;
			}
			set
			{
				_fontSettings = value;
			}
		}

		/// <summary>
		/// True when x and y give characters of the classification the same font: the same font of that kind
		/// (or the same ASCII font where that kind is not set), size, styles, effects, kerning, spacing and
		/// vertical alignment.
		/// </summary>
		internal static bool AreFontSettingsEquivalent(Serialization.CharacterType classification, CharacterSettings x, CharacterSettings y)
		{
			if (object.ReferenceEquals(x, y))
				return true;

			if (x == null || y == null)
				return false;

			bool complexScript = classification == Serialization.CharacterType.ComplexScript;
			return
				Nullable.Equals(x.GetFont(classification), y.GetFont(classification)) &&
				Nullable.Equals(complexScript ? x.ComplexScriptFontSize : x.FontSize, complexScript ? y.ComplexScriptFontSize : y.FontSize) &&
				Nullable.Equals(complexScript ? x.ComplexScriptBold : x.Bold, complexScript ? y.ComplexScriptBold : y.Bold) &&
				Nullable.Equals(complexScript ? x.ComplexScriptItalics : x.Italics, complexScript ? y.ComplexScriptItalics : y.Italics) &&
				Nullable.Equals(x.AllCaps, y.AllCaps) &&
				Nullable.Equals(x.DoubleStrikeThrough, y.DoubleStrikeThrough) &&
				Nullable.Equals(x.Emboss, y.Emboss) &&
				Nullable.Equals(x.Engrave, y.Engrave) &&
				Nullable.Equals(x.Shadow, y.Shadow) &&
				Nullable.Equals(x.SmallCaps, y.SmallCaps) &&
				Nullable.Equals(x.StrikeThrough, y.StrikeThrough) &&
				Nullable.Equals(x.FontKerning, y.FontKerning) &&
				Nullable.Equals(x.Spacing, y.Spacing) &&
				Nullable.Equals(x.VerticalAlignment, y.VerticalAlignment);
		}

		/// <summary>
		/// A hash code that is equal for settings that AreFontSettingsEquivalent finds equivalent.
		/// </summary>
		internal int GetFontEquivalentHashCode(Serialization.CharacterType classification)
		{
			bool complexScript = classification == Serialization.CharacterType.ComplexScript;
			return this.GetFont(classification).GetHashCode()
				^ (complexScript ? this.ComplexScriptFontSize : this.FontSize).GetHashCode()
				^ ((complexScript ? this.ComplexScriptBold : this.Bold).GetHashCode() << 1)
				^ ((complexScript ? this.ComplexScriptItalics : this.Italics).GetHashCode() << 2)
				^ (this.SmallCaps.GetHashCode() << 3)
				^ (this.VerticalAlignment.GetHashCode() << 4);
		}

		private RichTextFont? GetFont(Serialization.CharacterType classification)
		{
			if (_fontSettings == null)
				return null;

			return _fontSettings.GetFont(classification) ?? _fontSettings.Ascii;
		}
	}

	/// <summary>
	/// Measures text in a font for layout, in logical pixels.
	/// </summary>
	internal interface IRichTextMetricsProvider
	{
		double GetBaseline(FontSpecification font);

		double GetHeight(FontSpecification font);

		double GetTextWidth(string text, FontSpecification font);
	}
}

namespace Infragistics.Documents.RichText.Serialization
{
	/// <summary>
	/// The four kinds of characters that can each have their own font (ECMA-376 17.3.2.26).
	/// </summary>
	public enum CharacterType
	{
		Ascii,
		HighAnsi,
		EastAsian,
		ComplexScript,
	}

	internal static class SerializationUtilities
	{
		/// <summary>
		/// The kind of the character, from the Unicode block it is in.
		/// </summary>
		internal static CharacterType GetCharacterType(char c, CharacterSettings settings)
		{
			if (c <= '\u007F')
				return CharacterType.Ascii;

			// Hebrew, Arabic, Syriac, Arabic Supplement, Thaana; Thai; Hebrew and Arabic presentation forms.
			if ((c >= '\u0590' && c <= '\u07BF') ||
				(c >= '\u0E00' && c <= '\u0E7F') ||
				(c >= '\uFB1D' && c <= '\uFDFF') ||
				(c >= '\uFE70' && c <= '\uFEFE'))
				return CharacterType.ComplexScript;

			// Hangul Jamo; CJK radicals to CJK ideographs; Yi; Hangul syllables; CJK compatibility ideographs
			// and forms; half- and full-width forms.
			if ((c >= '\u1100' && c <= '\u11FF') ||
				(c >= '\u2E80' && c <= '\u9FFF') ||
				(c >= '\uA000' && c <= '\uA4CF') ||
				(c >= '\uAC00' && c <= '\uD7AF') ||
				(c >= '\uF900' && c <= '\uFAFF') ||
				(c >= '\uFE30' && c <= '\uFE4F') ||
				(c >= '\uFF00' && c <= '\uFFEF'))
				return CharacterType.EastAsian;

			return CharacterType.HighAnsi;
		}
	}
}
