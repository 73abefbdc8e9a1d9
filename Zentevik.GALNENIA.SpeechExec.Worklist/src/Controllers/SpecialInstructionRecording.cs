using System.IO;
using AudioDevice;
using Zentevik.GALNENIA.SpeechExec.Recorder.Core;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The special instruction of the dictation open in the player/recorder: its own audio file
    /// ("rec01i.dss" beside "rec01.dss"), recorded on its own device in the dictation's format.
    /// </summary>
    internal class SpecialInstructionRecording : ISpecialInstruction
    {
        internal SpecialInstructionRecording(string fileName)
        {
            FileName = fileName;
        }

        internal AudioPlayerRecorder Device { get; } = new AudioPlayerRecorder();

        public string FileName { get; }

        public bool FileModified
        {
            get { return Device.Modified; }
        }

        /// <summary>
        /// Opens the instruction for playing, or for recording (then creating it in the
        /// dictation's format); false when there is none to play.
        /// </summary>
        internal bool open(AudioPlayerRecorder dictation, bool recording)
        {
            if (Device.FileName == null)
            {
                if (!File.Exists(FileName))
                {
                    if (!recording)
                    {
                        return false;
                    }
                    AudioPlayerRecorder.Create(FileName, dictation.FormatTag, dictation.Channels, dictation.SamplesPerSec, dictation.AvgBytesPerSec, dictation.BlockAlign, dictation.BitsPerSample);
                }
                Device.Open(FileName);
            }
            return true;
        }

        public void Save()
        {
            Trace.LogEnter("SpecialInstructionRecording", "Save", "{0}", FileName);
            Device.Save();
        }
    }
}
