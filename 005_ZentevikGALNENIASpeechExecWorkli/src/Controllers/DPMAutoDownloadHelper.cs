using System;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Downloads dictations from portable recorders (job W15) and decides the folder a dictation
    /// goes to when its author's profile names one.
    /// </summary>
    internal class DPMAutoDownloadHelper
    {
        private static DPMAutoDownloadHelper m_instance;

        internal static DPMAutoDownloadHelper I
        {
            get { return m_instance ?? (m_instance = new DPMAutoDownloadHelper()); }
        }

        /// <summary>
        /// The folder the profile names (its variables resolved) when it exists; else the folder
        /// given as default.
        /// </summary>
        internal static string determineFolder(string profileFolder, string defaultFolder)
        {
            Trace.LogEnter("DPMAutoDownloadHelper", "determineFolder", "{0}, {1}", profileFolder, defaultFolder);
            string folder = DirectoryHelper.resolvePath(profileFolder);
            return folder != "" && Directory.Exists(folder) ? folder : defaultFolder;
        }

        internal void performDPMAutoDownload(enDPMDownloadType downloadType) { throw new NotImplementedException(); }

        internal void performDPMManualDownload() { throw new NotImplementedException(); }
    }
}
