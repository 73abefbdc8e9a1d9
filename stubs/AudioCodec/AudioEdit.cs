// Stand-in for the editing and protection functions of the dictation audio codec (outside code):
// splitting a file into parts, converting it into another format, and encrypting it with a
// password. It works on the RIFF/WAVE data the stand-in reads. PCM is kept as samples; the
// compressed dictation format (any other format tag) is kept by this stand-in as one 8-bit sample
// per byte at its byte rate, so its length follows from its data like the real one's. M4A data it
// cannot decode: a conversion from M4A gives silence of the file's real length.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace AudioCodec
{
    public static class AudioEdit
    {
        private const ushort WAVE_FORMAT_PCM = 1;
        private static readonly byte[] s_encryptedMagic = Encoding.ASCII.GetBytes("SPXENC1");
        /// <summary>The clear format header of the DSS/DS2 encryption (AudioFormat's fields).</summary>
        private const int FORMAT_HEADER_SIZE = 22;

        #region Split

        /// <summary>
        /// Splits the file into count parts of equal length in targetDir, named prefix + "001" +
        /// suffix + extension...; each part after the first starts overlapSeconds earlier.
        /// </summary>
        public static string[] Split(string path, string targetDir, string prefix, string suffix, int count, int overlapSeconds)
        {
            if (count < 2) throw new ArgumentOutOfRangeException(nameof(count));
            byte[] fmtChunk; byte[] data;
            AudioFormat format = readRiff(path, out fmtChunk, out data);
            int align = Math.Max(1, (int)format.BlockAlign);
            long overlap = (long)overlapSeconds * format.AvgBytesPerSec / align * align;
            string[] parts = new string[count];
            for (int i = 0; i < count; i++)
            {
                long start = (long)data.Length * i / count / align * align;
                long end = i == count - 1 ? data.Length : (long)data.Length * (i + 1) / count / align * align;
                start = Math.Max(0, start - (i > 0 ? overlap : 0));
                byte[] part = new byte[end - start];
                Array.Copy(data, start, part, 0, part.Length);
                parts[i] = Path.Combine(targetDir, prefix + (i + 1).ToString("000") + suffix + Path.GetExtension(path));
                writeRiff(parts[i], fmtChunk, part);
            }
            return parts;
        }

        #endregion

        #region Convert

        /// <summary>
        /// Writes the audio of source into target in the given format, telling the progress in
        /// percent; a progress handler returning false cancels (and the target is not written).
        /// </summary>
        public static bool Convert(string source, string target, AudioFormat targetFormat, Func<int, bool> progress)
        {
            double[] samples; int rate;
            decode(source, out samples, out rate);
            bool pcm = targetFormat.FormatTag == WAVE_FORMAT_PCM;
            int targetRate = (int)(pcm ? targetFormat.SamplesPerSec : targetFormat.AvgBytesPerSec);
            int bits = pcm ? Math.Max((int)targetFormat.BitsPerSample, 8) : 8;
            int channels = pcm ? Math.Max((int)targetFormat.Channels, 1) : 1;
            long count = rate == 0 ? 0 : (long)samples.Length * targetRate / rate;
            int bytesPerSample = bits / 8;
            byte[] data = new byte[count * bytesPerSample * channels];
            for (long i = 0; i < count; i++)
            {
                if (progress != null && i % 8192 == 0 && !progress((int)(i * 100 / Math.Max(count, 1)))) return false;
                double value = samples[Math.Min(samples.Length - 1, (int)(i * rate / targetRate))];
                for (int c = 0; c < channels; c++)
                {
                    long at = (i * channels + c) * bytesPerSample;
                    if (bytesPerSample == 1) data[at] = (byte)Math.Round(value * 127 + 128);
                    else
                    {
                        short s = (short)Math.Round(value * 32767);
                        data[at + bytesPerSample - 2] = (byte)s;
                        data[at + bytesPerSample - 1] = (byte)(s >> 8);
                    }
                }
            }
            ushort blockAlign = (ushort)(bytesPerSample * channels);
            MemoryStream fmt = new MemoryStream();
            using (BinaryWriter w = new BinaryWriter(fmt))
            {
                w.Write(targetFormat.FormatTag);
                w.Write((ushort)channels);
                w.Write(pcm ? (uint)targetRate : targetFormat.SamplesPerSec);
                w.Write((uint)(pcm ? targetRate * blockAlign : targetRate));
                w.Write(blockAlign);
                w.Write((ushort)bits);
                w.Write((ushort)0);
            }
            writeRiff(target, fmt.ToArray(), data);
            progress?.Invoke(100);
            return true;
        }

        private static void decode(string source, out double[] samples, out int rate)
        {
            AudioFormat format = AudioFile.Read(source);
            if (format.AvgBytesPerSec == 0)
            {
                // M4A: length only.
                rate = 16000;
                samples = new double[(long)format.LengthMilliseconds * rate / 1000];
                return;
            }
            byte[] fmtChunk; byte[] data;
            readRiff(source, out fmtChunk, out data);
            bool pcm = format.FormatTag == WAVE_FORMAT_PCM;
            int bytesPerSample = pcm ? Math.Max(1, format.BitsPerSample / 8) : 1;
            int frame = pcm ? Math.Max(1, (int)format.BlockAlign) : 1;
            rate = (int)(pcm ? format.SamplesPerSec : format.AvgBytesPerSec);
            samples = new double[data.Length / frame];
            for (int i = 0; i < samples.Length; i++)
            {
                int at = i * frame;
                samples[i] = bytesPerSample == 1 ? (data[at] - 128) / 128.0
                    : (short)(data[at + bytesPerSample - 2] | data[at + bytesPerSample - 1] << 8) / 32768.0;
            }
        }

        #endregion

        #region Encryption

        /// <summary>
        /// Encrypts source into target with the password. formatEncryption marks the encryption
        /// the DSS/DS2 formats carry in their header (the audio format and length stay readable
        /// there), else the program's own file encryption.
        /// </summary>
        public static void Encrypt(string source, string target, string password, bool formatEncryption)
        {
            AudioFormat format = new AudioFormat();
            try
            {
                if (formatEncryption) format = AudioFile.Read(source);
            }
            catch (Exception e) when (e is NotSupportedException || e is InvalidDataException)
            {
                // Data the codec cannot read: the header tells no format.
            }
            byte[] plain = File.ReadAllBytes(source);
            byte[] salt = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) rng.GetBytes(salt);
            byte[] key, verifier;
            deriveKeys(password, salt, out key, out verifier);
            using (Aes aes = Aes.Create())
            using (ICryptoTransform t = aes.CreateEncryptor(key, salt))
            {
                byte[] cipher = t.TransformFinalBlock(plain, 0, plain.Length);
                using (BinaryWriter w = new BinaryWriter(File.Create(target)))
                {
                    w.Write(s_encryptedMagic);
                    w.Write(formatEncryption);
                    if (formatEncryption)
                    {
                        w.Write(format.FormatTag); w.Write(format.Channels); w.Write(format.SamplesPerSec); w.Write(format.AvgBytesPerSec);
                        w.Write(format.BlockAlign); w.Write(format.BitsPerSample); w.Write(format.ExtraSize); w.Write(format.LengthMilliseconds);
                    }
                    w.Write(salt);
                    w.Write(verifier);
                    w.Write(cipher);
                }
            }
        }

        /// <summary>Decrypts source into target.</summary>
        /// <exception cref="UnauthorizedAccessException">The password does not open the file.</exception>
        public static void Decrypt(string source, string target, string password)
        {
            byte[] salt, verifier, cipher;
            if (!readEncrypted(source, out salt, out verifier, out cipher)) throw new InvalidDataException(source + " is not encrypted.");
            byte[] key, expected;
            deriveKeys(password, salt, out key, out expected);
            if (!sameBytes(expected, verifier)) throw new UnauthorizedAccessException("Wrong password for " + source);
            using (Aes aes = Aes.Create())
            using (ICryptoTransform t = aes.CreateDecryptor(key, salt))
            {
                File.WriteAllBytes(target, t.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        /// <summary>Whether the file is encrypted; formatEncryption tells which kind.</summary>
        public static bool IsEncrypted(string path, out bool formatEncryption)
        {
            formatEncryption = false;
            using (FileStream stream = File.OpenRead(path))
            {
                byte[] head = new byte[s_encryptedMagic.Length + 1];
                if (stream.Read(head, 0, head.Length) != head.Length) return false;
                for (int i = 0; i < s_encryptedMagic.Length; i++)
                {
                    if (head[i] != s_encryptedMagic[i]) return false;
                }
                formatEncryption = head[s_encryptedMagic.Length] != 0;
                return true;
            }
        }

        public static bool IsPasswordValid(string path, string password)
        {
            byte[] salt, verifier, cipher;
            if (!readEncrypted(path, out salt, out verifier, out cipher)) return false;
            byte[] key, expected;
            deriveKeys(password, salt, out key, out expected);
            return sameBytes(expected, verifier);
        }

        /// <summary>The audio format a file in the DSS/DS2 encryption shows in its header; null for any other file or when it tells none.</summary>
        internal static AudioFormat ReadEncryptedFormat(string path)
        {
            bool formatEncryption;
            if (!IsEncrypted(path, out formatEncryption) || !formatEncryption) return null;
            using (BinaryReader r = new BinaryReader(File.OpenRead(path)))
            {
                r.ReadBytes(s_encryptedMagic.Length + 1);
                AudioFormat format = new AudioFormat { FormatTag = r.ReadUInt16(), Channels = r.ReadUInt16(), SamplesPerSec = r.ReadUInt32(), AvgBytesPerSec = r.ReadUInt32(),
                    BlockAlign = r.ReadUInt16(), BitsPerSample = r.ReadUInt16(), ExtraSize = r.ReadUInt16(), LengthMilliseconds = r.ReadInt32() };
                return format.AvgBytesPerSec == 0 && format.LengthMilliseconds == 0 ? null : format;
            }
        }

        private static bool readEncrypted(string path, out byte[] salt, out byte[] verifier, out byte[] cipher)
        {
            salt = verifier = cipher = null;
            bool formatEncryption;
            if (!IsEncrypted(path, out formatEncryption)) return false;
            using (BinaryReader r = new BinaryReader(File.OpenRead(path)))
            {
                r.ReadBytes(s_encryptedMagic.Length + 1 + (formatEncryption ? FORMAT_HEADER_SIZE : 0));
                salt = r.ReadBytes(16);
                verifier = r.ReadBytes(32);
                cipher = r.ReadBytes((int)(r.BaseStream.Length - r.BaseStream.Position));
            }
            return true;
        }

        private static void deriveKeys(string password, byte[] salt, out byte[] key, out byte[] verifier)
        {
            using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(password ?? ""), salt, 10000))
            {
                key = kdf.GetBytes(32);
                verifier = kdf.GetBytes(32);
            }
        }

        private static bool sameBytes(byte[] a, byte[] b)
        {
            int diff = a.Length ^ b.Length;
            for (int i = 0; i < Math.Min(a.Length, b.Length); i++) diff |= a[i] ^ b[i];
            return diff == 0;
        }

        #endregion

        #region RIFF

        private static AudioFormat readRiff(string path, out byte[] fmtChunk, out byte[] data)
        {
            fmtChunk = data = null;
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                byte[] head = reader.ReadBytes(12);
                if (head.Length < 12 || Encoding.ASCII.GetString(head, 0, 4) != "RIFF" || Encoding.ASCII.GetString(head, 8, 4) != "WAVE")
                {
                    throw new NotSupportedException("Audio data of " + path + " cannot be edited by the codec stand-in.");
                }
                Stream stream = reader.BaseStream;
                while (stream.Position + 8 <= stream.Length)
                {
                    string chunkId = Encoding.ASCII.GetString(reader.ReadBytes(4));
                    uint chunkSize = reader.ReadUInt32();
                    long next = stream.Position + chunkSize + (chunkSize & 1);
                    if (chunkId == "fmt ") fmtChunk = reader.ReadBytes((int)chunkSize);
                    else if (chunkId == "data") data = reader.ReadBytes((int)Math.Min(chunkSize, stream.Length - stream.Position));
                    stream.Position = Math.Min(next, stream.Length);
                }
            }
            if (fmtChunk == null || data == null) throw new InvalidDataException("WAV file without format or data chunk.");
            return AudioFile.Read(path);
        }

        private static void writeRiff(string path, byte[] fmtChunk, byte[] data)
        {
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                w.Write(Encoding.ASCII.GetBytes("RIFF"));
                w.Write(4 + 8 + fmtChunk.Length + (fmtChunk.Length & 1) + 8 + data.Length + (data.Length & 1));
                w.Write(Encoding.ASCII.GetBytes("WAVE"));
                w.Write(Encoding.ASCII.GetBytes("fmt "));
                w.Write(fmtChunk.Length);
                w.Write(fmtChunk);
                if ((fmtChunk.Length & 1) != 0) w.Write((byte)0);
                w.Write(Encoding.ASCII.GetBytes("data"));
                w.Write(data.Length);
                w.Write(data);
                if ((data.Length & 1) != 0) w.Write((byte)0);
            }
        }

        #endregion
    }
}
