namespace Zentevik.GALNENIA.SpeechExec.DPM.Enums
{
    /// <summary>
    /// The kind of portable recorder the user works with.
    /// </summary>
    public enum enDpmDeviceType
    {
        Unknown = 0,
        DPM3 = 1,
    }
}
