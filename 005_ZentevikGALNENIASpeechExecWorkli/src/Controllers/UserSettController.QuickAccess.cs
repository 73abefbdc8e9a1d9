using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    internal partial class UserSettController
    {
        private static UserSettingQuickAccessClass m_quickAccess;

        /// <summary>
        /// Typed access to the settings of the running user.
        /// </summary>
        internal static UserSettingQuickAccessClass QuickAccess
        {
            get
            {
                if (m_quickAccess == null)
                {
                    m_quickAccess = new UserSettingQuickAccessClass();
                }
                return m_quickAccess;
            }
        }

        /// <summary>
        /// Writes a bool setting, syncing and saving only when asked.
        /// </summary>
        internal void setBoolItemValue(SettingID id, bool value, bool sync, bool save)
        {
            BoolSettingItem item = getBoolItem(id);
            item.BoolValue = value;
            setItem(item, sync, save);
        }
    }
}
