/*
 * Main window code-behind; its constructor only loads the XAML-defined layout.
 */
namespace StylesBootstrapper
{
    using System.Windows;
    using System.Windows.Controls;
    
    public partial class MainWindowView : Window
    {
        public MainWindowView() : base()
        {
            this.InitializeComponent();
        }
    }
}
