namespace Zentevik.GALNENIA.SpeechExec.Common.Enums
{
    /// <summary>
    /// The page the portable recorder settings open on.
    /// </summary>
    public enum DPMAdvancedSettingsPage
    {
        None = 0,
        DictateDownloadSettingsPage = 1,
    }
}
