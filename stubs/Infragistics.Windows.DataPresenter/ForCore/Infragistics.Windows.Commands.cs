// GENHEADER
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

namespace Infragistics.Windows.Commands
{
	public partial class CommandsBase
	{
		public bool IsMinimumStatePresentForCommand(Infragistics.Windows.DataPresenter.DataPresenterBase p1, System.Windows.Input.RoutedCommand command) { return default; }
	}

	public partial class ExecuteCommandInfo
	{
		public ExecuteCommandInfo(System.Windows.Input.RoutedCommand command, object commandParameter, object p3) { }
		public System.Windows.Input.RoutedCommand RoutedCommand { get; set; }
		public object Parameter { get; set; }
	}

	public partial interface ICommandHost
	{
		public States GetCurrentState(long p1) { return default; }
	}

	public partial class CommandWrapper
	{
		public System.Windows.Input.RoutedCommand Command { get; set; }
			public void Detach() { }
	}

}

