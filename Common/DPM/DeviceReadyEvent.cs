namespace Zentevik.GALNENIA.SpeechExec.DPM
{
    /// <summary>A portable recorder with the given id is connected and ready.</summary>
    public delegate void DeviceReadyEvent(long id);
}
