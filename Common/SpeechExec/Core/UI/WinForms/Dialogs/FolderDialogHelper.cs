namespace SpeechExec.Core.UI.WinForms.Dialogs
{
    /// <summary>Creates the program's folder choice dialogs.</summary>
    public static class FolderDialogHelper
    {
        /// <summary>A folder dialog starting at <paramref name="curSelect"/> (if any) with the given description.</summary>
        public static FolderSelectDialog getFolderBrowserdialog(string curSelect, string description)
        {
            FolderSelectDialog dialog = new FolderSelectDialog { Description = description };
            if (!string.IsNullOrEmpty(curSelect)) dialog.SelectedPath = curSelect;
            return dialog;
        }
    }
}
