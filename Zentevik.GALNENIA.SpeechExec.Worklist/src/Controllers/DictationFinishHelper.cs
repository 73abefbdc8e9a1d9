using System.Collections.Generic;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The choices the finish dialog offers the author or typist.
    /// </summary>
    internal static class DictationFinishHelper
    {
        /// <summary>
        /// Finish (send later) and the destinations that are available: offline recognition, and
        /// for authors the transcription service and voice recognition. No dialog (an empty list)
        /// when finishing has no other destination, or when the user chose to be asked no more
        /// (the stored default is one of the choices).
        /// </summary>
        internal static FinishOption[] GetAvailableFinishOptions(bool isAuthor, bool showSendForOfflineSR, bool showSendForTranscription, bool showSendToVoiceRecognition, int defaultFinishOption)
        {
            Trace.LogEnter("DictationFinishHelper", "GetAvailableFinishOptions", "{0}, {1}, {2}, {3}, {4}", isAuthor, showSendForOfflineSR, showSendForTranscription, showSendToVoiceRecognition, defaultFinishOption);
            List<FinishOption> options = new List<FinishOption>();
            options.Add(new FinishOption { Title = WLStrings.FINISH_OPTION_SEND_LATER, OptionId = (int)DictFinishOption.SendLater });
            if (showSendForOfflineSR)
            {
                options.Add(new FinishOption { Title = WLStrings.FINISH_OPTION_OFFLINE_SR, OptionId = (int)DictFinishOption.SendToOfflineVoiceRecognition });
            }
            if (isAuthor && showSendForTranscription)
            {
                options.Add(new FinishOption { Title = WLStrings.FINISH_OPTION_TRANSCRIPTION, OptionId = (int)DictFinishOption.SendForTranscriptionAndOfflineVoiceRecognition });
            }
            if (isAuthor && showSendToVoiceRecognition)
            {
                options.Add(new FinishOption { Title = WLStrings.FINISH_OPTION_VOICE_RECOGNITION, OptionId = (int)DictFinishOption.SendForTranscriptionAndVoiceRecognition });
            }
            if (options.Count == 1 || options.Any(o => o.OptionId == defaultFinishOption))
            {
                return new FinishOption[0];
            }
            return options.ToArray();
        }
    }
}
