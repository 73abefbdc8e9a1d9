using System.Collections.Generic;

namespace Zentevik.GALNENIA.SpeechExec.Common
{
    /// <summary>
    /// A list shared between threads: callers lock <see cref="SyncRoot"/> around their use.
    /// </summary>
    public class SafeList<T> : List<T>
    {
        public object SyncRoot { get; } = new object();
    }
}
