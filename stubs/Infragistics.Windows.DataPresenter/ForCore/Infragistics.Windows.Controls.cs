// Stands in for the grid-bag constraint (column, row and spans of a laid-out item) that the DataPresenter's fields use.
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

namespace Infragistics.Windows.Controls
{
	public partial class GridBagConstraint : Infragistics.Controls.Layouts.Primitives.IGridBagConstraint
	{
		public int Column { get; set; }
		public int ColumnSpan { get; set; }
		public int Row { get; set; }
		public int RowSpan { get; set; }
	}

}

