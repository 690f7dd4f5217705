// Stands in for the spreadsheet's platform elements (the layout panel with its pane and header panels,
// the formula bar and name box, the cell editors, pane splitters, worksheet tab area, select-all button,
// input-message tip) and its context-menu and resource providers and command types. Plain elements:
// they hold what the control and the layout manager set on them and draw nothing of their own.
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Infragistics.Controls.Grids.Core;

namespace Infragistics.Controls.Grids.Primitives
{
	public class SpreadsheetLayoutPanel : Panel
	{
	}

	internal class SpreadsheetLayoutPanelAutomationPeer : FrameworkElementAutomationPeer
	{
		public SpreadsheetLayoutPanelAutomationPeer(SpreadsheetLayoutPanel owner)
			: base(owner)
		{
		}
	}

	/// <summary>
	/// The panel that shows a pane's layers.
	/// </summary>
	internal class SpreadsheetPanePanel : Panel
	{
		internal SpreadsheetPanePanel(Core.SpreadsheetPane pane)
		{
			this.Pane = pane;
		}

		internal Core.SpreadsheetPane Pane { get; private set; }
	}

	/// <summary>
	/// The panel that shows a scroll region's header layers.
	/// </summary>
	internal class SpreadsheetScrollRegionPanel : Panel
	{
		internal SpreadsheetScrollRegionPanel(Core.SpreadsheetScrollRegion scrollRegion)
		{
			this.ScrollRegion = scrollRegion;
		}

		internal Core.SpreadsheetScrollRegion ScrollRegion { get; private set; }
	}

	public class FormulaBarControl : Control
	{
	}

	public class FormulaBarNameBox : Control
	{
	}

	internal enum SpreadsheetCellEditorType
	{
		InPlaceEditor,
		FormularBarEditor
	}

	/// <summary>
	/// The rich text box a cell is edited in, in place or in the formula bar.
	/// </summary>
	public abstract class SpreadsheetCellEditorBase : RichTextBox
	{
		internal SpreadsheetCellEditorType EditorType { get; set; }

		internal bool IsContextMenuShown { get; set; }

		internal XamSpreadsheet Spreadsheet { get; set; }
	}

	/// <summary>
	/// The in-place cell editor.
	/// </summary>
	public class SpreadsheetCellEditor : SpreadsheetCellEditorBase
	{
		public SpreadsheetCellEditor()
		{
			this.EditorType = SpreadsheetCellEditorType.InPlaceEditor;
		}
	}

	public class SpreadsheetPaneSplitter : Thumb
	{
	}

	public class SpreadsheetPaneSplitterIntersection : Thumb
	{
	}

	public class SpreadsheetTabItemArea : Control
	{
	}

	public class SpreadsheetTabItem : Control
	{
	}

	public class SpreadsheetTabItemAreaSplitter : Thumb
	{
	}

	public class SpreadsheetSelectAllButton : Control
	{
	}

	public class SpreadsheetInputMessageControl : Control
	{
	}

	/// <summary>
	/// A command source whose command targets the spreadsheet.
	/// </summary>
	public class SpreadsheetCommandSource
	{
	}
}

namespace Infragistics.Controls.Grids
{
	/// <summary>
	/// Makes the context menus of the spreadsheet's areas.
	/// </summary>
	public class SpreadsheetContextMenuProvider
	{
	}

	/// <summary>
	/// Supplies the brushes and pens the spreadsheet draws with.
	/// </summary>
	public class SpreadsheetResourceProvider
	{
	}

	/// <summary>
	/// Base of the spreadsheet's commands.
	/// </summary>
	public abstract class SpreadsheetCommandBase : ICommand
	{
		public event System.EventHandler CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		public virtual bool CanExecute(object parameter)
		{
			return false;
		}

		public virtual void Execute(object parameter)
		{
		}
	}

	/// <summary>
	/// A spreadsheet command of a given type, executed on the spreadsheet given as parameter.
	/// </summary>
	public class SpreadsheetCommand : SpreadsheetCommandBase
	{
		public SpreadsheetCommandType CommandType { get; set; }
	}

	/// <summary>
	/// The data context of a context menu while it is shown.
	/// </summary>
	public class SpreadsheetMenuDataContext
	{
		internal SpreadsheetMenuDataContext(XamSpreadsheet spreadsheet, SpreadsheetContextMenuArea menuArea, UIElement targetElement)
		{
			this.Spreadsheet = spreadsheet;
			this.MenuArea = menuArea;
			this.TargetElement = targetElement;
		}

		public XamSpreadsheet Spreadsheet { get; private set; }

		public SpreadsheetContextMenuArea MenuArea { get; private set; }

		public UIElement TargetElement { get; private set; }

		public object OldDataContext { get; set; }
	}

	public class SpreadsheetContextMenuOpeningEventArgs : System.EventArgs
	{
		internal SpreadsheetContextMenuOpeningEventArgs(Menus.XamContextMenu menu, SpreadsheetMenuDataContext context)
		{
			this.Menu = menu;
			this.MenuDataContext = context;
		}

		public Menus.XamContextMenu Menu { get; private set; }

		public SpreadsheetMenuDataContext MenuDataContext { get; private set; }
	}
}
