// PLAIN STAND-IN for the rich-text editor control XamRichTextEditor (a whole editor control that no folder holds).
// It shows the text of the Document's paragraphs, one block each, laid out with the document's default paragraph
// settings (word wrap, space before and after, exact or minimum line height) that 073 sets; it reads the document
// once the code that sets it has run (072 adds its paragraph after setting the document). There is no editing,
// character formatting, tables, selection or paste.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Infragistics.Documents.RichText;

namespace Infragistics.Controls.Editors
{
	public class XamRichTextEditor : Control
	{
		/// <summary>
		/// Identifies the <see cref="Document"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DocumentProperty = DependencyProperty.Register("Document", typeof(RichTextDocument), typeof(XamRichTextEditor), new PropertyMetadata(null, OnDocumentChanged));

		private readonly StackPanel _paragraphs = new StackPanel();
		private readonly ScrollViewer _viewer = new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto };

		public XamRichTextEditor()
		{
			_viewer.Content = _paragraphs;
			AddVisualChild(_viewer);
		}

		/// <summary>
		/// Gets or sets the document shown by the editor.
		/// </summary>
		public RichTextDocument Document
		{
			get { return (RichTextDocument)GetValue(DocumentProperty); }
			set { SetValue(DocumentProperty, value); }
		}

		private static void OnDocumentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamRichTextEditor editor = (XamRichTextEditor)d;
			editor.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(editor.ShowDocument));
		}

		/// <summary>
		/// Shows each paragraph of the document's body as a block of text.
		/// </summary>
		private void ShowDocument()
		{
			_paragraphs.Children.Clear();
			RichTextDocument document = this.Document;
			if (document == null)
				return;

			DocumentSettings settings = document.RootNode.Settings;
			ParagraphSettings defaults = settings != null ? settings.DefaultParagraphSettings : null;
			foreach (ParagraphNode paragraph in document.RootNode.Body.ChildNodes.OfType<ParagraphNode>())
			{
				TextBlock block = new TextBlock { Text = paragraph.Text, TextWrapping = TextWrapping.Wrap };
				if (defaults != null)
					ApplySettings(block, defaults);
				_paragraphs.Children.Add(block);
			}
		}

		/// <summary>
		/// Word wrap, the space before and after the paragraph, and a line height that is exact or a minimum.
		/// </summary>
		private static void ApplySettings(TextBlock block, ParagraphSettings settings)
		{
			if (settings.WordWrap == false)
				block.TextWrapping = TextWrapping.NoWrap;

			ParagraphSpacingSettings spacing = settings.Spacing;
			if (spacing == null)
				return;

			block.Margin = new Thickness(0,
				spacing.BeforeParagraph != null ? spacing.BeforeParagraph.Spacing.LogicalPixels : 0,
				0,
				spacing.AfterParagraph != null ? spacing.AfterParagraph.Spacing.LogicalPixels : 0);

			LineSpacing line = spacing.LineSpacing;
			if (line == null || line.Rule == ExtentRule.Auto || line.Height.LogicalPixels <= 0)
				return;

			block.LineHeight = line.Height.LogicalPixels;
			block.LineStackingStrategy = line.Rule == ExtentRule.Exact ? LineStackingStrategy.BlockLineHeight : LineStackingStrategy.MaxHeight;
		}

		protected override int VisualChildrenCount { get { return 1; } }
		protected override Visual GetVisualChild(int index) { return _viewer; }

		protected override Size MeasureOverride(Size constraint)
		{
			_viewer.Measure(constraint);
			return _viewer.DesiredSize;
		}

		protected override Size ArrangeOverride(Size arrangeBounds)
		{
			_viewer.Arrange(new Rect(arrangeBounds));
			return arrangeBounds;
		}
	}
}
