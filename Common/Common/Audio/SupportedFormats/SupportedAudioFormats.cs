namespace Zentevik.GALNENIA.SpeechExec.Common.Audio.SupportedFormats
{
    /// <summary>
    /// The formats the recorder writes: the compressed dictation formats in standard play (12 kHz)
    /// and quality play (16 kHz), and plain 16 kHz 16 bit mono PCM.
    /// </summary>
    public static class SupportedAudioFormats
    {
        private const ushort WAVE_FORMAT_PCM = 1;

        /// <summary>
        /// The codec's tag of its compressed dictation format.
        /// </summary>
        public const ushort DICTATION_FORMAT_TAG = 0x1000;

        public static readonly SupportedAudioFormat STANDARDPLAY = new SupportedAudioFormat(DICTATION_FORMAT_TAG, 12000, 0, 1, 1750);

        public static readonly SupportedAudioFormat QUALITYPLAY = new SupportedAudioFormat(DICTATION_FORMAT_TAG, 16000, 0, 1, 3500);

        public static readonly SupportedAudioFormat PCM16Bit16kHzMono = new SupportedAudioFormat(WAVE_FORMAT_PCM, 16000, 16, 2, 32000);

        public static bool isQualityPlay(Shared.WAVEFORMATEX format)
        {
            return format.wFormatTag == QUALITYPLAY.WaveFormatEx.wFormatTag && format.nSamplesPerSec == QUALITYPLAY.SamplesPerSec;
        }
    }
}
