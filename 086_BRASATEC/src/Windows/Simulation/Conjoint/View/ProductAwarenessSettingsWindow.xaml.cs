/*
 * Code-behind for a modal settings window whose constructor only loads its XAML-defined content
 * through InitializeComponent.
 */
namespace BRASATEC.Windows.Simulation.Conjoint.View
{
    /// <summary>
    /// Interaction logic for ProductAwarenessSettingsWindow.xaml
    /// </summary>
    internal partial class ProductAwarenessSettingsWindow : Application.ModalWindowBase
    {
        public ProductAwarenessSettingsWindow()
        {
            InitializeComponent();
        }

    }
}
