/*
 * Empty view model used as the main window's data context.
 */
namespace StylesBootstrapper
{
    public class MainWindowViewModel
    {
        public MainWindowViewModel() : base()
        {
        }
    }
}
