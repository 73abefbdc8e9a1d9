using Zentevik.GALNENIA.SpeechExec.Common.Audio.SupportedFormats;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.Common.Audio
{
    public static class AudioFormatHelper
    {
        /// <summary>
        /// The file extension a recording in the format gets: "DSS" for the compressed dictation
        /// format, else "WAV".
        /// </summary>
        public static string getFileExtensionByAudioFormat(WAVEFORMATEX format)
        {
            return format.wFormatTag == SupportedAudioFormats.DICTATION_FORMAT_TAG ? "DSS" : "WAV";
        }
    }
}
