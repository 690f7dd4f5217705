// PLAIN STAND-IN for the rich-text editor control XamRichTextEditor (a whole editor control that no folder holds).
// It shows the text of the Document's paragraphs, one wrapped block each; it reads the document once the code that
// sets it has run (072 adds its paragraph after setting the document). There is no editing, paragraph or character
// formatting, tables, selection or paste.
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

		public XamRichTextEditor()
		{
			AddVisualChild(_paragraphs);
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

			foreach (ParagraphNode paragraph in document.RootNode.Body.ChildNodes.OfType<ParagraphNode>())
				_paragraphs.Children.Add(new TextBlock { Text = paragraph.Text, TextWrapping = TextWrapping.Wrap });
		}

		protected override int VisualChildrenCount { get { return 1; } }
		protected override Visual GetVisualChild(int index) { return _paragraphs; }

		protected override Size MeasureOverride(Size constraint)
		{
			_paragraphs.Measure(constraint);
			return _paragraphs.DesiredSize;
		}

		protected override Size ArrangeOverride(Size arrangeBounds)
		{
			_paragraphs.Arrange(new Rect(arrangeBounds));
			return arrangeBounds;
		}
	}
}
