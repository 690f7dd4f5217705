// PLAIN STAND-IN for the rich-text editor control XamRichTextEditor (a whole editor control that no folder holds).
// It only holds the Document that 072 and 073 give it and shows nothing of it; there is no editing, layout or paste.
using System.Windows;
using System.Windows.Controls;
using Infragistics.Documents.RichText;

namespace Infragistics.Controls.Editors
{
	public class XamRichTextEditor : Control
	{
		/// <summary>
		/// Identifies the <see cref="Document"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DocumentProperty = DependencyProperty.Register("Document", typeof(RichTextDocument), typeof(XamRichTextEditor), new PropertyMetadata(null));

		/// <summary>
		/// Gets or sets the document shown by the editor.
		/// </summary>
		public RichTextDocument Document
		{
			get { return (RichTextDocument)GetValue(DocumentProperty); }
			set { SetValue(DocumentProperty, value); }
		}
	}
}
