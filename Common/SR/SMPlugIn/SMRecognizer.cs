using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Interfaces;

namespace Zentevik.GALNENIA.SpeechExec.SR.SMPlugIn
{
    /// <summary>
    /// The SM recognition engine plug-in.
    /// </summary>
    public class SMRecognizer : RecognizerEngineBase
    {
        public SMRecognizer(int windowHandle)
            : base(windowHandle)
        {
        }

        /// <summary>
        /// The only engine on this machine is the desktop engine (DragonRecognizer); no
        /// SM engine is installed.
        /// </summary>
        public static bool IsAvailable()
        {
            return false;
        }
    }
}
