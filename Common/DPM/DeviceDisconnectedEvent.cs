namespace Zentevik.GALNENIA.SpeechExec.DPM
{
    /// <summary>The portable recorder with the given id was disconnected.</summary>
    public delegate void DeviceDisconnectedEvent(long id);
}
