namespace Zentevik.GALNENIA.SpeechExec.DPM.Enums
{
    /// <summary>
    /// Where dictations downloaded from a portable recorder are put.
    /// </summary>
    public enum DpmDownloadTargetLocationSettingType
    {
        LocalNetwork = 0,
    }
}
