/*
 * Copies or moves dictation files between folders, settles name clashes with dictations already at
 * the destination, and holds the static workflow state of WorkflowManager. The copyFile overloads
 * fill in defaults, check that the source file and destination folder exist, and pass the pair to
 * innerCopyFile. innerCopyFile first decides whether an existing destination is the same dictation
 * (author, creation second, length, then byte content). It then picks a free numbered name, copies
 * only a newer property XML, asks the user for a new name, or shows an overwrite dialog whose
 * answer is returned so a caller can carry YES_ALL or NO_ALL on to the next file. A real overwrite
 * parks the existing dictation in a temporary folder, copies the source, adjusts its state, and
 * moves the original back if any step throws.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using Zentevik.GALNENIA.SpeechExec.AudioManager;
using Zentevik.GALNENIA.SpeechExec.Common.DictFormat;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Common.Utility.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Common.Collections;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.UI;
using Zentevik.GALNENIA.SpeechExec.Delivery;
using Zentevik.GALNENIA.SpeechExec.Delivery.Shared.Messaging;
using Zentevik.GALNENIA.SpeechExec.Delivery.Shared.Properties;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Dictation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;
using Zentevik.GALNENIA.SpeechExec.SR.Shared.Interfaces;
using Zentevik.GALNENIA.SpeechExec.SR.Shared.Messaging;
using Zentevik.GALNENIA.SpeechExec.UICommon.Enums;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
using Zentevik.GALNENIA.SpeechExec.Voice.Event;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Dictation;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs;
using Zentevik.GALNENIA.SpeechExec.Worklist.FullscreenCmd.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Infragistics.Win.UltraWinTree;
using SpExec.WebDrive.Client;
using Zentevik.GALNENIA.SpeechExec.Recognition;
using Zentevik.GALNENIA.SpeechExec.Recognition.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement.XmlModels;
using Zentevik.GALNENIA.SpeechExec.Worklist.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow.Async;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.Interfaces;
using SpExec.WebDrive.Client.Entities;
using SpExec.WebDrive.Client.ThreadParams;
using SpExec.WebDrive.Client.ViewModels;
using SingleDictationOperations = SpExec.WebDrive.Client.ViewModels.SingleDictationOperations;
using Path = System.IO.Path;
using Zentevik.GALNENIA.SpeechExec.Recognition.Adapters;
using Zentevik.GALNENIA.SpeechExec.Common.Environment;
using SpeechExec.Analytics.Data;
using SpExec.Controls.Wpf.Common.ViewModels;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.Analytics;
using System.Xml.Serialization;
using Zentevik.GALNENIA.SpeechExec.Worklist.Adapters.DictationPropertiesAdapter;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Workflow
{
    public static partial class WorkflowManager
    {
        /// <summary>
        /// Static state of WorkflowManager; every field here gets its starting value in the static
        /// constructor, so a new field needs its initial value set there too.
        /// </summary>
        private static bool m_bNewDictCanceled;
        private static bool m_bNewDictSuspended;
        private static bool m_bNewDictPriorityClicked;
        private static bool m_bExistingDictPriorityClicked;
        private static bool m_bPreProcExistingDialogCanceled;
        private static bool m_bPostProcExistingDialogCanceled;
        private static bool m_bProcExistingCanceled;
        private static bool m_bProcExistingSuspended;
        private static bool m_bIsDictationRunning;
        private static StringCollection m_collScannedPropertyIDs;
        private static string m_sMainDocumentFileName;
        private static object m_SyncRoot;
        private static string m_sTmpDictXMLFullFileSpec;
        private static string[] _displayedProperties;
        private static DictationPropertiesVM _dictPropsVM;
        private static ProcessingFileInfo _processingFileInfo;
        private static DictFinishOption? _lastDictFinishOption;
        private static bool _startOfflineQueueAfterItemAdded;
        private static bool _attachDocumentIsDeniedErrorShown;
        private static FrmInitSREngine _frmProgress;
        private static FrmRecognition _frmOnlineRecognition;
        private static Exception _extractException;
        private static string _extractAudioDraPath;
        private static string _extractRtfPath;
        private static string _lastUsedProfileLanguage;
        private static FrmCorrection _frmCorrection;

        /// <summary>
        /// Names of dictation properties kept as not supported for the command line; the list is
        /// filled once in the static constructor and never changes in this code.
        /// </summary>
        internal static readonly List<string> NotSupportedDictPropsForCommandLine;

        /// <summary>
        /// Raised just before a rename or overwrite prompt opens inside innerCopyFile, always
        /// paired with OverwriteDictationDialogClosed through try/finally.
        /// </summary>
        internal static event EventHandler OverwriteDictationDialogOpened;
        internal static event EventHandler OverwriteDictationDialogClosed;

        /// <summary>
        /// Runs once before first use of WorkflowManager. The two "canceled" flags start as true,
        /// so the new-dictation and process-existing paths read as canceled until something sets
        /// them otherwise.
        /// </summary>
        static WorkflowManager()
        {
            m_bNewDictCanceled = true;
            m_bNewDictSuspended = false;
            m_bNewDictPriorityClicked = false;
            m_bExistingDictPriorityClicked = false;
            m_bPreProcExistingDialogCanceled = false;
            m_bPostProcExistingDialogCanceled = false;
            m_bProcExistingCanceled = true;
            m_bProcExistingSuspended = false;
            m_bIsDictationRunning = false;
            m_collScannedPropertyIDs = new StringCollection();
            m_sMainDocumentFileName = "";
            m_SyncRoot = new object();
            m_sTmpDictXMLFullFileSpec = "";

            _displayedProperties = null;
            _dictPropsVM = null;

            _startOfflineQueueAfterItemAdded = false;
            _attachDocumentIsDeniedErrorShown = false;

            NotSupportedDictPropsForCommandLine = new List<string>()
            {
                "TranscriptionPosition",
                "DictationPosition",
                "RecognitionPosition",
                "CorrectionPosition",
                "SRInformation",
                "Delivery",
                "DictationHistory"
            };

            // Invoked by static constructor to defer initialization as late as possible
            _processingFileInfo = new ProcessingFileInfo();

            // force to instantiate singleton and thereby to call the static constructor
            Zentevik.GALNENIA.SpeechExec.DictController.PropertyCollectionValueFormatter.I.Initialize(new Zentevik.GALNENIA.SpeechExec.DictController.PropertyValueFormatter(Zentevik.GALNENIA.SpeechExec.Common.Resources.CommonStrings.BOOL_YES, Zentevik.GALNENIA.SpeechExec.Common.Resources.CommonStrings.BOOL_NO));
        }

        private static bool IsDictationRunning
        {
            get { return m_bIsDictationRunning; }
            set { m_bIsDictationRunning = value; }
        }

        #region methods

        #region public methods

        /// <summary>
        /// Convenience overload: no auto-dismiss, no state change (NotDefined) and one-by-one list
        /// refresh.
        /// </summary>
        internal static FileOperationResult copyFile(string sSourceDict, string sDestDir, bool bPerformDictationEqualityCheck, bool bDeleteSourceFile, enFileOpDialogResult AlwaysOverwriteExistingDestination, bool bMultipleFiles)
        {
            Trace.LogEnter(MethodBase.GetCurrentMethod().DeclaringType.Name, "copyFile", "{0}, {1}, {2}, {3}, {4}", sSourceDict, sDestDir, bPerformDictationEqualityCheck, bDeleteSourceFile, bMultipleFiles);
            return copyFile(sSourceDict, sDestDir, bPerformDictationEqualityCheck, bDeleteSourceFile, AlwaysOverwriteExistingDestination, bMultipleFiles, false, enDictationState.NotDefined, enDictationRefreshMode.REFRESH_ONE_BY_ONE);
        }

        /// <summary>
        /// Same as the shortest overload, but the copied dictation is switched to newDictationState
        /// unless that state is NotDefined.
        /// </summary>
        internal static FileOperationResult copyFile(string sSourceDict, string sDestDir, bool bPerformDictationEqualityCheck, bool bDeleteSourceFile, enFileOpDialogResult AlwaysOverwriteExistingDestination, bool bMultipleFiles, enDictationState newDictationState)
        {
            Trace.LogEnter(MethodBase.GetCurrentMethod().DeclaringType.Name, "copyFile", "{0}, {1}, {2}, {3}, {4}", sSourceDict, sDestDir, bPerformDictationEqualityCheck, bDeleteSourceFile, bMultipleFiles);
            return copyFile(sSourceDict, sDestDir, bPerformDictationEqualityCheck, bDeleteSourceFile, AlwaysOverwriteExistingDestination, bMultipleFiles, false, newDictationState, enDictationRefreshMode.REFRESH_ONE_BY_ONE);
        }

        /// <summary>
        /// Full entry point. It returns a result with LastException set, and without touching any
        /// file, when the source file is missing or the destination folder is inaccessible.
        /// Otherwise the target is the destination folder plus the source file name, so a copy
        /// never renames by itself; only innerCopyFile's conflict handling can pick a different
        /// name.
        /// </summary>
        internal static FileOperationResult copyFile(string sSourceDict, string sDestDir, bool bPerformDictationEqualityCheck, bool bDeleteSourceFile, enFileOpDialogResult AlwaysOverwriteExistingDestination, bool bMultipleFiles, bool bAutoDismiss, enDictationState newDictationState, enDictationRefreshMode enDictRefreshMode)
        {
            Trace.LogEnter(MethodBase.GetCurrentMethod().DeclaringType.Name, "copyFile", "{0}, {1}, {2}, {3}, {4}, {5}", sSourceDict, sDestDir, bPerformDictationEqualityCheck, bDeleteSourceFile, bMultipleFiles, bAutoDismiss);

            // return value
            FileOperationResult result = new FileOperationResult(false);

            // A missing source is reported through the result, not thrown, so callers looping over
            // many files can go on to the next one.
            FileInfo fiSource = new FileInfo(sSourceDict);
            if (!fiSource.Exists)
            {
                result.LastException = new FileCopyException("Source file doesn't exist. (" + sSourceDict + ")", CommonErrorStrings.ERROR_SOURCE_FILE_INACCESSIBLE_OR_NOT_EXIST + "\n(" + sSourceDict + ")");
                return result;
            }

            DirectoryInfo diTargetDir = new DirectoryInfo(sDestDir);
            if (!diTargetDir.Exists)
            {
                result.LastException = new FileCopyException("Destination directory is inaccessible. (" + sDestDir + ")", CommonErrorStrings.ERROR_DEST_DIR_INACCESSIBLE_OR_NOT_EXIST + "\n(" + sDestDir + ")");
                return result;
            }

            // addMissingBackslash makes sure the folder and file name are joined with exactly one
            // separator.
            FileInfo fiTargetDest = new FileInfo(DirectoryHelper.addMissingBackslash(diTargetDir.FullName) + fiSource.Name);
            return innerCopyFile(fiSource, fiTargetDest, bPerformDictationEqualityCheck, bDeleteSourceFile, AlwaysOverwriteExistingDestination, bMultipleFiles, bAutoDismiss, newDictationState, enDictRefreshMode);
        }

        /// <summary>
        /// Treats two dictations as the same recording when the authors match ignoring case,
        /// creation times match to the whole second, and lengths are equal. Either property object
        /// being null yields false, so unreadable metadata always counts as different.
        /// </summary>
        private static bool checkDictationsIdentical(IDictationProperty dictSource, IDictationProperty dictDest)
        {
            Trace.LogEnter(MethodBase.GetCurrentMethod().DeclaringType.Name, "checkDictationsIdentical");
            if (dictSource == null)
                return false;

            if (dictDest == null)
                return false;

            return (dictSource.Author.ToLower() == dictDest.Author.ToLower()) &&
                (getDictationCreationTimesInSeconds(dictSource.CreationDateTime) == getDictationCreationTimesInSeconds(dictDest.CreationDateTime)) &&
                    (dictSource.DictationLength == dictDest.DictationLength);

        }

        /// <summary>
        /// Byte-level comparison used as the second stage of the identity check; innerCopyFile only
        /// reaches it when the cheaper property check has already matched.
        /// </summary>
        private static bool checkDictationsIdenticalByContent(string fileSource, string fileDest)
        {
            Trace.LogEnter(MethodBase.GetCurrentMethod().DeclaringType.Name, "checkDictationsIdenticalByContent", "{0}, {1}", fileSource, fileDest);
            return DirectoryHelper.fileCompareByContent(fileSource, fileDest, true);
        }

        /// <summary>
        /// Builds the multi-line text that describes one side of a conflict in the overwrite
        /// dialog. A WebDrive path is shown as the bare file name plus the SpeechLive account node
        /// name instead of the local cache path. Author, state and last-modified lines are added
        /// only when properties could be read, and an empty modification date is shown as blank
        /// text.
        /// </summary>
        private static string getDictationOverwriteDlgInfo(string sFullFileName, IDictationProperty dictPropInfo)
        {
            Trace.LogEnter(MethodBase.GetCurrentMethod().DeclaringType.Name, "getDictationOverwriteDlgInfo", "{0}", sFullFileName);
            // Add the WebDrive name if it's needed
            if (ObjectFactory.GetInstance<WebDriveUtility>().IsWebDrivePath(sFullFileName))
            {
                sFullFileName = string.Format("{0} ({1})", Path.GetFileName(sFullFileName), FolderTreeController.SpeechLiveTopNodeWithAccountName);
            }
            string sInfo = WLStrings.DBCOL_NAME_WL_FILENAME + ": " + sFullFileName;
            if (dictPropInfo != null)
            {
                sInfo += "\n" + DictContWrapper.AuthorDisplayText + ": " + string.Format(dictPropInfo.Author) +
                         "\n" + DictContWrapper.StateDisplayText + ": " + DictContWrapper.getEnumText("Status", (int)dictPropInfo.State) +
                         "\n" + DictContWrapper.LastModifiedTimeDisplayText + ": " + (DateHelper.isEmptyDate(dictPropInfo.LastModificationDateTime) ? "" : DateHelper.dateTimeToDisplayedDateTimeString(dictPropInfo.LastModificationDateTime));
            }

            return sInfo;
        }

        /// <summary>
        /// Throws ExInternalError instead of returning false when no property object can be read,
        /// so callers cannot mistake unreadable metadata for an unencrypted dictation.
        /// </summary>
        internal static bool isDictationEncrypted(string sDictFileSpec)
        {
            Trace.LogEnter(MethodBase.GetCurrentMethod().DeclaringType.Name, "isDictationEncrypted", "{0}", sDictFileSpec);
            IDictationProperty prop = DictContWrapper.getDictationPropertyObject(sDictFileSpec);
            if (prop == null)
            {
                throw new ExInternalError("Cannot get dictation properties!");
            }

            return prop.Encrypted;
        }

        internal static bool isDictationReadOnly(string sDictFileSpec)
        {
            Trace.LogEnter(MethodBase.GetCurrentMethod().DeclaringType.Name, "isDictationReadOnly", "{0}", sDictFileSpec);
            return DictContWrapper.DictFileMan.IsDictationReadOnly(sDictFileSpec);
        }

        /// <summary>
        /// Convenience overload that keeps any subfolders it creates.
        /// </summary>
        internal static string getAndCreatePropertyBasedSubFolder(string sBaseFolder, IDictationProperty dict)
        {
            Trace.LogEnter(MethodBase.GetCurrentMethod().DeclaringType.Name, "getAndCreatePropertyBasedSubFolder", "{0}", sBaseFolder);
            return getAndCreatePropertyBasedSubFolder(sBaseFolder, dict, true);
        }

        /// <summary>
        /// Returns sBaseFolder unchanged when there is no dictation, no base folder, the subfolder
        /// rule is off, or the base is the user's local work path. Otherwise it walks the
        /// configured property IDs in order, skipping IDs that are not existing dictation
        /// properties. Each time getPropertyBasedSubFolderPath returns a different path, that path,
        /// with a trailing backslash, becomes the base for the next ID. So two IDs that both
        /// produce a subfolder give two nested levels under the original base.
        /// </summary>
        internal static string getAndCreatePropertyBasedSubFolder(string sBaseFolder, IDictationProperty dict, bool bKeepCreatedSubFolder)
        {
            Trace.LogEnter(MethodBase.GetCurrentMethod().DeclaringType.Name, "getAndCreatePropertyBasedSubFolder", "{0}, {1}", sBaseFolder, bKeepCreatedSubFolder);
            if (dict == null || string.IsNullOrEmpty(sBaseFolder) || !UserSettController.QuickAccess.Rules_CreateFinishSubfolderByDictPropertyEnabled || StringHelper.compare(sBaseFolder, UserSettController.QuickAccess.USER_LOCALWORK_PATH, true))
            {
                return sBaseFolder;
            }

            foreach (string sID in UserSettController.QuickAccess.Rules_CreateFinishSubfolderByDictPropertyIDs)
            {
                if (DictContWrapper.isExistingDictPropertyID(sID))
                {
                    // build up property-based subfolder name
                    string sSubFolder = getPropertyBasedSubFolderPath(sBaseFolder, dict, sID, bKeepCreatedSubFolder);
                    if (sSubFolder != sBaseFolder)
                    {
                        sBaseFolder = DirectoryHelper.addMissingBackslash(sSubFolder);
                    }
                }
            }

            return sBaseFolder;
        }
        #endregion

        #region private methods

        /// <summary>
        /// Integer division by TicksPerSecond drops the fraction of a second. For example,
        /// 12:00:00.3 and 12:00:00.9 both give the same count and compare equal, so stored times
        /// that differ only below one second still count as identical.
        /// </summary>
        private static long getDictationCreationTimesInSeconds(DateTime date)
        {
            Trace.LogEnter(MethodBase.GetCurrentMethod().DeclaringType.Name, "getDictationCreationTimesInSeconds", "{0}", date);
            return ((date).Ticks / TimeSpan.TicksPerSecond);
        }
        /// <summary>
        /// Invokes handlers with a null sender because the class is static.
        /// </summary>
        private static void fireOverwriteDictationDialogOpenedEvent()
        {
            Trace.LogEnter(MethodBase.GetCurrentMethod().DeclaringType.Name, "fireOverwriteDictationDialogOpenedEvent");
            if (WorkflowManager.OverwriteDictationDialogOpened != null)
            {
                WorkflowManager.OverwriteDictationDialogOpened(null, EventArgs.Empty);
            }
        }

        private static void fireOverwriteDictationDialogClosedEvent()
        {
            Trace.LogEnter(MethodBase.GetCurrentMethod().DeclaringType.Name, "fireOverwriteDictationDialogClosedEvent");
            if (WorkflowManager.OverwriteDictationDialogClosed != null)
            {
                WorkflowManager.OverwriteDictationDialogClosed(null, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Decides whether and how the source goes to fiDest, then performs the copy. A user
        /// cancel, an abort or any failure shows up in the returned result; an exception never
        /// propagates out. result.AlwaysOverwriteExistingDestination starts as the caller's value
        /// and is replaced only when the overwrite dialog is actually shown. fiTargetDest can be
        /// redirected to a free numbered name, a user-chosen name or the destination's XML file.
        /// </summary>
        private static FileOperationResult innerCopyFile(FileInfo fiSource, FileInfo fiDest, bool bPerformDictationEqualityCheck, bool bDeleteSourceFile, enFileOpDialogResult AlwaysOverwriteExistingDestination, bool bMultipleFiles, bool bAutoDismiss, enDictationState newDictationState, enDictationRefreshMode enDictRefreshMode)
        {
            Trace.LogEnter(MethodBase.GetCurrentMethod().DeclaringType.Name, "innerCopyFile", "{0}, {1}, {2}, {3}", bPerformDictationEqualityCheck, bDeleteSourceFile, bMultipleFiles, bAutoDismiss);
            bool bDestinationFileExistsOrXmlOnlyExistsCaseWebDrive = false;
            bool bDestXmlOnlyExists = false;
            FileOperationResult result = new FileOperationResult(false);
            result.AlwaysOverwriteExistingDestination = AlwaysOverwriteExistingDestination;
            FileInfo fiTargetDest = new FileInfo(fiDest.FullName);
            FileInfo fiSourceXml = null;

            // Copying a file onto itself (path compared ignoring case) returns a result that
            // reports no operation and no error.
            if (fiSource.FullName.ToLower() == fiDest.FullName.ToLower())
            {
                return result;
            }

            // Conflict detection runs only when source and destination file names match ignoring
            // case; a differently named destination is never checked for an existing file.
            if (string.Compare(fiSource.Name, fiDest.Name, true) == 0)
            {
                // check destination file exists
                bDestinationFileExistsOrXmlOnlyExistsCaseWebDrive = fiDest.Exists;
                // check whether only the xml of a WebDrive dictation exists
                if (!bDestinationFileExistsOrXmlOnlyExistsCaseWebDrive)
                {
                    // On a WebDrive path the sound file may be absent locally while its .xml is
                    // present; that still counts as an existing destination, flagged as XML-only.
                    bDestinationFileExistsOrXmlOnlyExistsCaseWebDrive = ObjectFactory.GetInstance<WebDriveUtility>().IsWebDrivePath(fiDest.FullName) && DirectoryHelper.CommonFastFileExists(fiDest.FullName + ".xml");

                    if (bDestinationFileExistsOrXmlOnlyExistsCaseWebDrive)
                        bDestXmlOnlyExists = true;
                }
                // check whether only the xml of a WebDriven dictation exists
                else if (new WebDriveHelper().IsDictationWebDrivenAndOnlyItsXmlExists(fiDest.FullName))
                {
                    // The destination file exists, but WebDriveHelper reports that only its XML is
                    // really present, so it is handled as XML-only as well.
                    bDestXmlOnlyExists = true;
                }
            }

            bool bAllowStoringToDestination = false;
            bool bCopyXmlOnly = false;
            bool bFileSizesIdentical = false;

            if (bDestinationFileExistsOrXmlOnlyExistsCaseWebDrive)
            {
                // get infos of source and destination dictation
                IDictationProperty dictSource = DictContWrapper.getDictationPropertyObject(fiSource.FullName, true);
                // For an XML-only destination the properties are read from the .xml path, adding
                // ".xml" only when the name does not already end with it.
                IDictationProperty dictDest = DictContWrapper.getDictationPropertyObject(bDestXmlOnlyExists ? (fiDest.FullName.EndsWith(".xml") ? fiDest.FullName : fiDest.FullName + ".xml") : fiDest.FullName, true);

                string sInfoSource = getDictationOverwriteDlgInfo(fiSource.FullName, dictSource);
                string sInfoDest = getDictationOverwriteDlgInfo(fiDest.FullName, dictDest);

                // An XML-only destination is never identical. The content comparison runs only
                // after the property comparison matched, because && stops at the first false.
                bFileSizesIdentical = !bDestXmlOnlyExists && checkDictationsIdentical(dictSource, dictDest) &&
                    checkDictationsIdenticalByContent(fiSource.FullName, fiDest.FullName);

                // Auto-resolve mode never shows the overwrite dialog: different dictations get a
                // free numbered name, and identical ones at most get their properties refreshed.
                if (UserSettController.QuickAccess.WL_AutoResolveFilenameConflicts)
                {
                    bAllowStoringToDestination = true;
                    if (!bFileSizesIdentical)
                    {
                        // find a free file name
                        string sFileName = "";
                        // The candidate name is the base, "_", the counter string from
                        // generatePaddedCounterString(4, i), and the extension, for i from 2
                        // upward. For an XML-only destination one more extension is taken off the
                        // base and put in front of the extension, so the counter comes before both
                        // extensions and not between them.
                        string sPartialFileNameBase = DirectoryHelper.getFullFileNameWithoutExtension(fiDest.FullName);
                        // get extension withOUT webdrive variants
                        string sPartialFileNameExtension = DirectoryHelper.getFileExtension(fiDest.FullName, true);
                        // Destination is an xml file.
                        if (bDestXmlOnlyExists)
                        {
                            sPartialFileNameExtension = DirectoryHelper.getFileExtension(sPartialFileNameBase, true) + sPartialFileNameExtension;
                            sPartialFileNameBase = DirectoryHelper.getFullFileNameWithoutExtension(sPartialFileNameBase);
                        }
                        for (int i = 2; i < 10000; i++)
                        {

                            sFileName = sPartialFileNameBase + "_" + generatePaddedCounterString(4, i) + sPartialFileNameExtension;
                            // A candidate is accepted only if neither it nor, for names not ending
                            // in .xml, its .xml sidecar exists. If all candidates up to 9999 are
                            // taken, fiTargetDest stays the original destination.
                            if (!DirectoryHelper.CommonFastFileExists(sFileName) && (sFileName.EndsWith(".xml", true, null) || !DirectoryHelper.CommonFastFileExists(sFileName + ".xml")))
                            {
                                fiTargetDest = new FileInfo(sFileName);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // identical dictation: only the properties are copied if the source xml is newer
                        if (DirectoryHelper.CommonFastFileExists(dictSource.XMLFileName))
                        {
                            fiSourceXml = new FileInfo(dictSource.XMLFileName);
                            if (DirectoryHelper.CommonFastFileExists(dictDest.XMLFileName))
                            {
                                FileInfo fiDestXml = new FileInfo(dictDest.XMLFileName);
                                if (fiSourceXml.LastWriteTime > fiDestXml.LastWriteTime)
                                {
                                    fiTargetDest = fiDestXml;
                                    bCopyXmlOnly = true;
                                }
                                else
                                {
                                    bAllowStoringToDestination = false;
                                }
                            }
                            else
                            {
                                // The destination has no XML yet, so the target becomes the
                                // destination dictation name plus ".xml".
                                fiTargetDest = new FileInfo(dictDest.DictationFileName + ".xml");
                                bCopyXmlOnly = true;
                            }
                            // An XML-only update is not done on WebDrive or on a dictation locked
                            // for the current user. Instead the user picks a new name for a full
                            // copy, and an empty or cancelled choice means nothing is stored.
                            if (bCopyXmlOnly && (ObjectFactory.GetInstance<WebDriveUtility>().IsWebDrivePath(fiDest.FullName) || DictContWrapper.isLockedForCurrentUser(dictDest.Locked, dictDest.State, dictDest.LastUserName)))
                            {
                                bCopyXmlOnly = false;
                                string sNewFullName = null;
                                try
                                {
                                    // Opened and Closed are raised around the rename prompt, and
                                    // the finally block makes sure Closed fires even if the prompt
                                    // throws.
                                    fireOverwriteDictationDialogOpenedEvent();
                                    sNewFullName = DictRenameHelper.ShowChooseNewDictationName(fiDest.FullName);
                                }
                                finally
                                {
                                    fireOverwriteDictationDialogClosedEvent();
                                }
                                bAllowStoringToDestination = !string.IsNullOrEmpty(sNewFullName);
                                if (bAllowStoringToDestination)
                                {
                                    fiTargetDest = new FileInfo(sNewFullName);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Manual mode: different dictations may be stored. An identical one is stored
                    // only when the source has an XML and the destination XML is missing or older
                    // than it.
                    bAllowStoringToDestination = !bFileSizesIdentical;
                    // identical dictation: storing is allowed only if the source xml is newer
                    if (!bAllowStoringToDestination && DirectoryHelper.CommonFastFileExists(dictSource.XMLFileName))
                    {
                        if (DirectoryHelper.CommonFastFileExists(dictDest.XMLFileName))
                        {
                            FileInfo fiSrcXml = new FileInfo(dictSource.XMLFileName);
                            FileInfo fiDestXml = new FileInfo(dictDest.XMLFileName);
                            if (fiSrcXml.LastWriteTime > fiDestXml.LastWriteTime)
                            {
                                bAllowStoringToDestination = true;
                            }
                        }
                        else
                            bAllowStoringToDestination = true;
                    }
                    if (bAllowStoringToDestination)
                    {
                        // WebDrive destination or locked dictation: ask for a new name
                        if (ObjectFactory.GetInstance<WebDriveUtility>().IsWebDrivePath(fiDest.FullName) || DictContWrapper.isLockedForCurrentUser(dictDest.Locked, dictDest.State, dictDest.LastUserName))
                        {
                            string sNewFullName = null;
                            try
                            {
                                fireOverwriteDictationDialogOpenedEvent();
                                sNewFullName = DictRenameHelper.ShowChooseNewDictationName(fiDest.FullName);
                            }
                            finally
                            {
                                fireOverwriteDictationDialogClosedEvent();
                            }
                            bAllowStoringToDestination = !string.IsNullOrEmpty(sNewFullName);
                            if (bAllowStoringToDestination)
                            {
                                fiTargetDest = new FileInfo(sNewFullName);
                            }

                        }
                        // file exists: we must ask for overwriting the existing file.
                        else if (AlwaysOverwriteExistingDestination != enFileOpDialogResult.NO_ALL && AlwaysOverwriteExistingDestination != enFileOpDialogResult.YES_ALL)
                        {
                            enFileOpDialogResult dr = enFileOpDialogResult.CANCEL;
                            using (FrmFileOpDlgBase dlg = FormManager.I.WLMain.createFileOpDlgFormInWLThread())
                            {
                                if (bAutoDismiss)
                                {
                                    // With bAutoDismiss set, the dialog's AutoDismissTime is set
                                    // to 5 so it closes without user input.
                                    dlg.AutoDismissTime = 5;
                                }

                                dlg.Text = WLStrings.MESSAGE_TITLE_OVERWRITE_DICT_GENERIC;
                                dlg.DialogMessageText = String.Format(WLStrings.MESSAGE_CONFIRM_OVERWRITE_DICT_X_WITH_DICT_Y, sInfoDest + "\n", sInfoSource + "\n");
                                dlg.YesNoAllButtonsVisible = bMultipleFiles;
                                dlg.CancelButtonVisible = bMultipleFiles;

                                try
                                {
                                    fireOverwriteDictationDialogOpenedEvent();
                                    WorklistMainClass.I.NormalMainForm.showModalFormInWLThread(dlg);
                                }
                                finally
                                {
                                    fireOverwriteDictationDialogClosedEvent();
                                }

                                // The dialog's answer is returned to the caller, so a YES_ALL or
                                // NO_ALL reaches later calls through
                                // AlwaysOverwriteExistingDestination. CANCEL also sets
                                // UserAborted, and only YES or YES_ALL allow storing.
                                dr = dlg.FileOpDialogResult;
                                bAllowStoringToDestination = (dr == enFileOpDialogResult.YES || dr == enFileOpDialogResult.YES_ALL);
                                result.AlwaysOverwriteExistingDestination = dr;
                                result.UserAborted = dr == enFileOpDialogResult.CANCEL;
                            }
                        }
                        else
                        {
                            // A YES_ALL carried over from an earlier file overwrites without
                            // asking, and NO_ALL skips without asking.
                            bAllowStoringToDestination = (AlwaysOverwriteExistingDestination == enFileOpDialogResult.YES || AlwaysOverwriteExistingDestination == enFileOpDialogResult.YES_ALL);
                        }
                    }
                }
            }
            else
            {
                // Nothing exists at the destination, so the copy goes ahead with no checks or
                // prompts.
                bAllowStoringToDestination = true;
            }
            if (bAllowStoringToDestination)
            {
                try
                {
                    // The target is checked against the source again because fiTargetDest may have
                    // changed above; a target equal to the source (ignoring case) means no file
                    // operation.
                    if (fiSource.FullName.ToLower() != fiTargetDest.FullName.ToLower())
                    {
                        bool renameKillsDictationOnOffline = false;
                        if (bCopyXmlOnly && fiSourceXml != null)
                        {
                            // Only the property XML is copied over the destination XML, and the
                            // list entry of the original destination is refreshed when refresh is
                            // one-by-one.
                            DirectoryHelper.copyFile(fiSourceXml.FullName, fiTargetDest.FullName);
                            if (enDictRefreshMode == enDictationRefreshMode.REFRESH_ONE_BY_ONE)
                            {
                                FolderDSManager.I.refreshDictationEntry(fiDest.FullName);
                            }

                        }
                        else
                        {
                            // I. An existing destination dictation is moved away to a temporary folder
                            string sMoveOutFileName = "";
                            string sTargetDict = fiTargetDest.FullName;
                            try
                            {
                                // move existing dictation to temporary folder
                                sMoveOutFileName = Path.Combine(DirectoryHelper.getTempDirectory(), System.Guid.NewGuid().ToString());
                                if (!Directory.Exists(sMoveOutFileName))
                                {
                                    Directory.CreateDirectory(sMoveOutFileName);
                                }
                                sMoveOutFileName = Path.Combine(sMoveOutFileName, Path.GetFileName(sTargetDict));

                                // check for writing to webdrive
                                if (bDestXmlOnlyExists && DirectoryHelper.CommonFastFileExists(sTargetDict + ".xml") && !Thread.CurrentThread.IsBackground)
                                {
                                    RecordOrTranscribeDictationThreadParam threadParams = new RecordOrTranscribeDictationThreadParam(sTargetDict, SingleDictationOperations.RecordOrTranscribeDictationType.NotInteresting);

                                    new WebDriveProcess().Start(sTargetDict, UploadDictationToWebDrive, threadParams);

                                    // check whether operation aborted or not
                                    if (threadParams.IsAborted)
                                    {
                                        // the operation aborted
                                        return result;
                                    }
                                }
                                // The existing destination is moved out of the way before the
                                // copy, so the copy lands on a free path and the original can be
                                // restored.
                                DictContWrapper.moveDictation(sTargetDict, sMoveOutFileName);

                                // II. Copy dictation to the destination under the target file name
                                DictContWrapper.copyDictationWithNewName(fiSource.FullName, sTargetDict, enDictRefreshMode);

                                // III. fix dictation state as needed
                                IDictationProperty dict = null;
                                // A Dragon dictation other than an .xml gets its XML built from
                                // the media file: the properties are saved first if no XML exists,
                                // then updated from the sound file, then the list entry is
                                // refreshed.
                                if (DirectoryHelper.IsDragonDictation(sTargetDict) && Path.GetExtension(sTargetDict).ToLower() != ".xml")
                                {
                                    // In case of converted Dragon dictation, we have to get properties from media file and create dictation XML file
                                    if (!File.Exists(sTargetDict + ".xml"))
                                    {
                                        dict = DictContWrapper.getDictationPropertyObject(sTargetDict);
                                        dict.SaveDictationProperties();
                                    }
                                    updateXMLFromSoundFile(sTargetDict + ".xml", sTargetDict, true, null);
                                    FolderDSManager.I.refreshDictationEntry(sTargetDict);
                                }
                                dict = DictContWrapper.getDictationPropertyObject(sTargetDict);
                                // A requested state is applied only to non-Dragon dictations. For
                                // SR dictations, a change to Transcribing, Recording, Undefined or
                                // NotDefined is skipped, so their current state is kept. When
                                // applied, the state is saved to the XML and the cache, and the
                                // entry is refreshed in one-by-one mode.
                                if (newDictationState != enDictationState.NotDefined && !DirectoryHelper.IsDragonDictation(sTargetDict))
                                {
                                    bool bSoftPassTranscribingReadyDictationsToReadyTranscribing = dict.IsSrDictation && (newDictationState == enDictationState.Transcribing || newDictationState == enDictationState.NotDefined || newDictationState == enDictationState.Recording || newDictationState == enDictationState.Undefined);
                                    if (dict.State != newDictationState && !bSoftPassTranscribingReadyDictationsToReadyTranscribing)
                                    {
                                        dict.State = newDictationState;
                                        dict.SaveDictationProperties();
                                        DictContWrapper.DictPropController.SaveFileToCache(dict);
                                        if (enDictRefreshMode == enDictationRefreshMode.REFRESH_ONE_BY_ONE)
                                        {
                                            FolderDSManager.I.refreshDictationEntry(sTargetDict);
                                        }
                                    }
                                }
                                // A copy that ends up Canceled or Erased is deleted at once, and
                                // the result then does not report a completed operation.
                                if (dict.State == enDictationState.Canceled || dict.State == enDictationState.Erased)
                                {
                                    // remove canceled or erased dictation
                                    if (DirectoryHelper.CommonFastFileExists(sTargetDict))
                                    {
                                        DictContWrapper.deleteDictation(sTargetDict);
                                        renameKillsDictationOnOffline = true;
                                    }
                                }

                            }
                            catch
                            {
                                // in case of exception to restore original dictation
                                if (sMoveOutFileName != "")
                                {
                                    try
                                    {
                                        // ensure to delete potentionally half-way copied file
                                        if (DirectoryHelper.CommonFastFileExists(sTargetDict))
                                        {
                                            DictContWrapper.deleteDictation(sTargetDict);
                                        }
                                        // restore original file name
                                        DictContWrapper.moveDictation(sMoveOutFileName, sTargetDict);
                                    }
                                    catch (Exception restoreExc)
                                    {
                                        // keep the temporary folder: it still holds the original dictation
                                        Trace.LogError(restoreExc);
                                        // Clearing the name stops the finally block from deleting
                                        // the temporary folder, which still holds the only copy of
                                        // the original dictation after a failed restore.
                                        sMoveOutFileName = "";
                                    }
                                }
                                throw;
                            }
                            finally
                            {
                                // remove the temporary folder: it is not needed anymore
                                if (sMoveOutFileName != "")
                                {
                                    // Runs after success, abort or a successful rollback;
                                    // deleteDirectorySafe removes the GUID folder together with
                                    // any dictation left in it.
                                    DirectoryHelper.deleteDirectorySafe(Path.GetDirectoryName(sMoveOutFileName), true);
                                }
                            }

                        }

                        // DestinationFileInfo and OperationHappened are set only when the copy
                        // still exists, so a copy deleted for its Canceled or Erased state reports
                        // no operation.
                        if (!renameKillsDictationOnOffline)
                        {
                            result.DestinationFileInfo = fiTargetDest;
                            result.OperationHappened = true;
                        }

                        // IV. Source dictation is removed if requested
                        if (bDeleteSourceFile && enDictRefreshMode == enDictationRefreshMode.REFRESH_ONE_BY_ONE)
                        {
                            DictContWrapper.deleteDictation(fiSource.FullName);
                        }
                    }
                }
                catch (Exception exc)
                {
                    // any exception shows that operation happened but was partially executed and failed
                    result.ErrorHappened = true;
                    result.LastException = exc;
                    Trace.LogError(exc);
                }
            }

            return result;
        }
        #endregion

        #endregion
    }
}
