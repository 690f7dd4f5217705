using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Infragistics.Documents.RichText
{
	#region FontSpecification
	internal class FontSpecification
	{
		// These contants were retrieved by measuring the text heights of the drop caps in documents from Word.
		internal const double DropCap_BaseLineFactor = 0.8;
		internal const double DropCap_VerticalOffsetFactor = 0.21;

		#region Data
		private struct Data : IEquatable<Data>
		{
			#region Readonly Fields
			internal readonly RunVerticalAlignment _alignment;
			internal readonly string _fontName;
			internal readonly Extent _fontSize;
			internal readonly Extent? _kerning;
			internal readonly Extent? _spacing;
			internal readonly InternalFlags _flags;
			#endregion //Readonly Fields

			#region Constructor
			internal Data(string fontName, Extent fontSize, Extent? kerning, Extent? spacing, RunVerticalAlignment alignment, bool bold, bool allCaps, bool doubleStrikeThrough, bool emboss, bool italic, bool engrave, bool shadow, bool smallCaps, bool strikeThrough)
			{
				this._fontName = fontName;
				this._fontSize = fontSize;
				this._kerning = kerning;
				this._spacing = spacing;
				this._alignment = alignment;

				this._flags = 0;

				if (bold)
					this._flags |= InternalFlags.Bold;

				if (allCaps)
					this._flags |= InternalFlags.AllCaps;

				if (doubleStrikeThrough)
					this._flags |= InternalFlags.DoubleStrikeThrough;

				if (emboss)
					this._flags |= InternalFlags.Emboss;

				if (italic)
					this._flags |= InternalFlags.Italic;

				if (engrave)
					this._flags |= InternalFlags.Engrave;

				if (shadow)
					this._flags |= InternalFlags.Shadow;

				// If allCaps is true, the font needs to be all caps, so smallCaps should be false. In WordML, this is an 
				// optional setting, but in other formats we should take care to get the proper rendering.
				if (smallCaps && allCaps == false)
					this._flags |= InternalFlags.SmallCaps;

				if (strikeThrough)
					this._flags |= InternalFlags.StrikeThrough;
			}
			#endregion //Constructor

			#region Base Class Overrides

			public override int GetHashCode()
			{
				// The name hash is taken directly, so a null font name throws here even though the
				// equality operator accepts null.
				return this._fontName.GetHashCode() ^
					this._fontSize.GetHashCode() ^
					this._kerning.GetHashCode() ^
					this._spacing.GetHashCode() ^
					this._alignment.GetHashCode() ^
					this._flags.GetHashCode();
			}

			public override bool Equals(object obj)
			{
				return obj is Data && this == (Data)obj;
			}

			#endregion //Base Class Overrides

			#region Operators

			public static bool operator ==(Data fontSpec1, Data fontSpec2)
			{
				return fontSpec1._flags == fontSpec2._flags &&
					fontSpec1._fontSize == fontSpec2._fontSize &&
					fontSpec1._kerning == fontSpec2._kerning &&
					fontSpec1._spacing == fontSpec2._spacing &&
					fontSpec1._alignment == fontSpec2._alignment &&
					StringComparer.Ordinal.Equals(fontSpec1._fontName, fontSpec2._fontName);
			}

			public static bool operator !=(Data fontSpec1, Data fontSpec2)
			{
				return !(fontSpec1 == fontSpec2);
			}

			#endregion //Operators

			#region IEquatable<Data> Members

			public bool Equals(Data other)
			{
				return other == this;
			}

			#endregion //IEquatable<Data> Members
		}
		#endregion //Data

		#region InternalFlags

		// Re-using the same flags across all instances cuts down on the memory footprint of this class significantly
		private enum InternalFlags : ushort
		{
			Bold = 1 << 0,
			AllCaps = 1 << 1,
			DoubleStrikeThrough = 1 << 2,

			Emboss = 1 << 3,

			Italic = 1 << 4,

			Engrave = 1 << 5,
			Shadow = 1 << 6,

			SmallCaps = 1 << 7,

			StrikeThrough = 1 << 8,
		}
		#endregion //InternalFlags

		#region Member Variables

		private readonly Data _data;
		private readonly Extent _baseline;
		private readonly FontSpecification _basedOnFont;
		private readonly Serialization.CharacterType _characterType;
		private readonly Extent _height;
		private readonly Extent _widthOfAverageCharacter;
		private readonly Extent _widthOfSpace;
		private readonly Extent _widthOfParagraphMark;

		private object _metricsInfo;
		#endregion //Member Variables

		#region Constructor

		internal FontSpecification(IRichTextMetricsProvider metricsProvider, Serialization.CharacterType characterType, string fontName, Extent fontSize, CharacterSettings settings, FontSpecification basedOnFont)
		{
			// Nullable properties are taken care of by fallback to the character settings. This does not include fonts
			// (handled up the stack) or the font size.
			if (fontSize.Points < 1.0)
				fontSize = new Extent(1.0, ExtentUnitType.Points);

			this._basedOnFont = basedOnFont;

			bool isComplexScriptCharacter = characterType == Serialization.CharacterType.ComplexScript;
			// Bold and italic are read from the complex-script settings for complex-script
			// characters. All other flags come from the same settings for every script.
			this._data = new Data(
				fontName, fontSize, settings.FontKerning, settings.Spacing,
				Utilities.GetResolvedValue(settings.VerticalAlignment, RunVerticalAlignment.Baseline),
				Utilities.GetResolvedValue(isComplexScriptCharacter ? settings.ComplexScriptBold : settings.Bold, false),
				Utilities.GetResolvedValue(settings.AllCaps, false),
				Utilities.GetResolvedValue(settings.DoubleStrikeThrough, false),
				Utilities.GetResolvedValue(settings.Emboss, false),
				Utilities.GetResolvedValue(isComplexScriptCharacter ? settings.ComplexScriptItalics : settings.Italics, false),
				Utilities.GetResolvedValue(settings.Engrave, false),
				Utilities.GetResolvedValue(settings.Shadow, false),
				Utilities.GetResolvedValue(settings.SmallCaps, false),
				Utilities.GetResolvedValue(settings.StrikeThrough, false));

			this._characterType = characterType;

			// Cache all of these values to cut down on the metrics calculations we do each time a character
			// of this font is measured for size and position.
			this._baseline = new Extent(metricsProvider.GetBaseline(this), ExtentUnitType.LogicalPixels);
			this._height = new Extent(metricsProvider.GetHeight(this), ExtentUnitType.LogicalPixels);
			this._widthOfSpace = new Extent(metricsProvider.GetTextWidth(" ", this), ExtentUnitType.LogicalPixels);
			this._widthOfParagraphMark = new Extent(metricsProvider.GetTextWidth("¶", this), ExtentUnitType.LogicalPixels);

			this._widthOfAverageCharacter = new Extent(
				(metricsProvider.GetTextWidth("A B C D E F G H I J K L M N O P Q R S T U V W X Y Z", this) - (_widthOfSpace.LogicalPixels * 25)) / 26,
				ExtentUnitType.LogicalPixels);
		}
		#endregion //Constructor

		#region Methods

		public override string ToString()
		{
			StringBuilder str = new StringBuilder();
			
			str.Append(this._data._fontSize.Points);
			str.Append(" point ");
			str.Append(this._data._fontName);

			// This loops over every flag defined in the enum, so a newly added flag shows up here
			// without further changes.
			foreach (InternalFlags flag in Enum.GetValues(typeof(InternalFlags)))
			{
				if (GetValue(flag))
				{
					str.Append(", ");
					str.Append(flag);
				}
			}

			return str.ToString();
		}
		#endregion Methods

		#region Properties

		#region Public

		#region Internal/Private

		internal Extent AlignmentBaseline
		{
			get
			{
				// With no base font, this font aligns on its own metrics. With one, it uses the
				// base font's metrics, so reduced runs line up with full-size text.
				if (this._basedOnFont == null)
					return this._baseline;

				return this._basedOnFont.Baseline;
			}
		}

		internal Extent AlignmentHeight
		{
			get
			{
				if (this._basedOnFont == null)
					return this._height;

				return this._basedOnFont.Height;
			}
		} 

		internal Extent AlignmentDropCapHeight
		{
			get
			{
				if (this._basedOnFont == null)
					return this.DropCapHeight;

				return this._basedOnFont.DropCapHeight;
			}
		}

		internal FontSpecification BasedOnFont { get { return this._basedOnFont; } } 

		internal Extent Baseline 
		{ 
			get { return _baseline; }
		}

		internal Extent DropCapHeight
		{
			// The drop-cap height is 80% of the baseline. A 20px baseline gives 16px.
			get { return new Extent( this._baseline.Emus * DropCap_BaseLineFactor, ExtentUnitType.Emus ); }
		}

		internal Extent DropCapVerticalOffset
		{
			// The drop-cap offset is 21% of the height. A 30px height gives 6.3px.
			get { return new Extent( this._height.Emus * DropCap_VerticalOffsetFactor, ExtentUnitType.Emus ); }
		}

		internal Extent Height 
		{
			get { return _height; }
		}

		internal Extent WidthOfAverageCharacter
		{
			get { return this._widthOfAverageCharacter; }
		} 

		internal Extent WidthOfSpace
		{
			get { return this._widthOfSpace; }
		} 

		internal Extent WidthOfParagraphMark
		{
			get { return this._widthOfParagraphMark; }
		}

		/// <summary>
		/// The metrics provider may store data of its own here. This class never reads it.
		/// </summary>
		internal object MetricsInfo
		{
			get { return _metricsInfo; }
			set { _metricsInfo = value; }
		}

		internal RunVerticalAlignment Alignment
		{
			get { return this._data._alignment; }
		}

		internal bool AllCaps
		{
			get { return this.GetValue(InternalFlags.AllCaps); }
		}

		internal bool Bold
		{
			get { return this.GetValue(InternalFlags.Bold); }
		}

		internal Serialization.CharacterType CharacterType
		{
			get { return this._characterType; }
		}

		internal bool DoubleStrikeThrough 
		{
			get { return this.GetValue(InternalFlags.DoubleStrikeThrough); }
		}

		internal bool Emboss
		{
			get { return this.GetValue(InternalFlags.Emboss); }
		}

		internal bool Engrave
		{
			get { return this.GetValue(InternalFlags.Engrave); }
		}

		#region FontName
		internal string FontName
		{
			get { return this._data._fontName; }
		} 
		#endregion //FontName
		#region FontSize

		internal Extent FontSize
		{
			get { return this._data._fontSize; }
		}

		#endregion //FontSize

		internal bool Italic
		{
			get { return this.GetValue(InternalFlags.Italic); }
		}

		internal Extent? Kerning
		{
			get { return this._data._kerning; }
		}

		internal bool Shadow
		{
			get { return this.GetValue(InternalFlags.Shadow); }
		}

		internal bool SmallCaps
		{
			get { return this.GetValue(InternalFlags.SmallCaps); }
		}

		internal Extent? Spacing
		{
			get { return this._data._spacing; } 
		} 

		internal bool StrikeThrough
		{
			get { return this.GetValue(InternalFlags.StrikeThrough); }
		}
		#endregion //Internal/Private

		#endregion //Public

		#endregion //Properties

		private bool GetValue(InternalFlags flag)
		{
			// This tests all bits of the flag, which for these single-bit flags is the same as
			// testing that bit.
			return (this._data._flags & flag) == flag;
		}
	}
	#endregion //FontSpecification

	#region FontSpecificationCache
	internal class FontSpecificationCache
	{
		#region Constants

		private const double SmallCapsFactor = 0.8;
		private const double SuperSubscriptFactor = 0.65;

		#endregion //Constants

		#region Member Variables

		/// <summary>
		/// Each thread gets its own cache, so these dictionaries are never shared between threads.
		/// Every thread measures and stores its own fonts.
		/// </summary>
		[ThreadStatic]
		private static FontSpecificationCache _Instance;

		// There are really 4 types of fonts we need to account for since we may have a set of maps for each distinct font type.
		// According to section 17.3.2.26 of ECMA-376 1st Edition, Ascii, EastAsia, ComplexScript, and HighAnsi runs can have distinct fonts, 
		// although it is possible for two instances of these to have the same value.
		private Dictionary<FontSpecKey, FontSpecification> _eastAsiaMap; 
		private Dictionary<FontSpecKey, FontSpecification> _complexScriptMap; 
		private Dictionary<FontSpecKey, FontSpecification> _highAnsiMap; 
		/// <summary>
		/// Only the ASCII map is created up front, because the switch in GetFont sends unknown
		/// character types to it as well. The other three maps are made on first use.
		/// </summary>
		private Dictionary<FontSpecKey, FontSpecification> _asciiMap = new Dictionary<FontSpecKey,FontSpecification>(new Comparer(Serialization.CharacterType.Ascii));
		#endregion //Member Variables

		#region Constructor

		internal FontSpecificationCache()
		{
		}
		#endregion //Constructor

		#region Properties

		#region Public

		#region Internal/Private

		#region Instance

		internal static FontSpecificationCache Instance
		{
			get
			{
				// Because the field is thread-static, this lazy creation runs once per thread and
				// needs no lock.
				if (_Instance == null)
					_Instance = new FontSpecificationCache();

				return _Instance;
			}
		}

		#endregion //Instance

		#endregion //Internal/Private

		#endregion //Public

		#endregion //Properties

		#region Methods

		#region Internal/Private

		// The CharacterType of the sample character determines which formatting will be applied.
		internal FontSpecification GetFont(
			RichTextDocument document,
			IRichTextMetricsProvider metricsProvider,
			CharacterSettings charSettings,
			char sampleCharacterFromGroup = 'A')
		{
			// Get the type of the character to evaluate.
			Serialization.CharacterType characterType = Serialization.SerializationUtilities.GetCharacterType(sampleCharacterFromGroup, charSettings);

			// Get the correct map for the character type we are evaluating.
			Dictionary<FontSpecKey, FontSpecification> map;
			FontSettings fontSettings = charSettings.FontSettings;
			RichTextFont? fontNameFromSettings;
			switch (characterType)
			{
				case Serialization.CharacterType.HighAnsi:
					if (this._highAnsiMap == null)
						this._highAnsiMap = new Dictionary<FontSpecKey, FontSpecification>(new Comparer(Serialization.CharacterType.HighAnsi));

					map = this._highAnsiMap;
					fontNameFromSettings = fontSettings.HighAnsi;
					break;
				case Serialization.CharacterType.EastAsian:
					if (this._eastAsiaMap == null)
						this._eastAsiaMap = new Dictionary<FontSpecKey, FontSpecification>(new Comparer(Serialization.CharacterType.EastAsian));

					map = this._eastAsiaMap;
					fontNameFromSettings = fontSettings.EastAsia;
					break;
				case Serialization.CharacterType.ComplexScript:
					if (this._complexScriptMap == null)
						this._complexScriptMap = new Dictionary<FontSpecKey, FontSpecification>(new Comparer(Serialization.CharacterType.ComplexScript));

					map = this._complexScriptMap;
					fontNameFromSettings = fontSettings.ComplexScript;
					break;
				case Serialization.CharacterType.Ascii:
				default:
					map = this._asciiMap;
					fontNameFromSettings = fontSettings.Ascii;
					break;
			}

			// There are three ways of choosing a font now - explicit font, theme font, and document default theme font.
			RichTextFont fontName = fontNameFromSettings ?? fontSettings.Ascii ?? ThemeFontType.Minor;

			// Get the resolved font so we are getting a cached font for the exact font that is meant to be used.
			string fontname = fontName.GetResolvedFontName(document.RootNode, charSettings, sampleCharacterFromGroup);

			// Get the resolved font size.
			// Complex script text uses a different size when determining layout positions. It can use the same size when 
			// choosing a font to render with, so this is just about size, not the actual font.
			bool isCharComplexScript = characterType == Serialization.CharacterType.ComplexScript;
			Extent? fontSizeFromSettings = isCharComplexScript ? charSettings.ComplexScriptFontSize : charSettings.FontSize;
			// When no size is set, 11 points is used.
			Extent fontSize = fontSizeFromSettings ?? new Extent(11d, ExtentUnitType.Points);

			// Font specifications can be based on other font specifications, so the small caps implementation is similar to
			// super/subscript.
			RunVerticalAlignment verticalAlignment = Utilities.GetResolvedValue(charSettings.VerticalAlignment, RunVerticalAlignment.Baseline);
			Extent baseFontSize = fontSize;

			FontSpecification basedOnFont = null;

			bool resolvedSmallCaps;

			// For small caps, we only want to mess with the character if it is lower-case.
			bool isSmallCaps = charSettings.SmallCaps ?? false;
			// The check looks only at the sample character, so a group whose sample is upper-case
			// or not a letter is measured at full size even when small caps is set.
			resolvedSmallCaps = isSmallCaps && Char.IsLower( sampleCharacterFromGroup );

			switch (verticalAlignment)
			{
				case RunVerticalAlignment.Superscript:
				case RunVerticalAlignment.Subscript:
					fontSize = AdjustFontSize(fontSize, SuperSubscriptFactor);

					// Small caps on a lower-case sample skip this base font, because the small
					// caps step below supplies its own base font at the reduced size.
					if (resolvedSmallCaps == false)
						basedOnFont = GetCachedFont(document, metricsProvider, charSettings, characterType, map, fontname, baseFontSize, null);

					break;
			}

			if (resolvedSmallCaps)
			{
				// The size only differs from the base size when superscript or subscript already
				// shrank it, so the super/subscript size becomes the base font instead of the
				// unscaled one. Baseline-aligned small caps keep basedOnFont null.
				if (fontSize != baseFontSize)
					basedOnFont = GetCachedFont(document, metricsProvider, charSettings, characterType, map, fontname, fontSize, null);

				fontSize = AdjustFontSize(fontSize, SmallCapsFactor);
			}

			return GetCachedFont(document, metricsProvider, charSettings, characterType, map, fontname, fontSize, basedOnFont);
		}
		#endregion //Internal/Private

		#region Private

		private static Extent AdjustFontSize(Extent baseFontSize, double factor)
		{
			// All font rendering must be done using point sizes without fractional digits - Excel, Word, mobile
			// renderers, generators, etc all do it this way.
			double fontSize = baseFontSize.Points * 2.0 * factor;
			double roundedFontSize = Utilities.MidpointRoundingAwayFromZero(fontSize);
			// The result is never below 1 point, which matches the floor the FontSpecification
			// constructor applies.
			return new Extent(Math.Max(roundedFontSize / 2, 1), ExtentUnitType.Points);
		}

		private static FontSpecification GetCachedFont(
			RichTextDocument document,
			IRichTextMetricsProvider metricsProvider,
			CharacterSettings charSettings,
			Serialization.CharacterType characterType,
			Dictionary<FontSpecKey, FontSpecification> map,
			string fontname, 
			Extent fontSize,
			FontSpecification basedOnFont)
		{
			FontSpecification fontSpec = null;
			// This key needs to know which document it belongs to for caching purposes, since the resolved font
			// depends on the document.
			FontSpecKey key = new FontSpecKey(document.InstanceId, charSettings, fontname, fontSize, basedOnFont);
			if (map.TryGetValue(key, out fontSpec) == false)
			{
				fontSpec = new FontSpecification(metricsProvider, characterType, fontname, fontSize, charSettings, basedOnFont);
				map[key] = fontSpec;
			}

			return fontSpec;
		}
		#endregion //Private

		#endregion //Methods

		#region FontSpecKey

		private struct FontSpecKey
		{
			#region Member Variables

			internal int _docId;
			internal CharacterSettings _charSettings;
			internal string _fontName;
			internal Extent _fontSize;
			internal FontSpecification _basedOnFont;
			#endregion //Member Variables

			#region Constructor
			internal FontSpecKey(
				int docId,
				CharacterSettings charSettings,
				string fontName,
				Extent fontSize,
				FontSpecification basedOnFont)
			{
				this._docId = docId;
				this._charSettings = charSettings;
				this._fontName = fontName;
				this._fontSize = fontSize;
				this._basedOnFont = basedOnFont;
			}
			#endregion //Constructor
		}
		#endregion //FontSpecKey

		#region Comparer

		private class Comparer : IEqualityComparer<FontSpecKey>
		{
			#region Member Variables

			private Serialization.CharacterType _classification;
			#endregion //Member Variables

			#region Constructor
			internal Comparer(Serialization.CharacterType classification)
			{
				this._classification = classification;
			}
			#endregion //Constructor

			#region IEqualityComparer<FontSpecKey> Members

			public bool Equals(FontSpecKey x, FontSpecKey y)
			{
				return
					x._docId == y._docId &&
					x._fontName == y._fontName &&
					x._fontSize == y._fontSize &&
					object.ReferenceEquals( x._basedOnFont, y._basedOnFont ) &&
					CharacterSettings.AreFontSettingsEquivalent( this._classification, x._charSettings, y._charSettings );
			}

			public int GetHashCode(FontSpecKey key)
			{
				return key._docId.GetHashCode()
					^ key._fontName.GetHashCode()
					^ key._fontSize.GetHashCode()
					^ key._charSettings.GetFontEquivalentHashCode( this._classification );
			}
			#endregion //IEqualityComparer<FontSpecKey> Members
		}
		#endregion //Comparer
	}
	#endregion //FontSpecificationCache
}
