namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>An entry of the error list: the item (a file) and what went wrong with it.</summary>
    internal class LogItem
    {
        internal string ItemName { get; set; }

        internal string Description { get; set; }

        /// <summary>The detailed text shown on request ("" when there is none).</summary>
        internal string FullDescription { get; set; } = "";

        /// <summary>The item's key in the list: its name.</summary>
        internal string ItemKey
        {
            get { return ItemName; }
        }
    }
}
