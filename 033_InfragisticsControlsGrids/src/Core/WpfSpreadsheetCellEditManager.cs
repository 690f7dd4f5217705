/*
 * Drives cell editing in WPF with two rich-text editors, one in the cell and one in the formula
 * bar. On entering edit mode it copies the cell's font, colour, indents and alignment onto the
 * in-place editor and loads the cell value. On leaving, it hides the editor's container and resets
 * its document. Each edit in either editor is copied into the other: in-place changes go to the
 * formula bar through UpdateFormulaText, and formula-bar changes are diffed against the last
 * snapshot and patched into the in-place document. Two flags stop these copies from echoing back.
 * Spreadsheet commands run as WPF routed commands aimed at a given editor, and two stacks stop
 * them from recursing; the formatting toggles rebuild the document directly.
 */
using System;
using System.Windows.Documents;
using Infragistics.Documents.Excel;
using System.Windows.Media;
using System.Windows;
using Infragistics.Controls.Grids.Primitives;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media.TextFormatting;

namespace Infragistics.Controls.Grids.Core
{
    /// <summary>
    /// Editors are attached through OnEditorConnected and detached through OnEditorDisconnected.
    /// The handlers wired at that point keep the two editors' text and selection in step for as
    /// long as they stay connected.
    /// </summary>
    internal class WpfSpreadsheetCellEditManager : SpreadsheetCellEditManager<SpreadsheetCellEditorBase>
    {
        /// <summary>
        /// Applied in two directions. OnEnteredEditMode takes it off the left and right cell
        /// indents when it builds the editor's Padding, and CalculatePreferredEditorWidth adds it
        /// back twice so the caret has room on both sides.
        /// </summary>
        private const double CaretPaddingWidth = 5;

        #region Member Variables

        /// <summary>
        /// The public control this manager serves; it supplies the workbook, the per-pane panels,
        /// the root panel and the layout pass used by the methods below.
        /// </summary>
        private XamSpreadsheet _control;
        /// <summary>
        /// Commands now being forwarded to a routed command's Execute; a command is pushed just
        /// before the call and popped in a finally block. IsDelegatingExecute lets other code see
        /// that a request is coming back from this forwarding.
        /// </summary>
        private Stack<SpreadsheetCommandType> _executeRequestStack;
        /// <summary>
        /// Same idea as the execute stack, but for CanExecute queries. CanExecuteCommandOverride
        /// returns false for a command already on it, which breaks the loop where the editor's own
        /// CanExecute asks the spreadsheet again.
        /// </summary>
        private Stack<SpreadsheetCommandType> _canExecuteRequestStack;
        /// <summary>
        /// True while formula-bar text is being copied into the in-place editor, so the TextChanged
        /// that follows in the in-place editor does not set NeedsFormulaBarValueVerification.
        /// </summary>
        private bool _isUpdatingSheetCellEditor;
        /// <summary>
        /// True while UpdateFormulaText rewrites the formula bar. It makes OnEditorTextChanged
        /// return at once for the formula bar and keeps OnEditorSelectionChanged from treating the
        /// rewrite as a user selection.
        /// </summary>
        private bool _isUpdatingFormulaTextBox;

        /// <summary>
        /// Assigned only in OnEditorChangedImpl: set on connect and cleared on disconnect when the
        /// instance matches.
        /// </summary>
        private SpreadsheetCellEditorBase _inplaceEditor;
        /// <summary>
        /// Set and cleared the same way as the in-place editor, for an editor whose EditorType is
        /// FormularBarEditor.
        /// </summary>
        private SpreadsheetCellEditorBase _formulaBarEditor;

        /// <summary>
        /// The formula-bar text as it was before the latest user edit. UpdateFormulaText forces it
        /// to end with "\r\n"; OnEditorTextChanged diffs new text against it and then refreshes it.
        /// </summary>
        private string _lastFormulaText;
        /// <summary>
        /// The formula-bar selection start and length recorded on each user selection change; they
        /// act as the "before" selection for the diff in OnEditorTextChanged.
        /// </summary>
        private int _lastSelectionStart;
        private int _lastSelectionLength;

        /// <summary>
        /// Taken from the edit font when edit mode starts. InitializeEditorValue uses it to colour
        /// a FormattedString value, so visited hyperlinks get their own brushes.
        /// </summary>
        private IWorkbookBrushFactory _editModeBrushFactory;

        /// <summary>
        /// Held weakly, so this manager does not keep the container alive. Read only through
        /// InplaceEditorContainer, which returns null once the target is gone.
        /// </summary>
        private WeakReference _inplaceEditorContainer;

        #endregion //Member Variables

        #region Constructor

        /// <summary>
        /// Both request stacks start empty; no editor is known until OnEditorConnected is called.
        /// </summary>
        internal WpfSpreadsheetCellEditManager(XamSpreadsheet control)
            : base(control.Implementation)
        {
            CoreUtilities.ValidateNotNull(control);

            this._control = control;
            this._executeRequestStack = new Stack<SpreadsheetCommandType>();
            this._canExecuteRequestStack = new Stack<SpreadsheetCommandType>();
        }

        #endregion

        #region Protected
        /// <summary>
        /// Measures each paragraph of the current editor document as one unwrapped line and takes
        /// the widest. It then adds 4 px, the editor's left and right padding, and twice the caret
        /// padding. For example, a widest line of 100 px with a padding of 2 on each side gives 100
        /// + 4 + 4 + 10 = 118. It returns 0 when there is no editor.
        /// </summary>
        protected override double CalculatePreferredEditorWidth()
        {
            SpreadsheetCellEditorBase editor;
            if (!TryGetEditor(out editor))
                return 0;

            // Passing true forces the document-level font, size, colour and cell-format
            // decorations onto the base settings, so runs without their own values are measured
            // with the editor's font.
            var document = CreateFormattedTextDocument(editor.Document, this.Spreadsheet.CellEditManager.EditInfo.Format, true);
            string docText = document.Text.ToString();

            var workbook = this._control.Workbook;

            double maxWidth = 0.0;

            foreach (var paragraph in document.Children)
            {
                // A fresh text source is built for each paragraph, so each line is measured on its
                // own and only the widest counts.
                var textSource = new SheetFormattedTextSource(docText, paragraph, true, workbook);

                // The first run's properties become the paragraph defaults for the measurement.
                var textRunProps = textSource.GetTextRun(0).Properties;
                // NoWrap keeps the paragraph on one line, so the measured width is its full
                // natural width and not one limited by the current editor size.
                var pProps = new IGTextParagraphProperties(FlowDirection.LeftToRight, textRunProps, System.Windows.TextWrapping.NoWrap, IGTextAlignment.Left);
                var formattedText = new MultilineFormattedText(textSource, textRunProps, pProps, 0, textSource.Length);

                // Calculate the desired width of the editor.
                if (maxWidth < formattedText.WidthIncludingTrailingWhitespace)
                    maxWidth = formattedText.WidthIncludingTrailingWhitespace;
            }

            // Add some padding so that if there isn't a white space at the end, there's still some padding between the text and the border.
            maxWidth += 4;

            // Account for the width of the Padding properties.
            Thickness padding = editor.Padding;
            maxWidth += padding.Left + padding.Right;

            // The caret is taken into account when resizing the editor, so add that in as well.
            return maxWidth + CaretPaddingWidth * 2;
        }

        /// <summary>
        /// Edit mode is allowed only when the control has a panel for the pane, because the
        /// in-place editor is hosted and positioned through that panel.
        /// </summary>
        protected override bool CanEnterEditMode(SpreadsheetPane pane)
        {
            return _control.GetPanel(pane.ToPublic()) != null;
        }

        /// <summary>
        /// Decides in this order. The three decoration toggles return true at once, since
        /// ExecuteCommandOverride handles them itself. Undo and Redo skip the spreadsheet check and
        /// go straight to the editor. Every other command must first pass
        /// Spreadsheet.CanExecuteCommand. A command with no routed mapping then returns true; a
        /// mapped one gets the routed command's answer for this editor.
        /// </summary>
        protected override bool CanExecuteCommandOverride(SpreadsheetCommandType internalCommand, SpreadsheetCellEditorBase editor)
        {
            var command = internalCommand;

            switch (command)
            {
                case SpreadsheetCommandType.ToggleStrikeThrough:
                case SpreadsheetCommandType.ToggleUnderline:
                case SpreadsheetCommandType.ToggleDoubleUnderline:
                    return true;
                case SpreadsheetCommandType.Undo:
                case SpreadsheetCommandType.Redo:
                    break;
                default:
                    if (!this.Spreadsheet.CanExecuteCommand(internalCommand, null, false))
                        return false;
                    break;
            }

            RoutedCommand routedCommand;
            if (!_editCommandMap.TryGetValue(command, out routedCommand))
                return true;

            // A command already on the stack means this query came back from inside its own routed
            // CanExecute, so it answers false instead of recursing.
            if (_canExecuteRequestStack.Contains(command))
            {
                // Early out to prevent the infinite loop where hitting undo/redo from our 
                // command causes a query for CanExecute and goes into the infinite loop.
                return false; 
            }

            _canExecuteRequestStack.Push(command);

            try
            {
                // The editor is passed as the target so the routed command is evaluated against
                // that editor and not the focused element.
                return routedCommand.CanExecute(null, editor);
            }
            finally
            {
                _canExecuteRequestStack.Pop();
            }
        }

        /// <summary>
        /// False when no editor is available; otherwise the editor's own redo state.
        /// </summary>
        internal override bool CanRedo
        {
            get
            {
                SpreadsheetCellEditorBase editor;
                return TryGetEditor(out editor)
                    && editor.CanRedo;
            }
        }

        /// <summary>
        /// False when no editor is available; otherwise the editor's own undo state.
        /// </summary>
        internal override bool CanUndo
        {
            get
            {
                SpreadsheetCellEditorBase editor;
                return TryGetEditor(out editor)
                    && editor.CanUndo;
            }
        }

        /// <summary>
        /// OnEnteredEditMode and SetEditModeFontOverride cast the edit font to
        /// WpfEditModeWorkbookFont, which holds only because this factory creates that type.
        /// </summary>
        protected override EditModeWorkbookFont CreateEditFont()
        {
            return new WpfEditModeWorkbookFont(this);
        }

        /// <summary>
        /// Always the in-place editor, even when the formula bar has focus; PositionCaret compares
        /// against it to detect an editor switch during a mouse operation.
        /// </summary>
        protected override SpreadsheetCellEditorBase Editor
        {
            get
            {
                return this._inplaceEditor;
            }
        }

        /// <summary>
        /// Prepares the in-place editor for a new edit. It shows the container, then copies the
        /// colour, font, padding and alignment from the edit info, and either keeps the
        /// IME-supplied content or reloads the cell value. Next it sets the caret or selection and
        /// optionally gives focus. Any initialText is typed in later on the dispatcher.
        /// </summary>
        protected override void OnEnteredEditMode(string initialText, bool disableArrowKeyNavigation, bool skipShiftFocus, bool preserveStateForIme)
        {
            SpreadsheetCellEditorBase editor = this._inplaceEditor;
            // The brush factory is captured before the editor value is loaded, because
            // InitializeEditorValue uses it for FormattedString values.
            this._editModeBrushFactory = ((WpfEditModeWorkbookFont)this.EditModeFont).BrushFactory;

            // Clears the hidden state (zero opacity, no hit testing) set when the previous edit
            // ended, so the editor is visible and clickable again.
            InitializeEditorForEditMode(true);

            editor.DisableArrowNavigation = disableArrowKeyNavigation;

            ExcelSheetPaneManager sheetManager = this.SheetManager;
            SpreadsheetPane sheetPane = this.PaneForEditor;
            SpreadsheetCell editCell = this.EditCell;
            SpreadsheetCellEditInfo editInfo = this.EditInfo;

            // The formatted text held by the edit info is expected to be the WPF implementation,
            // which exposes the run properties used for the font below.
            WpfSpreadsheetText formattedText = (WpfSpreadsheetText)editInfo.ValueInfo.FormattedText;
            IGTextRunProperties textProps = formattedText.TextRunProperties;

            // set the text color
            Brush brush = Infragistics.Documents.Excel.Utilities.ColorIsEmpty(editInfo.ValueInfo.Foreground) ? null : SpreadsheetUtilities.CreateBrush(editInfo.ValueInfo.Foreground);
            // An empty cell colour sets a null Foreground here instead of a brush built from the
            // colour.
            editor.Foreground = brush;

            editor.FontSize = textProps.FontRenderingEmSize;
            editor.FontStyle = textProps.Typeface.Style;
            editor.FontWeight = textProps.Typeface.Weight;
            editor.FontFamily = textProps.Typeface.FontFamily;
            
            // Each horizontal indent is reduced by the caret padding. For example, a left indent
            // of 7 becomes a left padding of 2, and CalculatePreferredEditorWidth adds the 5 back
            // on each side.
            editor.Padding = new Thickness(
                editInfo.ValueInfo.LeftIndent - CaretPaddingWidth,
                editInfo.ValueInfo.TopIndent,
                editInfo.ValueInfo.RightIndent - CaretPaddingWidth,
                editInfo.ValueInfo.BottomIndent);

            // If we are invoked for the input method editor, do not reset the content of the
            // initialized editor.
            bool originallyPreservedStateForIme = preserveStateForIme;
            // The IME content is kept only when the editor holds no real text, or its selection
            // already spans from the very first to the very last position, and the first block is
            // a paragraph starting with a Run. In every other case the flag drops to false and the
            // cell value is loaded normally.
            if (preserveStateForIme)
            {
                // Whole-document text; an editor that holds just an empty paragraph yields only
                // the "\r\n" checked below.
                var str = new TextRange(editor.Document.ContentStart, editor.Document.ContentEnd).Text;

                // empty or contains solely the line separator
                if (string.IsNullOrEmpty(str) ||
                    str == "\r\n" ||
                    (editor.Selection.Start.GetNextInsertionPosition(LogicalDirection.Backward) == null &&
                     editor.Selection.End.GetNextInsertionPosition(LogicalDirection.Forward) == null))
                {
                    // see if we can just use the string sent to the cell edit mode (e.g. IME)
                    var block = editor.Document.Blocks.FirstBlock as Paragraph;
                    // Both casts yield null for any other structure, and a null run sends control
                    // to the fallback that reloads the cell value.
                    var run = block == null ? null : block.Inlines.FirstInline as Run;

                    if (run != null)
                    {
                        // Only the decorations are refreshed from the cell format, so the composed
                        // IME text stays as it is but shows the cell's strikeout and underline.
                        run.TextDecorations = WpfTextUtilities.CreateEditTextDecorations(editInfo.Format.FontStrikeoutResolved == ExcelDefaultableBoolean.True, editInfo.Format.FontUnderlineStyleResolved);

                        // Setting the limit to zero discards the undo history gathered so far.
                        // Clearing the local value then restores the default limit, so edits made
                        // from here on can be undone but the start-up content cannot.
                        editor.UndoLimit = 0;
                        editor.ClearValue(TextBox.UndoLimitProperty);
                    }
                    else
                    {
                        preserveStateForIme = false;
                    }
                }
                else
                {
                    preserveStateForIme = false;
                }
            }

            if (!preserveStateForIme)
            {
                // Loads the stored cell value into the editor and selects all of it; the caret
                // step below then moves the caret to the end.
                InitializeEditorValue(sheetManager.GetCellValue(editCell), editor, brushFactory:this._editModeBrushFactory, ws: sheetManager.Worksheet, format: editInfo.Format, cell: editCell);
            }
            

            // Right maps to Right. Center, CenterAcrossSelection and Distributed map to Center.
            // Left, General, Justify and any other value map to Left.
            switch (editInfo.ValueInfo.HorizontalAlignment)
            {
                case HorizontalCellAlignment.Right:
                    editor.Document.TextAlignment = TextAlignment.Right;
                    break;
                case HorizontalCellAlignment.Left:
                case HorizontalCellAlignment.General:
                default:
                    editor.Document.TextAlignment = TextAlignment.Left;
                    break;
                case HorizontalCellAlignment.Center:
                case HorizontalCellAlignment.CenterAcrossSelection:
                    editor.Document.TextAlignment = TextAlignment.Center;
                    break;
                case HorizontalCellAlignment.Justify:
                    editor.Document.TextAlignment = TextAlignment.Left;
                    break;
                case HorizontalCellAlignment.Distributed:
                    editor.Document.TextAlignment = TextAlignment.Center;
                    break;
            }

            // Top maps to Top and Center or Distributed map to Center; Bottom, Justify and
            // anything else map to Bottom.
            switch (editInfo.ValueInfo.VerticalAlignment)
            {
                case VerticalCellAlignment.Bottom:
                case VerticalCellAlignment.Justify:
                default:
                    editor.VerticalAlignment = VerticalAlignment.Bottom;
                    break;

                case VerticalCellAlignment.Top:
                    editor.VerticalAlignment = VerticalAlignment.Top;
                    break;

                case VerticalCellAlignment.Center:
                case VerticalCellAlignment.Distributed:
                    editor.VerticalAlignment = VerticalAlignment.Center;
                    break;
            }

            // Add a paragraph style whose margin is set to 0 so that the
            // default margin of the paragraphs is not used.
            var paragraphStyle = new Style(typeof(Paragraph));
            // An empty Thickness gives zero margin on all sides, so paragraphs sit flush against
            // the editor padding.
            paragraphStyle.Setters.Add(new Setter(Block.MarginProperty, new Thickness()));

            // Removing first lets the style be replaced on each new edit, since adding a key that
            // is already in a ResourceDictionary throws.
            this.InplaceEditorContainer.Resources.Remove(typeof(Paragraph));
            this.InplaceEditorContainer.Resources.Add(typeof(Paragraph), paragraphStyle);

            // Three outcomes. On a normal entry the caret goes to the end. When IME preservation
            // was asked for but the content was reloaded, all text is selected. When the IME
            // content was kept, its selection is left alone.
            if (!originallyPreservedStateForIme)
                editor.CaretPosition = editor.Document.ContentEnd;
            else if (!preserveStateForIme)
                editor.SelectAll();

            // The caller can skip focus, for example when focus is already moving to the formula
            // bar.
            if (!skipShiftFocus)
                editor.Focus();

            // The initial text is applied later at Render priority, not now. When it runs, the
            // callback checks that the same cell is still being edited by the same editor;
            // otherwise the text is dropped. If so, it replaces the whole content with the text
            // and puts the caret at the end.
            if (initialText != null)
            {
                var dv = editor.Dispatcher;

                dv.BeginInvoke(DispatcherPriority.Render, (Action<SpreadsheetCell, SpreadsheetCellEditorBase, string>)delegate(SpreadsheetCell c, SpreadsheetCellEditorBase e, string t)
                {
                    if (this.Spreadsheet.IsInEditMode && c == this.EditCell && e == this._inplaceEditor)
                    {
                        e.SelectAll();
                        e.Selection.Text = t;
                        e.CaretPosition = e.Document.ContentEnd;
                    }
                }, editCell, editor, initialText);
            }
        }

        /// <summary>
        /// First copies any formula-bar selection into the in-place editor. Superscript, subscript
        /// and the decoration toggles are then handled here by rebuilding the selected runs. Every
        /// other command must have a routed mapping, or false is returned. A mapped command runs
        /// against the given editor while it sits on the execute stack.
        /// </summary>
        protected override bool ExecuteCommandOverride(SpreadsheetCommandType internalCommand, SpreadsheetCellEditorBase editor)
        {
            var command = internalCommand;

            // When switching between editors, the selection needs to be updated as well
            this.InitializeSelectionFromFormulaBar();

            switch (command)
            {
                case SpreadsheetCommandType.ToggleSuperscript:
                case SpreadsheetCommandType.ToggleSubscript:
                    this.ToggleSuperSubscript(command == SpreadsheetCommandType.ToggleSuperscript, editor);
                    break;
                case SpreadsheetCommandType.ToggleStrikeThrough:
                case SpreadsheetCommandType.ToggleUnderline:
                case SpreadsheetCommandType.ToggleDoubleUnderline:
                    this.ToggleTextDecorations(command, editor);
                    break;
                default:
                    {
                        RoutedCommand routedCommand;

                        if (!_editCommandMap.TryGetValue(command, out routedCommand))
                        {
                            return false;
                        }

                        // Pushed before Execute and popped in finally, so IsDelegatingExecute
                        // stays true for the whole routed execution even if it throws.
                        _executeRequestStack.Push(command);

                        try
                        {
                            // Note: It is very important to pass in the in-place or formula-bar editor instead of using the default
                            // target as an argument to "Execute" method otherwise the command will get delegated to the owner of currently focused
                            // editor (XamSpreadsheet) which will cause an endless loop.
                            routedCommand.Execute(null, editor);
                        }
                        finally
                        {
                            _executeRequestStack.Pop();
                        }
                    }
                    break;
            }

            return true;
        }

        protected override ISpreadsheetEditorValue GetCurrentValueOverride()
        {
            // Font heights are converted (see FlowDocumentEditorValue.CreateDocument) when the
            // value is read for the spreadsheet, unlike the raw read in ChangeEditorDocument.
            return this.GetCurrentValueImpl(true);
        }

        internal override void Initialize()
        {
            // Nothing to do currently
        }

        /// <summary>
        /// Outside edit mode, preloads the active cell's value into the in-place editor. It uses
        /// the visited or unvisited hyperlink brushes for that cell, and does nothing when there is
        /// no sheet manager.
        /// </summary>
        internal override void InitializeNotInEditCellValue()
        {
            ExcelSheetPaneManager sheetManager = this.Spreadsheet.SheetManager;
            if (sheetManager != null)
            {
                SpreadsheetCell cell = this.Spreadsheet.ActiveCell;
                IWorkbookBrushFactory brushFactory = GetEditModeBrushFactory(cell, sheetManager);
                this.InitializeNotInEditModeCellValue(sheetManager, cell, brushFactory);
            }
        }

        /// <summary>
        /// Editing needs the control's root panel; without it there is nowhere to host the in-place
        /// editor.
        /// </summary>
        protected override bool IsCapableOfEditMode
        {
            get
            {
               return !(this._control.RootPanel == null);
            }
        }

        protected override void OnBringEditCellIntoView()
        {
            // Forces a synchronous layout pass so the edit cell is arranged at its new position
            // before the caller goes on.
            this._control.UpdateLayout();
        }

        internal override void OnCellEditModeChanged()
        {
            // True only for ArrowKeysNavigateBetweenCells; every other mode lets arrow keys move
            // the caret. It is applied to whichever editors are connected.
            bool newValue = this.Spreadsheet.CellEditMode == SpreadsheetCellEditMode.ArrowKeysNavigateBetweenCells;

            if (this._inplaceEditor != null)
                this._inplaceEditor.DisableArrowNavigation = newValue;

            if (this._formulaBarEditor != null)
                this._formulaBarEditor.DisableArrowNavigation = newValue;
        }

        protected override void OnExitedEditMode()
        {
            // Hides the container and gives the in-place editor a fresh empty document.
            this.InitializeEditorForEditMode(false);
        }

        protected override void SetEditModeFontOverride(SpreadsheetCell editCell, EditModeWorkbookFont fontOverride)
        {
            // A WPF edit font first gets the brush factory that matches the cell's hyperlink
            // visited state; then the base override runs.
            if (fontOverride is WpfEditModeWorkbookFont)
                ((WpfEditModeWorkbookFont)fontOverride).BrushFactory = GetEditModeBrushFactory(editCell, this.Spreadsheet.SheetManager);

            base.SetEditModeFontOverride(editCell, fontOverride);
        }

        /// <summary>
        /// The point arrives relative to the pane's panel. After a layout pass it is moved into
        /// editor coordinates and turned into a caret position. When requested and the left button
        /// is down, the editor captures the mouse. Any change of editor, edit mode or edit cell
        /// during the layout pass stops the method without touching the caret.
        /// </summary>
        internal override void PositionCaret(Point relativePt, bool captureMouse)
        {
            // Get the editor
            SpreadsheetCellEditorBase editor;
            if (this.TryGetEditor(out editor))
            {
                var editingCell = this.EditCell;

                // The TextPointer significantly changes if the editor must be updated; therefore we should update the 
                // layout before we try to calculate the TextPointer so that we don't get random exceptions.
                editor.UpdateLayout();

                // Check to see if: 
                // 1) The editor is the same as the last time we checked (the mouse might switch editors in the middle of an operation)
                // 2) The cell edit manager is still in edit mode (the mouse might leave the grid in the middle of an operation)
                // 3) The edit cell didn't change in the middle of the method
                if (!(editor != this.Editor || !this.Spreadsheet.IsInEditMode || editingCell != this.EditCell))
                {
                    // 1) We need to get the pane so we can get the pane's panel.
                    XamSpreadsheet control = this.Spreadsheet.ToPublic();
                    SpreadsheetPane sheetPane = this.PaneForEditor;
                    Panel panel = control.GetPanel(sheetPane.ToPublic());
                    if (panel != null)
                    {
                        // 2) Calculate the mouse location relative to the editor instead of the grid
                        Point relativeToEditorPt;
                        try
                        {
                            // A failed transform leaves the method without moving the caret; the
                            // empty catch swallows the error.
                            relativeToEditorPt = panel.TransformToVisual(editor).Transform(relativePt);
                        }
                        catch
                        {
                            // Some layout operation must have occurred while Transforming
                            return;
                        }

                        // 3) Get the TextPointer of the position and update the caret
                        TextPointer pt = editor.GetPositionFromPoint(relativeToEditorPt, true);
                        if (pt != null)
                            editor.CaretPosition = pt;

                        // 4) Only capture the mouse if the user has the left button down
                        if (captureMouse && Mouse.LeftButton == MouseButtonState.Pressed)
                            editor.CaptureMouse();
                    }
                }
            }
        }

        #region UpdateFormulaBar

        /// <summary>
        /// Copies the text and selection of the current editor into the formula bar. With no
        /// editor, it shows the active cell's formula-bar text with the caret at its end. The write
        /// happens under _isUpdatingFormulaTextBox so the formula bar's own change handlers ignore
        /// it. Afterwards _lastFormulaText holds the new baseline for the next diff.
        /// </summary>
        internal override void UpdateFormulaText()
        {
            var formulaBarTextBox = this._formulaBarEditor;

            if (formulaBarTextBox == null)
                return;

            string text = String.Empty;
            int selectionStart;
            int selectionLength;

            SpreadsheetCellEditorBase editor;
            if (TryGetEditor(out editor))
            {
                var startPointer = editor.Document.ContentStart;
                var endPointer = editor.Document.ContentEnd;
                if (startPointer != endPointer)
                    endPointer = editor.Document.ContentEnd.GetNextContextPosition(LogicalDirection.Backward) ?? endPointer;

                text = new TextRange(startPointer, endPointer).Text;

                selectionStart = SpreadsheetUtilities.GetCharOffsetFromTextPointer(editor.Selection.Start);
                // The selection end is capped at the text length. For example, with "abc", a start
                // of 1 and an end offset of 4 past the paragraph break, the length is min(3, 4) -
                // 1 = 2.
                selectionLength = editor.Selection.Start == editor.Selection.End ? 0 :
                                                       Math.Min(text.Length, SpreadsheetUtilities.GetCharOffsetFromTextPointer(editor.Selection.End)) - selectionStart;
            }
            else
            {
                text = this.GetActiveCellTextForFormulaBar();
                selectionStart = text.Length;
                selectionLength = 0;
            }

            // The previous flag value is restored in finally instead of false, so nested updates
            // keep the flag set until the outermost one ends.
            bool oldValue = _isUpdatingFormulaTextBox;
            _isUpdatingFormulaTextBox = true;

            try
            {
                formulaBarTextBox.SelectAll();
                formulaBarTextBox.Selection.Text = text;

                // Taken from the formula bar after the write, so the baseline matches exactly what
                // the formula bar holds.
                this._lastFormulaText = GetTextFromRange(new TextRange(formulaBarTextBox.Document.ContentStart, formulaBarTextBox.Document.ContentEnd));

                // NOTE: there is always a trailing "\r\n" in the formula bar text box
                // so make sure that it gets appended to the _lastFormulaText
                if (this._lastFormulaText.Length < 2 ||
                    this._lastFormulaText.Substring(this._lastFormulaText.Length - 2, 2) != "\r\n")
                    this._lastFormulaText += "\r\n";

                // Character offsets from the source editor are mapped back to pointers in the
                // formula-bar document; a zero length reuses the start pointer so the selection
                // collapses to a caret.
                TextPointer start = SpreadsheetUtilities.GetTextPointerAtCharOffset(formulaBarTextBox.Document, selectionStart);
                TextPointer end = (selectionLength == 0)
                    ? start
                    : SpreadsheetUtilities.GetTextPointerAtCharOffset(formulaBarTextBox.Document, selectionStart + selectionLength);

                formulaBarTextBox.Selection.Select(start, end);
            }
            finally
            {
                _isUpdatingFormulaTextBox = oldValue;
            }
        }

        internal SpreadsheetCellEditorBase EditorToFocus
        {
            // Always the in-place editor, even while the formula bar is connected.
            get { return _inplaceEditor; }
        }
        #endregion //UpdateFormulaBar
        #endregion //Protected

        #region Internal

        internal FrameworkElement InplaceEditorContainer
        {
            get
            {
                // Null both when never set and when the weakly held container has been collected.
                return CoreUtilities.GetWeakReferenceTargetSafe(_inplaceEditorContainer) as FrameworkElement;
            }
            set
            {
                // Setting the same instance does nothing. A new non-null container is shown or
                // hidden at once to match the current edit mode, and null just drops the
                // reference.
                if (value != this.InplaceEditorContainer)
                {
                    _inplaceEditorContainer = value != null ? new WeakReference(value) : null;

                    if (value != null)
                        this.InitializeEditorForEditMode(this.Spreadsheet.IsInEditMode);
                }
            }
        }

        /// <summary>
        /// A routed command is queried against the editor from TryGetEditor; any other ICommand is
        /// asked directly. Without an editor the answer is false.
        /// </summary>
        internal bool CanExecuteCommandOnInPlaceEditor(ICommand command, object parameter)
        {
            SpreadsheetCellEditorBase editor;
            if (TryGetEditor(out editor))
            {
                var routedCommand = command as RoutedCommand;

                if (routedCommand != null)
                    return routedCommand.CanExecute(parameter, editor);

                return command.CanExecute(parameter);
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the editor's content so that an action changes only the selected characters. It
        /// reads the current document as a formatted-text document without font-size conversion and
        /// records the selection offsets. Runs are split at the selection edges, the action runs on
        /// each selected run, the editor gets one new paragraph from the result, and the same
        /// character selection is restored. Nothing happens when there is no editor or no document.
        /// </summary>
        internal void ChangeEditorDocument(SpreadsheetCellEditorBase editor, Action<IGFormattedTextRun> action)
        {
            var v = this.GetCurrentValueImpl(convertFontSize: false);
            if (v != null)
            {
                // get the formatting and text from the current document
                IGFormattedTextDocument doc = v.CreateDocument();

                if (doc != null)
                {
                    int selectionStart = 0;
                    int selectionLength = 0;

                    // Offsets are taken before the document is rebuilt; they are reapplied as
                    // character positions to the new paragraph below.
                    this.GetRtbSelectionOffsets(editor, ref selectionStart, ref selectionLength);

                    doc.RemoveTrailingCrLf();
                    doc.ResolveTextProperties();

                    // split the runs on the edge offsets
                    doc.SplitRuns(selectionStart, selectionLength);

                    // now for each run execute the action
                    doc.ForEachRun(selectionStart, selectionLength, action);

                    // finally update the editor with the new document
                    editor.BeginChange();
                    editor.Document.Blocks.Clear();
                    editor.Document.Blocks.Add(SpreadsheetUtilities.CreateParagraph(doc, this.Spreadsheet.Workbook));
                    InitializeSelection(editor, selectionStart, selectionStart + selectionLength);
                    editor.EndChange();
                }
            }
        }

        /// <summary>
        /// Maps spreadsheet commands to the standard WPF application and editing commands.
        /// ToggleStrikeThrough and ToggleDoubleUnderline have no entry. ToggleUnderline has one,
        /// but both command overrides handle it before the map is checked. Unmapped commands make
        /// ExecuteCommandOverride return false and CanExecuteCommandOverride return true.
        /// </summary>
        internal static Dictionary<SpreadsheetCommandType, RoutedCommand> CreateEditCommandMap()
        {
            Dictionary<SpreadsheetCommandType, RoutedCommand> newMap = new Dictionary<SpreadsheetCommandType, RoutedCommand>();
            newMap[SpreadsheetCommandType.Redo] = ApplicationCommands.Redo;
            newMap[SpreadsheetCommandType.Undo] = ApplicationCommands.Undo;
            newMap[SpreadsheetCommandType.Cut] = ApplicationCommands.Cut;
            newMap[SpreadsheetCommandType.Copy] = ApplicationCommands.Copy;
            newMap[SpreadsheetCommandType.Paste] = ApplicationCommands.Paste;
            newMap[SpreadsheetCommandType.AlignHorizontalCenter] = EditingCommands.AlignCenter;
            newMap[SpreadsheetCommandType.AlignHorizontalJustify] = EditingCommands.AlignJustify;
            newMap[SpreadsheetCommandType.AlignHorizontalLeft] = EditingCommands.AlignLeft;
            newMap[SpreadsheetCommandType.AlignHorizontalRight] = EditingCommands.AlignRight;
            newMap[SpreadsheetCommandType.DecreaseFontSize] = EditingCommands.DecreaseFontSize;
            newMap[SpreadsheetCommandType.DecreaseIndentation] = EditingCommands.DecreaseIndentation;
            newMap[SpreadsheetCommandType.IncreaseFontSize] = EditingCommands.IncreaseFontSize;
            newMap[SpreadsheetCommandType.IncreaseIndentation] = EditingCommands.IncreaseIndentation;
            newMap[SpreadsheetCommandType.ToggleBold] = EditingCommands.ToggleBold;
            newMap[SpreadsheetCommandType.ToggleItalic] = EditingCommands.ToggleItalic;
            newMap[SpreadsheetCommandType.ToggleUnderline] = EditingCommands.ToggleUnderline;
            newMap[SpreadsheetCommandType.ToggleSubscript] = EditingCommands.ToggleSubscript;
            newMap[SpreadsheetCommandType.ToggleSuperscript] = EditingCommands.ToggleSuperscript;
            return newMap;
        }

        /// <summary>
        /// True means only that a command was sent to an editor, not that it did anything. False
        /// means there was no editor to target.
        /// </summary>
        internal bool ExecuteCommandOnInPlaceEditor(ICommand command, object parameter)
        {
            SpreadsheetCellEditorBase editor;
            if (TryGetEditor(out editor))
            {
                var routedCommand = command as RoutedCommand;

                if (routedCommand != null)
                    routedCommand.Execute(parameter, editor);
                else
                    command.Execute(parameter);

                return true;
            }
            return false;
        }

        internal bool IsDelegatingCanExecute(SpreadsheetCommandType command)
        {
            // The count check only skips the Contains scan when nothing is being forwarded; the
            // result is the same either way.
            return _canExecuteRequestStack.Count > 0 && _canExecuteRequestStack.Contains(command);
        }

        internal bool IsDelegatingExecute(SpreadsheetCommandType command)
        {
            return _executeRequestStack.Count > 0 && _executeRequestStack.Contains(command);
        }

        internal void OnEditorDisconnected(SpreadsheetCellEditorBase editor)
        {
            // Detaches the handlers and clears the matching field, but only if this exact editor
            // is the one held.
            this.OnEditorChanged(editor, false);
        }

        internal void OnEditorConnected(SpreadsheetCellEditorBase editor)
        {
            // Stores the editor in the field for its type and wires the text, focus and selection
            // handlers.
            this.OnEditorChanged(editor, true);
        }

        #endregion //Internal

        #region Private

        /// <summary>
        /// Built once when the type is first used and shared by every instance.
        /// </summary>
        private static Dictionary<SpreadsheetCommandType, RoutedCommand> _editCommandMap = CreateEditCommandMap();
        /// <summary>
        /// Kept when InitializeEditorValue clears a reused run's local values, so the new text and
        /// the decorations just set survive the reset.
        /// </summary>
        private static readonly DependencyProperty[] RunPropertiesToSkipForReset = new DependencyProperty[] { Run.TextProperty, Inline.TextDecorationsProperty };

        /// <summary>
        /// Editor value handed to the spreadsheet. The plain text is computed once at construction.
        /// The formatted document is built from the live FlowDocument each time CreateDocument is
        /// called, so it reflects that document at call time.
        /// </summary>
        private class FlowDocumentEditorValue : ISpreadsheetEditorValue
        {
            private FlowDocument _document;
            private WorksheetCellFormatData _editCellFormat;
            private string _unformattedText;
            private readonly bool _convertFontSize;

            internal FlowDocumentEditorValue(FlowDocument document, WorksheetCellFormatData editCellFormat, bool convertFontSize)
            {
                this._document = document;
                this._editCellFormat = editCellFormat;
                this._convertFontSize = convertFontSize;

                var sourceText = new TextRange(document.ContentStart, document.ContentEnd).Text;

                // At most one trailing break is removed. "abc\r\n" does not end with "\r", so the
                // second check cuts it to "abc", and "a\r\n\r\n" becomes "a\r\n".
                if (sourceText.EndsWith("\r"))
                    sourceText = sourceText.Substring(0, sourceText.Length - 1);
                else if (sourceText.EndsWith("\r\n"))
                    sourceText = sourceText.Substring(0, sourceText.Length - 2);

                this._unformattedText = sourceText;
            }

            #region ISpreadsheetEditorValue Members

            public IGFormattedTextDocument CreateDocument()
            {
                var result = WpfSpreadsheetCellEditManager.CreateFormattedTextDocument(this._document, this._editCellFormat, null);

                // Each explicit height is multiplied by 15, and superscript or subscript heights
                // are also divided by 0.66, undoing the shrink from AdjustFontHeight. For example,
                // 10 becomes 150, and a superscript at 6.6 becomes 99 / 0.66 = 150, matching its
                // normal-text size.
                if (this._convertFontSize)
                {
                    result.ForEachSettings(t =>
                        {
                            var height = t.Height;

                            if (height != null)
                            {
                                var pixels = height.Value * 15;

                                if (t.SuperSubScript == FontSuperscriptSubscriptStyle.Subscript || t.SuperSubScript == FontSuperscriptSubscriptStyle.Superscript)
                                    pixels /= 0.66;

                                t.Height = pixels;
                            }
                        });
                }

                return result;
            }

            public string UnformattedText { get { return this._unformattedText; } }

            public WorksheetCellFormatData EditCellFormat
            {
                get { return this._editCellFormat; }
            }

            #endregion
        }

        /// <summary>
        /// Walks every block of the FlowDocument into a formatted-text document. Base settings are
        /// taken from the FlowDocument and the cell format when initializeDocumentProps is true,
        /// never when it is false, and when null only if the walk found non-default settings.
        /// Length is then set to the text length.
        /// </summary>
        private static IGFormattedTextDocument CreateFormattedTextDocument(FlowDocument document, WorksheetCellFormatData editCellFormat, bool? initializeDocumentProps)
        {
            TextElementToFormattedTextDocumentVisitor visitor = new TextElementToFormattedTextDocumentVisitor();

            foreach (var block in document.Blocks)
            {
                visitor.VisitTextElement(block);
            }

            IGFormattedTextDocument doc = visitor.Document;
            bool hasNonDefaultValues = doc.HasNonDefaultSettings();

            // For null this falls back to hasNonDefaultValues, so plain text with no run
            // formatting keeps its settings unset.
            if (initializeDocumentProps ?? hasNonDefaultValues)
            {
                var settings = doc.TextSettings;

                // initialize the first run with the property values from the FlowDocument object
                settings.Font = document.FontFamily == null ? null : SpreadsheetUtilities.GetFontName(document.FontFamily);
                settings.Bold = document.FontWeight == FontWeights.Bold;
                settings.Height = document.FontSize;
                settings.Italic = document.FontStyle == FontStyles.Italic;
                settings.Foreground = SpreadsheetUtilities.ToColorInfo(document.Foreground);
                // Superscript, strikeout and underline come from the cell format, because the
                // FlowDocument itself carries no such values.
                settings.SuperSubScript = editCellFormat.FontSuperscriptSubscriptStyleResolved;
                settings.StrikeThrough = editCellFormat.FontStrikeoutResolved == ExcelDefaultableBoolean.True;
                settings.UnderlineStyle = editCellFormat.FontUnderlineStyleResolved;

                doc.ResolveTextProperties();
            }

            doc.Length = doc.Text.Length;

            return doc;
        }

        private ISpreadsheetEditorValue GetCurrentValueImpl(bool convertFontSize)
        {
            SpreadsheetCellEditorBase e;
            if (this.TryGetEditor(out e))
            {
                // Wraps the editor's live document; returns null when there is no editor, which
                // ChangeEditorDocument treats as nothing to do.
                return new FlowDocumentEditorValue(e.Document, this.EditInfo.Format, convertFontSize);
            }

            return null;
        }

        /// <summary>
        /// Returns the brush factory that matches the current foreground color (hyperlink color based on the visited state)
        /// </summary>
        private static IWorkbookBrushFactory GetEditModeBrushFactory(SpreadsheetCell cell, ExcelSheetPaneManager sheetManager)
        {
            var row = sheetManager.Worksheet.Rows.GetIfCreated(cell.Row);
            var link = sheetManager.Worksheet.GetCellHyperlink(row, cell.Row, cell.Column);

            // With no hyperlink on the cell, or an unvisited one, the normal brush factory is
            // used; only a visited link gets the followed-hyperlink factory.
            bool isVisited = link != null && link.GetIsVisitedResolved();

            if (!isVisited)
                return WorkbookBrushFactory.ColorInfoSolidColorBrush;

            return WorkbookBrushFactory.ColorInfoSolidColorBrushForFollowedHyperlinks;
        }

        /// <summary>
        /// Converts the selection ends to character offsets; a collapsed selection gives a length
        /// of 0.
        /// </summary>
        private void GetRtbSelectionOffsets(RichTextBox rtb, ref int selectionStart, ref int selectionLength)
        {
            FlowDocument doc = rtb.Document;
            TextSelection selection = rtb.Selection;
            selectionStart = SpreadsheetUtilities.GetCharOffsetFromTextPointer(selection.Start);
            selectionLength = SpreadsheetUtilities.GetCharOffsetFromTextPointer(selection.End) - selectionStart;
        }

        private string GetTextFromRange(TextRange range)
        {
            // Returns the range text unchanged, trailing line breaks included.
            string text = range.Text;

            return text;
        }

        /// <summary>
        /// Builds a range from a character offset and length by mapping both ends to pointers in
        /// the given document.
        /// </summary>
        private TextRange GetTextRange(FlowDocument document, int startOffset, int length)
        {
            TextPointer start = SpreadsheetUtilities.GetTextPointerAtCharOffset(document, startOffset);
            TextPointer end = SpreadsheetUtilities.GetTextPointerAtCharOffset(document, startOffset + length);
            return new TextRange(start, end);
        }

        /// <summary>
        /// Does nothing without a container. In edit mode it clears the local opacity and hit-test
        /// values so their default or styled values apply again. Otherwise it hides the container,
        /// blocks mouse hits and swaps the editor's document for a fresh one.
        /// </summary>
        private void InitializeEditorForEditMode(bool isInEditMode)
        {
            FrameworkElement container = this.InplaceEditorContainer;

            if (container == null)
                return;

            if (isInEditMode)
            {
                container.ClearValue(FrameworkElement.OpacityProperty);
                container.ClearValue(FrameworkElement.IsHitTestVisibleProperty);
            }
            else
            {
                container.Opacity = 0;
                container.IsHitTestVisible = false;

                // In order to give the text editor control an opportunity to call Undo/EndChange
                // on the IDisposable returned from BeginChange, we will reinitialize the editor.
                var doc = new FlowDocument();
                // A single paragraph holding a single Run is exactly the shape
                // InitializeEditorValue reuses, so the next load can update this run instead of
                // replacing the document.
                doc.Blocks.Add(new Paragraph(new Run()));

                if (this._inplaceEditor != null)
                    this._inplaceEditor.Document = doc;
            }
        }

        /// <summary>
        /// A FormattedString always becomes a new paragraph with its rich formatting. Any other
        /// value becomes edit text, written into the existing lone paragraph and Run when the
        /// document has that shape, or into a new one. The undo history is then dropped and all
        /// text selected, so typing replaces it.
        /// </summary>
        private static void InitializeEditorValue(object value, RichTextBox editor, IWorkbookBrushFactory brushFactory, Worksheet ws, WorksheetCellFormatData format, SpreadsheetCell cell)
        {
            // Reuse the existing paragraph and run of the edit document when possible.
            bool createDocument = true;
            
            Paragraph block = null;
            FormattedString formattedString = value as FormattedString;

            if (formattedString != null)
            {
                block = SpreadsheetUtilities.CreateParagraph(formattedString, brushFactory);
            }
            else
            {
                string edittext = SpreadsheetUtilities.GetEditText(value, ws, format);
                Run run = null;
                
                BlockCollection blocks = editor.Document.Blocks;
                TextDecorationCollection textDecorations = WpfTextUtilities.CreateEditTextDecorations(format.FontStrikeoutResolved == ExcelDefaultableBoolean.True, format.FontUnderlineStyleResolved);

                // Reuse needs exactly one block that is a Paragraph holding exactly one Run;
                // anything else, such as rich content from an earlier edit, leads to a new
                // paragraph.
                if (blocks.Count == 1 && blocks.FirstBlock is Paragraph)
                {
                    block = (Paragraph)blocks.FirstBlock;
                    
                    if (block.Inlines.Count == 1 && block.Inlines.FirstInline is Run)
                    {
                        createDocument = false;
                        run = (Run)block.Inlines.FirstInline;
                        run.Text = edittext;
                        
                        // Only replace the text decorations if the run already had some or there are
                        // some to apply.
                        bool hasTextDecorations = run.TextDecorations != null && run.TextDecorations.Count > 0;
                        bool hasTextDecorationsToApply = textDecorations != null && textDecorations.Count > 0;
                        // Leaving a run with no decorations untouched when there are none to apply
                        // avoids setting an empty local value on it.
                        if (hasTextDecorations || hasTextDecorationsToApply)
                            run.TextDecorations = textDecorations;

                        // Clear the local properties on the run and the paragraph.
                        SpreadsheetUtilities.ResetLocalProperties(run, RunPropertiesToSkipForReset); // skip the text and text decorations properties
                        SpreadsheetUtilities.ResetLocalProperties(block, null);
                    }
                }

                if (createDocument)
                {
                    run = new Run(edittext);
                    block = new Paragraph(run);

                    // apply the style
                    run.TextDecorations = textDecorations;
                }
            }

            // A FormattedString value, or a document that could not be reused, is swapped in
            // within one change block.
            if (createDocument)
            {
                editor.BeginChange();
                editor.Document.Blocks.Clear();
                editor.Document.Blocks.Add(block);
                editor.EndChange();
            }

            // Setting the undo limit to zero and then clearing it drops any undo history, so the
            // loaded value cannot be undone away.
            editor.UndoLimit = 0;
            editor.ClearValue(TextBox.UndoLimitProperty);
            editor.SelectAll();
        }

        internal void InitializeNotInEditModeCellValue(ExcelSheetPaneManager sheetManager, SpreadsheetCell cell, IWorkbookBrushFactory brushFactory)
        {
            // Only outside edit mode and with an in-place editor, so a running edit is never
            // overwritten. The format comes from a fresh edit info for the cell.
            if (!this.Spreadsheet.IsInEditMode && this._inplaceEditor != null)
            {
                var editInfo = sheetManager.CreateCellEditInfo(cell);
                InitializeEditorValue(sheetManager.GetCellValue(cell), this._inplaceEditor, brushFactory, sheetManager.Worksheet, editInfo.Format, cell);
            }
        }

        /// <summary>
        /// Maps both character offsets into the editor's document and selects between them.
        /// </summary>
        private static void InitializeSelection(RichTextBox editor, int start, int end)
        {
            FlowDocument doc = editor.Document;
            TextPointer startPointer = SpreadsheetUtilities.GetTextPointerAtCharOffset(doc, start);
            TextPointer endPointer = SpreadsheetUtilities.GetTextPointerAtCharOffset(doc, end);

            editor.Selection.Select(startPointer, endPointer);
        }

        private void InitializeSelectionFromFormulaBar(bool assumeFormulaBarFocused = false)
        {
            // Only update the selection from the formula bar if it either has keyboard focus
            // or we know it will, in the case where we are called from OnEditorPreviewGotKeyboardFocus,
            // because the formula bar will have keyboard focus after that event is done processing
            if (this._formulaBarEditor == null || (!this._formulaBarEditor.IsKeyboardFocused && !assumeFormulaBarFocused) || this._inplaceEditor == null)
                return;

            // The formula bar's character offsets are applied to the in-place editor as they are,
            // which relies on the two texts matching character for character.
            var doc = this._formulaBarEditor.Document;

            int selectionStart = SpreadsheetUtilities.GetCharOffsetFromTextPointer(this._formulaBarEditor.Selection.Start);
            int selectionEnd = SpreadsheetUtilities.GetCharOffsetFromTextPointer(this._formulaBarEditor.Selection.End);

            InitializeSelection(this._inplaceEditor, selectionStart, selectionEnd);
        }

        /// <summary>
        /// Compares by reference with the connected formula-bar editor; any other object, null
        /// included, gives false.
        /// </summary>
        private bool IsFormularBarTextBox(object d)
        {
            return d == this._formulaBarEditor;
        }

        private void OnEditorChanged(SpreadsheetCellEditorBase editor, bool connect)
        {
            // The editor's EditorType decides which field it is stored in.
            CoreUtilities.ValidateNotNull(editor, "editor");

            if (editor.EditorType == SpreadsheetCellEditorType.FormularBarEditor)
            {
                this.OnEditorChangedImpl(editor, connect, ref this._formulaBarEditor);

                // Only update the formula bar value here if it is not going to be verified later.
                if (!this.Spreadsheet.NeedsFormulaBarValueVerification)
                    this.UpdateFormulaText();
            }
            else
            {
                this.OnEditorChangedImpl(editor, connect, ref this._inplaceEditor);
            }
        }

        /// <summary>
        /// Connecting overwrites the field and subscribes six handlers. Disconnecting removes the
        /// same six, because a new delegate for the same method and target equals the one added. It
        /// also clears the field, but only for the editor now held, so a stale disconnect does not
        /// detach a newer editor.
        /// </summary>
        private void OnEditorChangedImpl(SpreadsheetCellEditorBase editor, bool connect, ref SpreadsheetCellEditorBase member)
        {
            if (connect)
            {
                member = editor;

                editor.TextChanged += new TextChangedEventHandler(OnEditorTextChanged);
                editor.PreviewLostKeyboardFocus += new KeyboardFocusChangedEventHandler(OnEditorPreviewLostKeyboardFocus);
                editor.PreviewGotKeyboardFocus += new KeyboardFocusChangedEventHandler(OnEditorPreviewGotKeyboardFocus);
                editor.GotFocus += new RoutedEventHandler(OnEditorGotFocus);
                editor.LostFocus += new RoutedEventHandler(OnEditorLostFocus);
                editor.SelectionChanged += new RoutedEventHandler(OnEditorSelectionChanged);
            }
            else
            {
                // Make sure we disconnect the events only when the editor in question
                // is the current editor.
                if (object.ReferenceEquals(member, editor))
                {
                    editor.TextChanged -= new TextChangedEventHandler(OnEditorTextChanged);
                    editor.PreviewLostKeyboardFocus -= new KeyboardFocusChangedEventHandler(OnEditorPreviewLostKeyboardFocus);
                    editor.PreviewGotKeyboardFocus -= new KeyboardFocusChangedEventHandler(OnEditorPreviewGotKeyboardFocus);
                    editor.GotFocus -= new RoutedEventHandler(OnEditorGotFocus);
                    editor.LostFocus -= new RoutedEventHandler(OnEditorLostFocus);
                    editor.SelectionChanged -= new RoutedEventHandler(OnEditorSelectionChanged);
                    member = null;
                }
            }
        }

        private void OnEditorGotFocus(object sender, RoutedEventArgs e)
        {
        }

        private void OnEditorLostFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Runs before the formula bar actually gains focus. Moving into the formula bar outside
        /// edit mode tries to start editing. If editing does not start, the event is handled, which
        /// cancels the focus change. If it does start, the formula-bar selection is copied at once,
        /// since IsKeyboardFocused is not yet true at this point.
        /// </summary>
        private void OnEditorPreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (this.IsFormularBarTextBox(e.NewFocus))
            {
                bool wasInEditMode = this.Spreadsheet.IsInEditMode;

                this.OnFormulaBarGotFocus();

                if (wasInEditMode == false)
                {
                    // If edit mode could not be entered, don't let the formula bar take the focus.
                    if (this.Spreadsheet.IsInEditMode == false)
                        e.Handled = true;
                    else                        
                        this.InitializeSelectionFromFormulaBar(assumeFormulaBarFocused: true);
                }
            }
        }

        /// <summary>
        /// Ends the edit, updating the active cell, when focus leaves an editor in edit mode. The
        /// move must not be between the in-place and formula-bar editors. The new focus must be
        /// neither editor and must sit in the same focus scope as the old one. If EndEdit refuses,
        /// marking the event handled keeps focus in the editor.
        /// </summary>
        private void OnEditorPreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var oldEditor = e.OldFocus as SpreadsheetCellEditorBase;
            var newEditor = e.NewFocus as SpreadsheetCellEditorBase;

            // Focus changes between the in-place and formula bar editors don't end edit mode.
            // Otherwise edit mode is only ended when the focus moves to another element within
            // the same focus scope.
            if (!(oldEditor != null && newEditor != null &&
                  ((oldEditor == this._formulaBarEditor && newEditor == this._inplaceEditor) ||
                   (oldEditor == this._inplaceEditor && newEditor == this._formulaBarEditor))) &&
                this.Spreadsheet.IsInEditMode &&
                e.NewFocus is DependencyObject &&
                e.OldFocus is DependencyObject &&
                (newEditor == null || (newEditor != this._formulaBarEditor && newEditor != this._inplaceEditor)) &&
                FocusManager.GetFocusScope((DependencyObject)e.OldFocus) == FocusManager.GetFocusScope((DependencyObject)e.NewFocus))
            {
                if (this.EndEdit(SpreadsheetCellExitModeAction.UpdateActiveCell, false, false, true) == false)
                    e.Handled = true;
            }
        }

        private void OnEditorSelectionChanged(object sender, RoutedEventArgs e)
        {
            // A user selection change in the formula bar is mirrored into the in-place editor and
            // stored as the "before" selection for the next text diff. Changes made by
            // UpdateFormulaText are skipped.
            if (!this._isUpdatingFormulaTextBox && this.IsFormularBarTextBox(sender))
            {
                this.InitializeSelectionFromFormulaBar();
                this.GetRtbSelectionOffsets(this._formulaBarEditor, ref this._lastSelectionStart, ref this._lastSelectionLength);
            }
            else if (sender == this._inplaceEditor)
            {
                // cause the font size in the cell being edited to adjust based on
                // the location of the cursor or selection
                this.UpdateEditModeFont();
            }
        }

        /// <summary>
        /// A change in the in-place editor marks the formula bar for verification, unless it came
        /// from copying formula-bar text. A change in the formula bar is patched into the in-place
        /// editor. Three analyzers compare the text against the last snapshot: the old text with
        /// the old selection, the new text with the new selection, and the new text with the old
        /// selection.
        /// </summary>
        private void OnEditorTextChanged(object sender, TextChangedEventArgs e)
        {
            var editor = e.OriginalSource as SpreadsheetCellEditorBase;

            if (this.Spreadsheet.IsInEditMode)
            {
                if (editor.EditorType == SpreadsheetCellEditorType.InPlaceEditor)
                {
                    // Set a dirty flag if this is not for something we are doing after a change on the formula bar.
                    // The formula bar value will be verified later.
                    if (!this._isUpdatingSheetCellEditor)
                        this.Spreadsheet.NeedsFormulaBarValueVerification = true;
                }
                else if (this._inplaceEditor != null)
                {
                    // Changes caused by UpdateFormulaText itself come back here; returning stops
                    // them from being copied into the in-place editor again.
                    if (_isUpdatingFormulaTextBox)
                    {
                        return;
                    }

                    bool oldValue = this._isUpdatingSheetCellEditor;

                    try
                    {
                        // Set before the in-place editor is patched, so its TextChanged does not
                        // set the verification flag for a change that came from the formula bar.
                        this._isUpdatingSheetCellEditor = true;

                        var edtDoc = this._inplaceEditor.Document;
                        var formatDoc = this._formulaBarEditor.Document;

                        string newFormatDocText = GetTextFromRange(new TextRange(formatDoc.ContentStart, formatDoc.ContentEnd));

                        TextAnalyzer oldFormatAnalyzer = new TextAnalyzer(this._lastFormulaText, this._lastSelectionStart, this._lastSelectionLength);

                        int formatSelectionStart = 0, formatSelectionLength = 0;
                        GetRtbSelectionOffsets(this._formulaBarEditor, ref formatSelectionStart, ref formatSelectionLength);

                        TextAnalyzer newFormatAnalyzer = new TextAnalyzer(newFormatDocText, formatSelectionStart, formatSelectionLength);
                        TextAnalyzer newTextAnalyzer = new TextAnalyzer(newFormatDocText, this._lastSelectionStart, this._lastSelectionLength);
                        // This branch and the next need the old selection to have been collapsed.
                        // Only the changed prefix or suffix is copied, over the matching old range
                        // of the in-place document.
                        if (oldFormatAnalyzer.SelectionLength == 0 && oldFormatAnalyzer.PrefixText != newTextAnalyzer.PrefixText)
                        {
                            // Text has been inserted/deleted at the start of the text
                            TextRange newPrefixText = this.GetTextRange(formatDoc, 0, newFormatAnalyzer.PrefixText.Length);
                            TextRange editPrefixText = this.GetTextRange(edtDoc, 0, oldFormatAnalyzer.PrefixText.Length);

                            this.UpdateInPlaceEditorTextAndFormatting(newPrefixText, editPrefixText);
                        }
                        else if (oldFormatAnalyzer.SelectionLength == 0 && oldFormatAnalyzer.SuffixText != newFormatAnalyzer.SuffixText)
                        {
                            // Text has been inserted/deleted at the end of the text
                            TextRange newSuffixText = this.GetTextRange(formatDoc, newFormatAnalyzer.SuffixOffset, newFormatAnalyzer.SuffixLength);
                            TextRange editSuffixText = this.GetTextRange(edtDoc, oldFormatAnalyzer.SuffixOffset, oldFormatAnalyzer.SuffixLength);

                            this.UpdateInPlaceEditorTextAndFormatting(newSuffixText, editSuffixText);
                        }
                        else
                        {
                            // Text has changed in the middle - but has the same suffix and prefix
                            TextAnalyzer newSelectedTextAnalyzer = TextAnalyzer.FromPrefixAndSuffixLength(
                                    newFormatDocText, oldFormatAnalyzer.PrefixLength, oldFormatAnalyzer.SuffixLength,
                                    newFormatAnalyzer.PrefixLength, newFormatAnalyzer.SuffixLength);

                            TextRange newSelectedText = this.GetTextRange(formatDoc, newSelectedTextAnalyzer.SelectionOffset, newSelectedTextAnalyzer.SelectionLength);
                            TextRange editSelectedText = this.GetTextRange(edtDoc, oldFormatAnalyzer.SelectionOffset, oldFormatAnalyzer.SelectionLength);

                            this.UpdateInPlaceEditorTextAndFormatting(newSelectedText, editSelectedText);
                        }

                        // Read only after the in-place editor was patched, so it becomes the
                        // baseline for the next formula-bar change.
                        this._lastFormulaText = GetTextFromRange(new TextRange(formatDoc.ContentStart, formatDoc.ContentEnd)); // get the text AFTER we have changed the editing cell
                    }
                    finally
                    {
                        _isUpdatingSheetCellEditor = oldValue;
                    }
                }
            }

            // Checked apart from edit mode, so the edit font is refreshed after any in-place text
            // change, loads outside edit mode included.
            if (sender == this._inplaceEditor)
            {
                // make sure the font size is up to date
                this.UpdateEditModeFont();
            }
        }

        /// <summary>
        /// Replaces the text of rangeOfTargetText in the in-place editor with the text of rangeOfSourceText and reapplies the font properties of the editor's selection.
        /// </summary>
        /// <param name="rangeOfSourceText">The range whose text is used.</param>
        /// <param name="rangeOfTargetText">Specifies what part of the editor should change in terms of text.</param>
        private void UpdateInPlaceEditorTextAndFormatting(TextRange rangeOfSourceText, TextRange rangeOfTargetText)
        {
            // Deal with BeginChange and make sure we call EndChange
            using (this._inplaceEditor.DeclareChangeBlock())
            {
                // Each font property is read from the current in-place selection before the
                // selection moves to the target range. After the text is replaced, a property is
                // reapplied only when the source and target values differ. The != compares object
                // references, so equal values boxed separately still count as different and are
                // reapplied.
                object sourceFontWeight = this._inplaceEditor.Selection.GetPropertyValue(TextElement.FontWeightProperty);
                object targetFontWeight = rangeOfTargetText.GetPropertyValue(TextElement.FontWeightProperty);

                object sourceFontStyle = this._inplaceEditor.Selection.GetPropertyValue(TextElement.FontStyleProperty);
                object targetFontStyle = rangeOfTargetText.GetPropertyValue(TextElement.FontStyleProperty);

                object sourceFontSize = this._inplaceEditor.Selection.GetPropertyValue(TextElement.FontSizeProperty);
                object targetFontSize = rangeOfTargetText.GetPropertyValue(TextElement.FontSizeProperty);

                object sourceFontStretch = this._inplaceEditor.Selection.GetPropertyValue(TextElement.FontStretchProperty);
                object targetFontStretch = rangeOfTargetText.GetPropertyValue(TextElement.FontStretchProperty);

                object sourceFontFamily = this._inplaceEditor.Selection.GetPropertyValue(TextElement.FontFamilyProperty);
                object targetFontFamily = rangeOfTargetText.GetPropertyValue(TextElement.FontFamilyProperty);

                // The ApplyPropertyValue calls below act on whatever range the selection covers
                // once its text has been replaced.
                this._inplaceEditor.Selection.Select(rangeOfTargetText.Start, rangeOfTargetText.End);
                this._inplaceEditor.Selection.Text = rangeOfSourceText.Text;

                if (sourceFontWeight != targetFontWeight)
                    this._inplaceEditor.Selection.ApplyPropertyValue(TextElement.FontWeightProperty, sourceFontWeight);

                if (sourceFontStyle != targetFontStyle)
                    this._inplaceEditor.Selection.ApplyPropertyValue(TextElement.FontStyleProperty, sourceFontStyle);

                if (sourceFontSize != targetFontSize)
                    this._inplaceEditor.Selection.ApplyPropertyValue(TextElement.FontSizeProperty, sourceFontSize);

                if (sourceFontStretch != targetFontStretch)
                    this._inplaceEditor.Selection.ApplyPropertyValue(TextElement.FontStretchProperty, sourceFontStretch);

                if (sourceFontFamily != targetFontFamily)
                    this._inplaceEditor.Selection.ApplyPropertyValue(TextElement.FontFamilyProperty, sourceFontFamily);
            }
        }

        /// <summary>
        /// The first run visited fixes one target style, which is then applied to every selected
        /// run. With superscript toggled: None and Subscript become Superscript, and Superscript
        /// becomes None. With subscript toggled: None and Superscript become Subscript, and
        /// Subscript becomes None. Each run whose style changes also has its height adjusted by
        /// AdjustFontHeight.
        /// </summary>
        private void ToggleSuperSubscript(bool isSuperscript, SpreadsheetCellEditorBase editor)
        {
            FontSuperscriptSubscriptStyle? superSubScript = null;

            this.ChangeEditorDocument(editor, run =>
            {
                if (superSubScript == null)
                {
                    var s = run.TextSettings.SuperSubScript ?? FontSuperscriptSubscriptStyle.None;

                    switch (s)
                    {
                        case FontSuperscriptSubscriptStyle.None:
                            superSubScript = isSuperscript ? FontSuperscriptSubscriptStyle.Superscript : FontSuperscriptSubscriptStyle.Subscript;
                            break;
                        case FontSuperscriptSubscriptStyle.Superscript:
                            superSubScript = isSuperscript ? FontSuperscriptSubscriptStyle.None : FontSuperscriptSubscriptStyle.Subscript;
                            break;
                        case FontSuperscriptSubscriptStyle.Subscript:
                            superSubScript = isSuperscript ? FontSuperscriptSubscriptStyle.Superscript : FontSuperscriptSubscriptStyle.None;
                            break;
                    }

                }

                var oldValue = run.TextSettings.SuperSubScript;
                if (oldValue != superSubScript)
                {
                    run.TextSettings.SuperSubScript = superSubScript;

                    run.TextSettings.Height = AdjustFontHeight(run.TextSettings.Height, oldValue, superSubScript);
                }
            });
        }

        /// <summary>
        /// A missing height, or no style change, returns the input as it is. Going from None
        /// multiplies by 0.66 and going to None divides by it, so 12 becomes 7.92 and back again. A
        /// direct superscript to subscript switch keeps the height.
        /// </summary>
        internal static double? AdjustFontHeight(double? pixelHeight, FontSuperscriptSubscriptStyle? oldStyle, FontSuperscriptSubscriptStyle? newStyle)
        {
            // When you go from sub/super to not or vice-versa, we need to adjust the font height, however
            // we should only adjust it if the height value was present on the text.
            if (pixelHeight != null && oldStyle != newStyle)
            {
                if (oldStyle == FontSuperscriptSubscriptStyle.None)
                    pixelHeight = pixelHeight * 0.66;
                else if (newStyle == FontSuperscriptSubscriptStyle.None)
                    pixelHeight = pixelHeight / 0.66;
            }

            return pixelHeight;
        }

        private void ToggleTextDecorations(SpreadsheetCommandType command, SpreadsheetCellEditorBase editor)
        {
            // UnsetValue means the selection mixes different decorations; otherwise the value is
            // the one decoration collection shared by the whole selection, or null for none.
            var textDecorationObject = editor.Selection.GetPropertyValue(Paragraph.TextDecorationsProperty);

            // when the selection contains mixed decorations we need to manipulate the selected runs individually
            if (textDecorationObject == DependencyProperty.UnsetValue)
            {
                // In the mixed case the first selected run fixes the new value for all runs:
                // strikethrough flips from that run's setting, with unset counting as off.
                if (command == SpreadsheetCommandType.ToggleStrikeThrough)
                {
                    bool? strikeThrough = null;
                    this.ChangeEditorDocument(editor, run =>
                    {
                        if (strikeThrough == null)
                            strikeThrough = !(run.TextSettings.StrikeThrough ?? false);

                        run.TextSettings.StrikeThrough = strikeThrough;
                    });
                }
                else
                {
                    FontUnderlineStyle? underlineStyle = null;
                    this.ChangeEditorDocument(editor, run =>
                    {
                        if (underlineStyle == null)
                        {
                            underlineStyle = run.TextSettings.UnderlineStyle ?? FontUnderlineStyle.None;

                            if (command == SpreadsheetCommandType.ToggleDoubleUnderline)
                            {
                                // The new underline style comes from the first run's style, unset
                                // counting as None, and every later run gets that same style.
                                underlineStyle = SpreadsheetUtilities.ToggleDouble(underlineStyle.Value, this.Spreadsheet.ShouldUseAccountUnderlineForActiveCell());
                            }
                            else
                            {
                                underlineStyle = SpreadsheetUtilities.ToggleSingle(underlineStyle.Value, this.Spreadsheet.ShouldUseAccountUnderlineForActiveCell());
                            }
                        }

                        run.TextSettings.UnderlineStyle = underlineStyle;
                    });
                }
            }
            else
            {
                // A null value counts as no decorations, so toggling from plain text turns the
                // chosen decoration on.
                TextDecorationCollection tdc = textDecorationObject == null ? new TextDecorationCollection() : (TextDecorationCollection)textDecorationObject;

                bool? strikeThrough;
                FontUnderlineStyle? underlineStyle;

                // The collection is split into a strikethrough flag and an underline style; only
                // the one matching the command is toggled and the other is kept.
                SpreadsheetUtilities.GetTextDecorationInfo(tdc, out strikeThrough, out underlineStyle);

                switch (command)
                {
                    case SpreadsheetCommandType.ToggleStrikeThrough:
                        strikeThrough = !(strikeThrough ?? false);
                        break;
                    case SpreadsheetCommandType.ToggleUnderline:
                        underlineStyle = SpreadsheetUtilities.ToggleSingle(underlineStyle ?? FontUnderlineStyle.None, this.Spreadsheet.ShouldUseAccountUnderlineForActiveCell());
                        break;
                    case SpreadsheetCommandType.ToggleDoubleUnderline:
                        underlineStyle = SpreadsheetUtilities.ToggleDouble(underlineStyle ?? FontUnderlineStyle.None, this.Spreadsheet.ShouldUseAccountUnderlineForActiveCell());
                        break;
                }

                // The rebuilt collection is applied to the whole selection in one call through the
                // editor's own selection, unlike the mixed case, which rebuilds the document.
                tdc = WpfTextUtilities.CreateEditTextDecorations(strikeThrough.Value, underlineStyle.Value);
                editor.Selection.ApplyPropertyValue(Paragraph.TextDecorationsProperty, tdc);
            }
        }   

        #endregion //Private
    }
}
