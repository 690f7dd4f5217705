/*
 * Wraps a core spreadsheet object in a WPF control: it mirrors the core's state as dependency
 * properties and relays its events, commands and view callbacks. Setting a public property pushes
 * the value into the core object through SetInnerProperty. The core's PropertyChanged
 * notifications flow back through OnImplementation_PropertyChanged, and _innerPropertyBeingSet
 * stops the value being pushed from echoing straight back. Each public event subscribes to its
 * core event only while it has at least one handler. OnApplyTemplate attaches the template's
 * formula bar and root layout panel to the core object. The static constructor binds routed
 * commands to spreadsheet command types, and a nested helper decides whether and where context
 * menus open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using Infragistics;
using Infragistics.AutomationPeers;
using Infragistics.Collections;
using Infragistics.Controls;
using Infragistics.Controls.Grids;
using Infragistics.Controls.Grids.Core;
using Infragistics.Controls.Grids.Primitives;
using Infragistics.Controls.Menus;
using Infragistics.Controls.Primitives;
using Infragistics.Documents.Excel;
using Infragistics.Themes;
using Infragistics.Undo;
using Infragistics.Windows;
using Infragistics.Windows.Licensing;

using PlacementMode = Infragistics.Controls.Menus.PlacementMode;

namespace Infragistics.Controls.Grids
{
	#region XamSpreadsheet

	/// <summary>
	/// Represents a control to display and edit spreadsheets.
	/// </summary>
	[TemplatePart(Name = XamSpreadsheet.PartRootPanel, Type = typeof(Primitives.SpreadsheetLayoutPanel))]
	[TemplatePart(Name = XamSpreadsheet.PartFormulaBar, Type = typeof(Primitives.FormulaBarControl))]
	[UltraLicense("XamSpreadsheet")]
	[LicenseProvider(typeof(UltraLicenseProvider))]
	public
		class XamSpreadsheet
		: System.Windows.Controls.Control, System.Runtime.CompilerServices.IWidgetExternalObject, ICommandTarget, ISpreadsheetView
	{
		/// <summary>
		/// Template part names that OnApplyTemplate resolves with GetTemplateChild. If the template
		/// has no such part, or the part has another type, the matching field stays null, and every
		/// method that uses it checks for null first.
		/// </summary>
		private const string PartFormulaBar = "FormulaBar";
		private const string PartRootPanel = "RootPanel";

		#region Member Variables

		/// <summary>
		/// Created in OnCreateImplementation before ContextMenuProviderResolved is first set. This
		/// order matters because OnContextMenuProviderResolvedChanged writes straight into this
		/// helper's MenuProvider.
		/// </summary>
		private SpreadsheetContextMenuHelper _contextMenuHelper;

		/// <summary>
		/// Core object that holds all spreadsheet state and logic. It is assigned once in the
		/// constructor, and its ExternalObject points back at this control so core objects can be
		/// mapped to their public wrappers.
		/// </summary>
		internal readonly Core.Spreadsheet _implementation;
		/// <summary>
		/// Name of the dependency property whose value SetInnerProperty is pushing into the core
		/// object right now. While it is set, core PropertyChanged notifications with the same name
		/// are dropped. It is restored to the previous name once the push finishes.
		/// </summary>
		private string _innerPropertyBeingSet;

		/// <summary>
		/// Root layout panel from the template; null until OnApplyTemplate finds it. Layout, panel
		/// lookup and context menus all return early while it is null.
		/// </summary>
		private SpreadsheetLayoutPanel _rootPanel;
		/// <summary>
		/// Formula bar from the template; null until OnApplyTemplate finds it. When the template is
		/// re-applied, the old instance is detached with Initialize(null) before this field is
		/// replaced.
		/// </summary>
		private FormulaBarControl _formulaBar;

		/// <summary>
		/// Shared by every instance and filled once by RegisterCommandBindings in the static
		/// constructor; GetMappedCommand reads it. Entries are written with the indexer, so a
		/// routed command registered twice keeps only the command type it was given last.
		/// </summary>
		private static readonly Dictionary<RoutedCommand, SpreadsheetCommandType> _routedCommandMap = new Dictionary<RoutedCommand, SpreadsheetCommandType>();

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Runs once per type before the first instance exists. It makes the control pick up its
		/// own default style, replaces the focus rectangle with an empty style, installs class-wide
		/// command and input bindings, and registers the type with ThemeManager.
		/// </summary>
		static XamSpreadsheet()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(XamSpreadsheet), new FrameworkPropertyMetadata(typeof(XamSpreadsheet)));
			FrameworkElement.FocusVisualStyleProperty.OverrideMetadata(typeof(XamSpreadsheet), new FrameworkPropertyMetadata(Core.SpreadsheetUtilities.CreateEmptyStyle()));

			// Class command bindings apply to every instance of the type, so they are registered
			// here exactly once instead of per control.
			RegisterCommandBindings();

			ThemeManager.RegisterControl(typeof(XamSpreadsheet));
		}

		/// <summary>
		/// Creates a new instance of the <see cref="XamSpreadsheet"/> class.
		/// </summary>
		public XamSpreadsheet()
			: this(new Core.Spreadsheet())
		{
		}

		/// <summary>
		/// Ties the control and the core object together in both directions, then subscribes to
		/// core change notifications. ExternalObject is set before OnCreateImplementation runs,
		/// because the panes adapter and ToExternalObject conversions created there map core
		/// objects back through it.
		/// </summary>
		internal XamSpreadsheet(Core.Spreadsheet impl)
		{
			_implementation = impl;
			impl.ExternalObject = this;

			// The as-cast means a core object without INotifyPropertyChanged is still accepted.
			// Its values are then copied only by the full refresh at the end of
			// OnCreateImplementation and never updated afterwards.
			INotifyPropertyChanged inpc = _implementation as INotifyPropertyChanged;

			if (inpc != null)
				inpc.PropertyChanged += this.OnImplementation_PropertyChangedImpl;

			// Must be the last step: it validates the license, builds the adapters and helpers,
			// and finally pulls every property value from the core object.
			this.OnCreateImplementation();
		}

		#endregion // Constructor

		#region Properties

		#region ActiveCell
		/// <summary>
		/// Gets or sets the active cell.
		/// </summary>
		public SpreadsheetCell ActiveCell
		{
			get { return (SpreadsheetCell)this.GetValue(XamSpreadsheet.ActiveCellProperty); }
			set { this.SetValue(XamSpreadsheet.ActiveCellProperty, value); }
		}

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.ActiveCell"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ActiveCellProperty = DependencyPropertyUtilities.Register(
			"ActiveCell",
			typeof(SpreadsheetCell), typeof(XamSpreadsheet),
			default(SpreadsheetCell),
			delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
			{
				// Unwraps the public cell to its core cell and assigns it as the core's active
				// cell. The push is tagged "ActiveCell", so the core's own ActiveCell notification
				// for this assignment is not copied back onto this property.
				SetInnerProperty((XamSpreadsheet)d, e.NewValue, (c, v) => c._implementation.ActiveCell = ((SpreadsheetCell)v).Implementation, XamSpreadsheet.ActiveCellProperty.Name);
			});
		#endregion // ActiveCell

		#region ActivePane

		/// <summary>
		/// Read-only key; only this class can write ActivePane. OnImplementation_PropertyChanged
		/// sets it through the key with the core pane converted by ToExternalObject.
		/// </summary>
		private static readonly DependencyPropertyKey ActivePanePropertyKey = DependencyPropertyUtilities.RegisterReadOnly(
				"ActivePane",
				typeof(SpreadsheetPane), typeof(XamSpreadsheet),
				null,
				null);

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.ActivePane"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ActivePaneProperty =
			XamSpreadsheet.ActivePanePropertyKey.DependencyProperty;

		/// <summary>
		/// Gets the active pane.
		/// </summary>
		public SpreadsheetPane ActivePane
		{
			get { return (SpreadsheetPane)this.GetValue(XamSpreadsheet.ActivePaneProperty); }
			private set { this.SetValue(XamSpreadsheet.ActivePanePropertyKey, value); }
		}
		#endregion // ActivePane

		#region ActiveSelection

		/// <summary>
		/// Read-only key for the active selection. It is refreshed only from the core's
		/// "ActiveSelection" notification or a full refresh, never from a public setter.
		/// </summary>
		private static readonly DependencyPropertyKey ActiveSelectionPropertyKey = DependencyPropertyUtilities.RegisterReadOnly(
				"ActiveSelection",
				typeof(SpreadsheetSelection), typeof(XamSpreadsheet),
				null,
				null);

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.ActiveSelection"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ActiveSelectionProperty =
			XamSpreadsheet.ActiveSelectionPropertyKey.DependencyProperty;

		/// <summary>
		/// Gets the active selection.
		/// </summary>
		public SpreadsheetSelection ActiveSelection
		{
			get { return (SpreadsheetSelection)this.GetValue(XamSpreadsheet.ActiveSelectionProperty); }
			private set { this.SetValue(XamSpreadsheet.ActiveSelectionPropertyKey, value); }
		}
		#endregion // ActiveSelection

		#region ActiveSelectionCellRangeFormat
		/// <summary>
		/// Read-only key for the selection's format wrapper. It is set only from the core's
		/// "ActiveSelectionCellRangeFormat" notification or a full refresh, so it follows whatever
		/// the core object reports.
		/// </summary>
		private static readonly DependencyPropertyKey ActiveSelectionCellRangeFormatPropertyKey = DependencyPropertyUtilities.RegisterReadOnly(
			"ActiveSelectionCellRangeFormat",
			typeof(SpreadsheetCellRangeFormat), typeof(XamSpreadsheet),
			null,
			null);

		/// <summary>
		/// Identifies the read-only <see cref="XamSpreadsheet.ActiveSelectionCellRangeFormat"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ActiveSelectionCellRangeFormatProperty =
			XamSpreadsheet.ActiveSelectionCellRangeFormatPropertyKey.DependencyProperty;

		/// <summary>
		/// Gets the <see cref="SpreadsheetCellRangeFormat"/> for the <see cref="XamSpreadsheet.ActiveSelection"/> 
		/// This property observes changes to the <see cref="XamSpreadsheet.ActiveSelection"/>.<see cref="SpreadsheetSelection.EntireRow"/>, 
		/// <see cref="XamSpreadsheet.ActiveSelection"/>.<see cref="SpreadsheetSelection.EntireColumn"/>, 
		/// <see cref="XamSpreadsheet.ActiveSelection"/>.<see cref="SpreadsheetSelection.Area"/>, and any values for which the 
		/// depicted formatting is contingent upon e.g. the number of cells in the selection.
		/// </summary>
		public SpreadsheetCellRangeFormat ActiveSelectionCellRangeFormat
		{
			get { return (SpreadsheetCellRangeFormat)this.GetValue(XamSpreadsheet.ActiveSelectionCellRangeFormatProperty); }
			private set { this.SetValue(XamSpreadsheet.ActiveSelectionCellRangeFormatPropertyKey, value); }
		}
		#endregion // ActiveSelectionCellRangeFormat

		#region ActiveWorksheet

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.ActiveWorksheet"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ActiveWorksheetProperty = DependencyPropertyUtilities.Register(
				"ActiveWorksheet",
				typeof(Worksheet), typeof(XamSpreadsheet),
				null,
				delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
				{
					// Worksheet objects are passed through without wrapping, so this property and
					// the core's ActiveWorksheet hold the same instance.
					SetInnerProperty((XamSpreadsheet)d, e.NewValue, (c, v) => c._implementation.ActiveWorksheet = (Worksheet)v, XamSpreadsheet.ActiveWorksheetProperty.Name);
				});

		/// <summary>
		/// Gets or sets the active worksheet which is the first worksheet in the <see cref="XamSpreadsheet.SelectedWorksheets"/> collection.
		/// </summary>
		public Worksheet ActiveWorksheet
		{
			get { return (Worksheet)this.GetValue(XamSpreadsheet.ActiveWorksheetProperty); }
			set { this.SetValue(XamSpreadsheet.ActiveWorksheetProperty, value); }
		}
		#endregion // ActiveWorksheet

		#region AllowAddWorksheet.

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.AllowAddWorksheet"/> dependency property
		/// </summary>
		public static readonly DependencyProperty AllowAddWorksheetProperty = DependencyPropertyUtilities.Register(
				"AllowAddWorksheet",
				typeof(bool), typeof(XamSpreadsheet),
				true,
				delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
				{
					// Same push pattern as the other writable settings, with a default of true.
					// Only a core notification named "AllowAddWorksheet" is suppressed during this
					// push; changes the core makes to other properties still flow back.
					SetInnerProperty((XamSpreadsheet)d, e.NewValue, (c, v) => c._implementation.AllowAddWorksheet = (bool)v, XamSpreadsheet.AllowAddWorksheetProperty.Name);
				});

		/// <summary>
		/// Gets or sets a value indicating whether a new worksheet can be added in the spreadsheet.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// 	The <see cref="XamSpreadsheet.AllowAddWorksheet"/> property when set false will disabe adding new worksheets on the sheet tab, also removes 
		///     the add worksheet button from sheet tab even if the <see cref="Workbook"/> is null.
		/// </para>
		/// </remarks>
		public bool AllowAddWorksheet
		{
			get { return (bool)this.GetValue(XamSpreadsheet.AllowAddWorksheetProperty); }
			set { this.SetValue(XamSpreadsheet.AllowAddWorksheetProperty, value); }
		}
		#endregion // AllowAddWorksheet.

		#region AllowDeleteWorksheet.

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.AllowDeleteWorksheet"/> dependency property
		/// </summary>
		public static readonly DependencyProperty AllowDeleteWorksheetProperty = DependencyPropertyUtilities.Register(
				"AllowDeleteWorksheet",
				typeof(bool), typeof(XamSpreadsheet),
				true,
				delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
				{
					// Pushes the flag into the core object. Reading it back goes through the
					// "AllowDeleteWorksheet" case of OnImplementation_PropertyChanged.
					SetInnerProperty((XamSpreadsheet)d, e.NewValue, (c, v) => c._implementation.AllowDeleteWorksheet = (bool)v, XamSpreadsheet.AllowDeleteWorksheetProperty.Name);
				});

		/// <summary>
		/// Gets or sets a value indicating whether a Worksheet can be deleted in the spreadsheet.
		/// </summary>
		public bool AllowDeleteWorksheet
		{
			get { return (bool)this.GetValue(XamSpreadsheet.AllowDeleteWorksheetProperty); }
			set { this.SetValue(XamSpreadsheet.AllowDeleteWorksheetProperty, value); }
		}
		#endregion // AllowDeleteWorksheet.

		#region AreGridlinesVisible

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.AreGridlinesVisible"/> dependency property
		/// </summary>
		public static readonly DependencyProperty AreGridlinesVisibleProperty = DependencyPropertyUtilities.Register(
				"AreGridlinesVisible",
				typeof(bool), typeof(XamSpreadsheet),
				true,
				delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
				{
					// Pushes the gridline flag into the core object, which owns the rendering;
					// this control only mirrors the value.
					SetInnerProperty((XamSpreadsheet)d, e.NewValue, (c, v) => c._implementation.AreGridlinesVisible = (bool)v, XamSpreadsheet.AreGridlinesVisibleProperty.Name);
				});

		/// <summary>
		/// Gets or sets a value indicating whether gridlines are visible.
		/// </summary>
		public bool AreGridlinesVisible
		{
			get { return (bool)this.GetValue(XamSpreadsheet.AreGridlinesVisibleProperty); }
			set { this.SetValue(XamSpreadsheet.AreGridlinesVisibleProperty, value); }
		}
		#endregion // AreGridlinesVisible

		#region AreHeadersVisible

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.AreHeadersVisible"/> dependency property
		/// </summary>
		public static readonly DependencyProperty AreHeadersVisibleProperty = DependencyPropertyUtilities.Register(
				"AreHeadersVisible",
				typeof(bool), typeof(XamSpreadsheet),
				true,
				delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
				{
					// Pushes the header flag into the core object; the default of true matches the
					// value this control shows before the first refresh.
					SetInnerProperty((XamSpreadsheet)d, e.NewValue, (c, v) => c._implementation.AreHeadersVisible = (bool)v, XamSpreadsheet.AreHeadersVisibleProperty.Name);
				});

		/// <summary>
		/// Gets or sets a value indicating whether row and column headers are visible.
		/// </summary>
		public bool AreHeadersVisible
		{
			get { return (bool)this.GetValue(XamSpreadsheet.AreHeadersVisibleProperty); }
			set { this.SetValue(XamSpreadsheet.AreHeadersVisibleProperty, value); }
		}
		#endregion // AreHeadersVisible

		#region CellEditMode

		/// <summary>
		/// Read-only, with a default of NotInEditMode. Values come from the core enum through a
		/// numeric cast, so the two enum types must keep matching underlying values.
		/// </summary>
		private static readonly DependencyPropertyKey CellEditModePropertyKey = DependencyPropertyUtilities.RegisterReadOnly(
				"CellEditMode",
				typeof(SpreadsheetCellEditMode), typeof(XamSpreadsheet),
				SpreadsheetCellEditMode.NotInEditMode,
				null);

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.CellEditMode"/> dependency property
		/// </summary>
		public static readonly DependencyProperty CellEditModeProperty =
			XamSpreadsheet.CellEditModePropertyKey.DependencyProperty;

		/// <summary>
		/// Gets the editing mode of the <see cref="XamSpreadsheet.ActiveCell"/>.
		/// </summary>
		public SpreadsheetCellEditMode CellEditMode
		{
			get { return (SpreadsheetCellEditMode)this.GetValue(XamSpreadsheet.CellEditModeProperty); }
			private set { this.SetValue(XamSpreadsheet.CellEditModePropertyKey, value); }
		}
		#endregion // CellEditMode

		#region ContextMenuProvider

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.ContextMenuProvider"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ContextMenuProviderProperty = DependencyPropertyUtilities.Register(
			"ContextMenuProvider",
			typeof(SpreadsheetContextMenuProvider), typeof(XamSpreadsheet),
			DependencyPropertyUtilities.CreateMetadata(null, OnContextMenuProviderChanged));

		/// <summary>
		/// Returns or sets the provider that generates context menus.
		/// </summary>
		/// <seealso cref="XamSpreadsheet.ContextMenuProvider"/>
		public SpreadsheetContextMenuProvider ContextMenuProvider
		{
			get { return (SpreadsheetContextMenuProvider)this.GetValue(ContextMenuProviderProperty); }
			set { this.SetValue(ContextMenuProviderProperty, value); }
		}

		/// <summary>
		/// Resolves the public provider. A null value falls back to a freshly created default
		/// provider, so ContextMenuProviderResolved is never null after construction; setting null
		/// twice yields two different default instances.
		/// </summary>
		private static void OnContextMenuProviderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSpreadsheet owner = (XamSpreadsheet)d;
			owner.ContextMenuProviderResolved = (SpreadsheetContextMenuProvider)e.NewValue ?? new SpreadsheetContextMenuProvider();
		}

		/// <summary>
		/// The resolved provider has its own change callback, so whichever path sets it (the
		/// constructor or a public change) also updates the context menu helper.
		/// </summary>
		private static readonly DependencyPropertyKey ContextMenuProviderResolvedPropertyKey = DependencyPropertyUtilities.RegisterReadOnly(
				"ContextMenuProviderResolved",
				typeof(SpreadsheetContextMenuProvider), typeof(XamSpreadsheet),
				null,
				OnContextMenuProviderResolvedChanged);

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.ContextMenuProviderResolved"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ContextMenuProviderResolvedProperty =
			XamSpreadsheet.ContextMenuProviderResolvedPropertyKey.DependencyProperty;

		/// <summary>
		/// Returns <see cref="SpreadsheetContextMenuProvider"/> currently used by the spreadsheet.
		/// </summary>
		[Browsable(false)]
		public SpreadsheetContextMenuProvider ContextMenuProviderResolved
		{
			get { return (SpreadsheetContextMenuProvider)this.GetValue(XamSpreadsheet.ContextMenuProviderResolvedProperty); }
			private set { this.SetValue(XamSpreadsheet.ContextMenuProviderResolvedPropertyKey, value); }
		}

		/// <summary>
		/// Hands the new provider to the helper. This works during construction only because
		/// OnCreateImplementation creates _contextMenuHelper before it assigns
		/// ContextMenuProviderResolved.
		/// </summary>
		private static void OnContextMenuProviderResolvedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSpreadsheet owner = (XamSpreadsheet)d;
			owner._contextMenuHelper.MenuProvider = (SpreadsheetContextMenuProvider)e.NewValue;
		}

		#endregion // ContextMenuProvider

		#region EnterKeyNavigationDirection

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.EnterKeyNavigationDirection"/> dependency property
		/// </summary>
		public static readonly DependencyProperty EnterKeyNavigationDirectionProperty = DependencyPropertyUtilities.Register(
				"EnterKeyNavigationDirection",
				typeof(SpreadsheetEnterKeyNavigationDirection), typeof(XamSpreadsheet),
				SpreadsheetEnterKeyNavigationDirection.Down,
				delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
				{
					// The value is first unboxed as the public enum and then cast numerically to
					// the core enum. For example, Down converts to the core member that has the
					// same underlying number.
					SetInnerProperty((XamSpreadsheet)d, e.NewValue, (c, v) => c._implementation.EnterKeyNavigationDirection = (Core.SpreadsheetEnterKeyNavigationDirection)(SpreadsheetEnterKeyNavigationDirection)v, XamSpreadsheet.EnterKeyNavigationDirectionProperty.Name);
				});

		/// <summary>
		/// Gets or sets the direction for EnterKey navigation.
		/// </summary>
		public SpreadsheetEnterKeyNavigationDirection EnterKeyNavigationDirection
		{
			get { return (SpreadsheetEnterKeyNavigationDirection)this.GetValue(XamSpreadsheet.EnterKeyNavigationDirectionProperty); }
			set { this.SetValue(XamSpreadsheet.EnterKeyNavigationDirectionProperty, value); }
		}
		#endregion // EnterKeyNavigationDirection

		#region FixedDecimalPlaceCount

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.FixedDecimalPlaceCount"/> dependency property
		/// </summary>
		public static readonly DependencyProperty FixedDecimalPlaceCountProperty = DependencyPropertyUtilities.Register(
				"FixedDecimalPlaceCount",
				typeof(int), typeof(XamSpreadsheet),
				2,
				delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
				{
					// The default is 2. The value is not coerced here, so any int, including a
					// negative one, reaches the core object unchanged.
					SetInnerProperty((XamSpreadsheet)d, e.NewValue, (c, v) => c._implementation.FixedDecimalPlaceCount = (int)v, XamSpreadsheet.FixedDecimalPlaceCountProperty.Name);
				});

		/// <summary>
		/// Gets or sets the number of digits after the decimal point.
		/// </summary>
		public int FixedDecimalPlaceCount
		{
			get { return (int)this.GetValue(XamSpreadsheet.FixedDecimalPlaceCountProperty); }
			set { this.SetValue(XamSpreadsheet.FixedDecimalPlaceCountProperty, value); }
		}
		#endregion // FixedDecimalPlaceCount

		#region Implementation

		/// <summary>
		/// Gives other classes in the assembly access to the core object, for example the command
		/// bindings and the context menu helper.
		/// </summary>
		internal Core.Spreadsheet Implementation
		{
			get { return _implementation; }
		}

		#endregion // Implementation

		#region IsEnterKeyNavigationEnabled

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.IsEnterKeyNavigationEnabled"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsEnterKeyNavigationEnabledProperty = DependencyPropertyUtilities.Register(
				"IsEnterKeyNavigationEnabled",
				typeof(bool), typeof(XamSpreadsheet),
				true,
				delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
				{
					// Pushes the Enter-key navigation flag; the direction itself travels
					// separately through EnterKeyNavigationDirection.
					SetInnerProperty((XamSpreadsheet)d, e.NewValue, (c, v) => c._implementation.IsEnterKeyNavigationEnabled = (bool)v, XamSpreadsheet.IsEnterKeyNavigationEnabledProperty.Name);
				});

		/// <summary>
		///  Gets or sets a value indicating whether EnterKey Navigation is enabled or not.
		/// </summary>
		public bool IsEnterKeyNavigationEnabled
		{
			get { return (bool)this.GetValue(XamSpreadsheet.IsEnterKeyNavigationEnabledProperty); }
			set { this.SetValue(XamSpreadsheet.IsEnterKeyNavigationEnabledProperty, value); }
		}
		#endregion // IsEnterKeyNavigationEnabled

		#region IsFixedDecimalEnabled
		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.IsFixedDecimalEnabled"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsFixedDecimalEnabledProperty = DependencyPropertyUtilities.Register(
				"IsFixedDecimalEnabled",
				typeof(bool), typeof(XamSpreadsheet),
				false,
				delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
				{
					// Pushes the fixed-decimal flag. FixedDecimalPlaceCount is stored
					// independently, so changing one does not reset the other.
					SetInnerProperty((XamSpreadsheet)d, e.NewValue, (c, v) => c._implementation.IsFixedDecimalEnabled = (bool)v, XamSpreadsheet.IsFixedDecimalEnabledProperty.Name);
				});

		/// <summary>
		/// Gets or sets a value indicating whether fixed decimals are enabled.
		/// </summary>
		public bool IsFixedDecimalEnabled
		{
			get { return (bool)this.GetValue(XamSpreadsheet.IsFixedDecimalEnabledProperty); }
			set { this.SetValue(XamSpreadsheet.IsFixedDecimalEnabledProperty, value); }
		}
		#endregion // IsFixedDecimalEnabled

		#region IsFormulaBarVisible

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.IsFormulaBarVisible"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsFormulaBarVisibleProperty = DependencyPropertyUtilities.Register(
				"IsFormulaBarVisible",
				typeof(bool), typeof(XamSpreadsheet),
				true,
				delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
				{
					// Pushes the visibility flag into the core object. Whether the formula bar
					// part is enabled is decided separately by VerifyFormulaBarEnabled.
					SetInnerProperty((XamSpreadsheet)d, e.NewValue, (c, v) => c._implementation.IsFormulaBarVisible = (bool)v, XamSpreadsheet.IsFormulaBarVisibleProperty.Name);
				});

		/// <summary>
		/// Gets or sets a value indicating whether the FormulaBar is visible.
		/// </summary>
		public bool IsFormulaBarVisible
		{
			get { return (bool)this.GetValue(XamSpreadsheet.IsFormulaBarVisibleProperty); }
			set { this.SetValue(XamSpreadsheet.IsFormulaBarVisibleProperty, value); }
		}
		#endregion // IsFormulaBarVisible

		#region IsInEditMode

		/// <summary>
		/// Read-only mirror of the core's IsInEditMode. It is written only through the key in
		/// OnImplementation_PropertyChanged.
		/// </summary>
		private static readonly DependencyPropertyKey IsInEditModePropertyKey = DependencyPropertyUtilities.RegisterReadOnly(
				"IsInEditMode",
				typeof(bool), typeof(XamSpreadsheet),
				false,
				null);

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.IsInEditMode"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsInEditModeProperty =
			XamSpreadsheet.IsInEditModePropertyKey.DependencyProperty;

		/// <summary>
		/// Gets whether the focus is on a cell in edit mode.
		/// </summary>
		public bool IsInEditMode
		{
			get { return (bool)this.GetValue(XamSpreadsheet.IsInEditModeProperty); }
			private set { this.SetValue(XamSpreadsheet.IsInEditModePropertyKey, value); }
		}
		#endregion // IsInEditMode

		#region IsInEndMode

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.IsInEndMode"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsInEndModeProperty = DependencyPropertyUtilities.Register(
				"IsInEndMode",
				typeof(bool), typeof(XamSpreadsheet),
				false,
				delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
				{
					// Writable like the other settings but also refreshed from the core object, so
					// End mode switched on by the core's key handling shows up here as well.
					SetInnerProperty((XamSpreadsheet)d, e.NewValue, (c, v) => c._implementation.IsInEndMode = (bool)v, XamSpreadsheet.IsInEndModeProperty.Name);
				});

		/// <summary>
		/// Gets or sets a value indicating whether End Mode is enabled.
		/// </summary>
		public bool IsInEndMode
		{
			get { return (bool)this.GetValue(XamSpreadsheet.IsInEndModeProperty); }
			set { this.SetValue(XamSpreadsheet.IsInEndModeProperty, value); }
		}
		#endregion // IsInEndMode

		#region IsRenamingWorksheet

		/// <summary>
		/// Read-only mirror of the core's renaming state. It is updated only from the core's
		/// "IsRenamingWorksheet" notification or a full refresh.
		/// </summary>
		private static readonly DependencyPropertyKey IsRenamingWorksheetPropertyKey = DependencyPropertyUtilities.RegisterReadOnly(
				"IsRenamingWorksheet",
				typeof(bool), typeof(XamSpreadsheet),
				false,
				null);

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.IsRenamingWorksheet"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsRenamingWorksheetProperty =
			XamSpreadsheet.IsRenamingWorksheetPropertyKey.DependencyProperty;

		/// <summary>
		/// Gets whether or not the user is currently renaming the worksheet.
		/// </summary>
		public bool IsRenamingWorksheet
		{
			get { return (bool)this.GetValue(XamSpreadsheet.IsRenamingWorksheetProperty); }
			private set { this.SetValue(XamSpreadsheet.IsRenamingWorksheetPropertyKey, value); }
		}
		#endregion // IsRenamingWorksheet

		#region IsUndoEnabled

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.IsUndoEnabled"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsUndoEnabledProperty = DependencyPropertyUtilities.Register(
				"IsUndoEnabled",
				typeof(bool), typeof(XamSpreadsheet),
				true,
				delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
				{
					// Pushes the undo flag; the undo manager instance is handled separately by
					// UndoManagerProperty.
					SetInnerProperty((XamSpreadsheet)d, e.NewValue, (c, v) => c._implementation.IsUndoEnabled = (bool)v, XamSpreadsheet.IsUndoEnabledProperty.Name);
				});

		/// <summary>
		/// Gets or sets a value indicating whether Undo is enabled.
		/// </summary>
		public bool IsUndoEnabled
		{
			get { return (bool)this.GetValue(XamSpreadsheet.IsUndoEnabledProperty); }
			set { this.SetValue(XamSpreadsheet.IsUndoEnabledProperty, value); }
		}
		#endregion // IsUndoEnabled

		#region NameBoxValue

		/// <summary>
		/// Internal and read-only, with a default of null. It is left out of the full refresh and
		/// updated only when the core object calls ISpreadsheetView.OnNameBoxValueChanged.
		/// </summary>
		private static readonly DependencyPropertyKey NameBoxValuePropertyKey =
			DependencyPropertyUtilities.RegisterReadOnly(
				"NameBoxValue",
				typeof(string), typeof(XamSpreadsheet),
				null,
				null);

		internal static readonly DependencyProperty NameBoxValueProperty = XamSpreadsheet.NameBoxValuePropertyKey.DependencyProperty;

		internal string NameBoxValue
		{
			get { return (string)this.GetValue(XamSpreadsheet.NameBoxValueProperty); }
			private set { this.SetValue(XamSpreadsheet.NameBoxValuePropertyKey, value); }
		}
		#endregion // NameBoxValue

		#region NameBoxWidth

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.NameBoxWidth"/> dependency property
		/// </summary>
		public static readonly DependencyProperty NameBoxWidthProperty = DependencyPropertyUtilities.Register(
				"NameBoxWidth",
				typeof(double), typeof(XamSpreadsheet),
				102d,
				delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
				{
					// The default width is 102. The core object receives the value and reports
					// width changes back through ISpreadsheetView.OnNameBoxWidthChanged, which
					// re-lays out the name box.
					SetInnerProperty((XamSpreadsheet)d, e.NewValue, (c, v) => c._implementation.NameBoxWidth = (double)v, XamSpreadsheet.NameBoxWidthProperty.Name);
				});

		/// <summary>
		/// Gets or sets the width of the name box in the formula bar.
		/// </summary>
		public double NameBoxWidth
		{
			get { return (double)this.GetValue(XamSpreadsheet.NameBoxWidthProperty); }
			set { this.SetValue(XamSpreadsheet.NameBoxWidthProperty, value); }
		}
		#endregion // NameBoxWidth

		#region Panes

		/// <summary>
		/// Live view over the core's pane list. Core panes are converted to public ones through
		/// their ExternalObject, and public panes back through Implementation. It is created in the
		/// constructor path, so Panes is available as soon as construction ends.
		/// </summary>
		private AdapterNotifyCollection<SpreadsheetPane, Core.SpreadsheetPane> _panesInternal;

		/// <summary>
		/// Returns a collection of all the panes being displayed by the spreadsheet control.
		/// </summary>
		public IList<SpreadsheetPane> Panes { get { return _panesInternal; } }

		#endregion // Panes

		#region ResourceProvider

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.ResourceProvider"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ResourceProviderProperty = DependencyPropertyUtilities.Register(
			"ResourceProvider",
			typeof(SpreadsheetResourceProvider), typeof(XamSpreadsheet),
			DependencyPropertyUtilities.CreateMetadata(null, OnResourceProviderChanged));

		/// <summary>
		/// Gets or sets the <see cref="SpreadsheetResourceProvider"/> used by the spreadsheet.
		/// </summary>
		public SpreadsheetResourceProvider ResourceProvider
		{
			get { return (SpreadsheetResourceProvider)this.GetValue(XamSpreadsheet.ResourceProviderProperty); }
			set { this.SetValue(XamSpreadsheet.ResourceProviderProperty, value); }
		}

		/// <summary>
		/// Works like the context menu provider: a null value is replaced with a new default
		/// SpreadsheetResourceProvider, so the resolved value is never null.
		/// </summary>
		private static void OnResourceProviderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSpreadsheet owner = (XamSpreadsheet)d;
			owner.ResourceProviderResolved = (SpreadsheetResourceProvider)e.NewValue ?? new SpreadsheetResourceProvider();
		}

		private static readonly DependencyPropertyKey ResourceProviderResolvedPropertyKey = DependencyPropertyUtilities.RegisterReadOnly(
				"ResourceProviderResolved",
				typeof(SpreadsheetResourceProvider), typeof(XamSpreadsheet),
				null,
				OnResourceProviderResolvedChanged);

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.ResourceProviderResolved"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ResourceProviderResolvedProperty =
			XamSpreadsheet.ResourceProviderResolvedPropertyKey.DependencyProperty;

		/// <summary>
		/// Returns <see cref="SpreadsheetResourceProvider"/> currently used by the spreadsheet.
		/// </summary>
		public SpreadsheetResourceProvider ResourceProviderResolved
		{
			get { return (SpreadsheetResourceProvider)this.GetValue(XamSpreadsheet.ResourceProviderResolvedProperty); }
			private set { this.SetValue(XamSpreadsheet.ResourceProviderResolvedPropertyKey, value); }
		}

		/// <summary>
		/// Forwards the resolved provider to the core object and, once the template exists, to the
		/// root panel's layout manager. When the template has not been applied yet, OnApplyTemplate
		/// attaches the provider to the layout manager later.
		/// </summary>
		private static void OnResourceProviderResolvedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SpreadsheetResourceProvider newValue = e.NewValue as SpreadsheetResourceProvider;

			XamSpreadsheet owner = (XamSpreadsheet)d;
			owner._implementation.ResourceProvider = newValue;

			if (owner._rootPanel != null)
			{
				owner._rootPanel.LayoutManager.ResourceProvider = newValue;
			}
		}

		#endregion // ResourceProvider

		#region RootPanel

		/// <summary>
		/// Internal access to the template's layout panel; null until OnApplyTemplate finds it.
		/// </summary>
		internal
			SpreadsheetLayoutPanel RootPanel
		{
			get { return _rootPanel; }
		}

		#endregion // RootPanel

		#region CellEditManager

		/// <summary>
		/// Casts the core's edit manager to the WPF type. This succeeds for managers made by
		/// ISpreadsheetView.CreateCellEditManager; a manager of any other type throws
		/// InvalidCastException.
		/// </summary>
		internal Core.WpfSpreadsheetCellEditManager CellEditManager
		{
			get { return (Core.WpfSpreadsheetCellEditManager)_implementation.CellEditManager; }
		}

		#endregion // CellEditManager

		#region ContextMenuHelper

		/// <summary>
		/// Internal access to the helper that owns the context menu logic for this control.
		/// </summary>
		internal SpreadsheetContextMenuHelper ContextMenuHelper
		{
			get { return _contextMenuHelper; }
		}

		#endregion // ContextMenuHelper

		#region SelectedWorksheets

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.SelectedWorksheets"/> dependency property
		/// </summary>
		public static readonly DependencyProperty SelectedWorksheetsProperty = DependencyPropertyUtilities.Register(
				"SelectedWorksheets",
				typeof(Worksheet[]), typeof(XamSpreadsheet),
				null,
				delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
				{
					// The array is handed to the core object by reference, with no copy. Later
					// changes to its elements are therefore shared, but they raise no change
					// notification.
					SetInnerProperty((XamSpreadsheet)d, e.NewValue, (c, v) => c._implementation.SelectedWorksheets = (Worksheet[])v, XamSpreadsheet.SelectedWorksheetsProperty.Name);
				});

		/// <summary>
		/// Gets or sets an array of <see cref="Worksheet"/> selected in the spreadsheet control.
		/// </summary>
		public Worksheet[] SelectedWorksheets
		{
			get { return (Worksheet[])this.GetValue(XamSpreadsheet.SelectedWorksheetsProperty); }
			set { this.SetValue(XamSpreadsheet.SelectedWorksheetsProperty, value); }
		}
		#endregion // SelectedWorksheets

		#region SelectionMode

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.SelectionMode"/> dependency property
		/// </summary>
		public static readonly DependencyProperty SelectionModeProperty = DependencyPropertyUtilities.Register(
				"SelectionMode",
				typeof(SpreadsheetCellSelectionMode), typeof(XamSpreadsheet),
				SpreadsheetCellSelectionMode.Normal,
				delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
				{
					// Converted through the public enum and then cast numerically to the core
					// enum, the same way EnterKeyNavigationDirection is.
					SetInnerProperty((XamSpreadsheet)d, e.NewValue, (c, v) => c._implementation.SelectionMode = (Core.SpreadsheetCellSelectionMode)(SpreadsheetCellSelectionMode)v, XamSpreadsheet.SelectionModeProperty.Name);
				});

		/// <summary>
		/// Gets or sets the way cells are selected in the workbook.
		/// </summary>
		public SpreadsheetCellSelectionMode SelectionMode
		{
			get { return (SpreadsheetCellSelectionMode)this.GetValue(XamSpreadsheet.SelectionModeProperty); }
			set { this.SetValue(XamSpreadsheet.SelectionModeProperty, value); }
		}
		#endregion // SelectionMode

		#region TouchSupport

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.IsTouchSupportEnabled"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsTouchSupportEnabledProperty = DependencyPropertyUtilities.Register(
			"IsTouchSupportEnabled",
			typeof(bool), typeof(XamSpreadsheet),
			DependencyPropertyUtilities.CreateMetadata(KnownBoxes.TrueBox, OnIsTouchSupportEnabledChanged));

		/// <summary>
		/// Static callback that forwards the old and new values to the virtual instance method. The
		/// value is not pushed into the core object.
		/// </summary>
		private static void OnIsTouchSupportEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamSpreadsheet owner = (XamSpreadsheet)d;
			owner.OnIsTouchSupportEnabledChanged((bool)e.OldValue, (bool)e.NewValue);
		}

		/// <summary>
		/// The base body is empty, so a change has no effect here unless a derived class overrides
		/// this method.
		/// </summary>
		internal virtual void OnIsTouchSupportEnabledChanged(bool oldValue, bool newValue)
		{
		}

		/// <summary>
		/// Gets or sets whether touch gestures are supported and special support for scroll bars is enabled.
		/// </summary>
		public bool IsTouchSupportEnabled
		{
			get { return (bool)this.GetValue(XamSpreadsheet.IsTouchSupportEnabledProperty); }
			set { this.SetValue(XamSpreadsheet.IsTouchSupportEnabledProperty, value); }
		}

		#endregion // TouchSupport

		#region UndoManager

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.UndoManager"/> dependency property
		/// </summary>
		public static readonly DependencyProperty UndoManagerProperty = DependencyPropertyUtilities.Register(
				"UndoManager",
				typeof(Infragistics.Undo.UndoManager), typeof(XamSpreadsheet),
				null,
				delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
				{
					// The value, including null, is passed to the core object unchanged. The core
					// object then decides which undo manager is actually used.
					SetInnerProperty((XamSpreadsheet)d, e.NewValue, (c, v) => c._implementation.UndoManager = (Infragistics.Undo.UndoManager)v, XamSpreadsheet.UndoManagerProperty.Name);
				});

		/// <summary>
		/// Gets or sets the custom UndoManager, the implementation will use.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// When set to null, the implementation's undo manager will be used.
		/// </para>
		/// </remarks>
		public Infragistics.Undo.UndoManager UndoManager
		{
			get { return (Infragistics.Undo.UndoManager)this.GetValue(XamSpreadsheet.UndoManagerProperty); }
			set { this.SetValue(XamSpreadsheet.UndoManagerProperty, value); }
		}
		#endregion // UndoManager

		#region ValidationInputMessagePosition

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.ValidationInputMessagePosition"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ValidationInputMessagePositionProperty = DependencyPropertyUtilities.Register(
				"ValidationInputMessagePosition",
				typeof(Point?), typeof(XamSpreadsheet),
				default(Point?),
				delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
				{
					// Nullable point with a default of null; null travels to the core object as
					// is.
					SetInnerProperty((XamSpreadsheet)d, e.NewValue, (c, v) => c._implementation.ValidationInputMessagePosition = (Point?)v, XamSpreadsheet.ValidationInputMessagePositionProperty.Name);
				});

		/// <summary>
		/// Gets or sets the position of the input message.
		/// </summary>
		public Point? ValidationInputMessagePosition
		{
			get { return (Point?)this.GetValue(XamSpreadsheet.ValidationInputMessagePositionProperty); }
			set { this.SetValue(XamSpreadsheet.ValidationInputMessagePositionProperty, value); }
		}
		#endregion // ValidationInputMessagePosition

		#region Workbook

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.Workbook"/> dependency property
		/// </summary>
		public static readonly DependencyProperty WorkbookProperty = DependencyPropertyUtilities.Register(
				"Workbook",
				typeof(Workbook), typeof(XamSpreadsheet),
				null,
				delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
				{
					// Pushing a workbook usually causes related core changes. Only the "Workbook"
					// notification is filtered during the push, so changes such as a new
					// ActiveWorksheet or SelectedWorksheets still reach this control through
					// OnImplementation_PropertyChanged.
					SetInnerProperty((XamSpreadsheet)d, e.NewValue, (c, v) => c._implementation.Workbook = (Workbook)v, XamSpreadsheet.WorkbookProperty.Name);
				});

		/// <summary>
		/// Returns or sets the <see cref="Workbook"/> displayed in the spreadsheet control.
		/// </summary>
		public Workbook Workbook
		{
			get { return (Workbook)this.GetValue(XamSpreadsheet.WorkbookProperty); }
			set { this.SetValue(XamSpreadsheet.WorkbookProperty, value); }
		}
		#endregion // Workbook

		#region ZoomLevel

		/// <summary>
		/// Identifies the <see cref="XamSpreadsheet.ZoomLevel"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ZoomLevelProperty = DependencyPropertyUtilities.Register(
				"ZoomLevel",
				typeof(int), typeof(XamSpreadsheet),
				100,
				delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
				{
					// The default is 100, meaning percent. The value is not clamped here, so range
					// limits belong to the core object.
					SetInnerProperty((XamSpreadsheet)d, e.NewValue, (c, v) => c._implementation.ZoomLevel = (int)v, XamSpreadsheet.ZoomLevelProperty.Name);
				});

		/// <summary>
		/// Gets or sets the zoom level in percent.
		/// </summary>
		public int ZoomLevel
		{
			get { return (int)this.GetValue(XamSpreadsheet.ZoomLevelProperty); }
			set { this.SetValue(XamSpreadsheet.ZoomLevelProperty, value); }
		}
		#endregion // ZoomLevel

		#endregion Properties

		#region Methods

		#region Public

		/// <summary>
		/// Executes a hit test.
		/// </summary>
		/// <param name="point">The point that needs to be hit tested.</param>
		/// <returns>A result of the hit test.</returns>
		public SpreadsheetHitTestResult HitTest(Point point)
		{
			// Delegates to the core hit test and converts the core result into its public wrapper
			// with ToExternalObject before casting.
			return (SpreadsheetHitTestResult)this._implementation.HitTest(point).ToExternalObject();
		}

		#endregion

		#region IWidgetExternalObject Members

		/// <summary>
		/// Lets shared infrastructure find the core object behind this control.
		/// </summary>
		object System.Runtime.CompilerServices.IWidgetExternalObject.InternalObject
		{
			get { return this.Implementation; }
		}
		#endregion // IWidgetExternalObject Members

		#region Internal

		#region ChangeSource

		/// <summary>
		/// Entry point for core PropertyChanged. It drops notifications whose name matches the
		/// property SetInnerProperty is currently pushing and passes every other name on.
		/// </summary>
		private void OnImplementation_PropertyChangedImpl(object sender, PropertyChangedEventArgs e)
		{
			// changes caused by the property currently being pushed to the implementation are not reflected back
			if (e.PropertyName == _innerPropertyBeingSet)
				return;

			this.OnImplementation_PropertyChanged(e.PropertyName);
		}

		/// <summary>
		/// Copies core values onto the dependency properties. Read-only properties are set through
		/// their keys. Writable ones use SetCurrentValue, which changes the effective value but
		/// keeps existing bindings and the value source. If a value really changes, its callback
		/// pushes it back into the core, and the echo of that push is filtered by name.
		/// </summary>
		internal
		virtual
			void
			OnImplementation_PropertyChanged(string propertyName)
		{
			// A null or empty name means "everything changed". That happens at construction, where
			// OnCreateImplementation passes string.Empty, and whenever the core raises a nameless
			// notification. NameBoxValue is not included here.
			if (string.IsNullOrEmpty(propertyName))
			{
				// A new public SpreadsheetCell wrapper is built around the core cell on every
				// refresh.
				this.SetCurrentValue(XamSpreadsheet.ActiveCellProperty, new SpreadsheetCell(this._implementation.ActiveCell));
				this.SetValue(XamSpreadsheet.ActivePanePropertyKey, (SpreadsheetPane)this._implementation.ActivePane.ToExternalObject());
				this.SetValue(XamSpreadsheet.ActiveSelectionPropertyKey, (SpreadsheetSelection)this._implementation.ActiveSelection.ToExternalObject());
				this.SetValue(XamSpreadsheet.ActiveSelectionCellRangeFormatPropertyKey, (SpreadsheetCellRangeFormat)this._implementation.ActiveSelectionCellRangeFormat.ToExternalObject());
				this.SetCurrentValue(XamSpreadsheet.ActiveWorksheetProperty, (Worksheet)this._implementation.ActiveWorksheet);
				this.SetCurrentValue(XamSpreadsheet.AllowAddWorksheetProperty, this._implementation.AllowAddWorksheet);
				this.SetCurrentValue(XamSpreadsheet.AllowDeleteWorksheetProperty, this._implementation.AllowDeleteWorksheet);
				this.SetCurrentValue(XamSpreadsheet.AreGridlinesVisibleProperty, this._implementation.AreGridlinesVisible);
				this.SetCurrentValue(XamSpreadsheet.AreHeadersVisibleProperty, this._implementation.AreHeadersVisible);
				// Numeric enum cast from the core edit mode to the public one; the members must
				// share underlying values.
				this.SetValue(XamSpreadsheet.CellEditModePropertyKey, (SpreadsheetCellEditMode)this._implementation.CellEditMode);
				this.SetCurrentValue(XamSpreadsheet.EnterKeyNavigationDirectionProperty, (SpreadsheetEnterKeyNavigationDirection)this._implementation.EnterKeyNavigationDirection);
				this.SetCurrentValue(XamSpreadsheet.FixedDecimalPlaceCountProperty, this._implementation.FixedDecimalPlaceCount);
				this.SetCurrentValue(XamSpreadsheet.IsEnterKeyNavigationEnabledProperty, this._implementation.IsEnterKeyNavigationEnabled);
				this.SetCurrentValue(XamSpreadsheet.IsFixedDecimalEnabledProperty, this._implementation.IsFixedDecimalEnabled);
				this.SetCurrentValue(XamSpreadsheet.IsFormulaBarVisibleProperty, this._implementation.IsFormulaBarVisible);
				this.SetValue(XamSpreadsheet.IsInEditModePropertyKey, this._implementation.IsInEditMode);
				this.SetCurrentValue(XamSpreadsheet.IsInEndModeProperty, this._implementation.IsInEndMode);
				this.SetValue(XamSpreadsheet.IsRenamingWorksheetPropertyKey, this._implementation.IsRenamingWorksheet);
				this.SetCurrentValue(XamSpreadsheet.IsUndoEnabledProperty, this._implementation.IsUndoEnabled);
				this.SetCurrentValue(XamSpreadsheet.NameBoxWidthProperty, this._implementation.NameBoxWidth);
				this.SetCurrentValue(XamSpreadsheet.SelectedWorksheetsProperty, this._implementation.SelectedWorksheets);
				this.SetCurrentValue(XamSpreadsheet.SelectionModeProperty, (SpreadsheetCellSelectionMode)this._implementation.SelectionMode);
				this.SetCurrentValue(XamSpreadsheet.UndoManagerProperty, this._implementation.UndoManager);
				this.SetCurrentValue(XamSpreadsheet.ValidationInputMessagePositionProperty, this._implementation.ValidationInputMessagePosition);
				this.SetCurrentValue(XamSpreadsheet.WorkbookProperty, this._implementation.Workbook);
				this.SetCurrentValue(XamSpreadsheet.ZoomLevelProperty, this._implementation.ZoomLevel);
			}
			else
			{
				// Names that are not listed here, such as NameBoxValue, are ignored, so the core
				// object can raise notifications this control does not mirror.
				switch (propertyName)
				{
					case "ActiveCell":
						this.SetCurrentValue(XamSpreadsheet.ActiveCellProperty, new SpreadsheetCell(this._implementation.ActiveCell));
						break;
					case "ActivePane":
						this.SetValue(XamSpreadsheet.ActivePanePropertyKey, (SpreadsheetPane)this._implementation.ActivePane.ToExternalObject());
						break;
					case "ActiveSelection":
						this.SetValue(XamSpreadsheet.ActiveSelectionPropertyKey, (SpreadsheetSelection)this._implementation.ActiveSelection.ToExternalObject());
						break;
					case "ActiveSelectionCellRangeFormat":
						this.SetValue(XamSpreadsheet.ActiveSelectionCellRangeFormatPropertyKey, (SpreadsheetCellRangeFormat)this._implementation.ActiveSelectionCellRangeFormat.ToExternalObject());
						break;
					case "ActiveWorksheet":
						this.SetCurrentValue(XamSpreadsheet.ActiveWorksheetProperty, (Worksheet)this._implementation.ActiveWorksheet);
						break;
					case "AllowAddWorksheet":
						this.SetCurrentValue(XamSpreadsheet.AllowAddWorksheetProperty, this._implementation.AllowAddWorksheet);
						break;
					case "AllowDeleteWorksheet":
						this.SetCurrentValue(XamSpreadsheet.AllowDeleteWorksheetProperty, this._implementation.AllowDeleteWorksheet);
						break;
					case "AreGridlinesVisible":
						this.SetCurrentValue(XamSpreadsheet.AreGridlinesVisibleProperty, this._implementation.AreGridlinesVisible);
						break;
					case "AreHeadersVisible":
						this.SetCurrentValue(XamSpreadsheet.AreHeadersVisibleProperty, this._implementation.AreHeadersVisible);
						break;
					case "CellEditMode":
						this.SetValue(XamSpreadsheet.CellEditModePropertyKey, (SpreadsheetCellEditMode)this._implementation.CellEditMode);
						break;
					case "EnterKeyNavigationDirection":
						this.SetCurrentValue(XamSpreadsheet.EnterKeyNavigationDirectionProperty, (SpreadsheetEnterKeyNavigationDirection)this._implementation.EnterKeyNavigationDirection);
						break;
					case "FixedDecimalPlaceCount":
						this.SetCurrentValue(XamSpreadsheet.FixedDecimalPlaceCountProperty, this._implementation.FixedDecimalPlaceCount);
						break;
					case "IsEnterKeyNavigationEnabled":
						this.SetCurrentValue(XamSpreadsheet.IsEnterKeyNavigationEnabledProperty, this._implementation.IsEnterKeyNavigationEnabled);
						break;
					case "IsFixedDecimalEnabled":
						this.SetCurrentValue(XamSpreadsheet.IsFixedDecimalEnabledProperty, this._implementation.IsFixedDecimalEnabled);
						break;
					case "IsFormulaBarVisible":
						this.SetCurrentValue(XamSpreadsheet.IsFormulaBarVisibleProperty, this._implementation.IsFormulaBarVisible);
						break;
					case "IsInEditMode":
						this.SetValue(XamSpreadsheet.IsInEditModePropertyKey, this._implementation.IsInEditMode);
						break;
					case "IsInEndMode":
						this.SetCurrentValue(XamSpreadsheet.IsInEndModeProperty, this._implementation.IsInEndMode);
						break;
					case "IsRenamingWorksheet":
						this.SetValue(XamSpreadsheet.IsRenamingWorksheetPropertyKey, this._implementation.IsRenamingWorksheet);
						break;
					case "IsUndoEnabled":
						this.SetCurrentValue(XamSpreadsheet.IsUndoEnabledProperty, this._implementation.IsUndoEnabled);
						break;
					case "NameBoxWidth":
						this.SetCurrentValue(XamSpreadsheet.NameBoxWidthProperty, this._implementation.NameBoxWidth);
						break;
					case "SelectedWorksheets":
						this.SetCurrentValue(XamSpreadsheet.SelectedWorksheetsProperty, this._implementation.SelectedWorksheets);
						break;
					case "SelectionMode":
						this.SetCurrentValue(XamSpreadsheet.SelectionModeProperty, (SpreadsheetCellSelectionMode)this._implementation.SelectionMode);
						break;
					case "UndoManager":
						this.SetCurrentValue(XamSpreadsheet.UndoManagerProperty, this._implementation.UndoManager);
						break;
					case "ValidationInputMessagePosition":
						this.SetCurrentValue(XamSpreadsheet.ValidationInputMessagePositionProperty, this._implementation.ValidationInputMessagePosition);
						break;
					case "Workbook":
						this.SetCurrentValue(XamSpreadsheet.WorkbookProperty, this._implementation.Workbook);
						break;
					case "ZoomLevel":
						this.SetCurrentValue(XamSpreadsheet.ZoomLevelProperty, this._implementation.ZoomLevel);
						break;
				}
			}
		}
		/// <summary>
		/// Runs the setter while propertyName is marked as being pushed. The previous marker is
		/// saved and restored in finally. A nested push, such as a setter that causes another
		/// dependency property callback, therefore restores the outer name afterwards, and an
		/// exception cannot leave the filter stuck. For example, pushing Workbook sets the marker
		/// to "Workbook" and then puts back the previous value, normally null.
		/// </summary>
		internal static void SetInnerProperty<T>(T d, object newValue, Action<T, object> setter, string propertyName) where T : XamSpreadsheet
		{
			string oldPropertyName = d._innerPropertyBeingSet;

			// prevent connection between propertyName and exactly one 
			// property on the COR in the case this property accesses 
			// another property on the COR when it's being set.
			d._innerPropertyBeingSet = propertyName;

			try
			{
				setter(d, newValue);
			}
			finally
			{
				d._innerPropertyBeingSet = oldPropertyName;
			}
		}
		#endregion // ChangeSource

		#region EventSource

		/// <summary>
		/// Backing delegate for CommandExecuted. The control stays subscribed to the core event
		/// only while this is non-null.
		/// </summary>
		private EventHandler<SpreadsheetCommandExecutedEventArgs> _commandExecuted;

		/// <summary>
		/// Converts the core arguments into their public wrapper and raises the public event
		/// through the overridable method.
		/// </summary>
		private void OnCommandExecuted(object sender, Core.SpreadsheetCommandExecutedEventArgs e)
		{
			this.OnCommandExecuted((SpreadsheetCommandExecutedEventArgs)e.ToExternalObject());
		}

		/// <summary>
		/// Called after a command handler has processed the command.
		/// </summary>
		protected virtual void OnCommandExecuted(SpreadsheetCommandExecutedEventArgs e)
		{
			// The field is read once, so the null check and the call use the same delegate even if
			// handlers change in between.
			var h = _commandExecuted;

			if (h != null)
				h(this, e);
		}

		/// <summary>
		/// Occurs after a command has been executed.
		/// </summary>
		public event EventHandler<SpreadsheetCommandExecutedEventArgs> CommandExecuted
		{
			// Subscribes to the core event only when the first handler arrives, which is the
			// change from null to non-null. Adding two handlers subscribes once. Adding null
			// leaves a null delegate null and subscribes nothing.
			add
			{
				var prev = _commandExecuted;

				_commandExecuted += value;

				if (_commandExecuted != null && prev == null)
					this.Implementation.CommandExecuted += OnCommandExecuted;
			}
			// Unsubscribes from the core event only when the last handler is removed. Removing a
			// handler that was never added leaves the delegate, and the subscription, unchanged.
			remove
			{
				var prev = _commandExecuted;

				_commandExecuted -= value;

				if (_commandExecuted == null && prev != null)
					this.Implementation.CommandExecuted -= OnCommandExecuted;
			}
		}

		/// <summary>
		/// Backing delegate for CommandExecuting; it follows the same subscribe-on-first,
		/// unsubscribe-on-last rule.
		/// </summary>
		private EventHandler<SpreadsheetCommandExecutingEventArgs> _commandExecuting;

		/// <summary>
		/// The public arguments are filled from the core arguments' base-class fields, raised, and
		/// then copied back. Any change a handler makes to those shared fields reaches the core
		/// arguments that the core object inspects after this returns. The order matters: copying
		/// back before raising would lose the handlers' changes.
		/// </summary>
		private void OnCommandExecuting(object sender, Core.SpreadsheetCommandExecutingEventArgs e)
		{
			var external = (SpreadsheetCommandExecutingEventArgs)e.ToExternalObject();
			external.CopyFromInternalBaseClassInfo(e);
			this.OnCommandExecuting(external);
			external.CopyToInternalBaseClassInfo(e);
		}

		/// <summary>
		/// Called before command handling is executed.
		/// </summary>
		protected virtual void OnCommandExecuting(SpreadsheetCommandExecutingEventArgs e)
		{
			var h = _commandExecuting;

			if (h != null)
				h(this, e);
		}

		/// <summary>
		/// Occurs before a command is executed.
		/// </summary>
		public event EventHandler<SpreadsheetCommandExecutingEventArgs> CommandExecuting
		{
			add
			{
				var prev = _commandExecuting;

				_commandExecuting += value;

				if (_commandExecuting != null && prev == null)
					this.Implementation.CommandExecuting += OnCommandExecuting;
			}
			remove
			{
				var prev = _commandExecuting;

				_commandExecuting -= value;

				if (_commandExecuting == null && prev != null)
					this.Implementation.CommandExecuting -= OnCommandExecuting;
			}
		}

		/// <summary>
		/// Backing delegate for EditModeEntered. This event only reports a change, so its arguments
		/// are converted one way.
		/// </summary>
		private EventHandler<SpreadsheetEditModeEnteredEventArgs> _editModeEntered;

		/// <summary>
		/// One-way conversion; nothing is copied back, because the core object does not read the
		/// arguments after an edit mode change has happened.
		/// </summary>
		private void OnEditModeEntered(object sender, Core.SpreadsheetEditModeEnteredEventArgs e)
		{
			this.OnEditModeEntered((SpreadsheetEditModeEnteredEventArgs)e.ToExternalObject());
		}

		/// <summary>
		/// Called after the <see cref="XamSpreadsheet.CellEditMode"/> changes to an edit mode value.
		/// </summary>
		protected virtual void OnEditModeEntered(SpreadsheetEditModeEnteredEventArgs e)
		{
			var h = _editModeEntered;

			if (h != null)
				h(this, e);
		}

		/// <summary>
		/// Occurs after the <see cref="XamSpreadsheet.CellEditMode"/> changes to an edit mode value.
		/// </summary>
		public event EventHandler<SpreadsheetEditModeEnteredEventArgs> EditModeEntered
		{
			add
			{
				var prev = _editModeEntered;

				_editModeEntered += value;

				if (_editModeEntered != null && prev == null)
					this.Implementation.EditModeEntered += OnEditModeEntered;
			}
			remove
			{
				var prev = _editModeEntered;

				_editModeEntered -= value;

				if (_editModeEntered == null && prev != null)
					this.Implementation.EditModeEntered -= OnEditModeEntered;
			}
		}

		/// <summary>
		/// Backing delegate for EditModeEntering, the pre-change event whose arguments round-trip.
		/// </summary>
		private EventHandler<SpreadsheetEditModeEnteringEventArgs> _editModeEntering;

		/// <summary>
		/// Same copy-in, raise, copy-out sequence as OnCommandExecuting, so handler changes reach
		/// the core object before it enters edit mode.
		/// </summary>
		private void OnEditModeEntering(object sender, Core.SpreadsheetEditModeEnteringEventArgs e)
		{
			var external = (SpreadsheetEditModeEnteringEventArgs)e.ToExternalObject();
			external.CopyFromInternalBaseClassInfo(e);
			this.OnEditModeEntering(external);
			external.CopyToInternalBaseClassInfo(e);
		}

		/// <summary>
		/// Called before the <see cref="XamSpreadsheet.CellEditMode"/> changes to an edit mode value.
		/// </summary>
		protected virtual void OnEditModeEntering(SpreadsheetEditModeEnteringEventArgs e)
		{
			var h = _editModeEntering;

			if (h != null)
				h(this, e);
		}

		/// <summary>
		/// Occurs before the <see cref="XamSpreadsheet.CellEditMode"/> changes to an edit mode value.
		/// </summary>
		public event EventHandler<SpreadsheetEditModeEnteringEventArgs> EditModeEntering
		{
			add
			{
				var prev = _editModeEntering;

				_editModeEntering += value;

				if (_editModeEntering != null && prev == null)
					this.Implementation.EditModeEntering += OnEditModeEntering;
			}
			remove
			{
				var prev = _editModeEntering;

				_editModeEntering -= value;

				if (_editModeEntering == null && prev != null)
					this.Implementation.EditModeEntering -= OnEditModeEntering;
			}
		}

		/// <summary>
		/// Backing delegate for EditModeExited; one-way conversion like EditModeEntered.
		/// </summary>
		private EventHandler<SpreadsheetEditModeExitedEventArgs> _editModeExited;

		private void OnEditModeExited(object sender, Core.SpreadsheetEditModeExitedEventArgs e)
		{
			this.OnEditModeExited((SpreadsheetEditModeExitedEventArgs)e.ToExternalObject());
		}

		/// <summary>
		/// Called after the <see cref="XamSpreadsheet.CellEditMode"/> changes to the value <see cref="SpreadsheetCellEditMode.NotInEditMode"/>.
		/// </summary>
		protected virtual void OnEditModeExited(SpreadsheetEditModeExitedEventArgs e)
		{
			var h = _editModeExited;

			if (h != null)
				h(this, e);
		}

		/// <summary>
		/// Occurs after the <see cref="XamSpreadsheet.CellEditMode"/> changes to the value <see cref="SpreadsheetCellEditMode.NotInEditMode"/>.
		/// </summary>
		public event EventHandler<SpreadsheetEditModeExitedEventArgs> EditModeExited
		{
			add
			{
				var prev = _editModeExited;

				_editModeExited += value;

				if (_editModeExited != null && prev == null)
					this.Implementation.EditModeExited += OnEditModeExited;
			}
			remove
			{
				var prev = _editModeExited;

				_editModeExited -= value;

				if (_editModeExited == null && prev != null)
					this.Implementation.EditModeExited -= OnEditModeExited;
			}
		}

		/// <summary>
		/// Backing delegate for EditModeExiting; its arguments round-trip like the other pre-change
		/// events.
		/// </summary>
		private EventHandler<SpreadsheetEditModeExitingEventArgs> _editModeExiting;

		/// <summary>
		/// Copies back after the handlers run, so anything they set on the shared base fields is
		/// seen by the core object when it decides whether to leave edit mode.
		/// </summary>
		private void OnEditModeExiting(object sender, Core.SpreadsheetEditModeExitingEventArgs e)
		{
			var external = (SpreadsheetEditModeExitingEventArgs)e.ToExternalObject();
			external.CopyFromInternalBaseClassInfo(e);
			this.OnEditModeExiting(external);
			external.CopyToInternalBaseClassInfo(e);
		}

		/// <summary>
		/// Called before the <see cref="XamSpreadsheet.CellEditMode"/> changes to the value <see cref="SpreadsheetCellEditMode.NotInEditMode"/>.
		/// </summary>
		protected virtual void OnEditModeExiting(SpreadsheetEditModeExitingEventArgs e)
		{
			var h = _editModeExiting;

			if (h != null)
				h(this, e);
		}

		/// <summary>
		/// Occurs before the <see cref="XamSpreadsheet.CellEditMode"/> changes to the value <see cref="SpreadsheetCellEditMode.NotInEditMode"/>.
		/// </summary>
		public event EventHandler<SpreadsheetEditModeExitingEventArgs> EditModeExiting
		{
			add
			{
				var prev = _editModeExiting;

				_editModeExiting += value;

				if (_editModeExiting != null && prev == null)
					this.Implementation.EditModeExiting += OnEditModeExiting;
			}
			remove
			{
				var prev = _editModeExiting;

				_editModeExiting -= value;

				if (_editModeExiting == null && prev != null)
					this.Implementation.EditModeExiting -= OnEditModeExiting;
			}
		}

		/// <summary>
		/// Backing delegate for EditModeValidationError; core arguments are converted once and not
		/// copied back.
		/// </summary>
		private EventHandler<SpreadsheetEditModeValidationErrorEventArgs> _editModeValidationError;

		private void OnEditModeValidationError(object sender, Core.SpreadsheetEditModeValidationErrorEventArgs e)
		{
			this.OnEditModeValidationError((SpreadsheetEditModeValidationErrorEventArgs)e.ToExternalObject());
		}

		/// <summary>
		/// Called after an error occurs while validating the cell.
		/// </summary>
		protected virtual void OnEditModeValidationError(SpreadsheetEditModeValidationErrorEventArgs e)
		{
			var h = _editModeValidationError;

			if (h != null)
				h(this, e);
		}

		/// <summary>
		/// Occurs after an error occurs while validating the cell.
		/// </summary>
		public event EventHandler<SpreadsheetEditModeValidationErrorEventArgs> EditModeValidationError
		{
			add
			{
				var prev = _editModeValidationError;

				_editModeValidationError += value;

				if (_editModeValidationError != null && prev == null)
					this.Implementation.EditModeValidationError += OnEditModeValidationError;
			}
			remove
			{
				var prev = _editModeValidationError;

				_editModeValidationError -= value;

				if (_editModeValidationError == null && prev != null)
					this.Implementation.EditModeValidationError -= OnEditModeValidationError;
			}
		}

		/// <summary>
		/// Backing delegate for EditRangePasswordNeeded; its arguments round-trip.
		/// </summary>
		private EventHandler<SpreadsheetEditRangePasswordNeededEventArgs> _editRangePasswordNeeded;

		/// <summary>
		/// Handlers run before the core object goes on with its own password handling, and their
		/// changes to the base fields are copied back so the core object sees them.
		/// </summary>
		private void OnEditRangePasswordNeeded(object sender, Core.SpreadsheetEditRangePasswordNeededEventArgs e)
		{
			var external = (SpreadsheetEditRangePasswordNeededEventArgs)e.ToExternalObject();
			external.CopyFromInternalBaseClassInfo(e);
			this.OnEditRangePasswordNeeded(external);
			external.CopyToInternalBaseClassInfo(e);
		}

		/// <summary>
		/// Called before the password dialog is displayed to the user when modifying an EditRange.
		/// </summary>
		protected virtual void OnEditRangePasswordNeeded(SpreadsheetEditRangePasswordNeededEventArgs e)
		{
			var h = _editRangePasswordNeeded;

			if (h != null)
				h(this, e);
		}

		/// <summary>
		/// Occurs before the password dialog is displayed to the user when modifying an EditRange.
		/// </summary>
		public event EventHandler<SpreadsheetEditRangePasswordNeededEventArgs> EditRangePasswordNeeded
		{
			add
			{
				var prev = _editRangePasswordNeeded;

				_editRangePasswordNeeded += value;

				if (_editRangePasswordNeeded != null && prev == null)
					this.Implementation.EditRangePasswordNeeded += OnEditRangePasswordNeeded;
			}
			remove
			{
				var prev = _editRangePasswordNeeded;

				_editRangePasswordNeeded -= value;

				if (_editRangePasswordNeeded == null && prev != null)
					this.Implementation.EditRangePasswordNeeded -= OnEditRangePasswordNeeded;
			}
		}

		/// <summary>
		/// Backing delegate for HyperlinkExecuting, which round-trips its arguments.
		/// </summary>
		private EventHandler<SpreadsheetHyperlinkExecutingEventArgs> _hyperlinkExecuting;

		/// <summary>
		/// Copies back into the core arguments after handlers run, so the core object sees handler
		/// changes before it executes the hyperlink.
		/// </summary>
		private void OnHyperlinkExecuting(object sender, Core.SpreadsheetHyperlinkExecutingEventArgs e)
		{
			var external = (SpreadsheetHyperlinkExecutingEventArgs)e.ToExternalObject();
			external.CopyFromInternalBaseClassInfo(e);
			this.OnHyperlinkExecuting(external);
			external.CopyToInternalBaseClassInfo(e);
		}

		/// <summary>
		/// Called before a hyperlink is executed.
		/// </summary>
		protected virtual void OnHyperlinkExecuting(SpreadsheetHyperlinkExecutingEventArgs e)
		{
			var h = _hyperlinkExecuting;

			if (h != null)
				h(this, e);
		}

		/// <summary>
		/// Occurs before a hyperlink is executed.
		/// </summary>
		public event EventHandler<SpreadsheetHyperlinkExecutingEventArgs> HyperlinkExecuting
		{
			add
			{
				var prev = _hyperlinkExecuting;

				_hyperlinkExecuting += value;

				if (_hyperlinkExecuting != null && prev == null)
					this.Implementation.HyperlinkExecuting += OnHyperlinkExecuting;
			}
			remove
			{
				var prev = _hyperlinkExecuting;

				_hyperlinkExecuting -= value;

				if (_hyperlinkExecuting == null && prev != null)
					this.Implementation.HyperlinkExecuting -= OnHyperlinkExecuting;
			}
		}

		/// <summary>
		/// Backing delegate for SelectionChanged; this notification only reports, with no copy
		/// back.
		/// </summary>
		private EventHandler<SpreadsheetSelectionChangedEventArgs> _selectionChanged;

		private void OnSelectionChanged(object sender, Core.SpreadsheetSelectionChangedEventArgs e)
		{
			this.OnSelectionChanged((SpreadsheetSelectionChangedEventArgs)e.ToExternalObject());
		}

		/// <summary>
		/// Called after the current selection has changed.
		/// </summary>
		protected virtual void OnSelectionChanged(SpreadsheetSelectionChangedEventArgs e)
		{
			var h = _selectionChanged;

			if (h != null)
				h(this, e);
		}

		/// <summary>
		/// Occurs after the current selection has changed.
		/// </summary>
		public event EventHandler<SpreadsheetSelectionChangedEventArgs> SelectionChanged
		{
			add
			{
				var prev = _selectionChanged;

				_selectionChanged += value;

				if (_selectionChanged != null && prev == null)
					this.Implementation.SelectionChanged += OnSelectionChanged;
			}
			remove
			{
				var prev = _selectionChanged;

				_selectionChanged -= value;

				if (_selectionChanged == null && prev != null)
					this.Implementation.SelectionChanged -= OnSelectionChanged;
			}
		}

		/// <summary>
		/// Backing delegate for UserPromptDisplaying. Unlike the other pre-change events, its
		/// arguments are converted once with no base-class copy in either direction.
		/// </summary>
		private EventHandler<SpreadsheetUserPromptDisplayingEventArgs> _userPromptDisplaying;

		private void OnUserPromptDisplaying(object sender, Core.SpreadsheetUserPromptDisplayingEventArgs e)
		{
			this.OnUserPromptDisplaying((SpreadsheetUserPromptDisplayingEventArgs)e.ToExternalObject());
		}

		/// <summary>
		/// Called when the user prompt is about to be displayed.
		/// </summary>
		protected virtual void OnUserPromptDisplaying(SpreadsheetUserPromptDisplayingEventArgs e)
		{
			var h = _userPromptDisplaying;

			if (h != null)
				h(this, e);
		}

		/// <summary>
		/// Occurs when the user prompt is about to be displayed.
		/// </summary>
		public event EventHandler<SpreadsheetUserPromptDisplayingEventArgs> UserPromptDisplaying
		{
			add
			{
				var prev = _userPromptDisplaying;

				_userPromptDisplaying += value;

				if (_userPromptDisplaying != null && prev == null)
					this.Implementation.UserPromptDisplaying += OnUserPromptDisplaying;
			}
			remove
			{
				var prev = _userPromptDisplaying;

				_userPromptDisplaying -= value;

				if (_userPromptDisplaying == null && prev != null)
					this.Implementation.UserPromptDisplaying -= OnUserPromptDisplaying;
			}
		}

		/// <summary>
		/// Backing delegate for WorkbookDirtied; the core subscription lives only while it has
		/// handlers.
		/// </summary>
		private EventHandler<SpreadsheetWorkbookDirtiedEventArgs> _workbookDirtied;

		private void OnWorkbookDirtied(object sender, Core.SpreadsheetWorkbookDirtiedEventArgs e)
		{
			this.OnWorkbookDirtied((SpreadsheetWorkbookDirtiedEventArgs)e.ToExternalObject());
		}

		/// <summary>
		/// Called after the contents of the workbook are changed.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnWorkbookDirtied(SpreadsheetWorkbookDirtiedEventArgs e)
		{
			var h = _workbookDirtied;

			if (h != null)
				h(this, e);
		}

		/// <summary>
		/// Occurs after the contents of the workbook are changed.
		/// </summary>
		public event EventHandler<SpreadsheetWorkbookDirtiedEventArgs> WorkbookDirtied
		{
			add
			{
				var prev = _workbookDirtied;

				_workbookDirtied += value;

				if (_workbookDirtied != null && prev == null)
					this.Implementation.WorkbookDirtied += OnWorkbookDirtied;
			}
			remove
			{
				var prev = _workbookDirtied;

				_workbookDirtied -= value;

				if (_workbookDirtied == null && prev != null)
					this.Implementation.WorkbookDirtied -= OnWorkbookDirtied;
			}
		}

		#endregion EventSource

		#region Component

		#region OnCreateImplementation

		/// <summary>
		/// Completes construction in a fixed order. It validates the license, wraps the core pane
		/// list, and registers this control as the core's view so the core can call back. It then
		/// creates the context menu helper before resolving providers, because the provider
		/// callbacks use the helper and the core object. Last, it registers for command routing and
		/// pulls every property value from the core object.
		/// </summary>
		private void OnCreateImplementation()
		{
			Utilities.ValidateLicense(typeof(XamSpreadsheet), this);

			// Create a panes collection that offers the public interface of spreadsheet panes.
			_panesInternal = new AdapterNotifyCollection<SpreadsheetPane, Core.SpreadsheetPane>(
				(IList<Core.SpreadsheetPane>)_implementation.Panes,
				(p) => (SpreadsheetPane)((IWidgetInternalObject)p).ExternalObject,
				(p) => p.Implementation);

			_implementation.View = this;
			// The helper must exist before the next line, because assigning
			// ContextMenuProviderResolved runs OnContextMenuProviderResolvedChanged, which writes
			// into this helper.
			_contextMenuHelper = new SpreadsheetContextMenuHelper(this);
			_contextMenuHelper.RootElement = this;
			// During construction ContextMenuProvider still has its default of null, so this
			// normally installs a fresh default provider.
			ContextMenuProviderResolved = ContextMenuProvider ?? new SpreadsheetContextMenuProvider();
			// Always starts with a default provider. Its change callback pushes the provider into
			// the core object; the root panel is still null at this point, so the layout manager
			// receives it later in OnApplyTemplate.
			ResourceProviderResolved = new SpreadsheetResourceProvider();

			// Registers this control so command sources can ask it for a parameter and whether it
			// supports a command, through the ICommandTarget members below.
			CommandSourceManager.RegisterCommandTarget(this);

			// string.Empty selects the full refresh branch, which copies every mirrored core value
			// onto the dependency properties at once.
			OnImplementation_PropertyChanged(string.Empty);
		}

		#endregion // OnCreateImplementation

		#region BeginInit / EndInit

		/// <summary>
		/// Overrides.
		/// </summary>
		public override void BeginInit()
		{
			// Forwards the start of batched initialization to the core object after the
			// framework's own bookkeeping.
			base.BeginInit();
			_implementation.BeginInit();
		}

		/// <summary>
		/// Overrides.
		/// </summary>
		public override void EndInit()
		{
			// base.EndInit can raise Initialized, and the OnInitialized override then calls the
			// core's Initialize. For a control created from markup, the core's Initialize can
			// therefore run before its EndInit.
			base.EndInit();
			_implementation.EndInit();
		}

		#endregion // BeginInit / EndInit

		#region OnApplyTemplate

		///<summary>
		///Handles OnApplyTemplate
		///</summary>
		public override void OnApplyTemplate()
		{
			// The DPI factor is set first so the core converts pixels correctly for the new
			// visuals. Edit mode is then force-exited, because the old editors may belong to the
			// template being replaced.
			UpdateDpiFactor();
			_implementation.ForceExitEditMode(true);

			if (_formulaBar != null)
			{
				// Detach handlers and perform unnesting.
				_formulaBar.Initialize(null);
			}

			// The old formula bar was detached first, so a replaced template never leaves two
			// formula bars bound to this control.
			_formulaBar = this.GetTemplateChild(PartFormulaBar) as FormulaBarControl;

			if (_formulaBar != null)
			{
				// Sets IsEnabled before Initialize, so the new formula bar starts enabled only
				// when the core has a sheet manager.
				VerifyFormulaBarEnabled();

				// Initialize the new FormulaBar control.
				_formulaBar.Initialize(this);
			}

			if (_rootPanel != null)
			{
				// Detach the ResourceProvider and Spreadsheet.
				WpfSpreadsheetAreaLayoutManager olm = _rootPanel.LayoutManager;
				// The old layout manager is cleared of both references so it no longer draws or
				// queries the core object after the template changes.
				olm.Spreadsheet = null;
				olm.ResourceProvider = null;
			}

			_rootPanel = this.GetTemplateChild(PartRootPanel) as SpreadsheetLayoutPanel;

			if (_rootPanel != null)
			{
				// Attach the ResourceProvider and Spreadsheet.
				WpfSpreadsheetAreaLayoutManager nlm = _rootPanel.LayoutManager;
				// The resource provider is attached before the Spreadsheet, so the layout manager
				// already has resources when it first gets the core object.
				nlm.ResourceProvider = this.ResourceProviderResolved;
				nlm.Spreadsheet = _implementation;
			}
			// Called even when the template has neither part, so the core object always learns
			// that the view has been set up again.
			_implementation.OnViewInitialized();
			base.OnApplyTemplate();
		}

		#endregion // OnApplyTemplate

		#region OnCreateAutomationPeer

		/// <summary>
		/// Overrides.
		/// </summary>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			// Supplies the UI automation peer that exposes this control to accessibility clients.
			return new XamSpreadsheetAutomationPeer(this);
		}

		#endregion // OnCreateAutomationPeer

		#region OnInitialized

		/// <summary>
		/// Overrides.
		/// </summary>
		protected override void OnInitialized(EventArgs e)
		{
			// Calls base first so the Initialized event has been raised, then lets the core object
			// finish its own initialization.
			base.OnInitialized(e);
			_implementation.Initialize();
		}
		#endregion // OnInitialized

		#region OnKeyDown

		/// <summary>
		/// Overrides.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// When the mouse is captured, perform no standard KeyDown routing.
			if (_implementation.MouseOperationWithCapture != null)
			{
				// While a mouse operation holds capture, every key is marked handled so keyboard
				// input cannot interfere with the drag in progress.
				e.Handled = true;
				return;
			}

			// The core object gets the key first. The base handler, and with it normal WPF key
			// routing in this control, runs only when the core object did not handle the key.
			this.ProcessKeyDown(e);

			if (e.Handled == false)
				base.OnKeyDown(e);
		}

		#endregion // OnKeyDown

		#region PreviewGotKeyboardFocus

		/// <summary>
		/// Handles the preview of the gotkeyboard focus.
		/// </summary>
		protected override void OnPreviewGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			// Only focus landing on the control itself is redirected. When the edit manager names
			// an enabled editor, focus moves to it and the original focus change is marked
			// handled.
			if (e.NewFocus == this)
			{
				SpreadsheetCellEditorBase editorToFocus = this.CellEditManager.EditorToFocus;

				if (editorToFocus != null && editorToFocus.IsEnabled)
				{
					editorToFocus.Focus();
					e.Handled = true;
				}
			}

			base.OnPreviewGotKeyboardFocus(e);
		}

		#endregion // PreviewGotKeyboardFocus

		#region MeasureOverride

		/// <summary>
		/// Overrides.
		/// </summary>
		protected override Size MeasureOverride(Size constraint)
		{
			// working-around pending change notification not starting
			// because all calls to RaiseChanged are filtered by the
			// WPF dependency property system.
			_implementation.ProcessPendingChangeNotification();

			// Pending core changes are processed before the base measure, so the measure sees
			// current state. The editor host is set up afterwards, once the visual children have
			// been measured.
			var result = base.MeasureOverride(constraint);

			_implementation.EnsureEditorHostIsInitialized();

			return result;
		}
		#endregion // MeasureOverride

		#region OnMouseWheel

		/// <summary>
		/// Overrides.
		/// </summary>
		protected override void OnMouseWheel(MouseWheelEventArgs e)
		{
			// Whether to zoom.
			bool inControl = PresentationUtilities.IsModifierPressed(ModifierKeys.Control, ModifierKeys.None);

			// Get the offset.
			double delta = e.Delta / 120d;

			// Scale it for consistency with Wheel mouse implementation.
			delta *= -SystemParameters.WheelScrollLines;

			// The wheel delta is turned into notches and then scaled to lines. One notch toward
			// the user has Delta -120, which gives -1 notch; with three wheel scroll lines the
			// final delta is +3. inControl asks the core to treat the wheel as a zoom gesture. The
			// base handler runs either way.
			if (_implementation.ProcessMouseWheel(delta, inControl))
				e.Handled = true;

			base.OnMouseWheel(e);
		}
		#endregion // OnMouseWheel

		#region OnTextInput

		/// <summary>
		/// Overrides.
		/// </summary>
		protected override void OnTextInput(TextCompositionEventArgs e)
		{
			// The base handler runs first. The core object then receives the typed text, and the
			// event is marked handled only when the core object consumed it.
			base.OnTextInput(e);

			if (this._implementation.ProcessTextInput(e.Text))
				e.Handled = true;
		}

		#endregion // OnTextInput

		#endregion Component

		#region Private

		#region BubbleEvents

		/// <summary>
		/// Command sources whose command is a spreadsheet command receive this control as their
		/// parameter; every other command gets null.
		/// </summary>
		private object GetCommandParameter(CommandSource source)
		{
			// Use this control as the parameter for spreadsheet command sources.
			if (source.Command is SpreadsheetCommandBase)
				return this;

			return null;
		}

		#endregion BubbleEvents

		#region ContextMenu

		/// <summary>
		/// Raised by the helper's RaiseContextMenuOpening override just before a menu opens, with
		/// the menu and its spreadsheet data context.
		/// </summary>
		internal event EventHandler<SpreadsheetContextMenuOpeningEventArgs> ChildContextMenuOpeningInternal;

		/// <summary>
		/// The field is read once, so the null check and the call use the same delegate.
		/// </summary>
		private void RaiseContextMenuOpening(SpreadsheetContextMenuOpeningEventArgs e)
		{
			var h = ChildContextMenuOpeningInternal;

			if (h != null)
				h(this, e);
		}

		#endregion // ContextMenu

		#region ICommandTarget

		/// <summary>
		/// Command routing calls this to get the parameter to pass; it defers to
		/// GetCommandParameter.
		/// </summary>
		object ICommandTarget.GetParameter(CommandSource source)
		{
			return GetCommandParameter(source);
		}

		bool ICommandTarget.SupportsCommand(ICommand command)
		{
			return SupportsCommand(command);
		}

		/// <summary>
		/// Accepts any command derived from SpreadsheetCommandBase, which matches the types that
		/// GetCommandParameter answers with this control.
		/// </summary>
		private bool SupportsCommand(ICommand command)
		{
			return command is SpreadsheetCommandBase;
		}

		#endregion // ICommandTarget

		#region ISpreadsheetView Members

		/// <summary>
		/// Reports whether keyboard focus is on this control or inside it, so the core object can
		/// decide whether keys belong to the spreadsheet.
		/// </summary>
		bool ISpreadsheetView.HasKeyboardFocusWithin
		{
			get { return PresentationUtilities.HasFocus(this); }
		}

		/// <summary>
		/// True only when the formula bar's name box, or an element inside it, has keyboard focus.
		/// Without a formula bar or a name box the result is false.
		/// </summary>
		bool ISpreadsheetView.IsInNameBox
		{
			get
			{
				FormulaBarControl formulaBar = _formulaBar;
				FormulaBarNameBox nameBox = formulaBar != null ? formulaBar.NameBox : null;
				return nameBox != null && (nameBox.IsKeyboardFocusWithin || nameBox.IsKeyboardFocused);
			}
		}

		/// <summary>
		/// Reads the live toggle state of the Scroll Lock key, which the core object can use to
		/// scroll instead of moving the active cell.
		/// </summary>
		bool ISpreadsheetView.IsScrollLockToggled
		{
			get { return Keyboard.IsKeyToggled(Key.Scroll); }
		}

		/// <summary>
		/// Synchronous only when the template has produced visual children and
		/// SpreadsheetUtilities.IsWindowsFormsApp is true. Before the template is applied the child
		/// count is 0, so the mode is Asynchronous even in that case.
		/// </summary>
		SpreadsheetActiveCellUpdateMode ISpreadsheetView.UpdateEditorValueMode
		{
			get
			{
				if (VisualTreeHelper.GetChildrenCount(this) > 0
					&& SpreadsheetUtilities.IsWindowsFormsApp)
				{
					return SpreadsheetActiveCellUpdateMode.Synchronous;
				}
				else
				{
					return SpreadsheetActiveCellUpdateMode.Asynchronous;
				}
			}
		}

		/// <summary>
		/// Collects where cell text is drawn in one pane. It looks up the pane's panel, then the
		/// first cell value container under it, and lets that container add its cell locations.
		/// Nothing is added before the template is applied or when the pane has no panel.
		/// </summary>
		void ISpreadsheetView.AddCellTextLocations(Dictionary<Core.SpreadsheetCell, Rect> cellTextLocations, Core.SpreadsheetPane pane)
		{
			Panel panel = this.GetPanel(pane.ToPublic());

			if (panel == null)
				return;

			SpreadsheetPaneCellValueGenerator.CellValueContainer container =
				panel.GetVisualDescendant<SpreadsheetPaneCellValueGenerator.CellValueContainer>();

			if (container != null)
				container.AddCellLocations(cellTextLocations, panel);
		}

		/// <summary>
		/// Lets the core object close an open context menu through the helper.
		/// </summary>
		void ISpreadsheetView.CloseMenu()
		{
			_contextMenuHelper.CloseMenu();
		}

		/// <summary>
		/// Factory the core object can call to get the WPF edit manager. The CellEditManager
		/// property casts to this same type.
		/// </summary>
		Core.SpreadsheetCellEditManager ISpreadsheetView.CreateCellEditManager()
		{
			return new Core.WpfSpreadsheetCellEditManager(this);
		}

		/// <summary>
		/// Factory for the WPF render cache, built around this control.
		/// </summary>
		Core.SpreadsheetRenderCache ISpreadsheetView.CreateRenderCache()
		{
			return new Core.WpfSpreadsheetRenderCache(this);
		}

		/// <summary>
		/// Factory for the WPF sheet-tab edit manager used when renaming worksheets.
		/// </summary>
		Core.SpreadsheetTabEditManager ISpreadsheetView.CreateTabEditManager()
		{
			return new WpfSpreadsheetTabEditManager(this);
		}

		/// <summary>
		/// The core object asks the view for focus through FocusSpreadsheet, so a pending editor is
		/// preferred over the control itself.
		/// </summary>
		bool ISpreadsheetView.Focus()
		{
			return FocusSpreadsheet(this);
		}

		/// <summary>
		/// Returns null until the template provides a root panel, so callers in the core object
		/// must handle a missing layout manager.
		/// </summary>
		Core.SpreadsheetAreaLayoutManager ISpreadsheetView.GetLayoutManager()
		{
			var rootPanel = _rootPanel;

			if (rootPanel == null)
				return null;
			else
				return rootPanel.LayoutManager;
		}

		/// <summary>
		/// Refreshes CanExecute for every command source bound to SpreadsheetCommand once the core
		/// object's state changes.
		/// </summary>
		void ISpreadsheetView.NotifyCanExecuteChanged()
		{
			CommandSourceManager.NotifyCanExecuteChanged(typeof(SpreadsheetCommand));
		}

		/// <summary>
		/// The core object signals pending changes here. Invalidating the measure makes WPF call
		/// MeasureOverride, which processes them through ProcessPendingChangeNotification.
		/// </summary>
		void ISpreadsheetView.OnHasPendingChangeNotification()
		{
			this.InvalidateMeasure();
		}

		/// <summary>
		/// Raises WPF's DataObject.Pasting routed event on this control, then copies back the data
		/// object and format that handlers may have replaced. If a handler called CancelCommand,
		/// the core paste is cancelled.
		/// </summary>
		void ISpreadsheetView.OnDataObjectPasting(Core.WorkbookDataObjectPastingEventArgs e)
		{
			var args = new DataObjectPastingEventArgs(e.DataObject, e.IsDragDrop, e.FormatToApply);
			this.RaiseEvent(args);
			e.DataObject = args.DataObject;
			e.FormatToApply = args.FormatToApply;
			if (args.CommandCancelled)
				e.Cancel = true;
		}

		/// <summary>
		/// A new sheet manager can change what the layout shows, so the root panel re-checks it
		/// when present, and the formula bar is enabled or disabled to match.
		/// </summary>
		void ISpreadsheetView.OnSheetManagerChanged(Core.ExcelSheetPaneManager oldValue, Core.ExcelSheetPaneManager newValue)
		{
			var rootPanel = _rootPanel;

			if (rootPanel != null)
				rootPanel.LayoutManager.VerifySheetManager();

			VerifyFormulaBarEnabled();
		}

		/// <summary>
		/// Only when this control itself holds keyboard focus is focus moved on through
		/// FocusSpreadsheet, normally to a waiting editor. Focus held by a child is left alone.
		/// </summary>
		void ISpreadsheetView.OnStateVerified()
		{
			if (PresentationUtilities.GetElementWithKeyboardFocus() == this)
			{
				FocusSpreadsheet(this);
			}
		}

		/// <summary>
		/// InvalidateMeasure is needed because WPF skips a Measure call on an element that is not
		/// dirty when the size is unchanged. Measuring again with the last size then updates the
		/// layout right away.
		/// </summary>
		void ISpreadsheetView.RemeasureRootPanel()
		{
			var rootPanel = _rootPanel;

			if (rootPanel != null)
			{
				rootPanel.InvalidateMeasure();
				rootPanel.Measure(rootPanel.LayoutManager.LastMeasureSize);
			}
		}

		/// <summary>
		/// Pulls the current name box text from the core object into the read-only internal
		/// property that the formula bar uses.
		/// </summary>
		void ISpreadsheetView.OnNameBoxValueChanged()
		{
			this.NameBoxValue = this._implementation.NameBoxValue;
		}

		/// <summary>
		/// Passes a width change on to the formula bar when one exists; the width itself lives in
		/// the core object.
		/// </summary>
		void ISpreadsheetView.OnNameBoxWidthChanged()
		{
			FormulaBarControl formulaBar = _formulaBar;

			if (formulaBar != null)
				formulaBar.InitializeNameBoxWidth();
		}

		/// <summary>
		/// Raises WPF's DataObject.SettingData event for one clipboard format. The format is
		/// included unless a handler cancelled the command.
		/// </summary>
		bool ISpreadsheetView.ShouldIncludeClipboardFormat(IDataObject dataObject, string dataFormat)
		{
			var args = new DataObjectSettingDataEventArgs(dataObject, dataFormat);
			this.RaiseEvent(args);
			return args.CommandCancelled == false;
		}

		/// <summary>
		/// Raises WPF's DataObject.Copying event. The copy or drag proceeds only when no handler
		/// cancelled it.
		/// </summary>
		bool ISpreadsheetView.ShouldCopyToClipboard(IDataObject dataObject, bool isDragDrop)
		{
			var args = new DataObjectCopyingEventArgs(dataObject, isDragDrop);
			this.RaiseEvent(args);
			return args.CommandCancelled == false;
		}

		/// <summary>
		/// The context object is cast to SpreadsheetSelectAllButton, so any other type throws
		/// InvalidCastException. The overload below first leaves edit mode.
		/// </summary>
		void ISpreadsheetView.ShowSelectAllContextMenu(object context, Point relativePoint)
		{
			this.ShowContextMenu((SpreadsheetSelectAllButton)context, relativePoint);
		}

		/// <summary>
		/// Shows a menu for a cell area of a pane. The core area is cast numerically to the public
		/// enum, and the menu is placed at the point with a zero-size rectangle. Nothing happens
		/// before the template is applied or when the pane has no panel.
		/// </summary>
		void ISpreadsheetView.ShowContextMenu(Core.SpreadsheetPane pane, Core.SpreadsheetSelectionContextMenuArea area, Point relativePoint)
		{
			SpreadsheetLayoutPanel rootPanel = _rootPanel;

			if (rootPanel == null)
				return;

			Panel panel = rootPanel.GetPanel(pane.ToPublic());

			if (panel == null)
				return;

			_contextMenuHelper.ShowContextMenu((SpreadsheetContextMenuArea)area, false, PlacementMode.RelativePoint, panel, new Rect(relativePoint.X, relativePoint.Y, 0, 0));
		}

		/// <summary>
		/// A row scroll region opens the Row menu; every other region type opens the Column menu.
		/// </summary>
		void ISpreadsheetView.ShowContextMenu(Core.SpreadsheetScrollRegion scrollRegion, Point relativePoint)
		{
			SpreadsheetLayoutPanel rootPanel = _rootPanel;

			if (rootPanel == null)
				return;

			Panel panel = rootPanel.GetPanel(scrollRegion.ToPublic());

			if (panel == null)
				return;

			SpreadsheetContextMenuArea area = scrollRegion is Core.SpreadsheetRowScrollRegion ? SpreadsheetContextMenuArea.Row : SpreadsheetContextMenuArea.Column;
			_contextMenuHelper.ShowContextMenu(area, false, PlacementMode.RelativePoint, panel, new Rect(relativePoint.X, relativePoint.Y, 0, 0));
		}

		/// <summary>
		/// Routes to the tab overload below, which refuses to show a menu when edit mode cannot be
		/// left.
		/// </summary>
		void ISpreadsheetView.ShowContextMenu(Core.SpreadsheetTabInfo tab, Point relativePoint)
		{
			this.ShowContextMenu(tab.Element as SpreadsheetTabItem, relativePoint);
		}

		/// <summary>
		/// Shows the message box owned by this control, so prompts from the core object appear over
		/// the right window.
		/// </summary>
		MessageBoxResult ISpreadsheetView.ShowMessageBox(string message, string caption, MessageBoxButton buttons, MessageBoxImage icon, MessageBoxResult defaultResult)
		{
			return SpreadsheetUtilities.ShowMessageBox(this, message, caption, buttons, icon, defaultResult);
		}

		/// <summary>
		/// Coordinates the core object receives from this view are in WPF logical units; the device
		/// factor set in UpdateDpiFactor converts them.
		/// </summary>
		bool ISpreadsheetView.UsesLogicalPixels { get { return true; } }

		/// <summary>
		/// Forces a synchronous layout pass so the core object can read up-to-date sizes right
		/// after the call.
		/// </summary>
		void ISpreadsheetView.VerifyLayout()
		{
			this.UpdateLayout();
		}

		#endregion // ISpreadsheetView Members

		#region Methods

		/// <summary>
		/// Returns false for null. Otherwise it focuses the editor the edit manager wants focused,
		/// or the control when there is none, and returns what Focus reports.
		/// </summary>
		internal static bool FocusSpreadsheet(XamSpreadsheet c)
		{
			FrameworkElement element = null;

			if (c != null)
			{
				// Prefer the editor that should receive the focus, otherwise focus the control itself.
				FrameworkElement focusTo = c.CellEditManager.EditorToFocus;
				element = focusTo ?? c;

				return element.Focus();
			}

			return false;
		}

		#region GetMappedCommand

		/// <summary>
		/// Looks up the spreadsheet command bound to a routed command. For example,
		/// ApplicationCommands.SelectAll gives SelectAllCells, while null or an unregistered
		/// command gives null.
		/// </summary>
		internal static SpreadsheetCommandType? GetMappedCommand(RoutedCommand routedCommand)
		{
			if (routedCommand != null && _routedCommandMap.TryGetValue(routedCommand, out SpreadsheetCommandType commandId))
			{
				return commandId;
			}

			return null;
		}
		#endregion // GetMappedCommand

		#region RegisterCommandBindings

		/// <summary>
		/// For each routed command, the register delegate records the mapping, adds a class command
		/// binding that runs the core command, and binds each of the command's gestures to
		/// NotACommand. Those input bindings stop the default gestures from triggering the routed
		/// commands, so the keys reach the core key handling in OnKeyDown instead. The core's edit
		/// commands are registered first, followed by the standard WPF commands.
		/// </summary>
		private static void RegisterCommandBindings()
		{
			Action<RoutedCommand, SpreadsheetCommandType> register = (cmd, id) =>
			{
				_routedCommandMap[cmd] = id;

				// The executed handler passes the command type, the parameter and the original
				// source element to the core object, then marks the event handled so routing stops
				// at this control.
				CommandManager.RegisterClassCommandBinding(typeof(XamSpreadsheet), new CommandBinding(cmd,
					(o, e) =>
					{
						((XamSpreadsheet)o)._implementation.ExecuteCommand((Core.SpreadsheetCommandType)id, e.Parameter, e.OriginalSource as FrameworkElement);
						e.Handled = true;
					},
					(o, e) =>
					{
						// text boxes handle these commands themselves
						if (e.OriginalSource is TextBox)
							return;

						// When the original source is a TextBox, the handler returns before this
						// line, so the spreadsheet neither answers nor handles the query.
						// Otherwise the core object decides.
						e.CanExecute = ((XamSpreadsheet)o)._implementation.CanExecuteCommand((Core.SpreadsheetCommandType)id, e.Parameter, true);

						// A supported command stops routing here. An unavailable one sets
						// ContinueRouting, so the query continues along the route.
						if (e.CanExecute)
							e.Handled = true;
						else
							e.ContinueRouting = true;
					}));

				// the gestures are processed by the implementation's key handling
				foreach (InputGesture gesture in cmd.InputGestures)
					CommandManager.RegisterClassInputBinding(typeof(XamSpreadsheet), new InputBinding(ApplicationCommands.NotACommand, gesture));
			};

			// The core object supplies a map from its command types to routed commands; each pair
			// is registered in reverse direction, with the routed command as the key.
			foreach (KeyValuePair<Core.SpreadsheetCommandType, RoutedCommand> pair in Core.WpfSpreadsheetCellEditManager.CreateEditCommandMap())
				register(pair.Value, (SpreadsheetCommandType)pair.Key);

			register(ApplicationCommands.Delete, SpreadsheetCommandType.ClearContents);
			register(ApplicationCommands.SelectAll, SpreadsheetCommandType.SelectAllCells);

			// The ExtendSelection commands map to the Select* types, which grow the selection; the
			// Move commands further down map to plain cell moves.
			register(ComponentCommands.ExtendSelectionDown, SpreadsheetCommandType.SelectCellBelow);
			register(ComponentCommands.ExtendSelectionLeft, SpreadsheetCommandType.SelectCellLeft);
			register(ComponentCommands.ExtendSelectionRight, SpreadsheetCommandType.SelectCellRight);
			register(ComponentCommands.ExtendSelectionUp, SpreadsheetCommandType.SelectCellAbove);
			// Focus-back and focus-forward share their command types with TabBackward and
			// TabForward at the end. Several other pairs also share one type, such as
			// MoveFocusDown and MoveDown both mapping to CellBelow.
			register(ComponentCommands.MoveFocusBack, SpreadsheetCommandType.CellInSelectionLeft);
			register(ComponentCommands.MoveFocusDown, SpreadsheetCommandType.CellBelow);
			register(ComponentCommands.MoveFocusForward, SpreadsheetCommandType.CellInSelectionRight);
			register(ComponentCommands.MoveFocusPageDown, SpreadsheetCommandType.CellPageBelow);
			register(ComponentCommands.MoveFocusPageUp, SpreadsheetCommandType.CellPageAbove);
			register(ComponentCommands.MoveFocusUp, SpreadsheetCommandType.CellAbove);
			register(ComponentCommands.MoveDown, SpreadsheetCommandType.CellBelow);
			register(ComponentCommands.MoveLeft, SpreadsheetCommandType.CellLeft);
			register(ComponentCommands.MoveRight, SpreadsheetCommandType.CellRight);
			register(ComponentCommands.MoveToEnd, SpreadsheetCommandType.LastUsedCell);
			register(ComponentCommands.MoveToHome, SpreadsheetCommandType.FirstCellInWorksheet);
			register(ComponentCommands.MoveToPageDown, SpreadsheetCommandType.CellPageBelow);
			register(ComponentCommands.MoveToPageUp, SpreadsheetCommandType.CellPageAbove);
			register(ComponentCommands.MoveUp, SpreadsheetCommandType.CellAbove);
			// ScrollByLine always maps to ScrollDown; no separate mapping is registered for
			// scrolling up by a line.
			register(ComponentCommands.ScrollByLine, SpreadsheetCommandType.ScrollDown);
			register(ComponentCommands.ScrollPageDown, SpreadsheetCommandType.ScrollPageBelow);
			register(ComponentCommands.ScrollPageLeft, SpreadsheetCommandType.ScrollPageLeft);
			register(ComponentCommands.ScrollPageRight, SpreadsheetCommandType.ScrollPageRight);
			register(ComponentCommands.ScrollPageUp, SpreadsheetCommandType.ScrollPageAbove);
			register(ComponentCommands.SelectToEnd, SpreadsheetCommandType.SelectLastUsedCell);
			register(ComponentCommands.SelectToHome, SpreadsheetCommandType.SelectFirstCellInWorksheet);
			register(ComponentCommands.SelectToPageDown, SpreadsheetCommandType.SelectCellPageBelow);
			register(ComponentCommands.SelectToPageUp, SpreadsheetCommandType.SelectCellPageAbove);

			// The zoom commands map to ZoomIn and ZoomOut; the core object changes ZoomLevel and
			// reports it back through OnImplementation_PropertyChanged.
			register(NavigationCommands.IncreaseZoom, SpreadsheetCommandType.ZoomIn);
			register(NavigationCommands.DecreaseZoom, SpreadsheetCommandType.ZoomOut);

			// Backspace starts editing and clears the value in one step, instead of deleting a
			// character.
			register(EditingCommands.Backspace, SpreadsheetCommandType.EnterEditModeAndClearValue);
			register(EditingCommands.TabBackward, SpreadsheetCommandType.CellInSelectionLeft);
			register(EditingCommands.TabForward, SpreadsheetCommandType.CellInSelectionRight);
		}

		#endregion // RegisterCommandBindings

		#region ShouldEnterEditModeFromTextInputStart

		/// <summary>
		/// Returns the same flag as the Windows Forms host check, so edit mode starts from text
		/// input only when that flag is true.
		/// </summary>
		internal static bool ShouldEnterEditModeFromTextInputStart()
		{
			return Core.SpreadsheetUtilities.IsWindowsFormsApp;
		}

		#endregion // ShouldEnterEditModeFromTextInputStart

		#region GetPositionForKeyboardContextMenu

		/// <summary>
		/// Picks a point for a keyboard-opened context menu, in the source element's coordinates. A
		/// formula bar editor uses the bottom-right corner of the caret's character. The control or
		/// a cell editor uses the active cell's menu point from the core, transformed from the pane
		/// to this control and then to the source. Anything else falls back to the centre.
		/// </summary>
		internal Point GetKeyboardContextMenuPosition(FrameworkElement srcElement)
		{
			// Based on the source element determine where the context menu should be displayed... if the cases fall through 
			// we'll show it in the middle.
			SpreadsheetCellEditorBase editor = srcElement as SpreadsheetCellEditorBase;

			// Formula bar editors place the menu at the caret, using the bounding rectangle of the
			// character after the selection end.
			if (editor != null && editor.EditorType == SpreadsheetCellEditorType.FormularBarEditor)
				return editor.Selection.End.GetCharacterRect(LogicalDirection.Forward).BottomRight;

			if (srcElement is XamSpreadsheet || editor != null)
			{
				SpreadsheetSelection activeSelection = this.ActiveSelection;

				if (activeSelection != null && this._rootPanel != null)
				{
					SpreadsheetPane activePane = this.ActivePane;
					Panel paneElement = activePane == null ? null : this._rootPanel.GetPanel(activePane);

					if (paneElement != null)
					{
						Point pt = Core.Spreadsheet.GetActiveCellKeyboardContextMenuPosition(activePane.Implementation);

						// translate from the pane's coordinate system into the grid control and then into the target element's coordinate system
						try
						{
							// TransformToAncestor throws when the pane panel is not a visual
							// descendant of this control; the catch below then falls back to the
							// centre.
							GeneralTransform gt = paneElement.TransformToAncestor(this);
							Point gridPoint = gt.Transform(pt);

							if (!(srcElement is XamSpreadsheet))
							{
								// A cell editor is a descendant of this control, so a second
								// transform maps the point into the editor's coordinates.
								gt = this.TransformToDescendant(srcElement);
								gridPoint = gt.Transform(gridPoint);
							}

							return gridPoint;
						}
						catch
						{
							// fall back to the middle of the element
						}
					}
				}
			}

			// Centre of the source element; for example, an element 200 by 100 gives the point
			// (100, 50).
			return new Point(srcElement.ActualWidth / 2, srcElement.ActualHeight / 2);
		}

		#endregion // GetPositionForKeyboardContextMenu

		#region GetPanel

		/// <summary>
		/// Returns null before the template is applied; otherwise the root panel looks up the panel
		/// that displays the given pane.
		/// </summary>
		internal Panel GetPanel(SpreadsheetPane pane)
		{
			if (_rootPanel == null)
				return null;

			return _rootPanel.GetPanel(pane);
		}
		#endregion // GetPanel

		#region ProcessKeyDown

		/// <summary>
		/// The key is read through PresentationUtilities.GetKey and the modifiers from the
		/// keyboard's current state. The core object decides what to do with them, and the event is
		/// marked handled only when it reports success.
		/// </summary>
		internal void ProcessKeyDown(KeyEventArgs e)
		{
			Key key = PresentationUtilities.GetKey(e);
			ModifierKeys modifiers = Keyboard.Modifiers;

			if (_implementation.ProcessKeyDown(key, modifiers))
				e.Handled = true;
		}
		#endregion // ProcessKeyDown

		#region ShowContextMenu

		/// <summary>
		/// WPF reports -1 for both cursor coordinates when the menu comes from the keyboard. In
		/// that case the position is computed; otherwise the mouse coordinates are used as they
		/// are.
		/// </summary>
		internal bool ShowContextMenu(SpreadsheetCellEditorBase editor, ContextMenuEventArgs e)
		{
			// determine where to show the context menu if it was not triggered by shift+f10, context menu key or right click where the coordinates are specified
			Point pt = e.CursorLeft == -1 && e.CursorTop == -1
				? this.GetKeyboardContextMenuPosition(editor)
				: new Point(e.CursorLeft, e.CursorTop);

			// Formula bar editors get the FormulaBar menu; every other editor gets the Cell menu.
			SpreadsheetContextMenuArea area = editor.EditorType == SpreadsheetCellEditorType.FormularBarEditor
				? SpreadsheetContextMenuArea.FormulaBar
				: SpreadsheetContextMenuArea.Cell;

			// A zero-size rectangle at the point makes the relative placement open the menu right
			// at that point.
			return _contextMenuHelper.ShowContextMenu(area, false, PlacementMode.RelativePoint, editor, new Rect(pt.X, pt.Y, 0, 0));
		}

		internal bool ShowContextMenu(SpreadsheetTabItem tab, Point relativePoint)
		{
			// The tab menu is shown only after the core object has managed to leave edit mode;
			// otherwise nothing opens and false is returned.
			if (!_implementation.TryExitEditMode(true))
				return false;

			return _contextMenuHelper.ShowContextMenu(SpreadsheetContextMenuArea.Tab, false, PlacementMode.RelativePoint, tab, new Rect(relativePoint.X, relativePoint.Y, 0, 0));
		}

		internal bool ShowContextMenu(SpreadsheetSelectAllButton button, Point relativePoint)
		{
			// Same rule as the tab menu: edit mode must be left first, or the select-all menu does
			// not open.
			if (!_implementation.TryExitEditMode(true))
				return false;

			return _contextMenuHelper.ShowContextMenu(SpreadsheetContextMenuArea.SelectAllButton, false, PlacementMode.RelativePoint, button, new Rect(relativePoint.X, relativePoint.Y, 0, 0));
		}
		#endregion // ShowContextMenu

		#region Update

		/// <summary>
		/// The formula bar is enabled exactly when the core object has a sheet manager. It is
		/// called after a template is applied and whenever the sheet manager changes.
		/// </summary>
		private void VerifyFormulaBarEnabled()
		{
			if (_formulaBar != null)
				_formulaBar.IsEnabled = _implementation.SheetManager != null;
		}
		#endregion // Update

		#region UpdateDpiFactor
		/// <summary>
		/// The device matrix's M11 is the DPI scale, so the factor is its reciprocal. At 100%
		/// scaling M11 is 1 and the factor is 1; at 150% M11 is 1.5 and the factor is about 0.667.
		/// </summary>
		private void UpdateDpiFactor()
		{
			var matrix = Utilities.GetDeviceMatrix(true, this);
			double newFactor = 1.0D / matrix.M11; // M11 is the horizontal scaling factor (both DPI set to the same factor in WPF)
			this._implementation.PixelConverter.LogicalToDevicePixelFactor = newFactor;
		}
		#endregion // UpdateDpiFactor

		#endregion // Methods

		#endregion // Private

		#endregion // Internal

		#endregion Methods

		#region SpreadsheetContextMenuHelper class

		/// <summary>
		/// Specializes the shared context menu helper for this control. It makes some menu areas
		/// leave edit mode first, wraps the menu's DataContext in a spreadsheet context and
		/// restores it afterwards, positions keyboard-opened menus, and raises the control's
		/// opening event.
		/// </summary>
		internal class SpreadsheetContextMenuHelper : ContextMenuHelper<XamSpreadsheet, SpreadsheetContextMenuProvider, SpreadsheetContextMenuArea, object>
		{
			#region Member Variables

			/// <summary>
			/// The control this helper serves; it is used to reach the core object, the active
			/// selection and the opening event.
			/// </summary>
			private XamSpreadsheet _owner;

			#endregion // Member Variables

			#region Constructor

			internal SpreadsheetContextMenuHelper(XamSpreadsheet owner)
				: base(owner)
			{
				_owner = owner;
			}
			#endregion // Constructor
			#region Base class overrides

			/// <summary>
			/// Cell, row, column, tab and select-all menus open only if the core object can leave
			/// edit mode first. Every other area, such as FormulaBar, opens without that check.
			/// </summary>
			protected override bool CanDisplayContextMenu(SpreadsheetContextMenuArea menuArea, object context)
			{
				switch (menuArea)
				{
					case SpreadsheetContextMenuArea.Column:
					case SpreadsheetContextMenuArea.Row:
					case SpreadsheetContextMenuArea.Cell:
					case SpreadsheetContextMenuArea.Tab:
					case SpreadsheetContextMenuArea.SelectAllButton:
						if (_owner._implementation.TryExitEditMode(true) == false)
							return false;
						break;
				}

				return true;
			}

			/// <summary>
			/// Reverses InitializeContextMenuBeforeShow. It restores the DataContext saved in
			/// OldDataContext and clears the editor's shown flag. A menu whose context is not a
			/// spreadsheet data context instead has its local DataContext cleared.
			/// </summary>
			protected override void CleanOldContextMenu(XamContextMenu oldMenu)
			{
				var dataContext = oldMenu.DataContext;
				if (dataContext is SpreadsheetMenuDataContext menuContext)
				{
					oldMenu.DataContext = menuContext.OldDataContext;

					if (menuContext.TargetElement is SpreadsheetCellEditorBase editor)
						editor.IsContextMenuShown = false;
				}
				else
				{
					oldMenu.ClearValue(FrameworkElement.DataContextProperty);
				}
			}

			/// <summary>
			/// Uses the control's own position logic, so keyboard-opened menus appear at the active
			/// cell, at the formula bar caret, or at the centre.
			/// </summary>
			protected override Point GetPositionForKeyboardContextMenu(FrameworkElement srcElement)
			{
				return _owner.GetKeyboardContextMenuPosition(srcElement);
			}

			/// <summary>
			/// Marks a cell editor as showing a menu and wraps the current DataContext.
			/// CleanOldContextMenu relies on OldDataContext being set here to restore the previous
			/// DataContext.
			/// </summary>
			protected override void InitializeContextMenuBeforeShow(XamContextMenu menu, SpreadsheetContextMenuArea menuArea, object context)
			{
				if (menu.PlacementTarget is SpreadsheetCellEditorBase editor)
					editor.IsContextMenuShown = true;

				menu.DataContext = new SpreadsheetMenuDataContext(_owner, menuArea, menu.PlacementTarget)
				{
					OldDataContext = menu.DataContext
				};
			}

			/// <summary>
			/// Refreshes CanExecute on spreadsheet command sources so menu items reflect the
			/// current state.
			/// </summary>
			protected override void NotifyCanExecuteChanged()
			{
				CommandSourceManager.NotifyCanExecuteChanged(typeof(SpreadsheetCommand));
			}

			/// <summary>
			/// The cast expects the DataContext set in InitializeContextMenuBeforeShow; any other
			/// DataContext type would throw InvalidCastException.
			/// </summary>
			protected override void RaiseContextMenuOpening(XamContextMenu menu)
			{
				_owner.RaiseContextMenuOpening(new SpreadsheetContextMenuOpeningEventArgs(menu, (SpreadsheetMenuDataContext)menu.DataContext));
			}

			/// <summary>
			/// Handles menus opened from an arbitrary source. It climbs out of content elements
			/// through their logical parents, treats a cell editor as its spreadsheet, and shows
			/// the menu for the area that fits the active selection. It returns false when no
			/// spreadsheet is found or there is no active selection.
			/// </summary>
			protected override bool ShowContextMenuForSource(DependencyObject originalSource, Func<FrameworkElement, Point> getPositionCallback, bool checkOnly)
			{
				// find the spreadsheet or the editor containing the element
				DependencyObject scan = originalSource;

				// Content elements, such as text runs inside a document, are not visuals, so their
				// logical parents are followed until a visual element is reached.
				while (scan is ContentElement)
					scan = LogicalTreeHelper.GetParent(scan);

				if (scan is SpreadsheetCellEditorBase)
					scan = ((SpreadsheetCellEditorBase)scan).Spreadsheet;

				if (scan is XamSpreadsheet)
				{
					SpreadsheetSelection activeSelection = _owner.ActiveSelection;

					if (activeSelection != null)
					{
						// The menu area comes from the core's classification of the active
						// selection, cast numerically to the public enum.
						SpreadsheetContextMenuArea menuArea = (SpreadsheetContextMenuArea)Core.SpreadsheetUtilities.GetCellContextMenuArea(activeSelection.Implementation);
						Point pt = getPositionCallback((FrameworkElement)(scan as XamSpreadsheet));
						return ShowContextMenu(menuArea, checkOnly, PlacementMode.RelativePoint, (scan as XamSpreadsheet), new Rect(pt.X, pt.Y, 0, 0));
					}
				}

				return false;
			}
			#endregion // Base class overrides


		}
		#endregion // SpreadsheetContextMenuHelper class

	}
	#endregion // XamSpreadsheet
}
