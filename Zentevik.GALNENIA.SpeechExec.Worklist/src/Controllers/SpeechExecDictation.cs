using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing;
using Zentevik.GALNENIA.SpeechExec.Recorder.Core;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The player/recorder working on a dictation: its audio state, whether it runs as the simple
    /// player or records in sequences, whether the dictation is DSS encrypted, its special
    /// instruction, the licensing it checks and the device events it passes on.
    /// </summary>
    internal class SpeechExecDictation
    {
        internal event AudioControls.DeviceControlEventHandler DeviceControlEvent;

        internal bool SimplePlayer { get; set; }

        internal bool SequencedRecording { get; set; }

        internal bool IsDSSEncrypted { get; set; }

        internal AudioControls.enAudioState State { get; set; }

        internal ISpecialInstruction SpecialInstruction { get; set; }

        internal LicenseController EnterpriseLicensing { get; } = new LicenseController();

        internal void raiseDeviceControlEvent(AudioControls.enAudioControlDeviceEvent controlDeviceEvent, AudioControls.enAudioControlDevice controlSource)
        {
            DeviceControlEvent?.Invoke(controlDeviceEvent, controlSource);
        }
    }
}
