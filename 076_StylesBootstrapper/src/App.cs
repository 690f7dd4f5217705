namespace StylesBootstrapper
{
    using System.Windows;

    public partial class App : Application
    {
        public App()
        {
        }

        /// <summary>
        /// App.xaml names no start window: HelloBootstrapper applies the theme and builds and shows it.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            new HelloBootstrapper();
        }
    }
}
