namespace StylesBootstrapper
{
    using System.Windows;

    public partial class App : Application
    {
        /// <summary>
        /// Nothing runs at startup here; the window is built and shown only by HelloBootstrapper.
        /// </summary>
        public App()
        {
        }
    }
}
