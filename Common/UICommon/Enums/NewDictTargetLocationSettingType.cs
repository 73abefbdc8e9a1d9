namespace Zentevik.GALNENIA.SpeechExec.UICommon.Enums
{
    /// <summary>
    /// Where a new dictation goes when the cloud is on (user setting Dict_NewDictTargetLocation).
    /// The numbers of CopyToSpeechDrive and LocalNetwork are those of the Worklist's
    /// NewDictTargetLocationUIType (SpeechDrive, LocalNetwork): the ask dialog stores its choice.
    /// </summary>
    public enum NewDictTargetLocationSettingType
    {
        CopyToSpeechDrive = 0,
        LocalNetwork = 1,
        Ask = 2,
        None = 3
    }
}
