namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The page the general settings dialog opens on.
    /// </summary>
    internal enum enGeneralSettingsNode
    {
        Default = 0,
        Filters,
        SoundsAndAudioDevices,
        DPMAdvSettings,
        SpeechAirDownload,
        SR,
        SR_Troubleshooting,
        Dragon,
        SpeechLiveSR,
        Folders,
    }
}
