/*
 * Whether IME message hooking is manual or automatic on keyboard focus.
 */
namespace Infragistics.Windows.Ime
{
    internal enum ImeMessageHookMode
    {
        ImeMessageHookModeManual,
        ImeMessageHookModeAutomaticOnKeyboardFocus
    }
}
