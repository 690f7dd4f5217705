using System.Windows;

namespace RichTextEditor_MemoryLeakTest
{
    public partial class App : Application
    {
    }
}
