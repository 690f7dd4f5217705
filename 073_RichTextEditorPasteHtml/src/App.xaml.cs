using System.Windows;

namespace RichTextEditorPasteHtml
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
