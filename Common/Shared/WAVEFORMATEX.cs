/*
 * Describes an audio format with the fields of the Windows WAVEFORMATEX structure, laid out in
 * declaration order with one-byte packing, and compares two formats by value.
 */
using System.Runtime.InteropServices;

namespace Zentevik.GALNENIA.SpeechExec.Shared
{
    /// <summary>
    /// An audio format as Windows describes it (the WAVEFORMATEX structure).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct WAVEFORMATEX
    {
        public ushort wFormatTag;
        public ushort nChannels;
        public uint nSamplesPerSec;
        public uint nAvgBytesPerSec;
        public ushort nBlockAlign;
        public ushort wBitsPerSample;
        public ushort extraInfoSize;

        /// <summary>
        /// All seven fields are zero, and every read builds a new value.
        /// </summary>
        public static WAVEFORMATEX Empty => new WAVEFORMATEX();

        public static bool operator ==(WAVEFORMATEX a, WAVEFORMATEX b) => a.Equals(b);

        public static bool operator !=(WAVEFORMATEX a, WAVEFORMATEX b) => !a.Equals(b);

        /// <summary>
        /// Equal only when all seven fields match; an object of any other type gives false.
        /// </summary>
        public override bool Equals(object obj) => obj is WAVEFORMATEX other && wFormatTag == other.wFormatTag && nChannels == other.nChannels
            && nSamplesPerSec == other.nSamplesPerSec && nAvgBytesPerSec == other.nAvgBytesPerSec && nBlockAlign == other.nBlockAlign
            && wBitsPerSample == other.wBitsPerSample && extraInfoSize == other.extraInfoSize;

        /// <summary>
        /// Only sample rate, format tag (shifted up 16 bits) and channel count feed the hash, so
        /// formats that differ only in the other fields share a hash and Equals tells them apart.
        /// </summary>
        public override int GetHashCode() => (int)(nSamplesPerSec ^ ((uint)wFormatTag << 16) ^ nChannels);
    }
}
