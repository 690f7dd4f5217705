// Members of ExpandableFieldRecordPresenter that its files use and no piece defines.

namespace Infragistics.Windows.DataPresenter
{
	partial class ExpandableFieldRecordPresenter
	{
		public static readonly System.Windows.DependencyProperty TemplateGridViewProperty = System.Windows.DependencyProperty.Register("TemplateGridView", typeof(object), typeof(ExpandableFieldRecordPresenter), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty TemplateCardViewProperty = System.Windows.DependencyProperty.Register("TemplateCardView", typeof(object), typeof(ExpandableFieldRecordPresenter), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public bool IsClearingBindings { get; set; }
		public static readonly System.Windows.DependencyProperty IsExpandedProperty = System.Windows.DependencyProperty.Register("IsExpanded", typeof(object), typeof(ExpandableFieldRecordPresenter), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public void InvalidateGridViewPanelFlat() { }
	}
}
