namespace Zentevik.GALNENIA.SpeechExec.DPM.Enums
{
    /// <summary>
    /// The model of the connected SpeechAir recorder.
    /// </summary>
    public enum SpeechAirDeviceType
    {
        Unknown = 0,
        SpeechAir = 1,
    }
}
