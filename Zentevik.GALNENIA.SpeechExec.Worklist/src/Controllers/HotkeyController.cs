namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The user's global hotkeys and the hand microphone buttons they share with the player,
    /// registered while the Worklist and not the recognition windows have them.
    /// </summary>
    internal class HotkeyController
    {
        private static HotkeyController m_instance;

        internal static HotkeyController I
        {
            get { return m_instance ?? (m_instance = new HotkeyController()); }
        }

        /// <summary>The user's hotkeys go to the player/recorder.</summary>
        internal void registerAllUserHotkeys()
        {
            Trace.LogEnter("HotkeyController", "registerAllUserHotkeys");
            PlayRecController.I.UpdateHotkeys(UserSettController.I.getAllHotkeyItems());
        }

        internal void unregisterAllUserHotkeys()
        {
            Trace.LogEnter("HotkeyController", "unregisterAllUserHotkeys");
            PlayRecController.I.UpdateHotkeys(null);
        }

        /// <summary>The hand microphone buttons drive the player/recorder.</summary>
        internal void InitializeCommonSpMikeRelatedHotkeys()
        {
            Trace.LogEnter("HotkeyController", "InitializeCommonSpMikeRelatedHotkeys");
            PlayRecController.I.activateDeviceControl();
        }

        internal void DeinitializeCommonSpMikeRelatedHotkeys()
        {
            Trace.LogEnter("HotkeyController", "DeinitializeCommonSpMikeRelatedHotkeys");
            PlayRecController.I.deactivateDeviceControl();
        }
    }
}
