namespace Infragistics.Controls.Editors
{
    using System;

    /// <summary>An enumeration of commands that are relevant to the XamRichTextEditor. </summary>
    public enum RichTextEditorCommandType
    {
        /// <summary> Removes selected content and places it on the clipboard.</summary>
        Cut,
        /// <summary>Copies selected content to the clipboard.</summary>
        Copy,
        /// <summary>Inserts content from the clipboard at the insertion point.</summary>
        Paste,
        /// <summary>Undo the last change.</summary>
        Undo,
        /// <summary>Redoes the last undo operation.</summary>
        Redo,
        /// <summary>Splits the view into another editing area. Applies to XamRichTextEditor.EditAreaSplittingMode of SplitEditArea.</summary>
        SplitEditArea,
        /// <summary>Removes the split editing area, returning the view to the original editing area. Applies to XamRichTextEditor.EditAreaSplittingMode of SplitEditArea.</summary>
        RemoveSplitFromEditArea,
        /// <summary>Enables editing area splitting. See XamRichTextEditor.EditAreaSplittingMode.</summary>
        AllowEditAreaSplitting,
        /// <summary>Disables editing area splitting. See XamRichTextEditor.EditAreaSplittingMode.</summary>
        DoNotAllowEditAreaSplitting,
        /// <summary>Displays all the currently hidden symbols in the document if they should be displayed. See XamRichTextEditor.HiddenSymbolDisplayMode.</summary>
        DisplayHiddenSymbols,
        /// <summary>Hides all currently displayed symbols in the document if they should be hidden. See XamRichTextEditor.HiddenSymbolDisplayMode.</summary>
        HideHiddenSymbols,
        /// <summary>Grows the font size of the selected text, or if no text is selected, grows the font size of the selected content item. See the XamRichTextEditor.GrowFont(XamRichTextEditor.ContentItem) method.</summary>
        GrowFont,
        /// <summary>Shrinks the font size of the selected text, or if no text is selected, shrinks the font size of the selected content item. See the XamRichTextEditor.ShrinkFont(XamRichTextEditor.ContentItem) method.</summary>
        ShrinkFont,
        ///<summary>Increases the indent level of the paragraph(s) that intersect the selection by the amount specifed in the XamRichTextEditor.ParagraphIndentIncrements property. </summary>
        IncreaseIndentLevel,
        /// <summary>Decreases the indent level of the paragraph(s) that intersect the selection by the amount specifed in the XamRichTextEditor.ParagraphIndentIncrements property. </summary>
        DecreaseIndentLevel,
        /// <summary>Applies the bold attribute to the selected text. </summary>
        ApplyBoldFormatting,
        /// <summary>Removes the bold attribute from the selected text. </summary>
        RemoveBoldFormatting,
        /// <summary>Toggles the bold attribute on the selected text. </summary>
        ToggleBoldFormatting,
        /// <summary>Applies the italic attribute to the selected text. </summary>
        ApplyItalicFormatting,
        /// <summary>Removes the italic attribute from the selected text. </summary>
        RemoveItalicFormatting,
        /// <summary>Toggles the italic attribute on the selected text. </summary>
        ToggleItalicFormatting,
        /// <summary>Applies the strikethrough attribute to the selected text using XamRichTextEditor.TextStrikethrough.Single. </summary>
        ApplySingleStrikethroughFormatting,
        /// <summary>Applies the strikethrough attribute to the selected text using XamRichTextEditor.TextStrikethrough.Double. </summary>
        ApplyDoubleStrikethroughFormatting,
        /// <summary>Removes the strikethrough attribute from the selected text. </summary>
        RemoveStrikethroughFormatting,
        /// <summary>Removes the XamRichTextEditor.TextStrikethrough.Single attribute from the selected text.</summary>
        RemoveSingleStrikethroughFormatting,
        /// <summary>Removes the XamRichTextEditor.TextStrikethrough.Double attribute from the selected text.</summary>
        RemoveDoubleStrikethroughFormatting,
        /// <summary>Toggles the XamRichTextEditor.TextStrikethrough.Single attribute on the selected text. </summary>
        ToggleSingleStrikethroughFormatting,
        /// <summary>Toggles the XamRichTextEditor.TextStrikethrough.Double attribute on the selected text. </summary>
        ToggleDoubleStrikethroughFormatting,
        /// <summary>Toggles the single underline formatting attribute to the selected text. </summary>
        ToggleSingleUnderlineFormatting,
        /// <summary>Turns on left alignment for the paragraphs that intersect the selection. </summary>
        AlignParagraphContentLeft,
        /// <summary>Turns on right alignment for the paragraphs that intersect the selection.</summary>
        AlignParagraphContentRight,
        /// <summary>Turns on center alignment for the paragraphs that intersect the selection.</summary>
        AlignParagraphContentCenter,
        /// <summary>Turns on fully justified alignment for the paragraphs that intersect the selection.</summary>
        AlignParagraphContentJustified,
        /// <summary>Selects all the content in the document.</summary>
        SelectAll,
        /// <summary>Deletes the selection and moves the remaining text into the deleted region.</summary>
        Delete,
        /// <summary>Deletes the next word and moves the remaining text into the deleted region.</summary>
        DeleteNextWord,
        /// <summary>Deletes the previous word and moves the remaining text into the deleted region.</summary>
        DeletePreviousWord,
        /// <summary>Shows the RichTextEditor context menu. </summary>
        ContextMenu,
        /// <summary>Moves the caret down to the corresponding position in the next line.</summary>
        MoveDown,
        /// <summary>Moves the caret up to the corresponding position in the previous line.</summary>
        MoveUp,
        /// <summary>Moves the caret down to the corresponding position on the next page.</summary>
        MoveDownByPage,
        /// <summary>Moves the caret up to the corresponding position on the previous page.</summary>
        MoveUpByPage,
        /// <summary>Moves the caret to the next position in the reverse text stream.</summary>
        MoveToPreviousCharacter,
        /// <summary>Moves the caret to the next position in the text stream. </summary>
        MoveToNextCharacter,
        /// <summary>Moves the caret to the next position in the reverse text stream at word intervals.</summary>
        MoveToPreviousWord,
        /// <summary>Moves the caret to the next position in the text stream at word intervals.</summary>
        MoveToNextWord,
        /// <summary>Moves the caret to the beginning of the document.</summary>
        MoveToStartOfDocument,
        /// <summary>Moves the caret to the end of the document.</summary>
        MoveToEndOfDocument,
        /// <summary>Moves the caret to the beginning of the current line.</summary>
        MoveToStartOfLine,
        /// <summary>Moves the caret to the end of the current line.</summary>
        MoveToEndOfLine,
        /// <summary>Extends selection map from current location to the corresponding position in the next line.</summary>
        SelectDown,
        /// <summary>Extends selection map from current location to the corresponding position in the previous line.</summary>
        SelectUp,
        /// <summary>Extends selection map from current location to the corresponding position on the next page.</summary>
        SelectDownByPage,
        /// <summary>Extends selection map from current location to the corresponding position on the previous page.</summary>
        SelectUpByPage,
        /// <summary>Extends selection map from current location to the next position in the reverse text stream.</summary>
        SelectPreviousCharacter,
        /// <summary>Extends selection map from current location to the next position in the text stream. </summary>
        SelectNextCharacter,
        /// <summary>Extends selection map from current location to the next word (in reverse text stream).</summary>
        SelectPreviousWord,
        /// <summary>Extends selection map from current location to the next word.</summary>
        SelectNextWord,
        /// <summary>Extends selection map from current location to the beginning of the document.</summary>
        SelectToStartOfDocument,
        /// <summary>Extends selection map from current location to the end of the document.</summary>
        SelectToEndOfDocument,
        /// <summary>Extends selection map from current location to the beginning of the current line.</summary>
        SelectToStartOfLine,
        /// <summary>Extends selection map from current location to the end of the current line.</summary>
        SelectToEndOfLine
    }
}
