using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.ViewModels;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.Helpers
{
    /// <summary>
    /// Lets the SpeechMike drive the correction window while it is open: the window's view
    /// model, the hotkeys and the dictation it plays.
    /// </summary>
    public class CorrectionSpeechMikeHelper
    {
        private static readonly CorrectionSpeechMikeHelper _instance = new CorrectionSpeechMikeHelper();

        public static CorrectionSpeechMikeHelper I
        {
            get { return _instance; }
        }

        /// <summary>The window driven now; null while none is.</summary>
        public CorrectionVM ViewModel { get; private set; }

        public object Hotkeys { get; private set; }

        public object Dictation { get; private set; }

        public void Initialize(CorrectionVM viewModel, object hotkeys, object dictation)
        {
            ViewModel = viewModel;
            Hotkeys = hotkeys;
            Dictation = dictation;
        }

        public void Deinitialize()
        {
            ViewModel = null;
            Hotkeys = null;
            Dictation = null;
        }
    }
}
