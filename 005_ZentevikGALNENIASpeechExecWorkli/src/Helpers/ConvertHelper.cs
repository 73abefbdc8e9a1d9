using System;
using System.Collections.Specialized;
using System.IO;
using SpExec.WebDrive.Client;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Helpers;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>The result of a conversion into a temporary file.</summary>
    internal class ConvertToTempResult
    {
        internal bool UserCancelled { get; set; }

        /// <summary>The converted file, "" when none was made.</summary>
        internal string FileSpec { get; set; } = "";
    }

    /// <summary>
    /// Converts dictations to other audio formats. The conversions themselves belong to the
    /// dictation file operations (W10) and are not written yet.
    /// </summary>
    internal static class ConvertHelper
    {
        private const string NotYet = "W10: audio conversion of dictations";

        /// <summary>
        /// In DSS mode a DS2 dictation is converted to DSS; any other file, or any file outside
        /// DSS mode, is returned as it is.
        /// </summary>
        internal static string convertDS2ToDSSIfNeeded(string sDictFileSpec, bool bDeleteSource, bool bShowProgress)
        {
            Trace.LogEnter("ConvertHelper", "convertDS2ToDSSIfNeeded", "{0}", sDictFileSpec);
            if (!UserSettController.QuickAccess.Dict_ModeDSS || !string.Equals(Path.GetExtension(sDictFileSpec), ".ds2", StringComparison.OrdinalIgnoreCase))
            {
                return sDictFileSpec;
            }
            throw new NotImplementedException(NotYet);
        }

        /// <summary>As above, the DS2 source deleted and no progress shown.</summary>
        internal static string convertDS2ToDSSIfNeeded(string sDictFileSpec)
        {
            return convertDS2ToDSSIfNeeded(sDictFileSpec, true, false);
        }

        /// <summary>Each of the dictations as above; the specs in the same order.</summary>
        internal static string[] convertDS2ToDSSIfNeeded(string[] arrDictFileSpecs, bool bDeleteSource, bool bShowProgress)
        {
            return Array.ConvertAll(arrDictFileSpecs, s => convertDS2ToDSSIfNeeded(s, bDeleteSource, bShowProgress));
        }

        internal static ConvertToTempResult convertToTemp(string sSourceFileSpec, WAVEFORMATEX targetFormat)
        {
            throw new NotImplementedException(NotYet);
        }

        internal static NameValueCollection convertDictations(string[] arrFileSpecs, bool bShowProgress, bool bDeleteSource, WAVEFORMATEX targetFormat,
            bool ignoreDssProModeCheck, enWebDriveSynchronizationMode webDriveSyncMode)
        {
            throw new NotImplementedException(NotYet);
        }

        internal static void ConvertDictationAsynchronously(string sSourceFileSpec, string sTargetFolder, WAVEFORMATEX targetFormat, ref string sTargetFileSpec,
            bool bDeleteSource, ConversionProgressCallback progressCallback)
        {
            throw new NotImplementedException(NotYet);
        }

        internal static void ConvertDictationAsynchronouslyInThread(string sSourceFileSpec, string sTargetFolder, WAVEFORMATEX targetFormat,
            ConversionProgressCallback progressCallback, TemplatedVoidDelegate<Exception> errorCallback)
        {
            throw new NotImplementedException(NotYet);
        }
    }
}
