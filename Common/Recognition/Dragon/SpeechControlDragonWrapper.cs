using System;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Dragon
{
    /// <summary>
    /// The recognition engine's status as online recognition through the speech control holds it.
    /// The speech control is not part of this source: it never takes the engine, so it stays idle.
    /// </summary>
    public static class SpeechControlDragonWrapper
    {
#pragma warning disable 67
        public static event Action CurrentDragonStatusChanged;
#pragma warning restore 67

        public static bool IsInIdleStatus
        {
            get { return true; }
        }
    }
}
