/*
 * Gives the settings code one shared, typed accessor for the running user's settings, made on
 * first read.
 */
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    internal partial class UserSettController
    {
        /// <summary>
        /// Kept apart from the controller instance, so initialize(), which replaces only
        /// m_instance, leaves this accessor as it is.
        /// </summary>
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

    }
}
