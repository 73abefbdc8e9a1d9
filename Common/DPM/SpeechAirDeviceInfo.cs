namespace Zentevik.GALNENIA.SpeechExec.DPM
{
    /// <summary>
    /// What a connected SpeechAir recorder tells about itself.
    /// </summary>
    public class SpeechAirDeviceInfo
    {
        public string LFH { get; set; }

        public string SerialNumber { get; set; }

        public string FirmwareVersion { get; set; }
    }
}
