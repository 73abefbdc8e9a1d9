using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Interfaces;

namespace Zentevik.GALNENIA.SpeechExec.SR.SMPlugIn
{
    /// <summary>
    /// The SpeechMagic recognition engine plug-in.
    /// </summary>
    public class SMRecognizer : RecognizerEngineBase
    {
        public SMRecognizer(int windowHandle)
            : base(windowHandle)
        {
        }
    }
}
