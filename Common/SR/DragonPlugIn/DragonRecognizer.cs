using SpeechRecognitionEngine;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Interfaces;

namespace Zentevik.GALNENIA.SpeechExec.SR.DragonPlugIn
{
    /// <summary>
    /// The Dragon recognition engine plug-in.
    /// </summary>
    public class DragonRecognizer : RecognizerEngineBase
    {
        public DragonRecognizer(int windowHandle)
            : base(windowHandle)
        {
        }

        /// <summary>The engine answers.</summary>
        public static bool IsAvailable()
        {
            return RecognitionEngine.Instance.Ping();
        }

        /// <summary>
        /// Called again when the host reuses the engine. The engine stand-in raises no events of
        /// its own, so there is nothing to register with it.
        /// </summary>
        public void RegisterEventHandlers()
        {
        }
    }
}
