using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Data;
using System.Timers;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Configuration;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.Diagnostics;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.NotificationDialogs;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;
using System.ServiceModel;
using Zentevik.GALNENIA.SpeechExec.Common.API;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.DataSets;
using SpeechExec.Core.UI.WinForms.Forms;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using Zentevik.GALNENIA.SpeechExec.Core.Extensions;
using SpExec.WebDrive.Client;
using CarouselTest;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement
{
    internal sealed class TypistTrayManager
    {
        private const string ClassName = "TypistTrayManager";

        internal delegate void NewTypistTrayDictationArrivedEventHandler();
        internal delegate void NewTypistTrayDictationDeletedEventHandler();
        internal event NewTypistTrayDictationDeletedEventHandler NewTypistTrayDictationDeleted;
        internal event EventHandler TranPendingFolderContentsChanged;
        internal static event EventHandler TypistTrayManagerInitialised;

        private string m_sNotificationFilterString = "";                // The current filter string
        private string m_sNotificationLocalizedFilterString = "";       // Localized version of m_sNotificationFilterString

        private DSFILELIST m_dsTypistTray = null;
        private DSFILELIST _dsSELiveToDo = null;
        private DataView m_dvTypistTray = null;
        private DataView _dvSELiveToDo = null;
        private FrmNewDictNotif m_frmNotifDialog = null;
        private System.Timers.Timer m_timReminder = null;
        private static TypistTrayManager m_Inst = null;

        /// <summary>Set by the main window when it closes because Windows shuts down.</summary>
        internal static bool IsSystemShutDown { get; set; }
        private object m_LockObjForDictEvents = new object();

        private TypistTrayManager()
        {
            Trace.LogEnter(ClassName, "TypistTrayManager");
            m_timReminder = new System.Timers.Timer();
            m_timReminder.Stop();
            m_timReminder.Elapsed += onReminderTimerElapsed;
            setReminderTimer();
            UserSettController.UserSettingsChanged += onUserSettingsChanged;
            fillTypistTrayDSIfEmpty();

            FolderDSManager.I.DictationCreatedOrModified += onNewTranPendingFolderDictation;
            FolderDSManager.I.DictationDeleted += onDeletedTranPendingFolderDictation;
            FolderDSManager.I.FolderPropertiesChanged += onFolderPropertiesChanged;
            FolderDSManager.I.TranPendingFolderContentsChanged += onTranPendingFolderContentsChanged;
        }

        #region Public properties
        internal static TypistTrayManager I
        {
            get { return m_Inst; }
        }


        internal DataView TypistTrayDictationsDV
        {
            get
            {
                fillTypistTrayDSIfEmpty();
                return m_dvTypistTray;
            }
        }

        internal DataSet TypistTrayDictationsDS
        {
            get
            {
                fillTypistTrayDSIfEmpty();
                return m_dsTypistTray;
            }
        }

        internal DataView SELiveToDoDataView
        {
            get
            {
                fillTypistTrayDSIfEmpty();
                return _dvSELiveToDo;
            }
        }
        internal DataSet SELiveToDoDataSet
        {
            get
            {
                fillTypistTrayDSIfEmpty();
                return _dsSELiveToDo;
            }
        }

        #endregion Public properties

        internal static void initialize()
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name);
            deinitialize();
            m_Inst = new TypistTrayManager();
            fireTypistTrayManagerInitialised();
        }

        private static void fireTypistTrayManagerInitialised()
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name);
            if (TypistTrayManagerInitialised != null)
                TypistTrayManagerInitialised(null, EventArgs.Empty);
        }

        internal static void deinitialize()
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name);
            if (m_Inst != null)
                m_Inst.deinitInstance();

            m_Inst = null;
        }


        internal void setNotificationFilter(string filterString, string localizedFilterString)
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name, "{0}, {1}", filterString, localizedFilterString);
            m_sNotificationFilterString = filterString;
            m_sNotificationLocalizedFilterString = localizedFilterString;
        }

        internal void updateFilter()
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name);
            refillTypistTrayDS();
            bool applyFilter = FolderDSManager.I.UseFilters;
            if (m_dvTypistTray != null)
            {
                m_dvTypistTray.RowFilter = (applyFilter) ? FolderDSManager.I.FileListFilterString : "";
                m_dvTypistTray.Sort = FolderDSManager.I.FileListSortString;
                performNotificationSteps(false, true);
            }
        }


        internal void updateSorting()
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name);
            if (m_dvTypistTray != null)
                m_dvTypistTray.Sort = FolderDSManager.I.FileListSortString;
        }


        internal void CloseNotificationWindow()
        {
            Trace.LogEnter(ClassName, "CloseNotificationWindow");

            if (m_frmNotifDialog != null)
                m_frmNotifDialog.Close();
        }

        internal void SetNotificationWindowTopMost()
        {

            Trace.LogEnter(ClassName, "SetNotificationWindowTopMost");
            if (m_frmNotifDialog != null && !m_frmNotifDialog.IsDisposed)
            {
                if (m_frmNotifDialog.InvokeRequired)
                {
                    m_frmNotifDialog.Invoke((VoidDelegate)SetNotificationWindowTopMost);
                    return;
                }

                m_frmNotifDialog.TopMost = true;
            }
        }


        internal static bool IsTypistTrayInputFolder(FolderType folderType)
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name);
            return (folderType == FolderType.TRAN_PENDING_FOLDER) || 
                   (folderType == FolderType.TRAN_SUSPENDED_FOLDER) ||
                   (folderType == FolderType.INBOX_FOLDER);
        }

        private void deinitInstance()
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name);
            m_timReminder.Stop();
            try { FolderDSManager.I.DictationCreatedOrModified -= onNewTranPendingFolderDictation; }
            catch { }
            try { FolderDSManager.I.DictationDeleted -= onDeletedTranPendingFolderDictation; }
            catch { }
            try { FolderDSManager.I.FolderPropertiesChanged -= onFolderPropertiesChanged; }
            catch { }
            try { FolderDSManager.I.TranPendingFolderContentsChanged -= onTranPendingFolderContentsChanged; }
            catch { }
            try { UserSettController.UserSettingsChanged -= onUserSettingsChanged; }
            catch { }

            m_dvTypistTray = null;
            m_dsTypistTray = null;
        }

        private void onNewTranPendingFolderDictation(DSFILELIST newDictRowDS, IDictationProperty dictProperties, bool existingDictation, ModifiedDictationFolderType folderType, string folderID)
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name, "{0}, {1}", existingDictation, folderID);
            if (folderType != ModifiedDictationFolderType.TranPendingFolder)
                return;

            Trace.Log("onNewTranPendingFolderDictation:" + dictProperties.DictationFileName);
            lock (m_LockObjForDictEvents)
            {
                fillTypistTrayDSIfEmpty();
                if (m_dvTypistTray == null)
                    return;

                DSFILELIST.DICTATIONRow newDictRow = newDictRowDS.DICTATION.Rows[0] as DSFILELIST.DICTATIONRow;
                TypistTrayDictationInfo dictInfoBeforeMerge = new TypistTrayDictationInfo();
                bool isWebDrivePath = ObjectFactory.GetInstance<WebDriveUtility>(false).IsWebDrivePath(folderID);
                if (UserSettController.QuickAccess == null)
                    return;

                bool bShowNotification = UserSettController.QuickAccess.Rules_ActiveAuthorProfileName != newDictRow.INNER_LAST_USER;

                if (UserSettController.QuickAccess.Notif_NotificationEnabled)
                {
                    if (UserSettController.QuickAccess.Notif_ForUrgentDictationsOnly)
                    {
                        if (bShowNotification)
                            bShowNotification = newDictRow.INNER_ISURGENT;
                    }
                    if (bShowNotification)
                        getTypistTrayDictationInfo(dictInfoBeforeMerge, GetTypistTrayDictationInfoFlags.GET_ALL_EXISTING_FILENAMES, !isWebDrivePath);
                }


                if (isWebDrivePath)
                    _dsSELiveToDo.MergeNewData(newDictRowDS);
                else
                    m_dsTypistTray.MergeNewData(newDictRowDS);

                if (bShowNotification)
                {
                    TypistTrayDictationInfo dictInfoAfterMerge = new TypistTrayDictationInfo();
                    getTypistTrayDictationInfo(dictInfoAfterMerge, GetTypistTrayDictationInfoFlags.GET_ALL_EXISTING_FILENAMES, !isWebDrivePath);
                    if ((!isWebDrivePath &&
                         !dictInfoBeforeMerge.LocalExistingDictIDs.Contains(newDictRow.FILESPEC) &&
                         dictInfoAfterMerge.LocalExistingDictIDs.Contains(newDictRow.FILESPEC) &&
                         dictInfoAfterMerge.LocalExistingDictIDsCount > dictInfoBeforeMerge.LocalExistingDictIDsCount)
                        ||
                        (isWebDrivePath &&
                         !dictInfoBeforeMerge.WebDriveExistingDictIDs.Contains(newDictRow.FILESPEC) &&
                         dictInfoAfterMerge.WebDriveExistingDictIDs.Contains(newDictRow.FILESPEC) &&
                         dictInfoAfterMerge.WebDriveExistingDictIDsCount > dictInfoBeforeMerge.WebDriveExistingDictIDsCount)
                        )
                    {
                        fireNewTypistTrayDictationArrivedEvent(isWebDrivePath, dictProperties);
                    }
                }
            }
        }

        private TypistTrayDictationInfo getTypistTrayDictationInfo()
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name);
            return getTypistTrayDictationInfo(GetTypistTrayDictationInfoFlags.GET_ALL_EXISTING_FILENAMES | GetTypistTrayDictationInfoFlags.GET_ALL_PROCESSABLE_FILENAMES);
        }

        private TypistTrayDictationInfo getTypistTrayDictationInfo(GetTypistTrayDictationInfoFlags getFlags, bool throwException = false)
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name);
            TypistTrayDictationInfo dictInfo = new TypistTrayDictationInfo();
            getTypistTrayDictationInfo(dictInfo, getFlags, local: true, throwException: throwException);
            getTypistTrayDictationInfo(dictInfo, getFlags, local: false, throwException: throwException);
            return dictInfo;
        }

        private void getTypistTrayDictationInfo(TypistTrayDictationInfo dictInfo, GetTypistTrayDictationInfoFlags getFlags, bool local, bool throwException = false)
        {
            DSFILELIST dsSource = (local) ? m_dsTypistTray : _dsSELiveToDo;
            DataView dvSource = (local) ? m_dvTypistTray : _dvSELiveToDo;
            if (dvSource == null)
                return;
            DSFILELIST.DICTATIONDataTable dtSourceClone = dsSource.DICTATION.Clone() as DSFILELIST.DICTATIONDataTable;

            bool wasDVFilterEmpty = (dvSource.RowFilter == "");
            if (wasDVFilterEmpty && m_sNotificationFilterString != "")
                dvSource.RowFilter = m_sNotificationFilterString;
            try
            {
                foreach (DataRowView drvCurr in dvSource)
                {
                    DSFILELIST.DICTATIONRow dictRow = drvCurr.Row as DSFILELIST.DICTATIONRow;
                    if (m_sNotificationFilterString != "" && (!wasDVFilterEmpty))
                    {
                        // check if row fits notification filter
                        dtSourceClone.Rows.Add(dictRow.ItemArray);
                        try
                        {
                            if (dtSourceClone.Select(m_sNotificationFilterString).Length == 0)
                                continue;
                        }
                        finally
                        {
                            dtSourceClone.Clear();
                        }
                    }
                    if (dictRow != null)
                    {
                        string sFileSpec = "";

                        try { sFileSpec = dictRow.FILESPEC; }
                        catch { sFileSpec = ""; }

                        if (String.IsNullOrEmpty(sFileSpec) == false)
                        {
                            dictInfo.addExistingDictID(sFileSpec, local: local);
                            if ((getFlags & GetTypistTrayDictationInfoFlags.GET_ALL_PROCESSABLE_FILENAMES) != 0)
                            {
                                try
                                {
                                    if (WorkflowManager.isDictationProcessable(dictRow))
                                    {
                                        DateTime creationTS = (dictRow.IsNull("CreationDateTime")) ? DateTime.MinValue : (DateTime)dictRow["CreationDateTime"];
                                        dictInfo.addProcessableDictID(sFileSpec, local: local, authorName: dictRow["Author"] as string,
                                            creation: creationTS, length: new TimeSpan(0, 0, dictRow.DICTLENGTHSECONDS), isPriority: dictRow.INNER_ISURGENT);
                                    }
                                }
                                catch (Exception e)
                                {
                                // just ignore it, it's not critical
#if DEBUG
                                    ErrorHelper.ShowErrorMessage(e);
#endif
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                if (throwException)
                    throw;
            }
            finally
            {
                if (wasDVFilterEmpty)
                    dvSource.RowFilter = "";
            }
        }

        private void refillTypistTrayDS()
        {
            if (FolderDSManager.I == null)
                return;
            refillTypistTrayDataObjects(ref m_dsTypistTray, ref m_dvTypistTray, FolderDSManager.I.getTypistTrayInputDSs());
            refillTypistTrayDataObjects(ref _dsSELiveToDo, ref _dvSELiveToDo, FolderDSManager.I.getWebDriveToDoInputDataSets());
        }

        private void refillTypistTrayDataObjects(ref DSFILELIST dsToRefill, ref DataView dvToReconfigure, DataSet[] newSourceDatasets)
        {
            Trace.LogEnter(ClassName, "refillTypistTrayDS");
            if (FolderDSManager.I == null)  // how could that be? Unfortunately for some users it can happen!
                return;

            if (dsToRefill == null)
                dsToRefill = FileListController.Instance.getEmptyDS();
            else
            {
                dsToRefill.Clear();
            }
            dsToRefill.DICTATION.BeginLoadData();
            for (int i = 0; i < newSourceDatasets.Length; i++)
                if (newSourceDatasets[i] != null)
                    dsToRefill.Merge(newSourceDatasets[i]);
            dsToRefill.AcceptChanges();
            dsToRefill.DICTATION.EndLoadData();

            if (dvToReconfigure == null)
                dvToReconfigure = new DataView();
            dvToReconfigure.Table = dsToRefill.DICTATION;
            if (FolderDSManager.I != null)
            {
                dvToReconfigure.RowFilter = (FolderDSManager.I.UseFilters) ? FolderDSManager.I.FileListFilterString : "";
                dvToReconfigure.Sort = FolderDSManager.I.FileListSortString;
            }
        }


        private void fillTypistTrayDSIfEmpty()
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name);
            if (m_dvTypistTray != null)
                return;

            refillTypistTrayDS();
        }


        private void fireNewTypistTrayDictationArrivedEvent(bool newInWebDrive, IDictationProperty dictProp)
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name, "{0}", newInWebDrive);
            performNotificationSteps(true, false, newInWebDrive, true, dictProp);
        }

        private void onDeletedTranPendingFolderDictation(string sSoundFile, ModifiedDictationFolderType folderType)
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name, "{0}", sSoundFile);
            if (folderType != ModifiedDictationFolderType.TranPendingFolder)
                return;
            lock (m_LockObjForDictEvents)
            {
                Trace.Log("onDeletedTranPendingFolderDictation:" + sSoundFile);
                fillTypistTrayDSIfEmpty();
                
                DSFILELIST.DICTATIONRow dictrow = null;
                DSFILELIST dsForRow = ObjectFactory.GetInstance<WebDriveUtility>(false).IsWebDrivePath(sSoundFile) ? _dsSELiveToDo : m_dsTypistTray;
                dictrow = dsForRow.DICTATION.FindByFileSpec(sSoundFile);
                if (dictrow != null)
                {
                    dictrow.Delete();
                    dsForRow.AcceptChanges();
                }
                fireNewTypistTrayDictationDeletedEvent(sSoundFile);
            }
        }

        private void fireNewTypistTrayDictationDeletedEvent(string sSoundFile)
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name);
            if (NewTypistTrayDictationDeleted != null)
                NewTypistTrayDictationDeleted.BeginInvoke(null, null);
            if (m_frmNotifDialog != null)
            {
                int dictsDisplayedInTheDialog = 0;
                TypistTrayDictationInfo dictInfo = getTypistTrayDictationInfo();
                dictsDisplayedInTheDialog += dictInfo.LocalProcessableDictIDsCount;
                m_frmNotifDialog.NumOfWaitingDictValueLocal = dictInfo.LocalProcessableDictIDsCount;
                m_frmNotifDialog.NumOfAllDictValueLocal = dictInfo.LocalExistingDictIDsCount;
                if (ObjectFactory.GetInstance<WebDriveSettingsController>(false).IsWebDriveEnabled)
                {
                    m_frmNotifDialog.IsWebDriveEnabled = true;
                    m_frmNotifDialog.NumOfWaitingDictValueWebDrive = dictInfo.WebDriveProcessableDictIDsCount;
                    m_frmNotifDialog.NumOfAllDictValueWebDrive = dictInfo.WebDriveExistingDictIDsCount;
                    dictsDisplayedInTheDialog += dictInfo.WebDriveProcessableDictIDsCount;
                }
                else
                    m_frmNotifDialog.IsWebDriveEnabled = false;

                m_frmNotifDialog.RemoveNotificationDication(sSoundFile);
                if (dictsDisplayedInTheDialog == 0)
                    m_frmNotifDialog.Close();
            }
        }


        private void onFolderPropertiesChanged(string sFolderID, FolderType folderType)
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name, "{0}", sFolderID);
            if (IsTypistTrayInputFolder(folderType))
            {
                if (FormManager.I.WLMain.InvokeRequired)
                    FormManager.I.WLMain.Invoke(new VoidDelegate(reloadAndNotify));
                else
                    reloadAndNotify();
            }
        }

        private void onTranPendingFolderContentsChanged(object sender, EventArgs e)
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name);
            if (TranPendingFolderContentsChanged != null)
                TranPendingFolderContentsChanged(this, e);
        }

        internal void reload()
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name);
            refillTypistTrayDS();
        }

        internal void reloadAndNotify()
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name);
            TypistTrayDictationInfo oldDictInfo = new TypistTrayDictationInfo();
            bool isDictInfoOK = false;
            TypistTrayDictationInfo newDictInfo;
            try
            {
                oldDictInfo = getTypistTrayDictationInfo(GetTypistTrayDictationInfoFlags.GET_ALL_EXISTING_FILENAMES, throwException: true);
                isDictInfoOK = true;
            }
            catch (Exception ex)
            {
                Trace.LogDebug("Failed to get dictationInfo before compare to display notification!", ex);
                // Ignore it
            }
            refillTypistTrayDS();
            newDictInfo = getTypistTrayDictationInfo(GetTypistTrayDictationInfoFlags.GET_ALL_EXISTING_FILENAMES);

            if ((oldDictInfo.LocalExistingDictIDsCount != newDictInfo.LocalExistingDictIDsCount ||
                 oldDictInfo.WebDriveExistingDictIDsCount != newDictInfo.WebDriveExistingDictIDsCount)
                 && isDictInfoOK)
            {
                performNotificationSteps(true, true);
            }
        }

        private void performNotificationSteps(bool bNotification, bool bForceFullUpdate)
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name, "{0}, {1}", bNotification, bForceFullUpdate);
            bForceFullUpdate = true;
            performNotificationSteps(bNotification, bForceFullUpdate, ObjectFactory.GetInstance<WebDriveSettingsController>(false).IsWebDriveEnabled, true, null);
        }

        private void performNotificationSteps(bool bNotification, bool bForceFullUpdate, bool newInWebDrive, bool bForceNotification, IDictationProperty dictProp)
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name, "{0}, {1}, {2}", bNotification, bForceFullUpdate, bForceNotification);

            bool bShowNotification = bNotification && UserSettController.QuickAccess.Notif_NotificationEnabled;
            bool bSoundNotification = UserSettController.I.getBoolItem(SettingIDs.Notif_SoundNotificationEnabled).BoolValue;

            if (m_frmNotifDialog != null)
            {
                SetNotificationWindowTopMost();
                if (bForceFullUpdate || !bNotification)
                {
                    TypistTrayDictationInfo dictInfo = getTypistTrayDictationInfo();
                    m_frmNotifDialog.NumOfWaitingDictValueLocal = dictInfo.LocalProcessableDictIDsCount;
                    m_frmNotifDialog.NumOfAllDictValueLocal = dictInfo.LocalExistingDictIDsCount;

                    if (ObjectFactory.GetInstance<WebDriveSettingsController>(false).IsWebDriveEnabled)
                    {
                        m_frmNotifDialog.IsWebDriveEnabled = true;
                        m_frmNotifDialog.NumOfWaitingDictValueWebDrive = dictInfo.WebDriveProcessableDictIDsCount;
                        m_frmNotifDialog.NumOfAllDictValueWebDrive = dictInfo.WebDriveExistingDictIDsCount;
                    }
                    else
                        m_frmNotifDialog.IsWebDriveEnabled = false;

                    m_frmNotifDialog.NumOfWaitingDictValueWebDrive = dictInfo.WebDriveProcessableDictIDsCount;
                    m_frmNotifDialog.NumOfAllDictValueWebDrive = dictInfo.WebDriveExistingDictIDsCount;
                    m_frmNotifDialog.SetNotificationDictations(dictInfo.NotificationDictations);
                }
                else
                {
                    if (newInWebDrive)
                    {
                        m_frmNotifDialog.NumOfWaitingDictValueWebDrive++;
                        m_frmNotifDialog.NumOfAllDictValueWebDrive++;
                    }
                    else
                    {
                        m_frmNotifDialog.NumOfWaitingDictValueLocal++;
                        m_frmNotifDialog.NumOfAllDictValueLocal++;
                    }
                    if(dictProp != null)
                        m_frmNotifDialog.AddNotificationDication(dictProp);
                }
                m_frmNotifDialog.CriteriaText = m_sNotificationLocalizedFilterString;
                FormManager.I.WLMain.resetStatusBarPanels();
                if (bSoundNotification)
                {
                    if (m_frmNotifDialog.Visible)
                        performSoundNotification(SettingIDs.Notif_SoundNotificationEnabled, SettingIDs.Notif_SoundNotificationFileSpec);
                }
            }
            else
            {
                TypistTrayDictationInfo dictInfo = getTypistTrayDictationInfo();
                FormManager.I.WLMain.resetStatusBarPanels();
                bShowNotification = bShowNotification && bForceNotification &&
                                    ((newInWebDrive) ? (dictInfo.WebDriveExistingDictIDsCount > 0 || dictInfo.LocalExistingDictIDsCount > 0) : dictInfo.LocalExistingDictIDsCount > 0);
                bool bShowReminder = !bNotification && bForceNotification && UserSettController.QuickAccess.Notif_ReminderEnabled &&
                                     ((newInWebDrive) ? (dictInfo.WebDriveExistingDictIDsCount > 0 || dictInfo.LocalExistingDictIDsCount > 0) : dictInfo.LocalExistingDictIDsCount > 0);

                if ((bShowNotification || bShowReminder)&&bSoundNotification)
                {
                    performSoundNotification(SettingIDs.Notif_SoundNotificationEnabled, SettingIDs.Notif_SoundNotificationFileSpec);
                }
                if (!bShowNotification && !bShowReminder)
                    return;
                if (!PlayRecController.I.IsPlayerVisible && FormManager.I.TopMostForm != FormManager.I.WLMain && !(FormManager.I.TopMostForm is FrmAskStartingNextDictation) && !(FormManager.I.TopMostForm is CarouselWindow))
                    return;

                m_frmNotifDialog = FormManager.I.WLMain.createTranNotifFormInWLThread();

                setNotifDialogStringsInWLThread(bNotification);
                m_frmNotifDialog.NumOfWaitingDictValueLocal = dictInfo.LocalProcessableDictIDsCount;
                m_frmNotifDialog.NumOfAllDictValueLocal = dictInfo.LocalExistingDictIDsCount;

                if (ObjectFactory.GetInstance<WebDriveSettingsController>(false).IsWebDriveEnabled)
                {
                    m_frmNotifDialog.IsWebDriveEnabled = true;
                    m_frmNotifDialog.NumOfWaitingDictValueWebDrive = dictInfo.WebDriveProcessableDictIDsCount;
                    m_frmNotifDialog.NumOfAllDictValueWebDrive = dictInfo.WebDriveExistingDictIDsCount;
                }
                else
                    m_frmNotifDialog.IsWebDriveEnabled = false;

                m_frmNotifDialog.NumOfWaitingDictValueWebDrive = dictInfo.WebDriveProcessableDictIDsCount;
                m_frmNotifDialog.NumOfAllDictValueWebDrive = dictInfo.WebDriveExistingDictIDsCount;


                m_frmNotifDialog.SetNotificationDictations(dictInfo.NotificationDictations);
                m_frmNotifDialog.CriteriaText = m_sNotificationLocalizedFilterString;

                m_frmNotifDialog.NotificationSettingChanged +=
                    delegate(Dictionary<SettingID, bool> newSettings)
                    {
                        newSettings.Keys.ForEach(settingID =>
                        {
                            BoolSettingItem settItem = UserSettController.I.getBoolItem(settingID);
                            if (settItem != null)
                            {
                                settItem.BoolValue = newSettings[settingID];
                                UserSettController.I.setItem(settItem, false, false);
                                if (settingID == SettingIDs.Notif_ReminderEnabled)
                                    setReminderTimer();
                            }
                        }
                            );
                        if (newSettings.Count > 0)
                            UserSettController.I.save(false); // save to CFG and DB DONT reload CFG file (otherwise just changed settings would be lost)
                    };

                m_frmNotifDialog.Closing += onNotifDialog_Closing;
                showNotifDialog();
                SetNotificationWindowTopMost();
            }
        }

        private void setNotifDialogStringsInWLThread(bool bNotification)
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name, "{0}", bNotification);
            if ((m_frmNotifDialog == null) || (FormManager.I.WLMain == null))
                return;

            if (FormManager.I.WLMain.InvokeRequired)
            {
                FormManager.I.WLMain.Invoke(new TemplatedVoidDelegate<bool>(setNotifDialogStringsInWLThread), bNotification);
                return;
            }

            m_frmNotifDialog.Text = (bNotification) ? WLStrings.FORM_TITLE_NEW_DICTATION_ARRIVED_NOTIFICATION : WLStrings.FORM_TITLE_WAITING_DICTATIONS_REMINDER;
            m_frmNotifDialog.ExplanationText = (bNotification) ? WLStrings.FORM_EXPLANATION_NEW_DICTATION_ARRIVED_NOTIFICATION : WLStrings.FORM_EXPLANATION_WAITING_DICTATIONS_REMINDER;
        }

        private void showNotifDialog()
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name);
            WorklistMainClass.I.NormalMainForm.showFormInWLThread(m_frmNotifDialog);
        }

        internal static void performSoundNotification(SettingID enabledSettID, SettingID soundFileSettID)
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name);
            BoolSettingItem settItem = UserSettController.I.getBoolItem(enabledSettID);
            if (settItem == null || settItem.BoolValue == false)
                return;
            try
            {
                StringSettingItem sndSettItem = UserSettController.I.getStringItem(soundFileSettID);
                string sSndFileName = "";

                if (sndSettItem == null || DirectoryHelper.CommonFastFileExists(sndSettItem.Value) == false)     // empty or wrong file name -->
                    sSndFileName = UserSettController.QuickAccess.ChimesDotWavFile;                             // get file famous chimes file by default
                else
                    sSndFileName = sndSettItem.Value;

                if (DirectoryHelper.CommonFastFileExists(sSndFileName))
                    APIHelper.sndPlaySound(sSndFileName, sndPlaySoundFlags.ASYNC | sndPlaySoundFlags.NODEFAULT);  // also for chimes.wav file (they're not played with the default Beep())
                else
                    APIHelper.Beep();           // only use this as a fallback measure
            }
            catch (Exception e)
            {
                Trace.LogError(e.Message);
                ErrorHelper.ShowErrorMessage(e);
            }
        }

        private void onNotifDialog_Closing(object sender, global::System.ComponentModel.CancelEventArgs e)
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name);
            if (m_frmNotifDialog != null)
                m_frmNotifDialog.Dispose();
            m_frmNotifDialog = null;
        }


        internal void stopReminderTimer()
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name);
            m_timReminder.Stop();
        }
        internal void setReminderTimer()
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name);
            bool bReminderStarts = UserSettController.QuickAccess.Notif_ReminderEnabled;
            if (!bReminderStarts)
            {
                m_timReminder.Stop();
                return;
            }
            int intReminderTimespanMinutes = UserSettController.I.getIntItem(SettingIDs.Notif_ReminderIntervalMinutes).IntValue;
            if (intReminderTimespanMinutes == 0)
            {
                m_timReminder.Stop();
                return;
            }


            int intTimerIntervalMilliseconds = intReminderTimespanMinutes * 60 * 1000;     // Convert to milliseconds
            if (m_timReminder.Enabled && (m_timReminder.Interval != intTimerIntervalMilliseconds))
            {
                m_timReminder.Stop();
                m_timReminder.Interval = intTimerIntervalMilliseconds;
            }
            else if (!m_timReminder.Enabled)
            {
                m_timReminder.Interval = intTimerIntervalMilliseconds;
            }
            m_timReminder.Enabled = bReminderStarts;
        }


        private void onReminderTimerElapsed(object sender, ElapsedEventArgs e)
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name);
            try
            {
                stopReminderTimer();
                performNotificationSteps(false, false);
            }
            finally
            {
                setReminderTimer();
            }
        }
        private void onUserSettingsChanged(UserSettingsChangedEventArgs e)
        {
            Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name);
            setReminderTimer();
        }
        [Flags]
        internal enum GetTypistTrayDictationInfoFlags
        {
            NO_FLAGS = 0x00,
            GET_ALL_EXISTING_FILENAMES = 0x01,
            GET_ALL_PROCESSABLE_FILENAMES = 0x02
        }
        private class TypistTrayDictationInfo
        {
            private const string ClassName = "TypistTrayDictationInfo";

            internal List<string> LocalExistingDictIDs = new List<string>();
            internal List<string> LocalProcessableDictIDs = new List<string>();
            internal List<string> WebDriveExistingDictIDs = new List<string>();
            internal List<string> WebDriveProcessableDictIDs = new List<string>();

            public TypistTrayDictationInfo()
            {
                NotificationDictations = new DSNotifDictations.DictationsDataTable();
            }

            internal void addExistingDictID(string sDictID, bool local)
            {
                Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name, "{0}, {1}", sDictID, local);
                if (local)
                    LocalExistingDictIDs.Add(sDictID);
                else
                    WebDriveExistingDictIDs.Add(sDictID);
            }

            internal void addProcessableDictID(string sDictID, bool local, string authorName, DateTime creation, TimeSpan length, bool isPriority)
            {
                Trace.LogEnter(ClassName, MethodBase.GetCurrentMethod().Name, "{0}, {1}", sDictID, local);
                if (local)
                    LocalProcessableDictIDs.Add(sDictID);
                else
                    WebDriveProcessableDictIDs.Add(sDictID);
                NotificationDictations.AddDictationsRow(String.IsNullOrEmpty(authorName) ? WLStrings.TEXT_NOT_SPECIFIED : authorName, creation, length, sDictID, isPriority);
            }


            internal int LocalExistingDictIDsCount
            {
                get { return LocalExistingDictIDs.Count; }
            }

            internal int LocalProcessableDictIDsCount
            {
                get { return LocalProcessableDictIDs.Count; }
            }
            internal int WebDriveExistingDictIDsCount
            {
                get { return WebDriveExistingDictIDs.Count; }
            }
            internal int WebDriveProcessableDictIDsCount
            {
                get { return WebDriveProcessableDictIDs.Count; }
            }

            internal DSNotifDictations.DictationsDataTable NotificationDictations { get; private set; }
        }
    }
}
