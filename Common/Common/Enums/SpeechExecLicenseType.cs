namespace Zentevik.GALNENIA.SpeechExec.Common.Enums
{
    /// <summary>
    /// How the program is licensed; the logon type and the stored licensing mode hold it by name.
    /// </summary>
    public enum SpeechExecLicenseType
    {
        None,
        UseSerialNumberAndPassword,
        UseSmartCard,
        TrialLicense,
        Enterprise,
        SpeechLive,
        SpeechProfile
    }
}
