using System;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// The site licence's data for the about box. It belongs to the licensing job (W18) and is
    /// not written yet.
    /// </summary>
    internal sealed class SiteLicHelper
    {
        private static SiteLicHelper s_instance;

        internal static SiteLicHelper I => s_instance ?? (s_instance = new SiteLicHelper());

        private SiteLicHelper()
        {
        }

        internal string SiteLicInfo => throw new NotImplementedException("W18: site licence information");

        internal string RemainingOfflineDayText => throw new NotImplementedException("W18: site licence offline days");
    }
}
