/*
 * Describes one mono recording format as a WAVEFORMATEX built from the given tag, sample rate,
 * sample size, block size and byte rate. SamplesPerSec reads the rate back from it.
 */
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.Common.Audio.SupportedFormats
{
    /// <summary>
    /// An audio format the recorder can write.
    /// </summary>
    public class SupportedAudioFormat
    {
        public SupportedAudioFormat(ushort formatTag, uint samplesPerSec, ushort bitsPerSample, ushort blockAlign, uint avgBytesPerSec)
        {
            // The channel count is fixed at 1, so every format built here is mono.
            WaveFormatEx = new WAVEFORMATEX
            {
                wFormatTag = formatTag,
                nChannels = 1,
                nSamplesPerSec = samplesPerSec,
                wBitsPerSample = bitsPerSample,
                nBlockAlign = blockAlign,
                nAvgBytesPerSec = avgBytesPerSec,
            };
        }

        public WAVEFORMATEX WaveFormatEx { get; }

        public uint SamplesPerSec
        {
            get { return WaveFormatEx.nSamplesPerSec; }
        }
    }
}
