/*
 * Starts the WPF application by running the MEF-based Prism bootstrapper, and shows a message box
 * listing each loader exception message if module types fail to load. The view model below gives
 * the shell an exit command that shuts the application down.
 */
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel.Composition;


namespace TORLEVO.Enterprise.Client.Core.Host
{
    /// <summary>
    /// NonShared gives each import its own instance.
    /// </summary>
    [Export(typeof(ShellWindowViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    class ShellWindowViewModel
    {
        public ShellWindowViewModel()
        {
            // With no can-execute delegate, the command is always enabled.
            ExitCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand(OnExited);
        }

        private ICommand _exitCommand;

        public ICommand ExitCommand
        {
            private set { _exitCommand = value; }
            get { return _exitCommand; }
        }

        private void OnExited()
        {
            Application.Current.Shutdown();
        }
    }

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                // The base call raises Startup before the bootstrapper builds the shell.
                base.OnStartup(e);
                HostBootstrapper bootstrapper = new HostBootstrapper();
                bootstrapper.Run();
            }
            catch (System.Reflection.ReflectionTypeLoadException ex)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("While trying to load modules following loader exceptions were found: ");
                foreach (var loaderException in ex.LoaderExceptions)
                        sb.AppendLine(loaderException.Message);
                System.Windows.MessageBox.Show(sb.ToString());
            }
       }
    }
}
