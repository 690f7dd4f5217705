// Text layout types that the Excel text metrics providers measure with (run and paragraph
// properties, a string text source and a multi-line formatted text), laid over WPF's FormattedText.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Infragistics.Documents.Excel;

namespace Infragistics.Controls
{
	public enum IGTextAlignment
	{
		Left,
		Center,
		Right,
		Justify,
	}

	public class IGTextRunProperties
	{
		public IGTextRunProperties( Typeface typeface, double fontRenderingEmSize, TextDecorationCollection textDecorations, Brush foreground )
		{
			this.Typeface = typeface;
			this.FontRenderingEmSize = fontRenderingEmSize;
			this.TextDecorations = textDecorations;
			this.Foreground = foreground;
		}

		public Typeface Typeface { get; private set; }
		public double FontRenderingEmSize { get; private set; }
		public TextDecorationCollection TextDecorations { get; private set; }
		public Brush Foreground { get; private set; }
	}

	public class IGTextParagraphProperties
	{
		public IGTextParagraphProperties( FlowDirection flowDirection, IGTextRunProperties defaultTextRunProperties, TextWrapping textWrapping, IGTextAlignment textAlignment )
		{
			this.FlowDirection = flowDirection;
			this.DefaultTextRunProperties = defaultTextRunProperties;
			this.TextWrapping = textWrapping;
			this.TextAlignment = textAlignment;
		}

		public FlowDirection FlowDirection { get; private set; }
		public IGTextRunProperties DefaultTextRunProperties { get; private set; }
		public TextWrapping TextWrapping { get; private set; }
		public IGTextAlignment TextAlignment { get; private set; }
	}

	public class StringTextSource
	{
		public StringTextSource( string text, int start, int length, IGTextRunProperties textRunProperties )
		{
			this.Text = text.Substring( start, length );
			this.TextRunProperties = textRunProperties;
		}

		public string Text { get; private set; }
		public int Length { get { return this.Text.Length; } }
		public IGTextRunProperties TextRunProperties { get; private set; }
	}

	/// <summary>
	/// Lays out the first <c>length</c> characters of a source; a width of 0 means no wrapping
	/// width, so the text is broken at its line breaks only.
	/// </summary>
	public class MultilineFormattedText
	{
		private readonly FormattedText _text;

		public MultilineFormattedText( StringTextSource source, IGTextRunProperties textRunProperties, IGTextParagraphProperties paragraphProperties, double width, int length )
		{
			this.TextRunProperties = textRunProperties;

			_text = new FormattedText( source.Text.Substring( 0, length ), CultureInfo.CurrentCulture, paragraphProperties.FlowDirection,
				textRunProperties.Typeface, textRunProperties.FontRenderingEmSize, textRunProperties.Foreground ?? Brushes.Black );

			if ( textRunProperties.TextDecorations != null )
				_text.SetTextDecorations( textRunProperties.TextDecorations );

			if ( width > 0 && paragraphProperties.TextWrapping != TextWrapping.NoWrap )
				_text.MaxTextWidth = width;

			switch ( paragraphProperties.TextAlignment )
			{
				case IGTextAlignment.Center: _text.TextAlignment = TextAlignment.Center; break;
				case IGTextAlignment.Right: _text.TextAlignment = TextAlignment.Right; break;
				case IGTextAlignment.Justify: _text.TextAlignment = TextAlignment.Justify; break;
			}
		}

		public IGTextRunProperties TextRunProperties { get; private set; }
		public double WidthIncludingTrailingWhitespace { get { return _text.WidthIncludingTrailingWhitespace; } }
		public double Height { get { return _text.Height; } }
	}

	public static class WpfTextUtilities
	{
		/// <summary>
		/// Builds run properties from Excel font values: the height is in twips (1/20 point) and
		/// becomes an em size in device-independent units (1/96 inch); super- and subscript text
		/// is drawn at two thirds of the size.
		/// </summary>
		public static IGTextRunProperties CreateTextRunProperties( string fontName, int fontHeight, bool italic, bool bold, bool strikeout,
			FontSuperscriptSubscriptStyle superscriptSubscriptStyle, Brush foreground, FontUnderlineStyle underlineStyle )
		{
			Typeface typeface = new Typeface( new FontFamily( fontName ?? "Calibri" ),
				italic ? FontStyles.Italic : FontStyles.Normal,
				bold ? FontWeights.Bold : FontWeights.Normal,
				FontStretches.Normal );

			double emSize = fontHeight / 20d * 96d / 72d;
			if ( superscriptSubscriptStyle == FontSuperscriptSubscriptStyle.Superscript ||
				superscriptSubscriptStyle == FontSuperscriptSubscriptStyle.Subscript )
				emSize = emSize * 2 / 3;

			return new IGTextRunProperties( typeface, emSize, CreateEditTextDecorations( strikeout, underlineStyle ), foreground );
		}

		public static TextDecorationCollection CreateEditTextDecorations( bool strikeout, FontUnderlineStyle underlineStyle )
		{
			bool underline = underlineStyle != FontUnderlineStyle.None && underlineStyle != FontUnderlineStyle.Default;
			if ( !strikeout && !underline )
				return null;

			TextDecorationCollection decorations = new TextDecorationCollection();
			if ( strikeout )
				decorations.Add( TextDecorations.Strikethrough );
			if ( underline )
				decorations.Add( TextDecorations.Underline );

			return decorations;
		}
	}
}
