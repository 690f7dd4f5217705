// Members of TreeViewPanel that its files use and no piece defines.

namespace Infragistics.Windows.DataPresenter
{
	partial class TreeViewPanel
	{
		public Infragistics.Windows.DataPresenter.GridViewSettingsBase ViewSettings { get; set; }
		public Infragistics.Windows.DataPresenter.DataPresenterBase DataPresenter { get; set; }
	}
}
