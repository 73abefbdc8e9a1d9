/*
 * Hotkey functionality IDs that carry a signed step. The audio-feature kind stores its feature
 * type and the amount to change it by. The adaptive-playback kind reuses that step field to hold
 * its seconds under the AdaptivePlayback type.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    internal class AdaptivePlaybackHotkeyableFunctionalityID : AudioFeatureHotkeyableFunctionalityID
    {
        internal AdaptivePlaybackHotkeyableFunctionalityID(string idBase, int iAdaptivePBSeconds)
            : base(idBase, enFunctionalityType.AdaptivePlayback, iAdaptivePBSeconds)
        {
            setType(enFunctionalityType.AdaptivePlayback);
        }
    }
    internal class AudioFeatureHotkeyableFunctionalityID : FunctionalityID
    {
        protected int m_iChangeBy = 5;

        internal AudioFeatureHotkeyableFunctionalityID(string idBase, enFunctionalityType type, int iChangeBy)
            : base(idBase)
        {
            setType(type);
            ChangeBy = iChangeBy;
        }
        internal virtual int ChangeBy
        {
            get
            {
                return m_iChangeBy;
            }
            set
            {
                m_iChangeBy = value;
            }
        }
    }
}
