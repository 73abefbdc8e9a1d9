namespace Zentevik.GALNENIA.SpeechExec.Common.Audio
{
    /// <summary>
    /// How a dictation was recorded (kept in its "RecordedWith" property): by the recorder in real
    /// time, or with speech recognition.
    /// </summary>
    public static class RecordingSource
    {
        public const string REALTIME = "REALTIME";
        public const string SR = "SR";
    }
}
