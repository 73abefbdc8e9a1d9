/*
 * Singleton for the whole process that holds the correction window's editor control; Initialize
 * replaces it and nothing here clears it, so Control stays null until the first call.
 */
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Controls;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.Managers
{
    /// <summary>
    /// Keeps the text editor of the open correction window.
    /// </summary>
    public class TextManager
    {
        private static readonly TextManager _instance = new TextManager();

        public static TextManager I
        {
            get { return _instance; }
        }

        public CorrectionControl Control { get; private set; }

        public void Initialize(CorrectionControl control)
        {
            Control = control;
        }
    }
}
