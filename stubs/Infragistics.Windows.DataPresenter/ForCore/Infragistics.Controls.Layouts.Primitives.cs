// Stands in for the grid-bag layout primitives the DataPresenter's field layouts use (layout item, constraint, size kind,
// measuring container); core leaves them to the DataPresenter assembly.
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

namespace Infragistics.Controls.Layouts.Primitives
{
	public partial class CalcSizeLayoutContainer
	{
		public static readonly CalcSizeLayoutContainer Instance = new CalcSizeLayoutContainer();
	}

	public partial interface IGridBagConstraint
	{
	}

	public partial interface ILayoutItem
	{
	}

	public enum LayoutItemSize
	{
		Width,
		Height,
	}

}

