namespace Zentevik.GALNENIA.SpeechExec.Recognition.Dragon
{
    /// <summary>
    /// Tells whether the engine was opened for online recognition, so that cleanup can ask
    /// without opening it (SingletonManager.DragonWrapper would).
    /// </summary>
    public static class DragonInitializeMarker
    {
        public static bool IsInitialized { get; internal set; }
    }
}
