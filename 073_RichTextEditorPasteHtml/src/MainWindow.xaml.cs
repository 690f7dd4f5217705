/*
 * Once the window has loaded, gives the rich text editor a new document whose default paragraphs
 * have no spacing before or after, an at-least-zero line spacing and word wrap. The constructor
 * only subscribes the Loaded handler, which builds the document, its settings and the defaults
 * from CreateSettings.
 */
using System.Windows;
using System.Windows.Controls;
using Infragistics.Documents.RichText.Serialization;
using Infragistics.Documents.RichText;

namespace RichTextEditorPasteHtml
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(MainWindow_Loaded);
        }

        void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.richTextEditor1.Document = new Infragistics.Documents.RichText.RichTextDocument();
            // The next line sets a property on this settings object, so it is created first.
            this.richTextEditor1.Document.RootNode.Settings = new Infragistics.Documents.RichText.DocumentSettings();
            this.richTextEditor1.Document.RootNode.Settings.DefaultParagraphSettings = CreateSettings();
        }

        private ParagraphSettings CreateSettings()
        {
            ParagraphSettings p = new ParagraphSettings();
            p.Spacing = new ParagraphSpacingSettings();
            // An at-least rule with zero points sets no minimum line height beyond what the
            // content needs.
            p.Spacing.LineSpacing = new LineSpacing(
                new Extent(0, ExtentUnitType.Points),
                ExtentRule.AtLeast);
            p.Spacing.AfterParagraph = new ParagraphVerticalSpacing(
                new Extent(0, ExtentUnitType.Points));
            p.Spacing.BeforeParagraph = new ParagraphVerticalSpacing(
                new Extent(0, ExtentUnitType.Points));
            p.WordWrap = true;
            return p;            
        }
    }
}
