using AudioCodec;

namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    /// <summary>
    /// The audio format and length of a dictation's audio file, read through the codec.
    /// </summary>
    public class DictationFileAudioInformation : IDictationFileAudioInformation
    {
        private readonly AudioFormat m_format;

        /// <exception cref="System.NotSupportedException">The codec cannot read the file's format.</exception>
        public DictationFileAudioInformation(string audioFileSpec)
        {
            m_format = AudioFile.Read(audioFileSpec);
        }

        public ushort FormatTag => m_format.FormatTag;
        public ushort Channels => m_format.Channels;
        public uint SamplesPerSec => m_format.SamplesPerSec;
        public uint AvgBytesPerSec => m_format.AvgBytesPerSec;
        public ushort BlockAlign => m_format.BlockAlign;
        public ushort BitsPerSample => m_format.BitsPerSample;
        public ushort Size => m_format.ExtraSize;
        public int Length => m_format.LengthMilliseconds;
    }
}
