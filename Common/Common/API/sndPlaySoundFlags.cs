using System;

namespace Zentevik.GALNENIA.SpeechExec.Common.API
{
    /// <summary>
    /// Flags of <see cref="APIHelper.sndPlaySound"/>: play without waiting; no default sound
    /// when the file is missing.
    /// </summary>
    [Flags]
    public enum sndPlaySoundFlags
    {
        SYNC = 0x0000,
        ASYNC = 0x0001,
        NODEFAULT = 0x0002,
    }
}
