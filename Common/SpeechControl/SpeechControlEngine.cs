namespace Zentevik.GALNENIA.SpeechExec.SpeechControl
{
    /// <summary>
    /// Voice control of the Worklist: runs between Initialize and Shutdown, on the audio of the
    /// recognizer, listening while the push-to-talk button is held when that is enabled.
    /// </summary>
    public class SpeechControlEngine
    {
        public static SpeechControlEngine Instance { get; } = new SpeechControlEngine();

        public bool IsInitialized { get; private set; }

        public bool IsPushToTalkEnabled { get; set; }

        /// <summary>
        /// The recognizer's audio source that voice control listens to.
        /// </summary>
        public object SmAudio { get; set; }

        public void Initialize()
        {
            IsInitialized = true;
        }

        public void Shutdown()
        {
            IsInitialized = false;
        }
    }
}
