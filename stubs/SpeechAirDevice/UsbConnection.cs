// Stand-in for the connection layer of the SpeechAir recorder: it holds the recorder attached to
// this machine, if any (its model, serial number, firmware, the folder its dictations are in and
// the author its new dictations carry), and tells its listeners when one is attached or detached.
// Nothing is attached until a recorder is attached through Attach.
using System;

namespace SpeechAirDevice
{
    public class Recorder
    {
        public int DeviceType { get; set; }
        public string LFH { get; set; }
        public string SerialNumber { get; set; }
        public string FirmwareVersion { get; set; }
        public string DictationPath { get; set; }
        /// <summary>False while the recorder's settings cannot be read (for example while it is locked).</summary>
        public bool ConfigurationAccessible { get; set; }
        /// <summary>The author name the recorder gives its new dictations.</summary>
        public string AuthorName { get; set; }
    }

    public static class UsbConnection
    {
        public static Recorder AttachedRecorder { get; private set; }

        public static event Action<Recorder> RecorderAttached;

        public static event Action RecorderDetached;

        public static void Attach(Recorder recorder)
        {
            AttachedRecorder = recorder;
            RecorderAttached?.Invoke(recorder);
        }

        public static void Detach()
        {
            AttachedRecorder = null;
            RecorderDetached?.Invoke();
        }
    }
}
