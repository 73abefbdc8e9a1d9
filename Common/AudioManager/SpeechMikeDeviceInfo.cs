/*
 * Carries the identity and firmware numbers of one connected device as settable properties, filled
 * by SpeechMikeManager.GetDeviceInfo from the device it finds.
 */
namespace Zentevik.GALNENIA.SpeechExec.AudioManager
{
    /// <summary>Identity of a connected hand microphone or foot control.</summary>
    public class SpeechMikeDeviceInfo
    {
        public int LFHNumber { get; set; }
        public int InstanceID { get; set; }
        public int FirmwareVersion { get; set; }
        public int FirmwareVersionMajor { get; set; }
        public int FirmwareVersionMinor { get; set; }
        public string SerialNumber { get; set; }
        public bool SerialNumberEncrypted { get; set; }
    }
}
