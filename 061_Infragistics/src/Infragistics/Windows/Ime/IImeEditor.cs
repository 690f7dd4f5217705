using System;
using System.Windows;


namespace Infragistics.Windows.Ime
{
    /// <summary>
    /// Controls can implement this interface to act as IME editors for the EditorIMEHelper.
    /// </summary>
    internal interface IImeEditor
    {
        FrameworkElement EditorElement { get; }

        /// <summary>
        /// Decides whether the IME hook is installed by hand or when keyboard focus arrives.
        /// </summary>
        ImeMessageHookMode ImeMessageHookMode { get; }

        /// <summary>
        /// Where the IME should place its composition window.
        /// </summary>
        Rect PreferredCompositionWindowRect { get; }

        /// <summary>
        /// Per-editor state kept by the IME helper.
        /// </summary>
        ImeEditorHelperState ImeEditorHelperState { get; }

        /// <summary>
        /// Returns the current selection length
        /// </summary>
        int SelectionLength { get; }

        /// <summary>
        /// Returns the current selection start
        /// </summary>
        int SelectionStart { get; }

        /// <summary>
        /// Returns the current selection end
        /// </summary>
        int SelectionEnd { get; }

        /// <summary>
        /// Returns a string that can be used for debugging purposes
        /// </summary>
        string DebugId { get; }

        /// <summary>
        /// Return the rect in screen coordinates that specifies the area that the candidate
        /// window should not obscure
        /// </summary>
        /// <param name="compositionStartOffset"></param>
        /// <param name="compositionEndOffset"></param>
        /// <returns></returns>
        Rect GetCandidateWindowExclusionRect(int compositionStartOffset, int compositionEndOffset);

        /// <summary>
        /// Sets the current selection
        /// </summary>
        /// <param name="start"></param>
        /// <param name="length"></param>
        Tuple<int, int> SetSelection(int start, int length);

        /// <summary>
        /// Deletes the range specified
        /// </summary>
        /// <param name="start"></param>
        /// <param name="length"></param>
        void DeleteRange(int start, int length);

        /// <summary>
        /// Inserts the specifed text at the given offset. If advanceCaret is true the
        /// caret will be advanced past the inserted text.
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="text"></param>
        /// <param name="advanceCaret"></param>
        void InsertText(int offset, string text, bool advanceCaret, ImeClauseAdornmentStyle adornmentStyle);

        /// <summary>
        /// Called so the caret stays in view while text is being composed.
        /// </summary>
        void EnsureCaretIsVisible();

        /// <summary>
        /// Brackets a composition; the ending call reports whether the composed text was discarded
        /// rather than committed.
        /// </summary>
        void OnCompositionStarting();

        void OnCompositionEnding(bool compositionDiscarded);
    }
}
