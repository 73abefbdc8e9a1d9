using System;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The user's global hotkeys and the hand microphone buttons they share with the player,
    /// registered while the Worklist and not the recognition windows have them (job W9).
    /// </summary>
    internal class HotkeyController
    {
        private static HotkeyController m_instance;

        internal static HotkeyController I
        {
            get { return m_instance ?? (m_instance = new HotkeyController()); }
        }

        internal void registerAllUserHotkeys() { throw new NotImplementedException(); }
        internal void unregisterAllUserHotkeys() { throw new NotImplementedException(); }
        internal void InitializeCommonSpMikeRelatedHotkeys() { throw new NotImplementedException(); }
        internal void DeinitializeCommonSpMikeRelatedHotkeys() { throw new NotImplementedException(); }
    }
}
