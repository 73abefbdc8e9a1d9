/*
 * Converts an audio format setting between its stored text and a WAVEFORMATEX value. The getter
 * decodes Base64 and reads the fixed fields in order, and the setter writes the same fields in the
 * same order and encodes the bytes. Both sides must keep that field order and width, because the
 * text carries no field names.
 */
using System;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems
{
    /// <summary>
    /// An audio format setting, stored as the Base64 text of the format's 18 bytes.
    /// </summary>
    public class AudioSettingItem : SettingItemBase
    {
        public AudioSettingItem(SettingID id, int role, string value, bool locked) : base(id, role, value, locked)
        {
        }

        /// <summary>
        /// The stored format; an empty or unreadable value gives the empty format.
        /// </summary>
        public WAVEFORMATEX WaveFormatEX
        {
            get
            {
                // Returned as is by both early exits below.
                WAVEFORMATEX format = WAVEFORMATEX.Empty;
                byte[] bytes;
                try
                {
                    bytes = Convert.FromBase64String(Value);
                }
                catch (FormatException)
                {
                    return format;
                }
                // Seven fields of 2+2+4+4+2+2+2 bytes make 18. Shorter data, such as the zero
                // bytes that an empty value decodes to, gives the empty format, and any bytes past
                // the 18th are ignored.
                if (bytes.Length < 18)
                {
                    return format;
                }
                using (BinaryReader reader = new BinaryReader(new MemoryStream(bytes)))
                {
                    // BinaryReader reads little-endian, the same byte order the setter's
                    // BinaryWriter writes.
                    format.wFormatTag = reader.ReadUInt16();
                    format.nChannels = reader.ReadUInt16();
                    format.nSamplesPerSec = reader.ReadUInt32();
                    format.nAvgBytesPerSec = reader.ReadUInt32();
                    format.nBlockAlign = reader.ReadUInt16();
                    format.wBitsPerSample = reader.ReadUInt16();
                    format.extraInfoSize = reader.ReadUInt16();
                }
                return format;
            }
            set
            {
                MemoryStream stream = new MemoryStream();
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    writer.Write(value.wFormatTag);
                    writer.Write(value.nChannels);
                    writer.Write(value.nSamplesPerSec);
                    writer.Write(value.nAvgBytesPerSec);
                    writer.Write(value.nBlockAlign);
                    writer.Write(value.wBitsPerSample);
                    writer.Write(value.extraInfoSize);
                }
                // ToArray still works after the writer has closed the stream.
                Value = Convert.ToBase64String(stream.ToArray());
            }
        }
    }
}
