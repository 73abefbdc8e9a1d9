namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    /// <summary>
    /// How many people speak in a dictation sent to the transcription service.
    /// </summary>
    public enum NumberOfSpeakers
    {
        One = 1,
        Two = 2,
        Three = 3,
        FourToFive = 4,
        SixAndMore = 5
    }
}
