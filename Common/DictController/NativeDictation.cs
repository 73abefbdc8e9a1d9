using System;
using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    /// <summary>
    /// A dictation audio file as stored on disk.
    /// </summary>
    public class NativeDictation
    {
        public NativeDictation(string fileSpec)
        {
            FileSpec = fileSpec;
        }

        public string FileSpec { get; private set; }

        /// <summary>
        /// The file is a DSS dictation of the second recorder generation: its header starts with
        /// the version byte 2 and "dss".
        /// </summary>
        public bool IsDpm2DSSFile
        {
            get
            {
                byte[] header = new byte[4];
                using (FileStream stream = File.OpenRead(FileSpec))
                {
                    return stream.Read(header, 0, 4) == 4 && header[0] == 2 && header[1] == 'd' && header[2] == 's' && header[3] == 's';
                }
            }
        }

        /// <summary>
        /// The play length of a PCM WAV file (a spoken instruction) in milliseconds, from the
        /// byte rate of its "fmt " chunk and the size of its "data" chunk.
        /// </summary>
        public static int DetermineSpecialInsFileLengthInMs(string wavFileSpec)
        {
            using (var reader = new BinaryReader(File.OpenRead(wavFileSpec)))
            {
                if (new string(reader.ReadChars(4)) != "RIFF")
                    throw new InvalidDataException(wavFileSpec);
                reader.ReadInt32();
                if (new string(reader.ReadChars(4)) != "WAVE")
                    throw new InvalidDataException(wavFileSpec);
                int byteRate = 0;
                while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
                {
                    string chunkId = new string(reader.ReadChars(4));
                    int chunkSize = reader.ReadInt32();
                    if (chunkId == "fmt ")
                    {
                        reader.ReadBytes(8);
                        byteRate = reader.ReadInt32();
                        reader.ReadBytes(chunkSize - 12);
                    }
                    else if (chunkId == "data" && byteRate > 0)
                    {
                        return (int)(chunkSize * 1000L / byteRate);
                    }
                    else
                    {
                        reader.BaseStream.Seek(chunkSize + (chunkSize & 1), SeekOrigin.Current);
                    }
                }
                throw new InvalidDataException(wavFileSpec);
            }
        }
    }
}
