// Members of TreeView that its files use and no piece defines.

namespace Infragistics.Windows.DataPresenter
{
	partial class TreeView
	{
		public void RaiseViewStateChanged(Infragistics.Windows.DataPresenter.Events.ViewStateChangedEventArgs p1) { }
	}
}
