namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.Managers
{
    /// <summary>
    /// Plays the audio of the open correction window; keeps whether the played words are highlighted.
    /// </summary>
    public class PlayManager
    {
        private static readonly PlayManager _instance = new PlayManager();

        public static PlayManager I
        {
            get { return _instance; }
        }

        public bool CorrectionEnableHighlight { get; set; }
    }
}
