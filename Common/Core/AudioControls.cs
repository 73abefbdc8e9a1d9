namespace Zentevik.GALNENIA.SpeechExec.Core
{
    /// <summary>
    /// The states of the audio player/recorder and the events of the dictation devices (hand
    /// microphone, foot control) that drive it.
    /// </summary>
    public class AudioControls
    {
        public enum enAudioState
        {
            Stop = 0,
            Play = 1,
            Record = 2,
            StopAfterDelete = 3,
        }

        public enum enAudioControlDevice
        {
            Unknown = 0,
            HandMicrophone = 1,
            FootControl = 2,
            Keyboard = 3,
        }

        public enum enAudioControlDeviceEvent
        {
            dcStop = 0,
            dcPlayAndStop = 1,
            dcRecord = 2,
            dcRecordAndStop = 3,
            dcFF = 4,
            dcRew = 5,
            dcInsertModeAndStop = 6,
        }

        public delegate void AudioStateEventHandler(enAudioState state);

        public delegate void DeviceControlEventHandler(enAudioControlDeviceEvent controlDeviceEvent, enAudioControlDevice controlSource);
    }
}
