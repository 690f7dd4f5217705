using System.Windows;

namespace FolderStructureWithXamDataTree
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
