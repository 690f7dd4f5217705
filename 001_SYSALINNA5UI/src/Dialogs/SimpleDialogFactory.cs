namespace SYSALIN.NA5.UI
{
    public static class SimpleDialogFactory
    {
        /// <summary>The rename dialog, captioned for a new name.</summary>
        public static ChangeTextDialog CreateChangeTextDialog(ChangeTextVM changeTextVM)
        {
            return new ChangeTextDialog(changeTextVM) { Title = "Rename" };
        }
    }
}
