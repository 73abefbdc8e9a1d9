namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    /// <summary>
    /// The state in which the recorder starts a new dictation: stopped, or recording paused.
    /// </summary>
    public enum enNewDictRecordingState
    {
        STOP = 0,
        RECORD_PAUSE = 1,
    }
}
