using Zentevik.GALNENIA.SpeechExec.Recorder.Core;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The player/recorder working on a dictation: whether it runs as the simple player, whether
    /// the dictation is DSS encrypted, and its special instruction.
    /// </summary>
    internal class SpeechExecDictation
    {
        internal bool SimplePlayer { get; set; }

        internal bool IsDSSEncrypted { get; set; }

        internal ISpecialInstruction SpecialInstruction { get; set; }
    }
}
