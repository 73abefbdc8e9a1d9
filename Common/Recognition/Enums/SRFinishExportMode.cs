namespace Zentevik.GALNENIA.SpeechExec.Recognition.Enums
{
    /// <summary>
    /// What is done with the text when an online recognition or a correction is finished. The
    /// online recognition and the correction code name the same choices differently: each pair
    /// of names shares one stored value.
    /// </summary>
    public enum SRFinishExportMode
    {
        DoNotAutomaticallyExport = 0,
        AskEveryTime = 0,
        RtfFile = 1,
        ExportRTF = 1,
        WordFile = 2,
        ExportTXT = 3,
    }
}
