using System.Windows;

namespace BRASATEC.Application
{
    /// <summary>
    /// Base of the application's modal dialog windows.
    /// </summary>
    public class ModalWindowBase : Window
    {
    }
}
