namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    /// <summary>
    /// How a dictation came to be.
    /// </summary>
    public enum DictationType
    {
        DictatedDictation = 0,
        SR = 1,
        dra = 2,
        Live = 3,
        Delivery_Remote = 4,
        Delivery_SR = 5,
    }
}
