using System;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The choices the finish dialog offers the author or typist (jobs W7/W8).
    /// </summary>
    internal static class DictationFinishHelper
    {
        internal static FinishOption[] GetAvailableFinishOptions(bool isAuthor, bool showSendForOfflineSR, bool showSendForTranscription, bool showSendToVoiceRecognition, int defaultFinishOption) { throw new NotImplementedException(); }
    }
}
