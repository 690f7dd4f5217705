// Members of GroupByRecordPresenter that its files use and no piece defines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Data;
using Infragistics.Windows;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Selection;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Commands;
using Infragistics.Windows.Scrolling;
using Infragistics.Windows.Editors;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.DataPresenter.Internal;
using Infragistics.Controls.Layouts.Primitives;
using Infragistics.Shared;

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
