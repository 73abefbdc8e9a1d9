using SpExec.Common.Environment;
using Zentevik.GALNENIA.SpeechExec.Dictation.Licensing.DongleLicensing;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// Enterprise (smart-key) licensing: which licence this application takes from a smart key.
    /// </summary>
    internal static class EntLicHelper
    {
        /// <summary>
        /// Authors take the dictate licence; transcriptionists the transcribe licence, or the
        /// recorder licence at the standard level.
        /// </summary>
        internal static DongleLicenseId GetRequestableLicenseId()
        {
            Trace.LogEnter("EntLicHelper", "GetRequestableLicenseId");
            switch (ApplicationInfo.I.Role)
            {
                case Role.Author:
                    return DongleLicenseId.DictateLicense;
                case Role.Transcriptionist:
                    return ApplicationInfo.I.IsStandard ? DongleLicenseId.SERecorderLicense : DongleLicenseId.ProTranscribeLicense;
                default:
                    return DongleLicenseId.None;
            }
        }
    }
}
