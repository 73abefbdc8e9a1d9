namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard
{
    /// <summary>Outcome of a device configuration wizard step.</summary>
    public enum enDevConfWizResult
    {
        Success,
        Cancelled,
        Error,
        NoDeviceConnected,
        TooManyDevicesConnected,
        UnknownLFHNumber,
        WirelessOutOfRange
    }
}
