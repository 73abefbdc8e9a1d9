namespace Zentevik.GALNENIA.SpeechExec.Core.Dictation
{
    /// <summary>
    /// A dictation of the core layer (the Worklist names it by an alias only).
    /// </summary>
    public class Dictation
    {
    }
}
