// Text helpers of the spreadsheet's cell editing: the prefix/selection/suffix split of a text that the
// formula-bar sync compares (written for real), the formatted text source of a paragraph and the visitor
// that turns a FlowDocument into a formatted-text document (plain stand-ins of the text engine).
using System;
using System.Windows.Documents;
using Infragistics.Documents.Excel;

namespace Infragistics.Controls
{
	/// <summary>
	/// Splits a text into the part before the selection, the selection and the part after it.
	/// </summary>
	internal class TextAnalyzer
	{
		public TextAnalyzer(string text, int selectionOffset, int selectionLength)
		{
			text = text ?? string.Empty;
			int start = Math.Max(0, Math.Min(selectionOffset, text.Length));
			int length = Math.Max(0, Math.Min(selectionLength, text.Length - start));

			this.Text = text;
			this.SelectionOffset = start;
			this.SelectionLength = length;
		}

		public string Text { get; private set; }

		public int SelectionOffset { get; private set; }

		public int SelectionLength { get; private set; }

		public int PrefixLength
		{
			get { return this.SelectionOffset; }
		}

		public string PrefixText
		{
			get { return this.Text.Substring(0, this.PrefixLength); }
		}

		public int SuffixOffset
		{
			get { return this.SelectionOffset + this.SelectionLength; }
		}

		public int SuffixLength
		{
			get { return this.Text.Length - this.SuffixOffset; }
		}

		public string SuffixText
		{
			get { return this.Text.Substring(this.SuffixOffset); }
		}

		/// <summary>
		/// The analyzer whose selection is the text between the prefix and the suffix that both the old
		/// and the new split have in common (the shorter prefix and the shorter suffix).
		/// </summary>
		public static TextAnalyzer FromPrefixAndSuffixLength(string text, int oldPrefixLength, int oldSuffixLength, int newPrefixLength, int newSuffixLength)
		{
			text = text ?? string.Empty;
			int prefix = Math.Min(oldPrefixLength, newPrefixLength);
			int suffix = Math.Min(Math.Min(oldSuffixLength, newSuffixLength), text.Length - prefix);
			return new TextAnalyzer(text, prefix, text.Length - prefix - suffix);
		}
	}
}

namespace Infragistics.Controls.Grids.Core
{
	/// <summary>
	/// The text of one paragraph of a formatted-text document, with its run properties.
	/// </summary>
	internal class SheetFormattedTextSource : StringTextSource
	{
		private readonly IGTextRunProperties _properties;

		public SheetFormattedTextSource(string text, IGFormattedTextParagraph paragraph, bool useDocumentSettings, Workbook workbook)
			: this(text, WpfTextUtilities.CreateTextRunProperties(null, 220, false, false, false, FontSuperscriptSubscriptStyle.None, null, FontUnderlineStyle.None))
		{
		}

		private SheetFormattedTextSource(string text, IGTextRunProperties properties)
			: base(text ?? string.Empty, 0, (text ?? string.Empty).Length, properties)
		{
			_properties = properties;
		}

		public SheetTextRun GetTextRun(int characterIndex)
		{
			return new SheetTextRun(_properties);
		}

		internal class SheetTextRun
		{
			public SheetTextRun(IGTextRunProperties properties)
			{
				this.Properties = properties;
			}

			public IGTextRunProperties Properties { get; private set; }
		}
	}

	/// <summary>
	/// Turns the text elements of a FlowDocument into a formatted-text document.
	/// </summary>
	internal class TextElementToFormattedTextDocumentVisitor
	{
		public TextElementToFormattedTextDocumentVisitor()
		{
			this.Document = new IGFormattedTextDocument();
		}

		public IGFormattedTextDocument Document { get; private set; }

		public void VisitTextElement(TextElement element)
		{
			this.Document.Text += new TextRange(element.ContentStart, element.ContentEnd).Text;
		}
	}
}
