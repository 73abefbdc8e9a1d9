namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    /// <summary>
    /// The audio format and length of a dictation's audio file.
    /// </summary>
    public interface IDictationFileAudioInformation
    {
        ushort FormatTag { get; }

        ushort Channels { get; }

        uint SamplesPerSec { get; }

        uint AvgBytesPerSec { get; }

        ushort BlockAlign { get; }

        ushort BitsPerSample { get; }

        /// <summary>Size of the format's extra information.</summary>
        ushort Size { get; }

        /// <summary>Length in milliseconds.</summary>
        int Length { get; }
    }
}
