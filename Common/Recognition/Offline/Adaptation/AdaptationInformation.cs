using Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation
{
    /// <summary>
    /// A dictation waiting in the adaptation folder and the adaptations it asks for.
    /// </summary>
    public sealed class AdaptationInformation
    {
        public AdaptationInformation(string fileName, AdaptationMode adaptationMode)
        {
            FileName = fileName;
            AdaptationMode = adaptationMode;
        }

        public string FileName { get; private set; }

        public AdaptationMode AdaptationMode { get; private set; }
    }

    /// <summary>
    /// The parameter of a folder refresh that runs behind a progress window.
    /// </summary>
    public sealed class RefreshAdaptationDictationsThreadParam
    {
        public UICommon.Forms.ProgressForms.FrmBeginEndCallbackBase ProgressForm { get; set; }
    }
}
