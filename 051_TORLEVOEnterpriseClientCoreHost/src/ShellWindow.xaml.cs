/*
 * Defines the main shell window, exported to MEF. MEF injects its view model through a private
 * import that stores it as DataContext, so the window's bindings, such as ExitCommand, resolve
 * against it.
 */
using System.Windows;
using System.ComponentModel.Composition;
using Host.Infrastructure.Behaviour;
using System.Windows.Controls.Ribbon;


namespace TORLEVO.Enterprise.Client.Core.Host
{
    /// <summary>
    /// Interaction logic for ShellWindow.xaml
    /// </summary>
    [Export]
    public partial class ShellWindow : RibbonWindow
    {
        public ShellWindow()
        {
            InitializeComponent(); 
        }
        [Import]
        private ShellWindowViewModel ViewModel
        {
            get { return this.DataContext as ShellWindowViewModel; }
            set { this.DataContext = value; }
        }
    }
}
