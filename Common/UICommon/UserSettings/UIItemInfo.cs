namespace Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings
{
    /// <summary>
    /// The stored state of a UI item (pane, toolbar, status bar...).
    /// </summary>
    public class UIItemInfo
    {
        public UIItemInfo(string id, bool visible)
        {
            ID = id;
            Visible = visible;
        }

        public string ID { get; }

        public bool Visible { get; }
    }
}
