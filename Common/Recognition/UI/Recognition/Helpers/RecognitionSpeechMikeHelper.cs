using Zentevik.GALNENIA.SpeechExec.Recognition.UI.ViewModel;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Recognition.Helpers
{
    /// <summary>
    /// Lets the SpeechMike drive the online recognition window while it is open: the window's view
    /// model, the hotkeys and the dictation it records into, and how the SpeechMike records.
    /// </summary>
    public class RecognitionSpeechMikeHelper
    {
        private static readonly RecognitionSpeechMikeHelper _instance = new RecognitionSpeechMikeHelper();

        public static RecognitionSpeechMikeHelper I
        {
            get { return _instance; }
        }

        public bool IsPushToTalk { get; set; }

        public bool IsRecordStandbyEnabled { get; set; }

        public bool SpeechMikePremium_AutoStopAfterPutOnDesk { get; set; }

        /// <summary>The window driven now; null while none is.</summary>
        public OnlineViewModel ViewModel { get; private set; }

        public object Hotkeys { get; private set; }

        public object DragonCommandBindings { get; private set; }

        public object Dictation { get; private set; }

        public void Initialize(OnlineViewModel viewModel, object hotkeys, object dragonCommandBindings, object dictation)
        {
            ViewModel = viewModel;
            Hotkeys = hotkeys;
            DragonCommandBindings = dragonCommandBindings;
            Dictation = dictation;
        }

        public void Deinitialize()
        {
            ViewModel = null;
            Hotkeys = null;
            DragonCommandBindings = null;
            Dictation = null;
        }
    }
}
