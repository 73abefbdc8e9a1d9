using System;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Sent after the user's settings were saved.
    /// </summary>
    internal class UserSettingsChangedEventArgs : EventArgs
    {
    }
}
