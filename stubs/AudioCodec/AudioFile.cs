// Stand-in for the dictation audio codec, the outside library that reads dictation audio files
// (DSS, DS2, WAV, M4A). It reads the format and the length from the file's own data: WAV from
// its RIFF "fmt " and "data" chunks, M4A from its movie header; DSS and DS2 it cannot decode.
// A file in the DSS/DS2 encryption shows its format and length in its clear header.
using System;
using System.IO;
using System.Text;

namespace AudioCodec
{
    /// <summary>
    /// The audio format and length of a file.
    /// </summary>
    public class AudioFormat
    {
        public ushort FormatTag { get; set; }
        public ushort Channels { get; set; }
        public uint SamplesPerSec { get; set; }
        public uint AvgBytesPerSec { get; set; }
        public ushort BlockAlign { get; set; }
        public ushort BitsPerSample { get; set; }
        public ushort ExtraSize { get; set; }
        public int LengthMilliseconds { get; set; }
    }

    public static class AudioFile
    {
        /// <summary>
        /// Reads format and length from the file's data (of a DSS/DS2 encrypted file, from its header).
        /// </summary>
        /// <exception cref="NotSupportedException">The data is neither WAV nor M4A.</exception>
        public static AudioFormat Read(string path)
        {
            AudioFormat encrypted = AudioEdit.ReadEncryptedFormat(path);
            if (encrypted != null)
            {
                return encrypted;
            }
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                byte[] head = reader.ReadBytes(12);
                if (head.Length == 12 && Encoding.ASCII.GetString(head, 0, 4) == "RIFF" && Encoding.ASCII.GetString(head, 8, 4) == "WAVE")
                {
                    return readWav(reader);
                }
                if (head.Length >= 8 && Encoding.ASCII.GetString(head, 4, 4) == "ftyp")
                {
                    reader.BaseStream.Position = 0;
                    return readMp4(reader, reader.BaseStream.Length);
                }
            }
            throw new NotSupportedException("Audio format of " + path + " cannot be read by the codec stand-in.");
        }

        private static AudioFormat readWav(BinaryReader reader)
        {
            AudioFormat format = new AudioFormat();
            long dataSize = -1;
            Stream stream = reader.BaseStream;
            while (stream.Position + 8 <= stream.Length)
            {
                string chunkId = Encoding.ASCII.GetString(reader.ReadBytes(4));
                uint chunkSize = reader.ReadUInt32();
                long next = stream.Position + chunkSize + (chunkSize & 1);
                if (chunkId == "fmt ")
                {
                    format.FormatTag = reader.ReadUInt16();
                    format.Channels = reader.ReadUInt16();
                    format.SamplesPerSec = reader.ReadUInt32();
                    format.AvgBytesPerSec = reader.ReadUInt32();
                    format.BlockAlign = reader.ReadUInt16();
                    format.BitsPerSample = reader.ReadUInt16();
                    format.ExtraSize = chunkSize >= 18 ? reader.ReadUInt16() : (ushort)0;
                }
                else if (chunkId == "data")
                {
                    // A recording still being written may claim more data than the file holds.
                    dataSize = Math.Min(chunkSize, stream.Length - stream.Position);
                }
                stream.Position = Math.Min(next, stream.Length);
            }
            if (dataSize < 0 || format.AvgBytesPerSec == 0)
            {
                throw new InvalidDataException("WAV file without format or data chunk.");
            }
            format.LengthMilliseconds = (int)(dataSize * 1000 / format.AvgBytesPerSec);
            return format;
        }

        /// <summary>
        /// Walks the boxes to the movie header ("moov"/"mvhd") and takes duration / time scale.
        /// </summary>
        private static AudioFormat readMp4(BinaryReader reader, long end)
        {
            Stream stream = reader.BaseStream;
            while (stream.Position + 8 <= end)
            {
                long start = stream.Position;
                long size = readUInt32BigEndian(reader);
                string type = Encoding.ASCII.GetString(reader.ReadBytes(4));
                if (size == 1)
                {
                    size = (long)readUInt64BigEndian(reader);
                }
                else if (size == 0)
                {
                    size = end - start;
                }
                if (type == "moov")
                {
                    return readMp4(reader, start + size);
                }
                if (type == "mvhd")
                {
                    byte version = reader.ReadByte();
                    reader.ReadBytes(3);
                    reader.ReadBytes(version == 1 ? 16 : 8);
                    uint timeScale = readUInt32BigEndian(reader);
                    ulong duration = version == 1 ? readUInt64BigEndian(reader) : readUInt32BigEndian(reader);
                    return new AudioFormat { LengthMilliseconds = timeScale == 0 ? 0 : (int)(duration * 1000 / timeScale) };
                }
                stream.Position = start + size;
            }
            throw new InvalidDataException("M4A file without movie header.");
        }

        private static uint readUInt32BigEndian(BinaryReader reader)
        {
            byte[] b = reader.ReadBytes(4);
            return (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);
        }

        private static ulong readUInt64BigEndian(BinaryReader reader)
        {
            return (ulong)readUInt32BigEndian(reader) << 32 | readUInt32BigEndian(reader);
        }
    }
}
