/*
 * Copies dictations from a recorder's folder into the role's local folder, or into the folder an
 * author's profile names. performDPMAutoDownload and performDPMManualDownload only pick the source
 * path and whether it is a SpeechAir device, then hand both to download. For each dictation,
 * download uses determineFolder to choose the target folder and uniqueFileSpec to keep existing
 * files from being overwritten. Once all files are copied, a second pass offers each copy for
 * delivery. The single instance is created on the first read of I.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.DPM.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Downloads dictations from portable recorders and decides the folder a dictation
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
            // An empty or unset profile folder resolves to "" here, and a folder that no longer
            // exists also falls back to the default, so every dictation still gets a target.
            return folder != "" && Directory.Exists(folder) ? folder : defaultFolder;
        }

        /// <summary>
        /// The automatic download: from the connected recorder (or the manually assigned path) when
        /// the automatic DPM download is on, or from the SpeechAir recorder.
        /// </summary>
        internal void performDPMAutoDownload(enDPMDownloadType downloadType)
        {
            Trace.LogEnter("DPMAutoDownloadHelper", "performDPMAutoDownload", "{0}", downloadType);
            // A SpeechAir download runs even when DPM_AutoDownloadEnabled is off, because that
            // setting is checked only after this branch.
            if (downloadType == enDPMDownloadType.FromSpeechAir)
            {
                download(SpeechAirController.I.DevicePath, true);
                return;
            }
            if (!UserSettController.QuickAccess.DPM_AutoDownloadEnabled)
                return;
            string source = DPMController.I.DriveLetter;
            // The manually assigned path is used only while no recorder drive is connected, so a
            // connected recorder always takes precedence.
            if (source == "" && UserSettController.QuickAccess.DPM_AssignPathManuallyEnabled)
                source = UserSettController.QuickAccess.DPM_ManuallyAssignedPath;
            download(source, false);
        }

        /// <summary>The download the user starts: from the recorder the recorder node shows.</summary>
        internal void performDPMManualDownload()
        {
            Trace.LogEnter("DPMAutoDownloadHelper", "performDPMManualDownload");
            // The SpeechAir rules apply only when a SpeechAir device is connected and the recorder
            // node shows exactly its device path; otherwise the node's folder is treated as a DPM
            // source.
            download(DPMNode.I.FolderPath, SpeechAirController.I != null && SpeechAirController.I.IsConnected &&
                                           DPMNode.I.FolderPath == SpeechAirController.I.DevicePath);
        }

        /// <summary>
        /// Copies the recorder's dictations into the role's folder (authors: finished dictations,
        /// typists: pending dictations), or the folder the author's profile names, and applies the
        /// download settings to each. Answers the dictations downloaded.
        /// </summary>
        internal List<string> download(string sourceFolder, bool fromSpeechAir)
        {
            Trace.LogEnter("DPMAutoDownloadHelper", "download", "{0}, {1}", sourceFolder, fromSpeechAir);
            var downloaded = new List<string>();
            if (string.IsNullOrEmpty(sourceFolder) || !Directory.Exists(sourceFolder))
                return downloaded;
            UserSettingQuickAccessClass settings = UserSettController.QuickAccess;
            string defaultFolder = settings.GetLocalFolderPathForType(RoleInfo.IsAuthor ? FolderType.AUTH_FINISH_FOLDER : FolderType.TRAN_PENDING_FOLDER);
            // For a DPM source, the originals are deleted only when the source is the manually
            // assigned path (compared case-insensitively) and that deletion is enabled; downloads
            // from a recorder's drive never delete.
            bool deleteSource = fromSpeechAir ? settings.SpeechAir_DeleteFilesAfterDownload
                : sourceFolder.Equals(settings.DPM_ManuallyAssignedPath, StringComparison.OrdinalIgnoreCase) && settings.DPM_DeleteFilesFromManualPath;

            foreach (string dictFile in DictContWrapper.DictPropController.GetDictationPaths(sourceFolder, true, false))
            {
                // The file size limit applies only to DPM downloads; SpeechAir files are never
                // skipped for size.
                if (!fromSpeechAir && settings.DPM_UseFileSizeLimitDuringDownload && new FileInfo(dictFile).Length > settings.DPM_MaxFileSizeDuringDownload)
                    continue;
                IDictationProperty props = DictContWrapper.getDictationPropertyObject(dictFile);
                // A dictation without readable properties or without an author gets "" and goes to
                // the default folder.
                string author = props == null ? "" : props.Author ?? "";
                if (fromSpeechAir && settings.SpeechAir_DownloadFilterType == enDownloadFilter.AuthorMatch &&
                    !author.Equals(settings.SpeechAir_DownloadFilterAuthorMatchValue, StringComparison.OrdinalIgnoreCase))
                    continue;

                string targetFolder = author == "" ? defaultFolder : determineFolder(UserSettController.I.getDestinationFolderFromAuthorProfile(author), defaultFolder);
                if (!fromSpeechAir && settings.DPM_KeepSourceSubfolderStructure)
                    targetFolder = Path.Combine(targetFolder, Path.GetDirectoryName(dictFile).Substring(sourceFolder.TrimEnd('\\', '/').Length).TrimStart('\\', '/'));
                Directory.CreateDirectory(targetFolder);
                string target = uniqueFileSpec(targetFolder, Path.GetFileName(dictFile));
                DictContWrapper.copyDictationWithNewName(dictFile, target, enDictationRefreshMode.REFRESH_ONE_BY_ONE);

                // The pending state is written to the copy's own properties, which are read again
                // from the target file; the source keeps its state.
                if (fromSpeechAir ? settings.SpeechAir_EnforceTranPendingStateForDPMDownloadedFiles : settings.DPM_EnforceTranPendingStateForDPMDownloadedFiles)
                {
                    IDictationProperty targetProps = DictContWrapper.getDictationPropertyObject(target);
                    targetProps.State = enDictationState.Pending;
                    targetProps.SaveDictationProperties();
                }
                // The backup is skipped when no backup path is set, even if backup is enabled.
                if ((fromSpeechAir ? settings.SpeechAir_BackupAfterDownload : settings.DPM_BackupAfterDownload) && settings.USER_BACKUP_PATH != "")
                {
                    Directory.CreateDirectory(settings.USER_BACKUP_PATH);
                    DictContWrapper.copyDictation(target, settings.USER_BACKUP_PATH);
                }
                if (deleteSource)
                    DictContWrapper.deleteDictation(dictFile);
                downloaded.Add(target);
            }

            // Delivery runs only after every file has been copied. A copy is deleted when its
            // delivery succeeds and removal of successful deliveries is enabled, so it can also be
            // missing from its folder while still listed in the returned list.
            foreach (string target in downloaded)
            {
                if (DeliveryController.I.dpmDownloadDeliverDictationIfConfigured(target) && settings.DPM_RemoveSuccessfulDeliveriesAfterDownload)
                    DictContWrapper.deleteDictation(target);
            }
            return downloaded;
        }

        /// <summary>The file name in the folder, numbered ("a_1.wav") when one of that name is there.</summary>
        private static string uniqueFileSpec(string folder, string fileName)
        {
            string target = Path.Combine(folder, fileName);
            // Numbers are tried from 1 on the original name: with "a.wav" and "a_1.wav" both
            // present, the result is "a_2.wav".
            for (int i = 1; File.Exists(target); i++)
                target = Path.Combine(folder, Path.GetFileNameWithoutExtension(fileName) + "_" + i + Path.GetExtension(fileName));
            return target;
        }
    }
}
