/*
 * Defines the main window's view model, which holds no properties, state or commands.
 */
namespace StylesWindow
{
    public class MainWindowViewModel
    {
        public MainWindowViewModel()
        {
       
        }
    }
}
