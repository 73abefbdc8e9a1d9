using System;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// The site licence's data for the about box: the licence server the settings name, and
    /// whether this session holds its (enterprise) licence. Without a licence server there is no
    /// site licence and both texts are empty.
    /// </summary>
    internal sealed class SiteLicHelper
    {
        private static SiteLicHelper s_instance;

        internal static SiteLicHelper I => s_instance ?? (s_instance = new SiteLicHelper());

        private SiteLicHelper()
        {
        }

        private static bool IsSiteLicenseUsed => UserSettController.QuickAccess.WL_UseLicenseServer;

        private static bool IsSiteLicenseHeld => IsSiteLicenseUsed && LicenseChecker.I.LicenseType == SpeechExecLicenseType.Enterprise;

        internal string SiteLicInfo
        {
            get
            {
                Trace.LogEnter("SiteLicHelper", "SiteLicInfo");
                if (!IsSiteLicenseUsed)
                {
                    return "";
                }
                return string.Format(IsSiteLicenseHeld ? WLStrings.TEXT_SITE_LICENSE_FROM_SERVER : WLStrings.TEXT_SITE_LICENSE_NOT_OBTAINED,
                    UserSettController.QuickAccess.WL_LicenseServer);
            }
        }

        /// <summary>
        /// The days a held site licence still works without its server. The program keeps no
        /// offline lease of the server's licence (it logs on to the server at each start), so
        /// there are no offline days to show.
        /// </summary>
        internal string RemainingOfflineDayText
        {
            get
            {
                Trace.LogEnter("SiteLicHelper", "RemainingOfflineDayText");
                return "";
            }
        }
    }
}
