// Stand-in for the sound device layer of the dictation player/recorder (sound card, speaker and
// microphone, driven by the outside recorder library). It holds the audio data of one file,
// written as RIFF/WAVE with the file's own format tag (the dictation formats included). Playing
// advances the position with the clock, scaled by the speed, up to the end of the data; recording
// puts the time recorded (as silence: no microphone is here) at the position, inserted or
// overwriting, so the file saved has the length that was recorded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace AudioDevice
{
    public enum DeviceState
    {
        Stop = 0,
        Play = 1,
        Record = 2,
    }

    public class AudioPlayerRecorder
    {
        private readonly object m_lock = new object();
        private List<byte> m_data = new List<byte>();
        private List<byte> m_undoData;
        private Timer m_timer;
        private DateTime m_started;
        private int m_startPosition;
        private int m_speed = 100;

        public event Action<DeviceState> StateChanged;

        public string FileName { get; private set; }
        public ushort FormatTag { get; private set; }
        public ushort Channels { get; private set; }
        public uint SamplesPerSec { get; private set; }
        public uint AvgBytesPerSec { get; private set; }
        public ushort BlockAlign { get; private set; }
        public ushort BitsPerSample { get; private set; }
        public DeviceState State { get; private set; }
        public bool InsertMode { get; set; } = true;
        public bool Modified { get; private set; }

        /// <summary>Playback speed in percent of normal (100).</summary>
        public int Speed
        {
            get { return m_speed; }
            set
            {
                lock (m_lock)
                {
                    if (State == DeviceState.Play)
                    {
                        // The position reached so far stays; the new speed counts from now.
                        m_startPosition = Position;
                        m_started = DateTime.UtcNow;
                        m_speed = value;
                        scheduleEnd();
                    }
                    m_speed = value;
                }
            }
        }
        public int Volume { get; set; } = 50;
        public int Tone { get; set; } = 50;
        public int RecordingVolume { get; set; } = 50;

        /// <summary>Creates an empty file of the given format.</summary>
        public static void Create(string path, ushort formatTag, ushort channels, uint samplesPerSec, uint avgBytesPerSec, ushort blockAlign, ushort bitsPerSample)
        {
            AudioPlayerRecorder device = new AudioPlayerRecorder { FileName = path, FormatTag = formatTag, Channels = channels, SamplesPerSec = samplesPerSec,
                AvgBytesPerSec = avgBytesPerSec, BlockAlign = blockAlign == 0 ? (ushort)1 : blockAlign, BitsPerSample = bitsPerSample };
            device.Save();
        }

        /// <summary>Writes one file of the parts' audio, one after the other, in the first part's format.</summary>
        public static void Join(string path, string[] parts)
        {
            AudioPlayerRecorder joined = new AudioPlayerRecorder();
            joined.Open(parts[0]);
            AudioPlayerRecorder part = new AudioPlayerRecorder();
            for (int i = 1; i < parts.Length; i++)
            {
                part.Open(parts[i]);
                joined.m_data.AddRange(part.m_data);
            }
            joined.FileName = path;
            joined.Save();
        }

        /// <summary>Opens a file: reads its format and audio data.</summary>
        public void Open(string path)
        {
            Close();
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                byte[] head = reader.ReadBytes(12);
                if (head.Length < 12 || Encoding.ASCII.GetString(head, 0, 4) != "RIFF" || Encoding.ASCII.GetString(head, 8, 4) != "WAVE")
                {
                    throw new InvalidDataException("The audio device cannot open " + path);
                }
                Stream stream = reader.BaseStream;
                while (stream.Position + 8 <= stream.Length)
                {
                    string id = Encoding.ASCII.GetString(reader.ReadBytes(4));
                    uint size = reader.ReadUInt32();
                    long next = stream.Position + size + (size & 1);
                    if (id == "fmt ")
                    {
                        FormatTag = reader.ReadUInt16();
                        Channels = reader.ReadUInt16();
                        SamplesPerSec = reader.ReadUInt32();
                        AvgBytesPerSec = reader.ReadUInt32();
                        BlockAlign = Math.Max((ushort)1, reader.ReadUInt16());
                        BitsPerSample = reader.ReadUInt16();
                    }
                    else if (id == "data")
                    {
                        m_data = new List<byte>(reader.ReadBytes((int)Math.Min(size, stream.Length - stream.Position)));
                    }
                    stream.Position = Math.Min(next, stream.Length);
                }
            }
            if (AvgBytesPerSec == 0)
            {
                throw new InvalidDataException("No audio format in " + path);
            }
            FileName = path;
            Modified = false;
            m_undoData = null;
        }

        /// <summary>Length in milliseconds (growing while recording).</summary>
        public int Length
        {
            get
            {
                lock (m_lock)
                {
                    int length = toMs(m_data.Count);
                    if (State != DeviceState.Record)
                    {
                        return length;
                    }
                    return InsertMode ? length + elapsed() : Math.Max(length, Position);
                }
            }
        }

        /// <summary>Position in milliseconds.</summary>
        public int Position
        {
            get
            {
                lock (m_lock)
                {
                    if (State == DeviceState.Play)
                    {
                        return Math.Min(toMs(m_data.Count), m_startPosition + elapsed() * Speed / 100);
                    }
                    return State == DeviceState.Record ? m_startPosition + elapsed() : m_startPosition;
                }
            }
            set
            {
                lock (m_lock)
                {
                    if (State == DeviceState.Record) { Stop(); }
                    m_startPosition = Math.Max(0, Math.Min(value, toMs(m_data.Count)));
                    if (State == DeviceState.Play)
                    {
                        // Playing goes on from the new position.
                        m_started = DateTime.UtcNow;
                        scheduleEnd();
                    }
                }
            }
        }

        public void Play()
        {
            lock (m_lock)
            {
                if (FileName == null || State == DeviceState.Play) { return; }
                Stop();
                if (m_startPosition >= toMs(m_data.Count)) { m_startPosition = 0; }
                start(DeviceState.Play);
                scheduleEnd();
            }
            StateChanged?.Invoke(DeviceState.Play);
        }

        /// <summary>Playing stops by itself at the end of the data.</summary>
        private void scheduleEnd()
        {
            m_timer?.Dispose();
            int rest = (toMs(m_data.Count) - m_startPosition) * 100 / Math.Max(1, Speed);
            m_timer = new Timer(o => { if (State == DeviceState.Play && Position >= toMs(m_data.Count)) { Stop(); } }, null, rest, 20);
        }

        public void Record()
        {
            lock (m_lock)
            {
                if (FileName == null || State == DeviceState.Record) { return; }
                Stop();
                m_undoData = null;
                start(DeviceState.Record);
            }
            StateChanged?.Invoke(DeviceState.Record);
        }

        public void Stop()
        {
            DeviceState previous;
            lock (m_lock)
            {
                previous = State;
                if (previous == DeviceState.Stop) { return; }
                int position = Position;
                if (previous == DeviceState.Record)
                {
                    int at = toBytes(m_startPosition);
                    int count = toBytes(position) - at;
                    if (!InsertMode) { m_data.RemoveRange(at, Math.Min(count, m_data.Count - at)); }
                    m_data.InsertRange(at, new byte[count]);
                    Modified = true;
                }
                m_timer?.Dispose();
                m_timer = null;
                m_startPosition = position;
                State = DeviceState.Stop;
            }
            StateChanged?.Invoke(DeviceState.Stop);
        }

        /// <summary>Deletes the audio between two positions (ms); the deletion can be undone once.</summary>
        public void Delete(int from, int to)
        {
            Stop();
            lock (m_lock)
            {
                int start = toBytes(Math.Max(0, Math.Min(from, to)));
                int end = Math.Min(m_data.Count, toBytes(Math.Max(from, to)));
                if (end <= start) { return; }
                m_undoData = new List<byte>(m_data);
                m_data.RemoveRange(start, end - start);
                m_startPosition = toMs(start);
                Modified = true;
            }
        }

        public bool UndoDelete()
        {
            Stop();
            lock (m_lock)
            {
                if (m_undoData == null) { return false; }
                m_data = m_undoData;
                m_undoData = null;
                return true;
            }
        }

        /// <summary>Writes the file: RIFF/WAVE with its format and the audio data.</summary>
        public void Save()
        {
            Stop();
            lock (m_lock)
            {
                using (BinaryWriter writer = new BinaryWriter(File.Create(FileName)))
                {
                    writer.Write(Encoding.ASCII.GetBytes("RIFF"));
                    writer.Write(38 + m_data.Count + (m_data.Count & 1));
                    writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                    writer.Write(18);
                    writer.Write(FormatTag);
                    writer.Write(Channels);
                    writer.Write(SamplesPerSec);
                    writer.Write(AvgBytesPerSec);
                    writer.Write(BlockAlign);
                    writer.Write(BitsPerSample);
                    writer.Write((ushort)0);
                    writer.Write(Encoding.ASCII.GetBytes("data"));
                    writer.Write(m_data.Count);
                    writer.Write(m_data.ToArray());
                    if ((m_data.Count & 1) == 1) { writer.Write((byte)0); }
                }
                Modified = false;
            }
        }

        public void Close()
        {
            Stop();
            lock (m_lock)
            {
                FileName = null;
                m_data = new List<byte>();
                m_undoData = null;
                m_startPosition = 0;
            }
        }

        private void start(DeviceState state)
        {
            m_started = DateTime.UtcNow;
            State = state;
        }

        private int elapsed()
        {
            return (int)(DateTime.UtcNow - m_started).TotalMilliseconds;
        }

        private int toMs(int bytes)
        {
            return (int)((long)bytes * 1000 / AvgBytesPerSec);
        }

        private int toBytes(int ms)
        {
            long bytes = (long)ms * AvgBytesPerSec / 1000;
            return (int)(bytes - bytes % BlockAlign);
        }
    }
}
