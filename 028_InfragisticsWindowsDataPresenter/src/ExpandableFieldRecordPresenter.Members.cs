// Members of ExpandableFieldRecordPresenter that its files use and no piece defines.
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
	partial class ExpandableFieldRecordPresenter
	{
		public static readonly System.Windows.DependencyProperty TemplateGridViewProperty = System.Windows.DependencyProperty.Register("TemplateGridView", typeof(object), typeof(ExpandableFieldRecordPresenter), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public static readonly System.Windows.DependencyProperty TemplateCardViewProperty = System.Windows.DependencyProperty.Register("TemplateCardView", typeof(object), typeof(ExpandableFieldRecordPresenter), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public bool IsClearingBindings { get; set; }
		public static readonly System.Windows.DependencyProperty IsExpandedProperty = System.Windows.DependencyProperty.Register("IsExpanded", typeof(object), typeof(ExpandableFieldRecordPresenter), new System.Windows.FrameworkPropertyMetadata(default(object)));
		public void InvalidateGridViewPanelFlat() { }
	}
}
