using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.ToolbarTools;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>Asks the window for the checked state of a state button before it is shown.</summary>
    internal class RequestStateButtonCheckedStateEventArgs
    {
        internal RequestStateButtonCheckedStateEventArgs(string toolKey, bool currentChecked)
        {
            ToolKey = toolKey;
            NewChecked = currentChecked;
        }

        internal string ToolKey { get; private set; }
        internal bool NewChecked { get; set; }
    }

    /// <summary>Asks the active grid for the entries of the sort menu.</summary>
    internal class RequestSortMenuItemsEventArgs
    {
        internal SortedColumnStateButtonTool[] Items { get; set; }
        internal int LastSortedToolPos { get; set; } = -1;
    }

    internal delegate void DelRequestStateButtonCheckedState(RequestStateButtonCheckedStateEventArgs e);
    internal delegate void DelRequestSortMenuItems(RequestSortMenuItemsEventArgs e);
}
