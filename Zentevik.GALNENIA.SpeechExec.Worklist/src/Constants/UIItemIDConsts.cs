namespace Zentevik.GALNENIA.SpeechExec.Worklist.Constants
{
    /// <summary>
    /// Constants
    /// if Config type specific item ID need to set, use this Consts to pass Item ID to base class
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    sealed class UIItemIDConsts
    {
        #region constants
        //Folder TreeView Item ID
        internal const string FolderTreeID = "FT";

        // Device TreeView Item ID
        internal const string DevicesTreeID = "DEVT";

        //GridLineDisplay Item ID
        internal const string GridLinesID = "GLS";

        //Toolbar Item ID
        internal const string ToolbarID = "TB";

        //Statusbar Item ID
        internal const string StatusBarID = "SB";
        // Filter Panel Item ID
        internal const string FilterPanelID = "FP";

        // Recognition Panel Item ID
        internal const string RecoPanelID = "RP";

        //Waiting list control Item ID
        internal const string WaitingListID = "WL";
        #endregion

        // Private constructor for prohibiting object instantiation
        private UIItemIDConsts()
        {

        }
    }
}
