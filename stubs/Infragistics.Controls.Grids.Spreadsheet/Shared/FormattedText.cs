// Stands in for the control library's formatted-text engine pieces that the spreadsheet's cell editing
// uses: laid-out text, and the formatted-text document with its runs and text settings that a
// FlowDocument is turned into. Plain holders; no layout.
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using Infragistics.Documents.Excel;

namespace Infragistics.Controls
{
	/// <summary>
	/// Laid-out text.
	/// </summary>
	internal class IGFormattedText
	{
		public double Height { get; set; }

		public double WidthIncludingTrailingWhitespace { get; set; }
	}

	/// <summary>
	/// The character settings of a document or of one of its runs; null means "as the cell's format".
	/// </summary>
	internal class IGFormattedTextSettings
	{
		public string Font { get; set; }
		public bool? Bold { get; set; }
		public bool? Italic { get; set; }
		public double? Height { get; set; }
		public WorkbookColorInfo Foreground { get; set; }
		public FontSuperscriptSubscriptStyle? SuperSubScript { get; set; }
		public bool? StrikeThrough { get; set; }
		public FontUnderlineStyle? UnderlineStyle { get; set; }
	}

	internal class IGFormattedTextParagraph
	{
	}

	internal class IGFormattedTextRun
	{
		public IGFormattedTextSettings TextSettings { get; private set; }
	}

	/// <summary>
	/// Formatted text: the text with runs of character settings.
	/// </summary>
	internal class IGFormattedTextDocument
	{
		private readonly List<IGFormattedTextRun> _runs = new List<IGFormattedTextRun>();

		public IGFormattedTextDocument()
		{
			this.TextSettings = new IGFormattedTextSettings();
			this.Text = string.Empty;
		}

		public string Text { get; set; }

		public int Length { get; set; }

		public IGFormattedTextSettings TextSettings { get; private set; }

		/// <summary>
		/// The paragraphs of the document.
		/// </summary>
		public IList<IGFormattedTextParagraph> Children { get; } = new List<IGFormattedTextParagraph>();

		public bool HasNonDefaultSettings()
		{
			return false;
		}

		public void ResolveTextProperties()
		{
		}

		public void RemoveTrailingCrLf()
		{
		}

		public void SplitRuns(int start, int length)
		{
		}

		public void ForEachRun(int start, int length, Action<IGFormattedTextRun> action)
		{
			foreach (IGFormattedTextRun run in _runs)
				action(run);
		}

		public void ForEachSettings(Action<IGFormattedTextSettings> action)
		{
			action(this.TextSettings);
			foreach (IGFormattedTextRun run in _runs)
				action(run.TextSettings);
		}
	}
}
