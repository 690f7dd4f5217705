/*
 * Each click of the add button builds a new rich text editor bound to a fresh document holding one
 * paragraph, then appends it to the window's grid, so editors pile up with every click.
 */
using Infragistics.Documents.RichText;

namespace RichTextEditor_MemoryLeakTest
{
    public partial class RichTextEditorWindow : System.Windows.Window
    {
        public RichTextEditorWindow()
        {
            InitializeComponent();
        }

        private void _buttonAdd_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var editor = new Infragistics.Controls.Editors.XamRichTextEditor();
            // Stretch lets the editor fill its grid cell.
            editor.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            editor.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

            var doc = new RichTextDocument();
            editor.Document = doc;

            var tb = new ParagraphNode();
            tb.SetText("Some text");

            doc.RootNode.Body.ChildNodes.Add(tb);

            _mainGrid.Children.Add(editor);
        }
    }
}
