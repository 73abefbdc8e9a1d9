namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The kind of dictation a workflow step works on: plain audio or with speech recognition.
    /// </summary>
    internal enum enDictationType
    {
        Normal = 0,
        SpeechRecognition = 1,
    }
}
