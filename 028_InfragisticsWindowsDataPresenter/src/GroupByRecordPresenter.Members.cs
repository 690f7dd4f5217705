// Members of GroupByRecordPresenter that its files use and no piece defines.

namespace Infragistics.Windows.DataPresenter
{
	partial class GroupByRecordPresenter
	{
		public static readonly System.Windows.DependencyProperty TemplateGridViewProperty = System.Windows.DependencyProperty.Register("TemplateGridView", typeof(object), typeof(GroupByRecordPresenter), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty TemplateCardViewProperty = System.Windows.DependencyProperty.Register("TemplateCardView", typeof(object), typeof(GroupByRecordPresenter), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public void InvalidateGridViewPanelFlat() { }
		public void InvalidateStyle() { }
		public void InitializeGroupByRecordContentVisibility(bool p1) { }
		public void InitializeNestedContent(System.Windows.FrameworkElement nestedContent) { }
	}
}
