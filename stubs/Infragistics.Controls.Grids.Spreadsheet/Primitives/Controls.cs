// Stands in for the spreadsheet's platform elements (the layout panel with its pane and header panels,
// the formula bar and name box, the cell editors, pane splitters, worksheet tab area, select-all button,
// input-message tip) and its context-menu and resource providers and command types. Plain elements:
// they hold what the control and the layout manager set on them and draw nothing of their own; the
// layout panel is measured and arranged by its layout manager, and the pane and header panels hold the
// render layers of their pane or scroll region.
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
		/// <summary>
		/// The scroll info a scroll bar of the panel shows.
		/// </summary>
		internal static readonly DependencyProperty ScrollInfoProperty = DependencyProperty.RegisterAttached(
			"ScrollInfo", typeof(SpreadsheetScrollInfo), typeof(SpreadsheetLayoutPanel), new PropertyMetadata(null));

		public SpreadsheetLayoutPanel()
		{
			this.LayoutManager = new WpfSpreadsheetAreaLayoutManager(this);
		}

		internal WpfSpreadsheetAreaLayoutManager LayoutManager { get; private set; }

		protected override Size MeasureOverride(Size availableSize)
		{
			return this.LayoutManager.Measure(availableSize);
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			return this.LayoutManager.Arrange(finalSize);
		}

		internal static void SetScrollInfo(DependencyObject element, SpreadsheetScrollInfo scrollInfo)
		{
			element.SetValue(ScrollInfoProperty, scrollInfo);
		}

		internal Panel GetPanel(SpreadsheetPane pane)
		{
			return this.LayoutManager.GetPanel(pane);
		}

		internal Panel GetPanel(SpreadsheetScrollRegion scrollRegion)
		{
			return this.LayoutManager.GetPanel(scrollRegion);
		}
	}

	internal class SpreadsheetLayoutPanelAutomationPeer : FrameworkElementAutomationPeer
	{
		public SpreadsheetLayoutPanelAutomationPeer(SpreadsheetLayoutPanel owner)
			: base(owner)
		{
		}

		internal ExcelSheetPaneManager SheetPaneManager { get; set; }

		internal SpreadsheetTabManager TabManager { get; set; }
	}

	/// <summary>
	/// The panel that shows a pane's layers: gridlines, cell values, invalid data marks and the interaction overlay.
	/// </summary>
	internal class SpreadsheetPanePanel : ElementLayerContainer<Core.SpreadsheetPane>
	{
		internal SpreadsheetPanePanel(Core.SpreadsheetPane pane)
			: base(pane)
		{
			this.Children.Add(SpreadsheetElementLayerView<Core.SpreadsheetPane>.Create(view => new SpreadsheetPaneGridlineLayer(pane, view)));
			this.Children.Add(SpreadsheetElementLayerView<Core.SpreadsheetPane>.Create(
				view => new SpreadsheetPaneCellValueGenerator(pane, (SpreadsheetPaneCellValueGenerator.CellValueContainer)view),
				new SpreadsheetPaneCellValueGenerator.CellValueContainer()));
			this.Children.Add(SpreadsheetElementLayerView<Core.SpreadsheetPane>.Create(new SpreadsheetPaneInvalidDataLayer(), pane, PredefinedSpreadsheetLayers.InvalidData));
			this.Children.Add(SpreadsheetElementLayerView<Core.SpreadsheetPane>.Create(new SpreadsheetPaneInteractionOverlayLayer(), pane, PredefinedSpreadsheetLayers.InteractionOverlay));
		}
	}

	/// <summary>
	/// The panel that shows a scroll region's header layers: the header backgrounds and gridlines.
	/// </summary>
	internal class SpreadsheetScrollRegionPanel : ElementLayerContainer<Core.SpreadsheetScrollRegion>
	{
		internal SpreadsheetScrollRegionPanel(Core.SpreadsheetScrollRegion scrollRegion)
			: base(scrollRegion)
		{
			this.Children.Add(SpreadsheetElementLayerView<Core.SpreadsheetScrollRegion>.Create(view => new SpreadsheetHeaderBackgroundLayer(scrollRegion, view)));
			this.Children.Add(SpreadsheetElementLayerView<Core.SpreadsheetScrollRegion>.Create(view => new SpreadsheetHeaderGridlineLayer(scrollRegion, view)));
		}
	}

	public class FormulaBarControl : Control
	{
		public FormulaBarNameBox NameBox { get; internal set; }

		/// <summary>
		/// Attaches the bar to a spreadsheet, or detaches it (null).
		/// </summary>
		internal void Initialize(XamSpreadsheet spreadsheet)
		{
			this.Spreadsheet = spreadsheet;
		}

		internal XamSpreadsheet Spreadsheet { get; private set; }

		internal void InitializeNameBoxWidth()
		{
		}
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

		/// <summary>
		/// Whether the arrow keys move the caret instead of the active cell.
		/// </summary>
		internal bool DisableArrowNavigation { get; set; }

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
		public Orientation Orientation { get; set; }

		internal WpfSpreadsheetAreaLayoutManager LayoutManager { get; set; }

		internal Rect IntersectionRect { get; set; }

		public SpreadsheetScrollRegion PaneBefore { get; internal set; }

		public SpreadsheetScrollRegion PaneAfter { get; internal set; }
	}

	public class SpreadsheetPaneSplitterIntersection : Thumb
	{
	}

	public class SpreadsheetTabItemArea : Control
	{
		internal SpreadsheetTabManager TabManager { get; set; }

		internal SpreadsheetResourceProvider ResourceProvider { get; set; }
	}

	public class SpreadsheetTabItem : Control
	{
	}

	public class SpreadsheetTabItemAreaSplitter : Thumb
	{
	}

	public class SpreadsheetSelectAllButton : Control
	{
		public bool AreAllRowsAndColumnsSelected { get; internal set; }
	}

	public class SpreadsheetInputMessageControl : Control
	{
		public string Title { get; set; }

		public string Message { get; set; }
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
	/// A spreadsheet command: the type the spreadsheet names when its commands' CanExecute may have changed.
	/// </summary>
	public class SpreadsheetCommand : SpreadsheetCommandBase
	{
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

		internal Menus.XamContextMenu Menu { get; private set; }

		internal SpreadsheetMenuDataContext MenuDataContext { get; private set; }
	}
}
