/*
 * Code-behind that makes its own view model the DataContext and, when its button is clicked, loads
 * the second data set into it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Infragiestics_DragDropControls.Views
{
    public partial class LandingPageView : UserControl
	{
		public LandingPageViewModel _LandingPageViewModel;
		public LandingPageView()
		{
			InitializeComponent();
			_LandingPageViewModel = new LandingPageViewModel();
			this.DataContext = _LandingPageViewModel;
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			_LandingPageViewModel.ModelList = _LandingPageViewModel.LoadNewData();
		}
	}
}
