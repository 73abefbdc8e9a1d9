/*
 * Runs the main worklist window. It hosts a dock container with the folder tree, device tree, file
 * grid and the filter, upload-queue and recognition-queue panels, along with a status bar and a
 * WPF toolbar. The constructor builds the layout, status bar, grid and drag-and-drop wiring, and
 * the first paint of the menu toolbar then runs the startup work that needs a shown window. A tree
 * selection passes through treeFolders_BeforeSelect and treeFolders_AfterSelect into
 * UpdateBasedOnSelectedTreeNode, which starts folder watchers and switches the grid view, while
 * grid events keep the status bar counts current. Many members can be called from worker threads
 * and re-invoke themselves on the UI thread before they touch controls. WndProc turns the close
 * button into hide-to-tray unless a real close is forced, and OnClosing asks for confirmation
 * while delivery, local-work files or queued uploads remain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinProgressBar;

using SpExec.Controls.Wpf.Toolbar;
using SpExec.Functionality.Main;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.AutoRefresh;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.Folders.Controls.Treenodes;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;

using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.API;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Threading;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Internal;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.SpeechControl;
using Zentevik.GALNENIA.SpeechExec.UICommon;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering;
using Zentevik.GALNENIA.SpeechExec.UICommon.Filtering;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.Updater;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Panels.Filter;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Panels.UploadQueue;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.AutoDismiss;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.NewUserWizard;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.NotificationDialogs;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Properties;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.FolderTree.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue;

using SpExec.Common.Environment;
using SpExec.WebDrive.Client.Activation.ClientState;

using SpeechExec.Core.UI.WinForms.Dialogs;
using SpeechExec.Core.UI.WinForms.Styling;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    /// This is the startup UI window with the worklist.
    /// </summary>
    public class FrmWorkListMain : SpecialMinimizableForm, IBarcodeScan, IProgressCallback
    {
        #region ---------- member variables -------------------------
        /// <summary>
        /// Starts true and is updated by WndProc on WM_NCACTIVATE. It is read back through
        /// IsActive.
        /// </summary>
        protected bool m_bActivated = true;
        /// <summary>
        /// Shows the total and selected dictation counts, each followed by its length in
        /// parentheses when the count is above zero. Only resetStatusBarPanels writes this text.
        /// </summary>
        protected UltraStatusPanel m_sbpDictNumber;
        /// <summary>
        /// Shows the priority dictation count. It is rewritten only when resetStatusBarPanels is
        /// called with bUpdatePriorityInfo true, so a selection change leaves it untouched.
        /// </summary>
        protected UltraStatusPanel m_sbpPriorityDictNumber;
        /// <summary>
        /// Created in initStatusBar only for non-author roles and null for authors, which is why
        /// resetStatusBarPanels checks it before writing the active author profile name.
        /// </summary>
        protected UltraStatusPanel m_sbpWindowsUserName;
        /// <summary>
        /// Label panel placed in front of the profile combo. It exists only for authors and stays
        /// null otherwise.
        /// </summary>
        protected UltraStatusPanel _sbpAuthorProfileText = null;
        /// <summary>
        /// Control-container panel that holds _authorProfileCombo. A plain text panel cannot be
        /// resized to fit the combo, so a container panel is used. It exists only for authors.
        /// </summary>
        protected UltraStatusPanel _authorProfileComboPanel = null;
        /// <summary>
        /// Drop-down of author profile names, created for authors only. Closing it on a different
        /// name switches the active author profile.
        /// </summary>
        protected UltraComboEditor _authorProfileCombo = null;

        /// <summary>
        /// Fixed 16-pixel icon panel that is visible exactly while _currentlyLoadingFolders holds
        /// at least one folder. Its tooltip lists the folders being loaded.
        /// </summary>
        protected UltraStatusPanel _sbpFolderLoading = null;

        /// <summary>
        /// Progress bar embedded in _sbpWebDriveProgress. Its range starts at 0..100 and can be
        /// changed through SetRange or Begin(min, max).
        /// </summary>
        protected UltraProgressBar _progressWebDriveSync = null;
        /// <summary>
        /// Panel that hosts the progress bar. It is shown alternately with _sbpWebDriveText by the
        /// client-state handler and by Begin/End.
        /// </summary>
        protected UltraStatusPanel _sbpWebDriveProgress = null;
        /// <summary>
        /// Text panel for the online/offline/up-to-date message. It is hidden while the progress
        /// panel is shown and hidden entirely in the unconfigured or registration states.
        /// </summary>
        protected UltraStatusPanel _sbpWebDriveText = null;
        /// <summary>
        /// Remembers that the upload queue panel was closed because of the client state rather than
        /// by the user. ShowUploadQueuePanelByClientState reopens the panel only when this flag is
        /// set, so a panel the user closed stays closed.
        /// </summary>
        private bool _uploadQueueHiddenByClientState = false;

        /// <summary>
        /// Set from outside through the write-only LoggedOffApplication property and handed to
        /// WorklistMainClass when the window closes.
        /// </summary>
        private bool _bLoggedOffApplication = false;

        /// <summary>
        /// Stays false until PerformActionsAtMainWindowDisplay finishes. treeFolders_AfterSelect
        /// rebuilds the file grid only after that point, so selections made during startup do not
        /// recreate the grid.
        /// </summary>
        private bool _isWorklistDisplayed = false;

        /// <summary>
        /// Folders whose dictations are still being collected. AddLoadingFolder and
        /// RemoveLoadingFolder change it under its SyncRoot lock, because callers can run on
        /// different threads.
        /// </summary>
        private SafeList<FolderItem> _currentlyLoadingFolders = new SafeList<FolderItem>();

        /// <summary>
        /// Hidden form created on first read of HiddenWindowHandle purely to supply a window
        /// handle. It is disposed in Dispose.
        /// </summary>
        private Form _frmHiddenWindowForDragon;
        #endregion


        #region ---------- constructors/destructors -------------------------
        /// <summary>
        /// The parameterless constructor performs the full setup, the same as passing preload
        /// false.
        /// </summary>
        public FrmWorkListMain() : this(false)
        {
        }

        /// <summary>
        /// With preload true, only the handle and the designer components are created. Layout,
        /// grid, status bar, toolbar, drag-and-drop and copy/paste wiring are all skipped by the
        /// early return, and so is the Load handler that triggers the startup actions.
        /// </summary>
        public FrmWorkListMain(bool preload)
        {
            Trace.LogEnter("FrmWorkListMain", "FrmWorkListMain", "{0}", preload);

            // Creates the window handle before anything else, so InvokeRequired and
            // Invoke/BeginInvoke in the members below have a thread to marshal to even before the
            // form is shown.
            CreateHandle();

            this.Location = new Point(0, 0);

            // Creates TM, SB, dockContainer, the WPF toolbar host and the separator label. Every
            // later step in this constructor uses them, so this call must come before the rest.
            InitializeComponent();

            if(preload)
            {
                return;
            }

            // The dock layout is set up before the folder toolbars and the file grid are
            // initialized inside it.
            dockContainer.InitializeDockLayout();

            dockContainer.InitializeFolderToolbars();

            dockContainer.FileGrid.Initialize();

            // The minimum size scales 800x600 by the DPI factor, and the casts truncate. For
            // example, a factor of 1.5 gives 1200x900, and a factor of 1.25 gives 1000x750.
            float zoomFactor = DpiHelper.GetScaleFactor(true);
            MinimumSize = new Size((int) (800*zoomFactor), (int) (600*zoomFactor));

            this.Icon = AppSpecificResources.AppIcon;

            // initStatusBar also subscribes to client-state changes and hands the upload queue
            // panel to the uploader, so the status bar panels it creates must exist before any
            // client-state event arrives.
            initStatusBar();



            initGridLabelToolTip();

            // The base class is told to restore the saved window size on the first paint rather
            // than here, before the window is shown.
            RestoreSizeInFirstPaint = true;


            setAppTitle();


            // Attaches the file grid to its controller and subscribes to the grid-change events
            // that feed the status bar counts.
            initFileList();

            // When the tray menu is requested, onTrayIconWrapper_RequestMenuItems replaces the
            // default items.
            m_trayIconWrapper.RequestMenuItems += new TrayIconRequestMenuItems(onTrayIconWrapper_RequestMenuItems);

            // Initializes the menu toolbar manager and applies the saved toolbar visibility.
            initToolbar();

            // attach folder trees for drag and drop functionality
            TreeDragDropController.I.attachControl(dockContainer.FolderTree.Tree);
            // Both trees take part in drag and drop. The device tree is attached as well as the
            // folder tree.
            TreeDragDropController.I.attachControl(dockContainer.DevicesTree.Tree);

            // attach FileList
            GridDragDropController.I.attachControl(dockContainer.FileGrid);
            // This runs after the grid is attached, so the folder types where dropping is disabled
            // apply to the attached grid.
            GridDragDropController.I.AttachDisabledDragDropFolderTypes();

            // set the extensions for Copy/Paste
            List<string> allowedExtentions = new List<string>();
            // Copy/paste accepts every media extension plus the XML extension.
            allowedExtentions.AddRange(ExtensionConstants.MediaExtensions);
            allowedExtentions.Add(ExtensionConstants.XML_FILE_EXTENSION);
            CopyPasteController.I.Initialize(allowedExtentions.ToArray());

            HelpWrapperObject = Help.I;
            HelpID = Help.HELP_ID_WORKLISTWINDOW;

            // The toolbar text setting is applied to the view model before the view model is bound
            // as DataContext, so the first render already uses it.
            WorklistMainClass.I.MainToolbarVM.IsToolbarButtonTextVisible = UserSettController.QuickAccess.WL_ToolbarDisplayToolbarItemText;
            mainToolbar.DataContext = WorklistMainClass.I.MainToolbarVM;

            // The remaining startup work needs a painted window, so Load only hooks the first
            // paint of the menu toolbar.
            Load += FrmWorkListMain_Load;
        }

        private void FrmWorkListMain_Load(object sender, EventArgs e)
        {
            // Load fires after the constructor has finished. The paint hook set here runs
            // PerformActionsAtMainWindowDisplay once the menu toolbar paints for the first time.
            Trace.LogEnter("FrmWorkListMain", "FrmWorkListMain_Load");

            // just after the constructors ends, we assign a paint handler for the first
            // toolbar. this will be fired on first paint onaly and thus we can init some
            // preferences after the paint (which does not work in the constructor)

            TM.Toolbars[0].UIElement.Control.Paint += new PaintEventHandler(MainMenu_OnPaint);
        }

        /// <summary>
        /// first paint of the main menu: unregister the handler and perform the actions at main window display.
        /// </summary>
        private void MainMenu_OnPaint(object sender, PaintEventArgs e)
        {
            // The handler unsubscribes itself before doing any work, so the startup actions run on
            // the first paint only. A delegate built with new for the same method and target
            // compares equal, so the removal succeeds.
            try { TM.Toolbars[0].UIElement.Control.Paint -= new PaintEventHandler(MainMenu_OnPaint); }
            catch { }

            try
            {
                // Any exception from the startup actions is logged and shown to the user instead
                // of escaping from the paint event.
                PerformActionsAtMainWindowDisplay();
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
                ErrorHelper.ShowErrorMessage(ex);
            }
        }



        #endregion



        #region ---------- public methods -------------------------
        /// <summary>
        /// set the title of the window according to the user type (author/transcr)
        /// </summary>
        public void setAppTitle()
        {
            // Takes the title from WLResourcesHelper, which gives a title specific to the current
            // role. activateWindow calls this method again on every activation.
            Trace.LogEnter("FrmWorkListMain", "setAppTitle");

            // the user is either an author or a transcr -> use the specific title strngs.
            Text = WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC;
        }
        #endregion

        #region ---------- internal methods -------------------------

        internal void SetCursor(Cursor cursor)
        {
            // Invoke is synchronous, so when this returns from a worker thread the cursor has
            // already been set on the UI thread.
            Trace.LogEnter("FrmWorkListMain", "SetCursor");
            if (InvokeRequired)
            {
                this.Invoke(new DelSetCursor(SetCursor), new object[] { cursor });
            }
            else
            {
                // we need a control method here in order to make the
                // software lock the cursor. otherwise the grid will not
                // show busy cursor!
                Cursor = cursor;
            }
        }

        // delegate for cursor switching.
        private delegate void DelSetCursor(Cursor cursor);




        /// <summary>
        /// Exposes the designer toolbars manager. UpdateRecognitionQueuePanelVisibleState checks it
        /// for the recognition tool.
        /// </summary>
        internal UltraToolbarsManager ToolbarMan
        {
            get { return TM; }
        }

        /// <summary>
        /// The inner tree control of the folder tree pane, as opposed to the pane wrapper.
        /// </summary>
        internal DictationFoldersTree FolderTree
        {
            get { return dockContainer.FolderTree.Tree; }
        }

        /// <summary>
        /// The inner tree control of the device tree pane.
        /// </summary>
        internal DictationFoldersTree DeviceFolderTree
        {
            get { return dockContainer.DevicesTree.Tree; }
        }

        internal UltraStatusBar StatusBar
        {
            // The status bar built in InitializeComponent and filled by initStatusBar.
            get { return SB; }
        }

        /// <summary>
        /// check if the mainwindow is activated
        /// </summary>
        public bool IsActive
        {
            // Reflects the last WM_NCACTIVATE seen in WndProc and starts out true.
            get { return m_bActivated; }
        }

        internal bool LoggedOffApplication
        {
            // Write-only. The value is stored and handed to WorklistMainClass in OnClosing.
            set { _bLoggedOffApplication = value; }
        }

        /// <summary>
        /// Hosts the WPF main toolbar. activateWindow and initToolbar set its visibility from the
        /// saved preference, and minimizeApplicationToTray forces it visible.
        /// </summary>
        public ElementHost MainToolbarHost => wpfToolbarHost;

        /// <summary>
        /// This will be used by remote desktop user Service Action
        /// </summary>
        public bool IsSystemShuttingDown { get; protected set; } = false;


        /// <summary>
        /// called after main window has been created. contains all initialization functionality which does not need to run in the constructor.
        /// </summary>
        internal void Initialize()
        {
            // Runs after the window has been created. It registers both trees with
            // FolderTreeController first, because the panel updates below rely on tree state.
            Trace.LogEnter("FrmWorkListMain", "Initialize");
            FolderTreeController.initialize(dockContainer.FolderTree.Tree, dockContainer.DevicesTree.Tree);
            // Show/Hide the Folder/DPM-Trees according to settings
            foreach (DockableControlPane pane in dockContainer.DockManager.ControlPanes)
            {
                // Load the initial states of the window state tools
                dockContainer.UpdatePaneStateToolCheckedState(pane);
            }

            // Each panel's visibility comes from the saved UI item info for the current role. When
            // nothing is saved, the folder tree and the device tree default to visible, while the
            // filter, recognition and upload queue panels default to hidden.
            UIItemInfo treeUIInfo = LocalPreferencesManager.I.loadUIItemInfo(RoleInfo.UserRoleAsInt, FunctionalityID.MNU_VIEW_TREE.LocalizationID);
            bool visible = (treeUIInfo != null ? treeUIInfo.Visible : true);
            // ShowPanel forwards the visibility to the dock container.
            ShowPanel(WorklistPanelType.FolderTree, visible);

            treeUIInfo = LocalPreferencesManager.I.loadUIItemInfo(RoleInfo.UserRoleAsInt, FunctionalityID.MNU_VIEW_DEVICES_TREE.LocalizationID);
            visible = (treeUIInfo != null ? treeUIInfo.Visible : true);
            ShowPanel(WorklistPanelType.DevicesTree, visible);

            treeUIInfo = LocalPreferencesManager.I.loadUIItemInfo(RoleInfo.UserRoleAsInt, FunctionalityID.MNU_VIEW_FILTER_PANEL.LocalizationID);
            visible = (treeUIInfo != null ? treeUIInfo.Visible : false);
            ShowPanel(WorklistPanelType.Filter, visible);
            // The filter list and the displayed filter are refreshed after the panel visibility
            // has been applied.
            UpdateFilterPanel();

            treeUIInfo = LocalPreferencesManager.I.loadUIItemInfo(RoleInfo.UserRoleAsInt, FunctionalityID.MNU_VIEW_RECOGNITION_PANEL.LocalizationID);
            visible = (treeUIInfo != null ? treeUIInfo.Visible : false);
            // For the recognition panel only the toolbar check state is set here.
            // UpdateRecognitionQueuePanelVisibleState then closes the pane when recognition is
            // unavailable, whatever the preference says.
            MainToolbarController.setStateToolCheckedState(FunctionalityID.MNU_VIEW_RECOGNITION_PANEL.ID, visible);
            UpdateRecognitionQueuePanelVisibleState();

            treeUIInfo = LocalPreferencesManager.I.loadUIItemInfo(RoleInfo.UserRoleAsInt, FunctionalityID.MNU_VIEW_UPLOAD_QUEUE.LocalizationID);
            visible = (treeUIInfo != null ? treeUIInfo.Visible : false);
            MainToolbarController.setStateToolCheckedState(FunctionalityID.MNU_VIEW_UPLOAD_QUEUE.ID, visible);
            // The upload queue is first shown from the preference and then closed again below if
            // the client state does not allow it.
            ShowPanel(WorklistPanelType.UploadQueue, visible);
            if (visible)
            {
                // In the NotConfigured, Registered and Unregistered states the queue is hidden and
                // _uploadQueueHiddenByClientState is set, so a later Online or Offline event
                // reopens it.
                var state = ObjectFactory.GetInstance<ClientStateController>().ClientState;
                if (
                    (state == AggregatedClientState.NotConfigured) ||
                    (state == AggregatedClientState.Registered) ||
                    (state == AggregatedClientState.Unregistered)
                )
                {
                    HideUploadQueuePanelByClientState();
                }
            }
        }

        /// <summary>
        /// called before main window is closed. contains all deinitialization functionality which does normally not need to run in the destructor.
        /// </summary>
        internal void Deinitialize()
        {
            // Detaches the two grid handlers attached in initFileList. Each removal has its own
            // try so that one failure does not skip the other.
            Trace.LogEnter("FrmWorkListMain", "Deinitialize");

            // events should therefore already be disconnected (if not, it does no harm)
            try { MainGridController.ActiveGridChanged -= new System.EventHandler(onActiveGridChanged); }
            catch { }
            try { MainGridController.ActiveGridSelectionChanged -= new System.EventHandler(onActiveGridSelectionChanged); }
            catch { }
        }

        internal void toggleShowDpmTree()
        {
            Trace.LogEnter("FrmWorkListMain", "toggleShowDpmTree");
            // Inverts the current visibility of the DPM node and persists the change to the user
            // settings.
            showHideDpmTree(!DPMNode.I.Visible, true);
        }

        /// <summary>
        /// Keeps three things in step: the device tree pane, the DPM tree node and the stored DPM
        /// folder item. saveChangeToUserXml decides whether setFolderItem writes the change to
        /// disk.
        /// </summary>
        internal void showHideDpmTree(bool visible, bool saveChangeToUserXml)
        {
            Trace.LogEnter("FrmWorkListMain", "showHideDpmTree", "{0}", visible);

            if (InvokeRequired)
            {
                // BeginInvoke queues the call and returns, so from a worker thread the visibility
                // changes only after the UI thread processes it.
                BeginInvoke(new Action<bool, bool>(showHideDpmTree), visible, saveChangeToUserXml);
            }
            else
            {
                try
                {
                    // Show/Hide device tree
                    ShowPanel(WorklistPanelType.DevicesTree, visible);

                    // and tree node
                    DPMNode.I.Visible = visible;

                    // The folder item is read, changed and written back. Any exception in these
                    // steps ends the method silently, and steps already done stay done.
                    FolderItem dpmFolderItem = UserSettController.I.getFolderItem(FolderType.DPM_FOLDER);
                    dpmFolderItem.Visible = visible;

                    UserSettController.I.setFolderItem(dpmFolderItem, false, saveChangeToUserXml);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Update the information on the status bar. The information shows the number of Dictations in the grid
        /// and the number of dictations in relation to the number of priority dictations.
        /// </summary>
        internal void resetStatusBarPanels()
        {
            Trace.LogEnter("FrmWorkListMain", "resetStatusBarPanels");
            // Delegates with bUpdatePriorityInfo true, so the priority count is rewritten as well.
            resetStatusBarPanels(true);
        }

        /// <summary>
        /// Update the information on the status bar. The information shows the number of Dictations in the grid
        /// and the number of dictations in relation to the number of priority dictations.
        /// </summary>
        /// <param name="bUpdatePriorityInfo">
        /// true if the priority information should be updated,
        /// false if only the actual grid info should be changed.
        /// </param>
        internal void resetStatusBarPanels(bool bUpdatePriorityInfo)
        {
            Trace.LogEnter("FrmWorkListMain", "resetStatusBarPanels", "{0}", bUpdatePriorityInfo);

            // Checked before marshalling, so nothing is queued to a disposed window.
            if (IsDisposed)
            {
                return;
            }

            if (InvokeRequired)
            {
                // Posted asynchronously. A caller on a worker thread returns before the panels are
                // updated.
                BeginInvoke(new TemplatedVoidDelegate<bool>(resetStatusBarPanels), bUpdatePriorityInfo);
                return;
            }
            ActiveGridDictationsInfo info;

            try
            {
                // If the active grid info cannot be read, every panel keeps its previous text.
                info = MainGridController.getActiveGridDictationsInfo();
            }
            catch (Exception)
            {
                return;
            }
            // For example, RowCount 3 gives "3 (" + LengthOfAllDictations + ")", while RowCount 0
            // gives just "0" with no length part. The selected count below follows the same rule.
            string dictationString = info.RowCount.ToString();
            if (info.RowCount > 0)
            {
                dictationString += @" (" + info.LengthOfAllDictations + @")";
            }

            string selectedDictationString = info.SelectedRowCount.ToString();
            if (info.SelectedRowCount > 0)
            {
                selectedDictationString += @" (" + info.LengthOfSelectedDictations + @")";
            }

            try
            {
                // When IsInfoValid is false the panel is cleared instead of showing counts.
                m_sbpDictNumber.Text = info.IsInfoValid ? string.Format(WLStrings.X_DICTATIONS_TOTAL_Y_SELECTED, dictationString, selectedDictationString) : ""; ;
            }
            catch
            {
            }

            try
            {
                // update priority dictation information.
                if (bUpdatePriorityInfo)
                {
                    // A selection change passes false, because the priority count does not depend
                    // on which rows are selected.
                    m_sbpPriorityDictNumber.Text = info.IsInfoValid ? string.Format(WLStrings.X_PRIORITY_DICTATIONS_TOTAL, info.PriorityDictationCount) : "";
                }
            }
            catch
            {
            }

            try
            {
                if (m_sbpWindowsUserName != null)
                {
                    // For non-author roles this panel shows the active author profile name from
                    // the settings.
                    m_sbpWindowsUserName.Text = UserSettController.QuickAccess.Rules_ActiveAuthorProfileName;
                }
            }
            catch
            {
            }

            // Only authors have this label, and it always receives the same fixed label text.
            if (_sbpAuthorProfileText != null)
            {
                try
                {
                    _sbpAuthorProfileText.Text = WLStrings.LABEL_ACTIVE_AUTHOR_PROFILE;
                }
                catch
                {
                }
            }
        }

        internal void ResetDockLayout()
        {
            Trace.LogEnter("FrmWorkListMain", "ResetDockLayout");

            // Resets the dock layout of all panes.
            dockContainer.ResetDockLayout();
        }

        private void ShowUploadQueuePanelByClientState()
        {
            // Reopens the panel only if this class closed it, and clears the flag first so it
            // reopens once.
            if (_uploadQueueHiddenByClientState)
            {
                _uploadQueueHiddenByClientState = false;
                dockContainer.ShowPanel(WorklistPanelType.UploadQueue, true);
            }
        }

        private void HideUploadQueuePanelByClientState()
        {
            // Only a visible panel is closed and flagged. A panel that was already closed stays
            // unflagged and is not reopened later.
            if (IsPanelVisible(WorklistPanelType.UploadQueue))
            {
                _uploadQueueHiddenByClientState = true;
                dockContainer.ShowPanel(WorklistPanelType.UploadQueue, false);
            }
        }

        internal bool ToggleShowPanel(WorklistPanelType type)
        {
            Trace.LogEnter("FrmWorkListMain", "ToggleShowPanel");

            // Returns whatever the dock container reports after the toggle.
            return dockContainer.ToggleShowPanel(type);
        }

        internal void ShowPanel(WorklistPanelType type, bool show)
        {
            Trace.LogEnter("FrmWorkListMain", "ShowPanel", "{0}", show);

            // Both showing and hiding go through the dock container.
            dockContainer.ShowPanel(type, show);
        }

        internal bool IsPanelVisible(WorklistPanelType type)
        {
            Trace.LogEnter("FrmWorkListMain", "IsPanelVisible");

            // The enum member name is the pane key. For example, WorklistPanelType.UploadQueue
            // looks up the pane keyed "UploadQueue".
            return IsPanelVisible(type.ToString());
        }

        internal bool IsPanelVisible(string key)
        {
            Trace.LogEnter("FrmWorkListMain", "IsPanelVisible", "{0}", key);

            // An unknown key yields no pane, and a missing pane counts as not visible, the same as
            // a closed one.
            DockableControlPane pane = dockContainer.DockManager.ControlPanes[key];

            return (pane != null && !pane.Closed);
        }

        internal void SetFilterActive(bool isFilterActive)
        {
            Trace.LogEnter("FrmWorkListMain", "SetFilterActive", "{0}", isFilterActive);

            // Only passes the flag on to the filter panel.
            dockContainer.FilterPanel.IsFilterActive = isFilterActive;
        }

        internal void UpdateFilterPanel()
        {
            Trace.LogEnter("FrmWorkListMain", "UpdateFilterPanel");

            // remember current filter
            GridFilter prevFilter = dockContainer.FilterPanel.DisplayedFilter;

            // make sure we have a current list of selectable columns
            dockContainer.FilterPanel.SelectableColumns = FileListController.Instance.FilterableGridColumns;

            // get all filters for current context and set them to filter panel
            dockContainer.FilterPanel.FilterList = UserSettController.I.getFilterList();

            // The default filter and the lock type are read after the filter list has been
            // replaced. The choice below depends on both.
            GridFilter defaultFilter = UserSettController.I.getDefaultFilter();
            FilterLockType lockType = UserSettController.I.GetFilterLockType();

            dockContainer.FilterPanel.Locked = lockType;

            // Any lock other than Off forces the default filter, discarding whatever was shown
            // before.
            if (lockType != FilterLockType.Off)
            {
                dockContainer.FilterPanel.DisplayedFilter = defaultFilter;
            }
            else
            {
                // The previous filter is kept unless the default has the same Guid and the
                // previous one is not the quick filter. In that case the default object replaces
                // it, so an updated definition of the same filter is used. A previous filter with
                // a different Guid stays displayed.
                if (prevFilter != null)
                {
                    // when selecting dictations while a default filter is currently set,
                    // dictations will be selected but the filter will be disabled.
                    // as a solution, we keep the current filter. exceptions are:
                    // - prev default filter and user login select a new default filter:
                    //   the new default filter is taken.
                    // - prev filter is quick filter and user login select a new default filter:
                    //   the new default filter is taken because this is most plausible behavior
                    //   that users will expect

                    if (defaultFilter != null && (defaultFilter.Guid == prevFilter.Guid &&
                            prevFilter.Name != UICommonStrings.FILTER_QUICK_FILTER))
                    {
                        dockContainer.FilterPanel.DisplayedFilter = defaultFilter;
                    }
                    else
                    {
                        dockContainer.FilterPanel.DisplayedFilter = prevFilter;
                    }
                }
                else
                {
                    // With no previous filter the default is displayed, which may be null.
                    dockContainer.FilterPanel.DisplayedFilter = defaultFilter;
                }
            }
        }

        internal void ReapplyQuickFilterIfActive()
        {
            Trace.LogEnter("FrmWorkListMain", "ReapplyQuickFilterIfActive");

            // The quick filter is reapplied only when filters are in use and the filter pane is
            // open.
            if (FolderDSManager.I.UseFilters && IsPanelVisible(WorklistPanelType.Filter))
            {
                dockContainer.FilterPanel.ApplyQuickFilter();
            }
        }
        #endregion

        #region ---------- event handlers -------------------------

        // MainGridController.ActiveGridChanged
        private void onActiveGridChanged(object sender, System.EventArgs e)
        {
            Trace.LogEnter("FrmWorkListMain", "onActiveGridChanged");

            // Switching grids can change every count, so the priority count is refreshed too.
            resetStatusBarPanels();
        }

        /// <summary>
        /// when the selection of the grid changes, then update priority info (priority info is unchanged).
        /// </summary>
        private void onActiveGridSelectionChanged(object sender, EventArgs e)
        {
            Trace.LogEnter("FrmWorkListMain", "onActiveGridSelectionChanged");

            // Only the counts are refreshed on a selection change, because the priority count does
            // not depend on the selection.
            resetStatusBarPanels(false);

            // avoid multiple selections for worklist and queue
            if (dockContainer.FileGrid.SelectedRows.Count > 0 && dockContainer.RecognitionQueuePanel != null)
            {
                // Selecting rows in the file grid clears the recognition queue selection, so only
                // one of the two lists ever has a selection.
                dockContainer.RecognitionQueuePanel.ClearRowsSelection();
            }
        }

        /// <summary>
        /// event handler for Queue List where some rows where selected. this is handled here
        /// because we need absolute code symmetry of both controllers.
        /// </summary>
        private void OnQueuePanelRowsSelected()
        {
            Trace.LogEnter("FrmWorkListMain", "OnQueuePanelRowsSelected");

            // This is the counterpart of onActiveGridSelectionChanged: selecting rows in the queue
            // clears the file grid selection.
            FileListController.Instance.FileListGrid.SelectedRows.Clear();
        }


        // --- invoked methods and eventhandlers -----

        private void initToolbar()
        {
            Trace.LogEnter("FrmWorkListMain", "initToolbar");

            // The toolbars manager is initialized before the checked-state handler is attached.
            // onRequestStateButtonCheckedState answers those requests for the status bar, grid
            // lines and toolbar tools.
            MainToolbarController.initialize(TM);
            MainToolbarController.RequestStateButtonCheckedState += new DelRequestStateButtonCheckedState(onRequestStateButtonCheckedState);

            // With no saved preference, the toolbar host keeps its designer visibility.
            UIItemInfo toolbarVisibleInfo = LocalPreferencesManager.I.loadUIItemInfo(RoleInfo.UserRoleAsInt, FunctionalityID.MNU_VIEW_TOOLBAR.LocalizationID);
            if (toolbarVisibleInfo != null)
            {
                MainToolbarHost.Visible = toolbarVisibleInfo.Visible;
            }
        }

        private void initFileList()
        {
            Trace.LogEnter("FrmWorkListMain", "initFileList");

            // The grid is attached to its controller and registered with MainGridController, which
            // then raises the active-grid events subscribed below.
            FileListController.Instance.attachGrid(dockContainer.FileGrid);
            MainGridController.addGridController(FileListController.Instance);

            // These subscriptions are removed again in Deinitialize.
            MainGridController.ActiveGridChanged += new System.EventHandler(onActiveGridChanged);
            MainGridController.ActiveGridSelectionChanged += new System.EventHandler(onActiveGridSelectionChanged);

            UIItemInfo gridLinesInfo = LocalPreferencesManager.I.loadUIItemInfo(RoleInfo.UserRoleAsInt, FunctionalityID.MNU_VIEW_GRIDLINES.LocalizationID);

            // App styling is enabled before the style library and style set names are assigned.
            dockContainer.FileGrid.UseAppStyling = true;
            dockContainer.FileGrid.StyleLibraryName = "NEWSTYLESET";
            dockContainer.FileGrid.StyleSetName = "FILELISTGRID";

            // Grid lines are changed only when a preference is saved, and setShowGridLines then
            // applies the value to every registered grid controller.
            if (gridLinesInfo != null)
            {
                setShowGridLines(gridLinesInfo.Visible);
            }

            // When the selected folder disconnects or reconnects, the grid and caption are
            // refreshed for it.
            FolderTreeController.SelectedFolderReconnected += FolderTreeController_SelectedFolderReconnected;
            FolderTreeController.SelectedFolderDisconnected += FolderTreeController_SelectedFolderDisconnected;
        }

        private void FolderTreeController_SelectedFolderDisconnected()
        {
            Trace.LogEnter("FrmWorkListMain", "FolderTreeController_SelectedFolderDisconnected");

            // Invoke waits until the refresh has run on the UI thread.
            if (InvokeRequired)
            {
                Invoke(new Action(FolderTreeController_SelectedFolderDisconnected));
            }
            else
            {
                // A disconnect and a reconnect both lead to the same refresh of the grid and
                // caption.
                refreshTreeNodeRelatedDictationElements();
            }


        }

        private void FolderTreeController_SelectedFolderReconnected()
        {
            Trace.LogEnter("FrmWorkListMain", "FolderTreeController_SelectedFolderReconnected");

            if (InvokeRequired)
            {
                // This handler mirrors the disconnect handler, marshalling synchronously before
                // refreshing.
                Invoke(new Action(FolderTreeController_SelectedFolderReconnected));
            }
            else
            {
                refreshTreeNodeRelatedDictationElements();
            }
            
        }

        private void initGridLabelToolTip()
        {
            Trace.LogEnter("FrmWorkListMain", "initGridLabelToolTip");

            // Sets up the tooltip of the grid caption label.
            dockContainer.InitializeGridCaptionTooltip();
        }

        internal void AddLoadingFolder(FolderItem folder)
        {
            Trace.LogEnter("FrmWorkListMain", "AddLoadingFolder");

            // The status bar is updated only when the list actually changed, and only after the
            // lock is released, so no UI work runs while the list is locked.
            var updateStatusBar = false;

            lock (_currentlyLoadingFolders.SyncRoot)
            {
                // A folder that is already listed is not added twice, so repeated calls for the
                // same folder leave one entry.
                if (!_currentlyLoadingFolders.Contains(folder))
                {
                    _currentlyLoadingFolders.Add(folder);
                    updateStatusBar = true;
                }
            }

            if (updateStatusBar)
            {
                // May marshal to the UI thread, so the panel shows the new list asynchronously.
                UpdateLoadingFolderPanelInStatusBar();
            }
        }

        internal void RemoveLoadingFolder(FolderItem folder)
        {
            Trace.LogEnter("FrmWorkListMain", "RemoveLoadingFolder");

            var updateStatusBar = false;

            lock (_currentlyLoadingFolders.SyncRoot)
            {
                // Removing a folder that is not listed changes nothing and triggers no status bar
                // update.
                if (_currentlyLoadingFolders.Contains(folder))
                {
                    _currentlyLoadingFolders.Remove(folder);
                    updateStatusBar = true;
                }
            }

            if (updateStatusBar)
            {
                UpdateLoadingFolderPanelInStatusBar();
            }
        }

        private void UpdateLoadingFolderPanelInStatusBar()
        {
            Trace.LogEnter("FrmWorkListMain", "UpdateLoadingFolderPanelInStatusBar");

            try
            {
                // A late call from a loader thread during shutdown is ignored.
                if ((IsDisposed) || (Disposing))
                {
                    return;
                }

                if (IsInvokeRequired)
                {
                    // BeginInvoke queues this method on the UI thread and returns at once.
                    BeginInvoke(new Action(UpdateLoadingFolderPanelInStatusBar));
                    return;
                }

                var toolTipText = "";

                // The tooltip gets one formatted line per loading folder. For example, two loading
                // folders give two lines, each ending with a newline.
                if (_currentlyLoadingFolders.Count > 0)
                {
                    foreach (FolderItem folder in _currentlyLoadingFolders)
                    {
                        toolTipText += string.Format(WLStrings.TEXT_COLLECTING_DICTATIONS_IN + Environment.NewLine, folder.DisplayName);
                    }

                    // The icon is visible exactly while at least one folder is loading.
                    _sbpFolderLoading.Visible = true;
                }
                else
                {
                    _sbpFolderLoading.Visible = false;
                }

                // With no folders left, the tooltip becomes empty together with the hidden icon.
                _sbpFolderLoading.ToolTipText = toolTipText;
            }
            catch
            {
            }
        }

        private void initStatusBar()
        {
            // Panels appear in the order they are added: the loading icon, the counts, the
            // priority count, the sync text, the sync progress, and then either the author profile
            // controls or the user-name panel.
            Trace.LogEnter("FrmWorkListMain", "initStatusBar");

            lblBottomSeparator.Appearance.BorderAlpha = Alpha.Opaque;
            lblBottomSeparator.Appearance.BorderColor = StyleConstants2019.BorderColor;

            SB.StyleLibraryName = "NEWSTYLESET";
            SB.StyleSetName = "ULTRASTATUSBAR_WORKLIST";

            // The loading icon is fixed at 16 pixels and starts hidden until AddLoadingFolder adds
            // a folder.
            _sbpFolderLoading = SB.Panels.Add(PanelStyle.OwnerDrawSpring);
            _sbpFolderLoading.Appearance.Image = WLResources.mnu_view_refresh_actual_folder_s;
            _sbpFolderLoading.SizingMode = PanelSizingMode.Fixed;
            _sbpFolderLoading.Width = 16;
            _sbpFolderLoading.Visible = false;

            // init		
            m_sbpDictNumber = SB.Panels.Add(PanelStyle.OwnerDrawSpring);
            m_sbpDictNumber.SizingMode = PanelSizingMode.Automatic;
            m_sbpDictNumber.Appearance.TextTrimming = TextTrimming.EllipsisWord;
            m_sbpDictNumber.WrapText = DefaultableBoolean.False;

            // SpringAtEnd lets the priority panel take the remaining width.
            m_sbpPriorityDictNumber = SB.Panels.Add(PanelStyle.OwnerDrawSpring);
            m_sbpPriorityDictNumber.SizingMode = PanelSizingMode.SpringAtEnd;
            m_sbpPriorityDictNumber.Appearance.TextTrimming = TextTrimming.EllipsisWord;
            m_sbpPriorityDictNumber.WrapText = DefaultableBoolean.False;

            _sbpWebDriveText = SB.Panels.Add(PanelStyle.OwnerDrawSpring);
            _sbpWebDriveText.SizingMode = PanelSizingMode.Automatic;

            // The progress bar defaults to 0..100. Begin(min, max) and SetRange can change this
            // range later.
            _progressWebDriveSync = new UltraProgressBar();
            _progressWebDriveSync.UseOsThemes = DefaultableBoolean.False;
            _progressWebDriveSync.BorderStyle = UIElementBorderStyle.None;
            _progressWebDriveSync.Style = Infragistics.Win.UltraWinProgressBar.ProgressBarStyle.Continuous;
            _progressWebDriveSync.Minimum = 0;
            _progressWebDriveSync.Maximum = 100;
            _progressWebDriveSync.StyleSetName = "ULTRAPROGRESS_SPEECHLIVESYNCPROGRESS_2019";
            _progressWebDriveSync.StyleLibraryName = StyleConstants.NEWSTYLESET;

            // A control-container panel of width 220 holds the progress bar. Its visibility
            // alternates with the sync text panel.
            _sbpWebDriveProgress = SB.Panels.Add(PanelStyle.ControlContainer);
            _sbpWebDriveProgress.Padding = new Size(2, 2);
            _sbpWebDriveProgress.Width = 220;
            _sbpWebDriveProgress.Control = _progressWebDriveSync;

            // Client-state changes drive the upload queue visibility, the auto refresh and the
            // sync panels through FrmWorkListMain_AggregatedClientStateChanged.
            var clientState = ObjectFactory.GetInstance<ClientStateController>();
            clientState.AggregatedClientStateChanged += FrmWorkListMain_AggregatedClientStateChanged;
            // The uploader receives the upload queue panel that it works with.
            WebDriveQueueUploader.I.Panel = dockContainer.UploadQueuePanel;

            // Authors get a profile label with a switchable combo. Other roles get a single panel
            // showing the active profile name.
            if (RoleInfo.IsAuthor)
            {
                _sbpAuthorProfileText = SB.Panels.Add(PanelStyle.OwnerDrawSpring);
                _sbpAuthorProfileText.SizingMode = PanelSizingMode.Automatic;

                // since the text control of a panel cannot be resized
                // we use a control container panel for the combo
                _authorProfileComboPanel = SB.Panels.Add(PanelStyle.ControlContainer);
                _authorProfileComboPanel.SizingMode = PanelSizingMode.Automatic;

                _authorProfileCombo = new UltraComboEditor();
                // A drop-down list shows up to 10 items and does not allow typed values.
                _authorProfileCombo.MaxDropDownItems = 10;
                _authorProfileCombo.DropDownStyle = DropDownStyle.DropDownList;
                _authorProfileCombo.Width = 120;
                _authorProfileCombo.DropDownListWidth = 150;
                _authorProfileCombo.Appearance.TextTrimming = TextTrimming.EllipsisWord;
                _authorProfileCombo.StyleLibraryName = StyleConstants.NEWSTYLESET;
                _authorProfileCombo.StyleSetName = "ULTRACOMBO_2019";
                _authorProfileCombo.UseFlatMode = DefaultableBoolean.True;

                // A profile switch happens only when the closed-up value is non-empty and
                // StringHelper.compare finds it different from the active profile name. Re-picking
                // the current profile does nothing. After a switch, the locked-by values are
                // reapplied and the status bar refreshed.
                _authorProfileCombo.AfterCloseUp += (s, e) =>
                {
                    var selected = _authorProfileCombo.Value as string;
                    if (!string.IsNullOrEmpty(selected) &&
                        !StringHelper.compare(selected, UserSettController.QuickAccess.Rules_ActiveAuthorProfileName, true))
                    {
                        UserSettController.I.setActiveAuthorProfile(selected);
                        FolderDSManager.I.reapplyLockedByStateValues();
                        resetStatusBarPanels();
                    }
                };

                _authorProfileComboPanel.Control = _authorProfileCombo;
                // Fills the combo and selects the active profile.
                UpdateAuthorProfileCombo();
            }
            else
            {
                // The name panel for non-authors, filled by resetStatusBarPanels.
                m_sbpWindowsUserName = SB.Panels.Add(PanelStyle.OwnerDrawSpring);
                m_sbpWindowsUserName.SizingMode = PanelSizingMode.Automatic;
            }


            // Without a saved preference, the status bar keeps its designer visibility.
            UIItemInfo statusbarVisibleInfo = LocalPreferencesManager.I.loadUIItemInfo(RoleInfo.UserRoleAsInt, FunctionalityID.MNU_VIEW_STATUSBAR.LocalizationID);
            if (statusbarVisibleInfo != null)
            {
                setShowStatusbar(statusbarVisibleInfo.Visible);
            }
        }

        private void FrmWorkListMain_AggregatedClientStateChanged(ClientStateChangedEventArgs args)
        {
            if (InvokeRequired)
            {
                // Events may come from any thread. BeginInvoke queues the handler on the UI thread
                // and returns.
                BeginInvoke(new Action<ClientStateChangedEventArgs>(FrmWorkListMain_AggregatedClientStateChanged), args);
                return;
            }

            // Checked after marshalling, because the window may have been disposed while the call
            // was queued.
            if (IsDisposed || Disposing)
            {
                return;
            }

            switch (args.ClientState)
            {
                // Offline: the queue is reopened if the state had hidden it, auto refresh is
                // started, and the text panel shows the offline message in the error color.
                case AggregatedClientState.Offline:
                    ShowUploadQueuePanelByClientState(); 
                    InitializeWebDriveAutomaticRefreshIfNeeded();
                    _sbpWebDriveProgress.Visible = false;
                    _sbpWebDriveText.Visible = true;
                    _sbpWebDriveText.Text = WLStrings.SPEECHDRIVE_IS_OFFLINE;
                    _sbpWebDriveText.Appearance.ForeColor = StyleConstants2019.ErrorForeColorOnLightBackground;
                    break;
                // Online: the same reopen and start as Offline. While a synchronization runs, the
                // progress panel is shown in place of the up-to-date text.
                case AggregatedClientState.Online:
                    ShowUploadQueuePanelByClientState();
                    InitializeWebDriveAutomaticRefreshIfNeeded();
                    _sbpWebDriveProgress.Visible = false;
                    if (!WebDriveAutoSynchronizator.I.IsRunning)
                    {
                        _sbpWebDriveText.Visible = true;
                        _sbpWebDriveText.Text = WLStrings.SPEECHDRIVE_FOLDERS_ARE_UPTODATE;
                        _sbpWebDriveText.Appearance.ForeColor = StyleConstants2019.SuccessForeColorOnLightBackground;
                    }
                    else
                    {
                        _sbpWebDriveProgress.Visible = true;
                    }
                    break;
                // These three states hide the queue, setting the flag so it is reopened later,
                // stop the automatic refresh, and hide both sync panels. Any state not listed
                // changes no panels.
                case AggregatedClientState.NotConfigured:
                case AggregatedClientState.Registered:
                case AggregatedClientState.Unregistered:
                    HideUploadQueuePanelByClientState();
                    DeinitializeWebDriveAutomaticRefresh();
                    _sbpWebDriveText.Visible = false;
                    _sbpWebDriveProgress.Visible = false;
                    break;
            }

            // After every state change, the folder types where drag/drop and copy/paste are
            // disabled are attached again, because those types depend on the client state.
            TreeDragDropController.I.AttachDisabledDragDropFolderTypes(dockContainer.FolderTree.Tree);
            TreeDragDropController.I.AttachDisabledDragDropFolderTypes(dockContainer.DevicesTree.Tree);
            GridDragDropController.I.AttachDisabledDragDropFolderTypes();
            CopyPasteController.I.AttachDisabledFolderTypes();
        }

        internal void UpdateAuthorProfileCombo()
        {
            Trace.LogEnter("FrmWorkListMain", "UpdateAuthorProfileCombo");

            // when called early across startup, this is called before settings are initialized
            if (UserSettController.I != null)
            {
                // Builds the combo entries. A profile that StringHelper.compare treats as equal to
                // the active name is listed under the active name's spelling, so assigning Value
                // below finds a matching entry.
                var authorProfilesNames = new List<string>();
                var profileCollection = UserSettController.I.getAllAuthorProfiles();
                foreach (SpExec.Common.Profiles.AuthorProfile profile in profileCollection)
                {
                    if (StringHelper.compare(profile.AuthorName, UserSettController.QuickAccess.Rules_ActiveAuthorProfileName, true))
                    {
                        authorProfilesNames.Add(UserSettController.QuickAccess.Rules_ActiveAuthorProfileName);
                    }
                    else
                    {
                        authorProfilesNames.Add(profile.AuthorName);
                    }
                }

                // The array is the data source, and the active profile name is then selected.
                _authorProfileCombo.DataSource = authorProfilesNames.ToArray();
                _authorProfileCombo.Value = UserSettController.QuickAccess.Rules_ActiveAuthorProfileName;
                // With only one profile there is nothing to switch to, so the combo is disabled.
                _authorProfileCombo.Enabled = profileCollection.Count > 1;
            }
        }

        private void showTreeNodePopupMenu(DictationFoldersTree tree, MouseEventArgs me)
        {
            Trace.LogEnter("FrmWorkListMain", "showTreeNodePopupMenu");
            // The popup is the "MNU_FOLDER_TOP" menu shown at the mouse position within the tree.
            MainToolbarController.showPopupMenu(tree, new Point(me.X, me.Y), "MNU_FOLDER_TOP");
        }

        /// <summary>
        /// called when a tool in the main toolbar is clicked which has a popup menu.
        /// this handler unregisters itself from the tool, so that the next click will
        /// again trigger the showing of the assigned menu.
        /// </summary>
        private void onShowPopupMenuAfterToolCloseup(object sender, ToolDropdownEventArgs e)
        {
            Trace.LogEnter("FrmWorkListMain", "onShowPopupMenuAfterToolCloseup");

            // The handler unsubscribes from the tool first, so it runs once per subscription.
            PopupMenuTool popupTool = e.Tool as PopupMenuTool;
            if (popupTool != null)
            {
                popupTool.AfterToolCloseup -= new ToolDropdownEventHandler(onShowPopupMenuAfterToolCloseup);
            }

            // After the menu closes, the selected folder node is activated again.
            Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Treenodes.TreeNodeBase node = dockContainer.FolderTree.Tree.SelectedNode;
            if (node != null)
            {
                node.activate();
            }
        }

        /// <summary>
        /// handles closing the main window. delegates the close to a different function, and takes care of setting/resetting window properties.
        /// </summary>
        private void HandleClosing()
        {
            // Hides the application instead of closing it. The taskbar flag is cleared during the
            // hide and set back in finally, even if hiding throws.
            Trace.LogEnter("FrmWorkListMain", "HandleClosing");

            try
            {
                // to avoid blinking o fthe yplitter wen close is perforemed, we hide from taskbar already here
                m_bShowInTaskbarWhenMinimized = false;

                // the close button in the app window is pressed -> hide the app.
                FunctionalityHandlers.hideApplication();
            }
            finally
            {
                m_bShowInTaskbarWhenMinimized = true;
            }
        }

        // --- event handlers of menu entries and toolbar buttons -----

        /// <summary>
        /// if needed, copy a dictation to the in- or inbox folder so that the user has access to a tutorial
        /// dictation sample. Normally, this should be done inside the new user wizard, but with a localizable
        /// isme message it would exceed the time user has to wait till the tutorial-copy is done.
        /// Therefore, we do it lazily on startup here. We do not check if the user was system directory settings
        /// to default because user might have changed to other folders, and re-importing the sample each time at
        /// startup. We neither check here if the sample dictation in the en folder exists, becayse we could then
        /// assume that it exists in the localized version too - we just copy it, and if it does not exist, this
        /// will fail silenty, since we do not need the tutorial for production mode. OTOH, if the en file exists
        /// but not the localized one, the user does not have to suffer from not being able to see the en copy
        /// because self-recording is available.
        /// 
        /// we do not really have to check if a sample folder and dictation already exists in the terget folder.
        /// simply copying the file is allowed (and would generate new random file names). I the targer folder is
        /// correct and the source folder is correct, it can be copied. In the end, a new dictation is displayed
        /// in worklist in which the user will open for transcription, which does no harm. The tp-file doesnt matter,
        /// we do not evaluate                     
        /// 
        /// if any stone in the mosaic is displaced, we silently return and do not copy.
        /// </summary>
        private void copySampleSoundFileAfterStartup()
        {
            // The sample file is looked up in the language-specific application folder and then in
            // the application's "en" subfolder. If it is in neither, nothing is copied. Any
            // failure after that is only logged.
            Trace.LogEnter("FrmWorkListMain", "copySampleSoundFileAfterStartup");

            // The sample file name is also used to detect an earlier copy in the target folder.
            string tpFilename = "WelcomeToSpeechExec.dss";

            // If .dss is not there, do not copy the sound files.
            // its too late for checking if this file exists in the individual target folders,
            // beacuse inetwhile other dictations have been added to the folders (or the operator
            // could have moved the files in the local debs e.g.)
            // This function must part from the assumption that supplemental sample files are only copied once ever!

            string tpFilenameSource = DirectoryHelper.getSpeechExecAppDirectoryForActualLanguage() + tpFilename;

            // Falls back to the "en" subfolder of the application directory when the language
            // folder has no copy.
            if (!DirectoryHelper.CommonFastFileExists(tpFilenameSource))
            {
                tpFilenameSource = DirectoryHelper.addMissingBackslash(DirectoryHelper.getApplicationDirectory()) + "en\\" + tpFilename;
            }

            // If neither location has the file, the method returns without touching any folder.
            if (!DirectoryHelper.CommonFastFileExists(tpFilenameSource))
            {
                return;
            }

            try
            {
                // we do not check if the dictation already exists in target,
                // but we add a state property (transcribed), so that it is for sure
                // never delivered if the sample exists in worklist....


                // determine target paths.
                if (RoleInfo.IsAuthor)
                {

                    // Authors: Put the dictation in the authors finished folder

                    // default path given, update with actual value if String.Empty or directory creation throws exceptions

                    string authorFinishedFolder = string.Empty;
                    // For authors the target is the finished folder. When no folder item exists,
                    // the path stays empty and Path.Combine checks the bare file name.
                    FolderItem folderItem = UserSettController.I.getFolderItem(FolderType.AUTH_FINISH_FOLDER);

                    if (folderItem != null)
                    {
                        authorFinishedFolder = DirectoryHelper.resolvePath(folderItem.Path);
                    }

                    // A sample already present in the target stops the copy.
                    if (DirectoryHelper.CommonFastFileExists(Path.Combine(authorFinishedFolder, tpFilename)))
                    {
                        return;
                    }

                    // After the copy, tpFilenameSource is pointed at the target file so that the
                    // TRANSCRIBED marking below applies to the copy, not to the source.
                    DictContWrapper.copyDictation(tpFilenameSource, authorFinishedFolder);

                    // adapt the paths, so that the transcribed code runs on the target
                    tpFilenameSource = Path.Combine(authorFinishedFolder, tpFilename);
                }
                else
                {
                    // For transcribers the target is the first visible pending folder. If no
                    // pending folder is visible, the plain inbox folder is used.
                    bool bFileCopied = false;
                    // Transcriber: Put the dictation in the inbox folder
                    // the german code used the arrays and the hardcoded name, so we do that too


                    // either use the first visible inbox folder or the single default inbox,
                    // depending on country settings for showing some inboxes.


                    // for authors, this respects the internal sequence of the finished folder array field

                    FolderItem[] inboxFolder = UserSettController.I.getFolderItems(FolderType.TRAN_PENDING_FOLDER);

                    if (inboxFolder != null)
                    {
                        // Hidden or null entries are skipped. The loop stops after the first
                        // visible folder, whether it copies there or returns because the sample is
                        // already there.
                        foreach (FolderItem folderItem in inboxFolder)
                        {
                            if ((folderItem != null) && folderItem.Visible)
                            {
                                string sFolderPath = DirectoryHelper.resolvePath(DirectoryHelper.addMissingBackslash(folderItem.Path));

                                if (DirectoryHelper.CommonFastFileExists(Path.Combine(sFolderPath, tpFilename)))
                                {
                                    // do nothing if dictation exists at all in any visible inbox, even if it was transcribed or whatever
                                    return;
                                }

                                DictContWrapper.copyDictation(tpFilenameSource, sFolderPath);

                                // adapt the paths, so that the transcribed code runs on the target
                                tpFilenameSource = Path.Combine(sFolderPath, tpFilename);

                                bFileCopied = true;
                                break;
                            }
                        }
                    }




                    // only take copy to "the general" folder of no copy happened yet
                    // to an expandedfolder last copy would take "the latest viisble folder"

                    if (!bFileCopied)
                    {
                        // Runs only when no visible pending folder received the copy. This path
                        // reads the INBOX_FOLDER item directly.
                        string sFolderPath = DirectoryHelper.resolvePath(DirectoryHelper.addMissingBackslash(UserSettController.I.getFolderItem(FolderType.INBOX_FOLDER).Path));

                        // now, if the file does not exist, do copy.
                        if (DirectoryHelper.CommonFastFileExists(Path.Combine(sFolderPath, tpFilename)))
                        {
                            return;
                        }

                        DictContWrapper.copyDictation(tpFilenameSource, sFolderPath);

                        // adapt the paths, so that the transcribed code runs on the target
                        tpFilenameSource = Path.Combine(sFolderPath, tpFilename);
                    }
                }

                // now mark the copied dictation as "transcribed", and save inside property xml

                IDictationProperty tpFilenameSourceProperty = DictContWrapper.getDictationPropertyObject(tpFilenameSource);

                // The copied dictation is marked transcribed and saved. If no property object is
                // returned, the copy stays unmarked.
                if (tpFilenameSourceProperty != null)
                {
                    tpFilenameSourceProperty.State = enDictationState.TRANSCRIBED;
                    tpFilenameSourceProperty.SaveDictationProperties();
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and the method ends without a message to the user.
                Trace.LogError(e);
                string sErrorMessage = e.Message;

                if (e.InnerException != null)
                    sErrorMessage = sErrorMessage + "\n" + e.InnerException.Message;
            }
        }

        #endregion

        #region tree view handling
        internal void enableFolderTreeEvents()
        {
            Trace.LogEnter("FrmWorkListMain", "enableFolderTreeEvents");

            // Detaches the handlers first, so calling enable twice still leaves each handler
            // attached once.
            disableFolderTreeEvents();

            // Both trees share the same handlers, so the code inside them uses the sender or
            // FolderTreeController to know which tree is affected.
            dockContainer.FolderTree.Tree.AfterSelect += new AfterNodeSelectEventHandler(treeFolders_AfterSelect);
            dockContainer.FolderTree.Tree.BeforeExpand += new Infragistics.Win.UltraWinTree.BeforeNodeChangedEventHandler(treeFolders_BeforeExpand);
            dockContainer.FolderTree.Tree.BeforeSelect += new BeforeNodeSelectEventHandler(treeFolders_BeforeSelect);
            dockContainer.FolderTree.Tree.RightMouseUpOnNonNode += new MouseEventHandler(treeFolders_RightMouseUpOnNonNode);
            dockContainer.FolderTree.Tree.RightMouseUpOnNode += new ExecUltraTree.MouseOnNodeEventHandler(treeFolders_RightMouseUpOnNode);
            dockContainer.FolderTree.Tree.AfterCollapse += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(treeFolders_AfterCollapse);

            // The device tree gets the same handlers except RightMouseUpOnNonNode, so
            // right-clicking empty space there shows no new-folder menu.
            dockContainer.DevicesTree.Tree.AfterSelect += new AfterNodeSelectEventHandler(treeFolders_AfterSelect);
            dockContainer.DevicesTree.Tree.BeforeExpand += new Infragistics.Win.UltraWinTree.BeforeNodeChangedEventHandler(treeFolders_BeforeExpand);
            dockContainer.DevicesTree.Tree.BeforeSelect += new BeforeNodeSelectEventHandler(treeFolders_BeforeSelect);
            dockContainer.DevicesTree.Tree.RightMouseUpOnNode += new ExecUltraTree.MouseOnNodeEventHandler(treeFolders_RightMouseUpOnNode);
            dockContainer.DevicesTree.Tree.AfterCollapse += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(treeFolders_AfterCollapse);
        }

        internal void disableFolderTreeEvents()
        {
            Trace.LogEnter("FrmWorkListMain", "disableFolderTreeEvents");

            // Each removal is in its own try, so one failure does not leave the other handlers
            // attached.
            try { dockContainer.FolderTree.Tree.AfterSelect -= new AfterNodeSelectEventHandler(treeFolders_AfterSelect); }
            catch { }
            try { dockContainer.FolderTree.Tree.BeforeExpand -= new BeforeNodeChangedEventHandler(treeFolders_BeforeExpand); }
            catch { }
            try { dockContainer.FolderTree.Tree.BeforeSelect -= new BeforeNodeSelectEventHandler(treeFolders_BeforeSelect); }
            catch { }
            try { dockContainer.FolderTree.Tree.RightMouseUpOnNonNode -= new MouseEventHandler(treeFolders_RightMouseUpOnNonNode); }
            catch { }
            try { dockContainer.FolderTree.Tree.RightMouseUpOnNode -= new ExecUltraTree.MouseOnNodeEventHandler(treeFolders_RightMouseUpOnNode); }
            catch { }
            try { dockContainer.FolderTree.Tree.AfterCollapse -= new AfterNodeChangedEventHandler(treeFolders_AfterCollapse); }
            catch { }
            try { dockContainer.DevicesTree.Tree.AfterSelect -= new AfterNodeSelectEventHandler(treeFolders_AfterSelect); }
            catch { }
            try { dockContainer.DevicesTree.Tree.BeforeExpand -= new BeforeNodeChangedEventHandler(treeFolders_BeforeExpand); }
            catch { }
            try { dockContainer.DevicesTree.Tree.BeforeSelect -= new BeforeNodeSelectEventHandler(treeFolders_BeforeSelect); }
            catch { }
            try { dockContainer.DevicesTree.Tree.RightMouseUpOnNode -= new ExecUltraTree.MouseOnNodeEventHandler(treeFolders_RightMouseUpOnNode); }
            catch { }
            try { dockContainer.DevicesTree.Tree.AfterCollapse -= new AfterNodeChangedEventHandler(treeFolders_AfterCollapse); }
            catch { }
        }

        private void treeFolders_AfterCollapse(object sender, NodeEventArgs e)
        {
            Trace.LogEnter("FrmWorkListMain", "treeFolders_AfterCollapse");

            // Collapsing a node also selects it, which runs the selection handlers for that node.
            e.TreeNode.Selected = true;
        }

        private void treeFolders_BeforeExpand(object sender, CancelableNodeEventArgs e)
        {
            Trace.LogEnter("FrmWorkListMain", "treeFolders_BeforeExpand");

            // Without event data, a node or a selected tree there is nothing to compare against,
            // so nothing happens.
            if (e == null || e.TreeNode == null || FolderTreeController.SelectedTree == null) return;

            // The info of a node being expanded is refreshed unless it is the node last selected
            // in the current tree.
            if (e.TreeNode.Key != FolderTreeController.SelectedTree.LastSelectedNodeKey)
            {
                FolderNodeBase fn = e.TreeNode as FolderNodeBase;
                if (fn != null) fn.refreshInfo();
            }
        }

        /// <summary>
        /// right mouse pressed on a non-node within the tree view. it shows a popup asking for creation
        /// of a new local folder, if currently a local folder is selected.
        /// </summary>
        private void treeFolders_RightMouseUpOnNonNode(object sender, MouseEventArgs e)
        {
            Trace.LogEnter("FrmWorkListMain", "treeFolders_RightMouseUpOnNonNode");

            // The new-folder menu is offered only while the folder override setting is not locked.
            if (!UserSettController.I.getBoolItem(SettingIDs.Folder_OverrideSettingsItem).Locked)
            {
                FolderTreeController.showNewFolderContextMenu();
            }
        }

        /// <summary>
        /// right mouse pressed on a node within the tree view. it brings up the popup for folder operations
        /// </summary>
        private void treeFolders_RightMouseUpOnNode(object sender, MouseEventArgs me, Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Treenodes.TreeNodeBase node)
        {
            Trace.LogEnter("FrmWorkListMain", "treeFolders_RightMouseUpOnNode");

            // A right-click that resolves to no node does nothing.
            if (node == null) return;

            // Only physical folder nodes are probed, with a timeout. The result is passed down so
            // the refresh does not probe again, while null leaves the check to the callee.
            bool? doesFolderExist = null;

            if (node is PhysFolderNode)
            {
                string sFolder = (node as PhysFolderNode).FolderPath;
                doesFolderExist = DirectoryHelper.directoryExistsWithTimeout(sFolder);
            }

            refreshTreeNodeRelatedElements(sender as DictationFoldersTree, doesFolderExist);

            // The elements are refreshed before the menu opens, so the menu items reflect the
            // clicked folder's state.
            showTreeNodePopupMenu(sender as DictationFoldersTree, me);
        }

        /// <summary>
        /// Determines whether the given node is an instance of the given class, to
        /// determine whether a "new dictation" or "record dictation from (x)" option
        /// should be displayed if a top node is selected.
        /// </summary>
        private bool IsTopNodeSelected<T>(UltraTreeNode selectedTreeNode)
            where T : Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Treenodes.TreeNodeBase
        {
            // Uses an `as` cast, so the result is true exactly when the node is a T or derives
            // from it. A null node gives false.
            T typedTreeNode = default(T);
            try
            {
                typedTreeNode = selectedTreeNode as T;
            }
            catch
            {
            }

            if (typedTreeNode != null)
            {
                return true;
            }

            return false;
        }

        private void treeFolders_BeforeSelect(object sender, BeforeSelectEventArgs e)
        {
            Trace.LogEnter("FrmWorkListMain", "treeFolders_BeforeSelect");

            // The tree is taken from the sender. Selection of the two kinds of top node is
            // cancelled before any other work.
            WorklistTree tree = sender as WorklistTree;

            if (sender == null)
            {
                return;
            }

            // we cancel events when on top nodes if an item is selected (its important that its done in beforeselect!)
            try
            {
                // Only the first new selection is checked. Cancelling here, before the selection
                // happens, keeps the top nodes from ever becoming selected.
                if (e.NewSelections.Count > 0)
                {
                    if (IsTopNodeSelected<LocalFoldersTopNode>(e.NewSelections[0]) ||
                        IsTopNodeSelected<SELiveFoldersTopNode>(e.NewSelections[0]))
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.Log(ex.ToString());
            }

            // The outgoing node is the one still selected, because this runs before the change.
            var selectedTreeNode = tree.SelectedFolderNode;

            if (selectedTreeNode != null)
            {
                // The column layout of the grid being left is stored before the view switches.
                if (MainGridController.ActiveController != null)
                {
                    try { MainGridController.ActiveController.storeGridColumnSettings(); }
                    catch { }
                }

                // call this also if the newly selected node is not a PhysFolderNode, because it might
                // remove all other watched paths which got unselected by changing to another node.
                // it is done here already before the selection might be cancelled, but it does not harm.
                if (FolderDSManager.I != null
                    && ((selectedTreeNode is PurePhysFolderNode && !(selectedTreeNode is SpecialPhysFolderNode))
                        || selectedTreeNode is DPMNode
                        || (selectedTreeNode is PhysFolderNode
                            && ((PhysFolderNode) selectedTreeNode).FolderPath.ToLower()
                                .StartsWith(DPMController.I.DriveLetter.ToLower())
                            && DPMController.I.DriveLetter != ""))
                )
                {
                    // The outgoing node's watcher is removed when it is a plain physical folder
                    // (not special), the DPM node, or a physical folder on the DPM drive. The
                    // empty-drive-letter check matters because StartsWith("") is true for every
                    // path.
                    FolderDSManager.I.removeWatchedFolder(selectedTreeNode.Key);
                }
            }
        }




        private void treeFolders_AfterSelect(object sender, SelectEventArgs e)
        {
            Trace.LogEnter("FrmWorkListMain", "treeFolders_AfterSelect");

            // The upload-state column is taken out of the always-hidden list for online/offline
            // nodes and put back for all other nodes, before the grid is rebuilt.
            if (FolderTreeController.SelectedTree.SelectedNode is IOnlineOfflineTreenode)
            {
                if (FileListController.Instance.AlwaysHiddenColumnIDs.Contains("WL_WEBDRIVE_UPLOAD_STATE"))
                {
                    FileListController.Instance.AlwaysHiddenColumnIDs.Remove("WL_WEBDRIVE_UPLOAD_STATE");
                }
            }
            else
            {
                if (!FileListController.Instance.AlwaysHiddenColumnIDs.Contains("WL_WEBDRIVE_UPLOAD_STATE"))
                {
                    FileListController.Instance.AlwaysHiddenColumnIDs.Add("WL_WEBDRIVE_UPLOAD_STATE");
                }
            }

            // The grid is rebuilt only after startup display has finished, so that the column
            // change above takes effect.
            if (_isWorklistDisplayed)
            {
                ReinitializeWorklistGrid();
            }

            // The sender is the tree control whose cursor and repaint
            // UpdateBasedOnSelectedTreeNode manages.
            UpdateBasedOnSelectedTreeNode(sender as Control);

            // The extra copy/paste refresh runs only for the three WebDrive node types, and only
            // while the client is online and the tree is not being rebuilt.
            if (!FolderTreeController.IsRebuildingSELiveTree && !ObjectFactory.GetInstance<ConnectionManager>(false).IsOffline)
            {
                if (FolderTreeController.SelectedTree.SelectedNode is WebDrivePurePhysFolderNode
                    || FolderTreeController.SelectedTree.SelectedNode is WebDriveSpecialPhysFolderNode
                    || FolderTreeController.SelectedTree.SelectedNode is WebDriveToDoFolderNode)
                {
                    CopyPasteController.I.UpdateTreeRelatedOperations();
                }
            }
        }

        internal void UpdateBasedOnSelectedTreeNode(Control control)
        {
            if (InvokeRequired)
            {
                // Invoke is synchronous, so the caller waits until the grid has switched.
                Invoke(new Action<Control>(UpdateBasedOnSelectedTreeNode), control);
                return;
            }

            // Refreshes the control so it is repainted before the wait cursor is set.
            control.Refresh();

            try { control.Cursor = Cursors.WaitCursor; }
            catch { }

            try
            {
                bool? doesFolderExist = null;

                // Only a physical folder node is probed. For other nodes, doesFolderExist stays
                // null and the node's own availability decides later.
                if (FolderTreeController.SelectedTree.SelectedNode != null &&
                    FolderTreeController.SelectedTree.SelectedNode is PhysFolderNode)
                {
                    string sFolder = (FolderTreeController.SelectedTree.SelectedNode as PhysFolderNode).FolderPath;

                    doesFolderExist = DirectoryHelper.directoryExistsWithTimeout(sFolder);

                    // A node that is not yet initialized gets high-priority initialization and an
                    // immediate refresh. No watcher is started, and both refresh commands stay
                    // disabled until a later selection finds the node initialized.
                    if (!FolderTreeController.SelectedFolderNode.IsInitialized)
                    {
                        // this is a workaround to fix the issue: LocalWork- fehlende neue Diktate beim erste 
                        // "LocalWork"-Aufruf. SE gibt nur die bereits synchronisiert Diktate anfänglich vor +/- x Sekunden.
                        // folder node is set to high priority synchronization first
                        FolderTreeController.SetFolderInitToHighPriority(FolderTreeController.SelectedTree.SelectedNode as FolderNodeBase);
                        refreshTreeNodeRelatedDictationElements(doesFolderExist);
                        refreshTreeNodeRelatedElements(doesFolderExist);

                        CopyPasteController.I.UpdateTreeRelatedOperations();

                        FunctionalityController.disableFunctionality(FunctionalityID.MNU_VIEW_REFRESH_ACTUAL_FOLDER);
                        FunctionalityController.disableFunctionality(FunctionalityID.MNU_VIEW_REFRESH_ACTUAL_FOLDER_WITHOUT_CACHE);
                        return;
                    }
                }

                // On this path the refresh commands are enabled, the watcher is started, and then
                // the grid and tree-related elements are refreshed.
                FunctionalityController.enableFunctionality(FunctionalityID.MNU_VIEW_REFRESH_ACTUAL_FOLDER);
                FunctionalityController.enableFunctionality(FunctionalityID.MNU_VIEW_REFRESH_ACTUAL_FOLDER_WITHOUT_CACHE);

                activateFolderWatcherForSelectedNode(doesFolderExist);
                refreshTreeNodeRelatedDictationElements(doesFolderExist);
                refreshTreeNodeRelatedElements(doesFolderExist);

                CopyPasteController.I.UpdateTreeRelatedOperations();
            }
            finally
            {
                // Runs on both paths, including the early return: the selection is saved and the
                // cursor reset.
                FolderTreeController.saveSelectedFolder();

                try { control.Cursor = Cursors.Default; }
                catch { }
            }
        }

        /// <summary>
        /// activate the folder watcher on the selected node
        /// </summary>
        /// <param name="doesFolderExist"></param>
        private void activateFolderWatcherForSelectedNode(bool? doesFolderExist)
        {
            Trace.LogEnter("FrmWorkListMain", "activateFolderWatcherForSelectedNode");

            // Non-physical nodes give null and fall through the condition below without a watcher.
            PhysFolderNode physFolderNode = FolderTreeController.SelectedTree.SelectedNode as PhysFolderNode;

            // A watcher is added for a pure physical folder, for a folder on the DPM drive, or for
            // a folder under the manually assigned DPM path when that option is on. The path
            // comparisons are lowercased.
            if (physFolderNode is PurePhysFolderNode || (physFolderNode != null &&
                    (physFolderNode.FolderPath.ToLower().StartsWith(DPMController.I.DriveLetter.ToLower()) ||
                        (UserSettController.QuickAccess.DPM_AssignPathManuallyEnabled &&
                            physFolderNode.FolderPath.ToLower()
                                .StartsWith(UserSettController.QuickAccess.DPM_ManuallyAssignedPath.ToLower()))))
            )
            {
                try
                {
                    // The watched FolderItem is built from the node's key, type, path, text and
                    // subfolder flag.
                    FolderItem folderItem = new FolderItem(physFolderNode.Key, physFolderNode.FolderType,
                        physFolderNode.FolderPath, physFolderNode.Text, true, physFolderNode.ShowSubfolderContentsInFileList, true);

                    // WebDrive paths use the WebDrive variant of the watcher. All other paths use
                    // the plain folder watcher. Both receive the existence result probed earlier.
                    if (ObjectFactory.GetInstance<WebDriveUtility>(false).IsWebDrivePath(physFolderNode.FolderPath))
                    {
                        FolderDSManager.I.addWatchedWebDriveFolder(folderItem, doesFolderExist);
                    }
                    else
                    {
                        FolderDSManager.I.addWatchedFolder(folderItem, doesFolderExist);
                    }
                }
                catch (Exception ex)
                {
                    // The failure is logged together with the folder path, and no watcher is
                    // added.
                    Trace.LogError("activateFolderWatcherForSelectedNode:" + ex.Message + " " + physFolderNode.FolderPath);
                }
            }
        }
        #endregion

        #region Tray Icon
        /// <summary>
        /// called when the right mouse button is released over the tray icon. you can use this now to show a context menu e.g.
        /// </summary>
        private void m_trayIconWrapper_IconRightMouseUp(object sender, MouseEventArgs e)
        {
            // Only logs. The tray menu itself is built in onTrayIconWrapper_RequestMenuItems.
            Trace.LogEnter("FrmWorkListMain", "m_trayIconWrapper_IconRightMouseUp");
        }

        /// <summary>
        /// called when the context menu of the task tray icon is requested by the user. this will allow the caller
        /// to customize the menuitems. to do this, add your items to the already-present default items.
        /// </summary>
        /// <param name="items"></param>
        private void onTrayIconWrapper_RequestMenuItems(ref System.Windows.Forms.MenuItem[] items)
        {
            // Builds the tray menu: a show entry, an optional hide entry, a separator, optional
            // recorder-mode entries with their own separator, and the exit entry.
            Trace.LogEnter("FrmWorkListMain", "onTrayIconWrapper_RequestMenuItems");

            ArrayList itemList = new ArrayList(6);

            string s;

            // set state of player window
            bool isPlayerVisible = PlayRecController.I.IsPlayerVisible;
            // The show entry always uses the same label. When the player is visible, it brings the
            // player back in its current mode instead of opening the worklist.
            if (isPlayerVisible)
            {
                if (PlayRecController.I.UIMode == enUIMode.STANDARD_MODE)
                {
                    s = WLStrings.WL_TRAY_CTXITEM_SHOW_WORKLIST;
                    itemList.Add(new MenuItem(s, new System.EventHandler(onNotCtx_ShowPlayerStandardMode)));
                }
                else if (PlayRecController.I.UIMode == enUIMode.COMPACT_MODE)
                {
                    s = WLStrings.WL_TRAY_CTXITEM_SHOW_WORKLIST;
                    itemList.Add(new MenuItem(s, new System.EventHandler(onNotCtx_ShowPlayerCompactMode)));
                }
            }
            else
            {
                s = WLStrings.WL_TRAY_CTXITEM_SHOW_WORKLIST;
                itemList.Add(new MenuItem(s, new System.EventHandler(onNotCtx_ShowWorklist)));
            }

            // set state of worklist to visible/not visible if it is not minimized
            if (Visible && (WindowState != FormWindowState.Minimized) && !FormManager.I.IsAModalDialogOpen)
            {
                s = WLStrings.WL_TRAY_CTXITEM_HIDE_WORKLIST;
                itemList.Add(new MenuItem(s, new System.EventHandler(onNotCtx_HideWorklist)));
            }


            // set state of player compact window
            itemList.Add(new MenuItem("-"));
            bool isRecordingVisible = PlayRecController.I.IsPlayerVisible;
            // The dictation is read only when the player is visible, because && stops early.
            // Sequenced recordings get no mode-switch entries.
            if (isRecordingVisible && !PlayRecController.I.Dictation.SequencedRecording)
            {
                if (PlayRecController.I.UIMode == enUIMode.COMPACT_MODE)
                {
                    s = WLStrings.WL_TRAY_CTXITEM_RECORDER_STANDARD_MODE;
                    itemList.Add(new MenuItem(s, new System.EventHandler(onNotCtx_ShowPlayerStandardMode)));
                }
                else if (PlayRecController.I.UIMode == enUIMode.STANDARD_MODE)
                {
                    s = WLStrings.WL_TRAY_CTXITEM_RECORDER_COMPACT_MODE;
                    itemList.Add(new MenuItem(s, new System.EventHandler(onNotCtx_ShowPlayerCompactMode)));
                }
                itemList.Add(new MenuItem("-"));
            }





            bool isRecognitionVisible = false;
            isRecognitionVisible = RecognitionHelper.IsRecognitionCorrectionVisible;

            // Exit is disabled while the player or the recognition correction window is visible.
            bool exitAppEnalbed = !(isRecordingVisible || isRecognitionVisible);


            s = WLStrings.WL_TRAY_CTXITEM_EXIT_APP;
            MenuItem miExit = new MenuItem(s, new System.EventHandler(onNotCtx_ExitWorklist));
            miExit.Enabled = exitAppEnalbed;

            itemList.Add(miExit);


            // Replaces the caller's array through ref, so the default items are dropped in favour
            // of this list.
            items = itemList.ToArray(typeof(System.Windows.Forms.MenuItem)) as MenuItem[];
        }

        private void onNotCtx_ShowWorklist(object sender, EventArgs e)
        {
            Trace.LogEnter("FrmWorkListMain", "onNotCtx_ShowWorklist");

            // Passing false for the last argument skips the forced-hidden-mode check in
            // activateWindow itself, so this tray entry can show the window.
            activateWindow(false, false, false);
        }

        private void onNotCtx_ShowPlayerStandardMode(object sender, EventArgs e)
        {
            Trace.LogEnter("FrmWorkListMain", "onNotCtx_ShowPlayerStandardMode");

            // The player is shown in standard mode and then the top-most form is activated.
            PlayRecController.I.showAsStandardWindow();
            activateTopMostForm();
        }

        private void onNotCtx_ShowPlayerCompactMode(object sender, EventArgs e)
        {
            Trace.LogEnter("FrmWorkListMain", "onNotCtx_ShowPlayerCompactMode");

            // The player is shown in compact mode and then the top-most form is activated.
            PlayRecController.I.showAsCompactWindow();
            activateTopMostForm();
        }

        private void onNotCtx_HideWorklist(object sender, EventArgs e)
        {
            Trace.LogEnter("FrmWorkListMain", "onNotCtx_HideWorklist");

            // Hides the application, the same as the window's close button.
            FunctionalityHandlers.hideApplication();
        }

        private void onNotCtx_ExitWorklist(object sender, EventArgs e)
        {
            Trace.LogEnter("FrmWorkListMain", "onNotCtx_ExitWorklist");

            // Exits through the registered exit functionality rather than closing the form
            // directly.
            FunctionalityController.executeFunctionality(FunctionalityID.MNU_FILE_EXIT_APP);
        }
        #endregion

        #region form activate/close related
        protected override void OnLoad(EventArgs e)
        {
            Trace.LogEnter("FrmWorkListMain", "OnLoad");
            // Records whether the window starts hidden in the tray, so the finally block can
            // register the player handlers right away.
            bool parentRemains = false;
            try
            {
                // base.OnLoad raises Load, which attaches the first-paint hook that runs
                // PerformActionsAtMainWindowDisplay.
                base.OnLoad(e);

                // disable tab stop on all controls, it is enabled again
                // for the main controls in setTabIndexes
                enumerateControls(Controls, new DelControlEnumerate[] { onTabStopDisablingEnumeration });

                // The splash screen is closed before startup continues.
                WorklistMainClass.I.hideSplashScreen();

                // The migration runs early, before anything reads the profile selection mode
                // setting.
                MigrateDragonProfileSelectionModeSetting();

                // Hidden start is requested either from the command line or by the setting. It is
                // applied only when neither the new-user wizard nor automatic dictation creation
                // is due, since both of those need a visible window.
                if (WorklistMainClass.CommandLineInfo.Hidden || UserSettController.QuickAccess.WL_StartupHiddenMode)
                {
                    if (!UserSettController.QuickAccess.WL_StartupNewUserWizard &&
                        !UserSettController.QuickAccess.WL_StartupAutomaticallyCreateNewDictation)
                    {
                        parentRemains = true;

                        // Pending messages are processed before the window is minimized to the
                        // tray.
                        Application.DoEvents();



                        // minimize the application
                        this.WindowState = FormWindowState.Minimized;

                        // then let it go to tray icon
                        minimizeApplicationToTray();

                        // now save the menu state, so that it is not overwritten by closing
                        m_prevWindowState = LocalPreferencesManager.I.getStoredFormState(this);
                    }
                }
                // Fills the status bar counts once at load.
                resetStatusBarPanels();

                FunctionalityController.enableFunctionality(FunctionalityID.MNU_DISCOVER_MORE_SELIVE);

                // Watching DPM path always
                // if the auto-download is not enabled, the path item still is updated
                // by the watcher, but not used - until re-enabled or toggling in options
                DPMPathWatcher.DPMPathWatcher.I.Initialize(UserSettController.QuickAccess.DPM_ManuallyAssignedPath,
                    WorklistMainClass.I.MainForm);
                // The watcher is always initialized and subscribed. It is started only when both
                // auto-download and the manual DPM path are enabled.
                DPMPathWatcher.DPMPathWatcher.I.ManualPathAvailableEvent += OnManualPathAvailable;
                if (UserSettController.QuickAccess.DPM_AutoDownloadEnabled &&
                    UserSettController.QuickAccess.DPM_AssignPathManuallyEnabled)
                {
                    DPMPathWatcher.DPMPathWatcher.I.Start();
                }

                // Speech control setup runs in a background worker so that OnLoad does not wait
                // for it. Push-to-talk is set only for authors. The completion callback is empty.
                ObjectFactory.GetInstance<ProcessHelper>().StartActionInBackgroundWorker(
                    (o, args) =>
                    {
                        Trace.Log("SpeechControlEngine.initialize");
                        // only for authors
                        if (RoleInfo.IsAuthor)
                        {
                            SpeechControlEngine.Instance.IsPushToTalkEnabled = UserSettController.QuickAccess.Audio_PushToTalkEnabled;
                        }
                        SpeechControlEngine.Instance.SmAudio = RecognitionHelper.SmAudio;
                        SpeechControlEngine.Instance.Initialize();
                    },
                    (o, args) =>
                    {
                    }
                );

                // Custom profile folder options are read from the user settings and handed to
                // DragonWrapper. Failures are logged and loading continues.
                DragonCustomProfileFolderOptions options = new DragonCustomProfileFolderOptions();
                try
                {
                    Trace.Log("Getting CustomDragonProfileFolderPath settings from user xml...");
                    options.UseCustomDragonProfileFolderPath = UserSettController.I.getBoolItem(SettingIDs.SR_Dragon_UseCustomDragonProfileFolderPath).BoolValue;
                    options.CustomDragonProfileFolderPath = UserSettController.I.getStringItem(SettingIDs.SR_Dragon_CustomDragonProfileFolderPath).Value;
                    DragonWrapper.SetCustomDragonProfilePathOptions(options);
                }
                catch (Exception ex)
                {
                    Trace.LogError(ex);
                }
            }
            finally
            {
                // don't remove this flag later than the log-outster deinitialization logic happens,
                // otherwise folders are saved again when closing the app
                FolderDSManager.I.DictationEventsEnabled = true;

                // When the window was sent to the tray, the player handlers are registered here
                // rather than waiting for a first paint that the hidden window may not get soon.
                if (parentRemains)
                {
                    PlayRecController.I.registerEventHandlers();
                }
            }
        }

        private void MigrateDragonProfileSelectionModeSetting()
        {
            Trace.LogEnter("FrmWorkListMain", "MigrateDragonProfileSelectionModeSetting");
            // A value of -1 means the mode was never set. It is then derived once and saved. For
            // example, an old bool setting of true becomes 0 and false becomes 1. With no old
            // item, authors get 0 and other roles get 1.
            var profileSelectionMode =
                UserSettController.I.getIntItem(SettingIDs.SR_DragonProfileSelectionModeForOfflineRecognition).IntValue;
            if (profileSelectionMode == -1)
            {
                var oldSettingItem =
                    UserSettController.I.getBoolItem(SettingIDs.SR_UseSpecificDragonProfileForOfflineRecognition);
                if (oldSettingItem != null)
                {
                    profileSelectionMode = oldSettingItem.BoolValue ? 0 : 1;
                }
                else
                {
                    profileSelectionMode = AppType.I.IsAuthor ? 0 : 1;
                }

                // The derived value is written and saved at once, so the migration does not run
                // again on the next start.
                UserSettController.I.setIntItemValue(SettingIDs.SR_DragonProfileSelectionModeForOfflineRecognition,
                    profileSelectionMode, false);
                UserSettController.I.save();
            }
        }

        /// <summary>
        /// Re-enables tab stops only on the main panes and controls, after OnLoad cleared them on
        /// every control.
        /// </summary>
        private void setTabIndexes()
        {
            Trace.LogEnter("FrmWorkListMain", "setTabIndexes");

            //Set all of the TabStop's to true
            dockContainer.FileGrid.TabStop = true;
            dockContainer.DevicesTree.TabStop = true;
            dockContainer.FolderTree.TabStop = true;
            dockContainer.DevicesTree.Tree.TabStop = true;
            dockContainer.FolderTree.Tree.TabStop = true;
            dockContainer.UploadQueuePanel.TabStop = true;
            dockContainer.FilterPanel.EnableTabStop();
            // The recognition queue panel may not exist, so it is checked before its tab stop is
            // enabled.
            if (dockContainer.RecognitionQueuePanel != null)
            {
                dockContainer.RecognitionQueuePanel.EnableTabStop();
            }

            dockContainer.TabStop = true;
        }

        private void onTabStopDisablingEnumeration(Control c)
        {
            Trace.LogEnter("FrmWorkListMain", "onTabStopDisablingEnumeration");

            // Called for every control during the enumeration in OnLoad.
            c.TabStop = false;
        }

        public void OnManualPathAvailable()
        {
            Trace.LogEnter("FrmWorkListMain", "OnManualPathAvailable");

            // Starts the manual-path DPM download unless one is already running.
            DPMController.I.startManualPathDPMDownloadIfNotRunning();
        }
        private void PerformActionsAtMainWindowDisplay()
        {
            // Runs once on the first paint of the menu toolbar and finally sets
            // _isWorklistDisplayed. Most of the startup steps below catch and log their own
            // failures.
            Trace.LogEnter("FrmWorkListMain", "PerformActionsAtMainWindowDisplay");

            //Account for tabbing order within software
            setTabIndexes();

            // activate the main window, by checking the setting from user xml
            if (!WorklistMainClass.CommandLineInfo.Hidden && !UserSettController.QuickAccess.WL_StartupHiddenMode)
            {
                // The window is activated only if neither the command line nor the setting asks
                // for a hidden start.
                activateWindow();
            }
            // The startup counter is stored incremented and then read back, so the teaser check
            // sees the count that includes this start.
            LocalPreferencesManager.I.StoreIncrementedNumberOfStartups();
            int numberOfStartups = LocalPreferencesManager.I.LoadNumberOfStartups();
            bool doNotShowTeaser = LocalPreferencesManager.I.LoadDoNotShowTeasers();

            TeaserHelper.ShowTeasersByNumberOfStartups(numberOfStartups, doNotShowTeaser);

            // Refreshes the DPM node folder after the window is shown.
            DPMController.I.updateDPMNodeFolder();

            // Tells the user once if WebDrive was activated during startup.
            if (WebDriveFunctionality.I.ActivatedDuringStartup)
            {
                FormManager.MsgBox(WLStrings.MESSAGE_WEBDRIVE_ACTIVATED_DURING_STARTUP,
                    WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC);
            }

            try
            {
                // Going online and refreshing the selected WebDrive folder may fail, and the
                // failure is only logged.
                FunctionalityHandlers.GoOnlineAndRefreshSelectedWebDriveFolder();
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }

            // When the wizard is due, its flag is cleared unless the setting is locked. The
            // Enterprise license shows the wizard. Other licenses only fill in the displayed user
            // name. In both cases the sample file is then copied on a thread-pool task.
            if (UserSettController.QuickAccess.WL_StartupNewUserWizard)
            {
                SettingItemBase settingItemWizard =
                    UserSettController.I.SettingsObject.getItem(SettingIDs.WL_StartupNewUserWizard,
                        (int)RoleInfo.UserRole);
                if (settingItemWizard == null || !settingItemWizard.Locked)
                {
                    // reset setting only if its not locked or non-existent
                    UserSettController.QuickAccess.WL_StartupNewUserWizard = false;
                }

                if (LicensingSettings.StoredLicensingMode == SpeechExecLicenseType.Enterprise)
                {
                    using (FrmNewUserWizard f = new FrmNewUserWizard())
                    {
                        f.SettingsObject = UserSettController.I.SettingsObject;
                        f.ShowDialog(this);
                    }
                }
                else
                {
                    // An empty displayed name defaults to the environment user name. The setting
                    // is written without the final save argument set.
                    var userName = UserSettController.QuickAccess.User_DisplayedName == ""
                        ? SpeechExecEnvironment.I.UserName
                        : UserSettController.QuickAccess.User_DisplayedName;
                    UserSettController.I.setStringItemValue(SettingIDs.User_DisplayedName, userName, false);    
                }
                

                //copy sample files
                Task.Factory.StartNew(copySampleSoundFileAfterStartup);
            }

            // Adaptation folder monitoring starts only when recognition is supported, enabled in
            // the settings, and the queue panel exists.
            if (SingletonManager.DragonEnvironment.IsDragonSupported && UserSettController.QuickAccess.SR_UseDragonRecognition &&
                dockContainer.RecognitionQueuePanel != null)
            {
                dockContainer.RecognitionQueuePanel.StartAdaptationFolderMonitoring();
            }

            // Warning for unsupported devices
            try
            {
                // With any unsupported devices found, the device configuration toolbar entry is
                // hidden and the warning is shown if needed.
                var unsupportedDevices = SpeechMike2ConfigHelper.I.GetUnsupportedDevices();
                if (unsupportedDevices.Length != 0)
                {
                    // hide SpeechMike config
                    WorklistMainClass.I.MainToolbarVM.SetFunctionalityVisibility(MainFunctionality.FUNC_CONFIG_SPEECH_MIKE, false);
                    SpeechMike2ConfigHelper.I.ShowUnsupportedDeviceWarningIfNeeded(unsupportedDevices);
                }
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }

            // while the dictation should not be created before worklist is visible, we delay the post-create dialogs until
            // here (otherwise the MQ configure user data will be displayed in wrong order). reason is that PlayRecCOntroller
            // .processNewDictation is invoked in a different thread and thus does do function processing, since we are paused in a
            // diferrent ("gui-") thread here.

            if (UserSettController.QuickAccess.WL_StartupAutomaticallyCreateNewDictation)
            {
                // With automatic dictation creation, the update check, purge, local-work sync and
                // recovery in the other branch are skipped for this start.
                PlayRecController.I.registerEventHandlers();
                FunctionalityHandlers.createNewDictationFromStartup();
            }
            else
            {
                try
                {
                    // check if SV Updater for DPM needs to reload a complete list of entire firmware file matrix. 10 sec ;(
                    if (SWUpdateHelper.I.IsUpdateCheckForDPMNecessary &&
                        !DPMController.I.DPM.DPMDeviceTypeIsDPM3)
                    {
                        // Processes pending messages before the update check when a DPM update
                        // check is needed and the device is not of the DPM3 type.
                        Application.DoEvents();
                    }

                    // check if new software update is available
                    SWUpdateHelper.I.checkForUpdatesAtStartup();



                    // auto sync				


                    FunctionalityController.executeFunctionality(FunctionalityID.FUNC_AUTO_PURGE);
                    // Local-work sync asks before moving dictations. The player handlers are
                    // registered after it, and lost-file recovery runs last.
                    LocalWorkSyncHelper.Synchronize(SynchronizationType.AskBeforeMovingDictations);

                    PlayRecController.I.registerEventHandlers();

                    // Let's see if we have a currupted tp-file
                    // cannot be called in init(), because we need dictionary window to run inside the same thread
                    ErrorRecoveryHelper.recoverLostFile(true);

                }
                catch (Exception e)
                {
                    ErrorHelper.ShowErrorMessage(e);
                }
            }

            try
            {
                // Puts the focus on the folder tree. Failures are logged.
                dockContainer.FolderTree.Focus();
            }
            catch (Exception e)
            {
                Trace.LogError(e);
            }

            // The player and SpeechAir handlers are registered after either branch has run.
            PlayRecController.I.registerEventHandlers();
            SpeechAirController.I.RegisterEventHandlers();

            // A device that was already connected before the handlers were registered gets its
            // connected event raised again, so listeners learn about it.
            if (SpeechAirController.I.IsConnected)
            {
                SpeechAirController.I.ForceDeviceConnectedEvent();
            }

            // From here on, tree selections rebuild the file grid.
            _isWorklistDisplayed = true;
        }

        private void InitializeWebDriveAutomaticRefreshIfNeeded()
        {
            Trace.LogEnter("FrmWorkListMain", "InitializeWebDriveAutomaticRefreshIfNeeded");

            // The registered refresher instance shows that setup already happened, so repeated
            // Online/Offline events do not add duplicate subscriptions or a second refresher.
            if (!ObjectFactory.ContainsInstance<WebDriveAutoRefresher>())
            {
                WebDriveAutoSynchronizator.I.SynchronizationFinished += WebDriveAutoSynchronizationFinished;
                // Per-folder sync results arrive on the synchronizer's thread and are queued to
                // the UI thread before being sent to the recognition queue.
                WebDriveAutoSynchronizator.I.SynchronizationFinishedForFolder = (downloadedFiles, deletedFiles, folderID) =>
                {
                    BeginInvoke(new Action<string[], string[], Guid>(FunctionalityHandlers.SendSynchronizedSpeechLiveDictationsToSRQueue), downloadedFiles, deletedFiles, folderID);
                };

                // The refresher is configured, subscribed, registered and started in this order.
                // RefreshRequested starts or resumes a synchronization.
                var autoRefresher = new WebDriveAutoRefresher();
                autoRefresher.Initialize(new WebDriveAutoRefresherConfiguration());
                autoRefresher.RefreshRequested += AutoRefreshSelectedWebDriveFolder;
                ObjectFactory.RegisterInstance<WebDriveAutoRefresher>(autoRefresher);
                autoRefresher.Start();
            }
        }

        internal void DeinitializeWebDriveAutomaticRefresh()
        {
            Trace.LogEnter("FrmWorkListMain", "DeinitializeWebDriveAutomaticRefresh");

            if (ObjectFactory.ContainsInstance<WebDriveAutoRefresher>())
            {
                // Waits for any running synchronization to stop before the refresher is taken
                // down.
                WebDriveAutoSynchronizator.I.InterruptSynchronizationAndWaitForExitIfRunning(true, null);

                try { WebDriveAutoSynchronizator.I.SynchronizationFinished -= WebDriveAutoSynchronizationFinished; }
                catch { }
                // The instance is deinitialized and then unregistered, so a later Online or
                // Offline event creates a new refresher.
                var instance = ObjectFactory.GetInstance<WebDriveAutoRefresher>(false);
                instance.Deinitialize();
                ObjectFactory.UnregisterInstance<WebDriveAutoRefresher>(instance);
            }
        }

        private void WebDriveAutoSynchronizationFinished()
        {
            Trace.LogEnter("FrmWorkListMain", "WebDriveAutoSynchronizationFinished");

            // After each finished synchronization the refresher is reset, provided one is
            // registered.
            if (ObjectFactory.ContainsInstance<WebDriveAutoRefresher>())
            {
                ObjectFactory.GetInstance<WebDriveAutoRefresher>(false).Reset();
            }
        }

        private void AutoRefreshSelectedWebDriveFolder()
        {
            Trace.LogEnter("FrmWorkListMain", "AutoRefreshSelectedWebDriveFolder");

            // Called when the refresher requests a refresh.
            WebDriveAutoSynchronizator.I.StartOrResumeSynchronization();
        }

        /// <summary>
        /// this is only called on close
        /// </summary>
        /// <returns></returns>
        private bool ShowOfflineRecognitionRunningWarningIfNeeded()
        {
            Trace.LogEnter("FrmWorkListMain", "ShowOfflineRecognitionRunningWarningIfNeeded");

            // During system shutdown no warning is shown. Otherwise a running queue gives true
            // even if building or showing the message fails, so OnClosing still cancels the close.
            if (!IsSystemShuttingDown && SRController.I.QueueManager != null && SRController.I.QueueManager.IsQueueRunning)
            {
                try
                {
                    //Show "closing" message
                    StringFormatHelper sfh = new StringFormatHelper();
                    Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();
                    keyValuePairs.Add("applicationName", WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC);

                    string sMessageText = sfh.Format(WLStrings.MESSAGE_APP_CLOSE_WITH_OFFLINE_QUEUE_RUNNING, keyValuePairs, false);
                    MessageBoxHelper.ShowWarningWithOK(this, WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, sMessageText);
                    return true;
                }
                catch (Exception ex)
                {
                    Trace.LogError(ex);
                    return true;
                }
            }

            return false;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            Trace.LogEnter("FrmWorkListMain", "OnClosing");

            // save preferences			
            var tasks = new TaskHelper();
            // Preferences are saved on a separate task, while the grid settings and the dock
            // layout are saved synchronously before any cancellation.
            var savePreferencesTask = tasks.CreateNewTask(
                () => LocalPreferencesManager.safeUpdatePreferences());
            tasks.StartTask(savePreferencesTask);

            MainGridController.storeGridSettings();

            // extra handling for folder dock container
            dockContainer.SaveDockLayout();

            // A running offline recognition queue cancels the close after the warning.
            var isRecognitionRunning = ShowOfflineRecognitionRunningWarningIfNeeded();
            if (isRecognitionRunning)
            {
                e.Cancel = true;
                return;
            }

            // show a warning if the user wants to exit main window, but some potential
            // issues might arise if the window is still visible
            string sMessage = "";

            // if running on system shutdown, do not cancel.
            // instead, abort delivery transmission.
            if (isDeliveryRunning())
            {
                // During system shutdown, delivery is asked to stop without asking the user.
                // Otherwise it becomes the first line of the confirmation message.
                if (IsSystemShuttingDown)
                {
                    DeliveryController.I.requestStop();
                }
                else
                {
                    sMessage = string.Format("- {0}\r\n", WLStrings.MESSAGE_APP_CLOSE_WHILE_DELIVERY_RUNNING);
                }
            }

            if (!IsSystemShuttingDown)
            {
                // Local-work files are reported only when the warning setting is on and the folder
                // contains dictations.
                if (UserSettController.QuickAccess.WL_DisplayLocalWorkWarningAtClose)
                {
                    string sLocalWorkPath = UserSettController.QuickAccess.USER_LOCALWORK_PATH;

                    if (DictContWrapper.DictPropController.GetDictationPaths(sLocalWorkPath, false, false).Length > 0)
                    {
                        sMessage += string.Format("- {0}\r\n", WLStrings.MESSAGE_APP_CLOSE_WITH_FILES_IN_LOCAL_WORK);
                    }
                }




                // Queued uploads that are still running add their own line to the message.
                if (WebDriveQueueUploader.I.IsRunningAndHasItems)
                {
                    sMessage += string.Format("- {0}\r\n", WLStrings.MESSAGE_APP_CLOSE_WITH_FILES_IN_UPLOAD_QUEUE);
                }

                // The lines are collected into one confirmation dialog. It auto-dismisses after 15
                // seconds with Yes, which continues closing.
                if (sMessage != "")
                {
                    // ask to proceed closing
                    DialogResult dr = FrmAskQuestion.showDialog(WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC,
                        string.Format(WLStrings.MESSAGE_CONFIRM_APP_CLOSE, sMessage),
                        SystemIcons.Warning,
                        15,
                        DialogResult.Yes,
                        WLStrings.AUTO_DISMISS_EXITING_IN_X_SECONDS);

                    // No or Cancel keeps the window open. Any other result waits for delivery to
                    // stop and cancels the uploads without a further warning.
                    if (dr == DialogResult.No || dr == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        // wait for session creation attempt or interrupted session creation to finish (helps to cleanup status etc).
                        waitForDeliveryStopping();
                        WebDriveQueueUploader.I.CancelUploadAndWaitForExit(UploadQueueCancelOption.DoNotShowWarning);
                    }
                }
            }

            // Hands the logged-off flag to the main class before the base closing runs.
            WorklistMainClass.I.LoggedOffApplication = _bLoggedOffApplication;

            // restore state to maximized if necessary.
            if (WindowState == FormWindowState.Normal)
            {
                // A window that is normal now but was maximized before is switched back to
                // maximized before closing.
                if (m_prevWindowState == FormWindowState.Maximized)
                {
                    WindowState = m_prevWindowState;
                }
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// check if delivery is running (only use this for main window purposes)
        /// </summary>
        private bool isDeliveryRunning()
        {
            // A missing controller or any exception counts as not running.
            Trace.LogEnter("FrmWorkListMain", "isDeliveryRunning");

            bool bRunning = false;
            try
            {
                DeliveryController dc = DeliveryController.I;
                bRunning = (dc != null && dc.IsDeliveryRunning);
            }
            catch (Exception)
            {
                bRunning = false;
            }
            return bRunning;
        }

        /// <summary>
        /// since closing the main window will completely abort delivery (even in the daemon it runs in) we
        /// should wait a moment till the current operation finishes.
        /// </summary>
        private void waitForDeliveryStopping(int waitTimoutMillisec = 5000)
        {
            // Asks delivery to stop and then pumps messages until it stops or the timeout passes.
            // For example, a stop after 1200 ms ends the loop then, while one still running after
            // 5000 ms is left running.
            Trace.LogEnter("FrmWorkListMain", "waitForDeliveryStopping", "{0}", waitTimoutMillisec);

            try
            {
                if (isDeliveryRunning())
                {
                    DeliveryController.I.requestStop();
                    System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
                    do
                    {
                        Application.DoEvents();
                    } while (isDeliveryRunning() && sw.ElapsedMilliseconds < waitTimoutMillisec);
                    sw.Stop();
                    Trace.Log(string.Format("waitForDeliveryStopping waited for {0} millisecs", sw.ElapsedMilliseconds));
                }
            }
            catch (Exception e)
            {
                Trace.LogError(e);
            }
        }

        /// <summary>
        /// saves preferences whenever size changed
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            // Every size change saves the grid settings and the preferences synchronously before
            // the base handler runs.
            Trace.LogEnter("FrmWorkListMain", "OnSizeChanged");

            MainGridController.storeGridSettings();

            LocalPreferencesManager.safeUpdatePreferences();
            base.OnSizeChanged(e);

            // if the window size changes, clear any typistTray: the queue window must be moved
            if (TypistTrayManager.I != null && WindowState != FormWindowState.Minimized)
            {
                TypistTrayManager.I.SetNotificationWindowTopMost();
            }
        }

        /// <summary>
        /// checks if the process can be terminated, or if the user confirmation is required
        /// </summary>
        internal bool canProceedShutdown()
        {
            // A visible player or a running delivery requires the user to confirm. Confirming
            // cancels the uploads without a warning. When neither applies, the upload cancel with
            // its Yes-default warning decides. The player controller is deinitialized only when
            // proceeding. An exception leaves the value reached so far.
            Trace.LogEnter("FrmWorkListMain", "canProceedShutdown");

            bool bCanProceed = true;
            try
            {
                if (PlayRecController.I != null)
                {
                    bCanProceed = !PlayRecController.I.IsPlayerVisible;
                }
                if (bCanProceed && DeliveryController.I != null)
                {
                    bCanProceed = !DeliveryController.I.IsDeliveryRunning;
                }

                if (!bCanProceed)
                {
                    bCanProceed = DialogResult.OK == FormManager.MsgBox(SpExec.Core.UI.Resources.Strings.MESSAGE_CONFIRM_SYSTEM_SHUTDOWN,
                            SpExec.Core.UI.Resources.Strings.MESSAGE_TITLE_CONFIRM_SYSTEM_SHUTDOWN, MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Warning);

                    if(bCanProceed)
                    {
                        WebDriveQueueUploader.I.CancelUploadAndWaitForExit(UploadQueueCancelOption.DoNotShowWarning);
                    }
                }
                else
                {
                    bCanProceed = WebDriveQueueUploader.I.CancelUploadAndWaitForExit(UploadQueueCancelOption.ShowWarningWithYesAsDefault);
                }

                if (bCanProceed)
                {
                    PlayRecController.deinitialize();
                }
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }

            return bCanProceed;
        }

        /// <summary>
        /// handle the systemshutdown event here
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // WM_QUERYENDSESSION: a zero result asks Windows not to end the session. Otherwise the
            // shutdown flags are set, the message is passed on, and the window closes. This case
            // returns without reaching the base call at the end.
            switch (m.Msg)
            {
                case (int)WM.WM_QUERYENDSESSION:
                    try
                    {
                        Trace.LogDebug("FrmWorkListMain.WndProc({0})", m.Msg);

                        if (!canProceedShutdown())
                        {
                            // Returning zero refuses the end of the session.
                            m.Result = IntPtr.Zero;
                        }
                        else
                        {
                            // The flags are set before Close, so OnClosing sees
                            // IsSystemShuttingDown and skips its confirmation dialogs and the
                            // recognition warning.
                            TypistTrayManager.IsSystemShutDown = true;
                            FunctionalityHandlers._CarouselClosedByExit = true;
                            IsSystemShuttingDown = true;

                            base.WndProc(ref m);
                            m.Result = (IntPtr)1;

                            // kill Dragon down, if running

                            SpeechExec.Recognition.Dragon.DragonWrapper.KillDragon(0, false);

                            Close();

                            WorklistMainClass.IsShuttingDown = true;
                        }
                    }
                    catch (Exception e)
                    {
                        Trace.LogError(e);
                    }
                    return;
                // The system close command only hides the window, unless it runs under terminal
                // services, the close-on-X setting is on, or a file named "forcequit" exists in
                // the startup folder.
                case (int)WM.WM_SYSCOMMAND:
                    Trace.LogDebug("FrmWorkListMain.WndProc({0})", m.Msg);

                    if (m.WParam.ToInt32() == (int)SCA.SC_CLOSE)
                    {
                        bool bTerminalServices = Zentevik.GALNENIA.SpeechExec.Core.ObjectFactory.GetInstance<global::SpeechExec.Core.WinAPI.WinApiFunctionality>().IsRunningInTerminalServices;

                        // perform source-code based test of terminal services, this could also be
                        // examined when intercepting some other windows message.
                        try
                        {
                            string sForceQuitFile = DirectoryHelper.addMissingBackslash(Application.StartupPath) + "forcequit";
                            // Any one of these three conditions lets the close go ahead. Failures
                            // while checking the setting or the file keep the terminal-services
                            // result.
                            bTerminalServices = bTerminalServices || UserSettController.QuickAccess.WL_CloseAppWhenClickingX || DirectoryHelper.CommonFastFileExists(sForceQuitFile);
                        }
                        catch
                        {
                        }

                        // forced hide
                        if (!bTerminalServices)
                        {
                            // Returning here keeps the message from reaching the base handler, so
                            // the window is hidden rather than closed.
                            HandleClosing();
                            return;							// we do not want the main dlg to close here!
                        }

                        Trace.Log("Main window close requested.");

                    }
                    break;
                case (int)WM.WM_NCACTIVATE:
                    Trace.LogDebug("FrmWorkListMain.WndProc({0})", m.Msg);

                    // A non-zero low word means the window is being activated, which also
                    // reactivates device control.
                    if (APIHelper.getWM_NCACTIVATEWParamLoWord(m) != 0)
                    {
                        m_bActivated = true;
                        PlayRecController.I.activateDeviceControl();

                    }
                    else
                    {
                        // when the main window is not active, we must not disconnect from device!!!
                        m_bActivated = false;
                    }
                    break;
                // when the tray icon is activated
                case (int)WM.WM_SPEECHEXEC_TT_ICON:
                    {
                        // The tray icon message carries the action in WParam: 1 activates the
                        // window, 0 minimizes it to the tray, and other values do nothing.
                        Trace.LogDebug("FrmWorkListMain.WndProc({0})", m.Msg);

                        System.Int32 iAction = m.WParam.ToInt32();

                        // activate
                        if (iAction == 1)
                        {
                            activateWindow();
                        }
                        else if (iAction == 0)
                        {
                            minimizeApplicationToTray();
                        }

                        // Setting the result to 1 marks the message as handled. It still reaches
                        // base.WndProc below.
                        m.Result = (IntPtr)1; // don't make default bell
                    }
                    break;
            }

            base.WndProc(ref m);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            Trace.LogEnter("FrmWorkListMain", "ProcessCmdKey");

            // Escape on key down stops playback or recording and consumes the key, so no control
            // receives it.
            if (msg.Msg == (int)WM.WM_KEYDOWN && keyData == Keys.Escape)
            {
                // this event is provided by AppMain -> let the helper take care to stop playback/recording
                PlayStopToggleHelper.stop();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region forceShow/unhide methods

        /// <summary>
        /// Overrides the method in UICommon Frm
        /// </summary>
        public override void restoreSizeFromUserLocalPreferences()
        {
            // A minimized window keeps its size, so only a visible window restores from the saved
            // preferences.
            Trace.LogEnter("FrmWorkListMain", "restoreSizeFromUserLocalPreferences");

            if (WindowState != FormWindowState.Minimized)
            {
                base.restoreSizeFromUserLocalPreferences();
            }
        }

        private void onRequestStateButtonCheckedState(RequestStateButtonCheckedStateEventArgs e)
        {
            Trace.LogEnter("FrmWorkListMain", "onRequestStateButtonCheckedState");

            // Reports the live state for each state tool: status bar visibility, the active grid's
            // grid lines (false without a controller), and the toolbar host visibility.
            if (e.ToolKey == FunctionalityID.MNU_VIEW_STATUSBAR.ID)
            {
                e.NewChecked = SB.Visible;
            }
            else if (e.ToolKey == FunctionalityID.MNU_VIEW_GRIDLINES.ID)
            {
                e.NewChecked = (MainGridController.ActiveController != null && (MainGridController.ActiveController.Grid.GridLinesVisible));
            }
            else if (e.ToolKey == FunctionalityID.MNU_VIEW_TOOLBAR.ID)
            {
                e.NewChecked = WorklistMainClass.I.NormalMainForm.MainToolbarHost.Visible;
            }
        }

        internal bool setShowFolderTree(bool bVisible)
        {
            // Returns the new visibility. When the folder tree pane is missing, it returns false
            // and nothing changes.
            Trace.LogEnter("FrmWorkListMain", "setShowFolderTree", "{0}", bVisible);

            DockableControlPane pane = dockContainer.DockManager.ControlPanes[WorklistPanelType.FolderTree.ToString()];
            if (pane != null)
            {
                pane.Closed = !bVisible;
                return !pane.Closed;
            }
            return false;
        }

        internal void refreshTreeNodeRelatedElements()
        {
            Trace.LogEnter("FrmWorkListMain", "refreshTreeNodeRelatedElements");

            // Uses the currently selected tree and lets the callee check folder existence itself.
            refreshTreeNodeRelatedElements(FolderTreeController.SelectedTree, null);
        }

        internal void refreshTreeNodeRelatedElements(bool? doesFolderExist)
        {
            Trace.LogEnter("FrmWorkListMain", "refreshTreeNodeRelatedElements");

            // Uses the selected tree with a known existence result.
            refreshTreeNodeRelatedElements(FolderTreeController.SelectedTree, doesFolderExist);
        }

        internal void refreshTreeNodeRelatedElements(DictationFoldersTree tree)
        {
            Trace.LogEnter("FrmWorkListMain", "refreshTreeNodeRelatedElements");

            // Uses the given tree without an existence result.
            refreshTreeNodeRelatedElements(tree, null);
        }

        internal void refreshTreeNodeRelatedElements(DictationFoldersTree tree, bool? doesFolderExist)
        {
            Trace.LogEnter("FrmWorkListMain", "refreshTreeNodeRelatedElements");

            // Uses the tree's active folder node. Its info is refreshed only when one exists, but
            // folder-related functionality is updated even when it is null.
            FolderNodeBase selectedFolderNode = tree.ActiveFolderNode;

            Trace.Log(string.Format(("** Node:{0} refreshTreeNodeRelatedElements start"), selectedFolderNode == null ? string.Empty : selectedFolderNode.Text));

            // refresh standard info
            if (selectedFolderNode != null)
            {
                Trace.Log(string.Format(("** Node:{0} refreshInfo in refreshTreeNodeRelatedElements start"), selectedFolderNode.Text));
                selectedFolderNode.refreshInfo(doesFolderExist);
                Trace.Log(string.Format(("** Node:{0} refreshInfo in refreshTreeNodeRelatedElements end"), selectedFolderNode.Text));
            }

            // always update related specialll functionality
            Trace.Log(string.Format(("** Node:{0} updateFolderRelatedFunctionality in refreshTreeNodeRelatedElements start"), selectedFolderNode == null ? string.Empty : selectedFolderNode.Text));
            FolderTreeController.updateFolderRelatedFunctionality(tree, doesFolderExist);
            Trace.Log(string.Format(("** Node:{0} updateFolderRelatedFunctionality in refreshTreeNodeRelatedElements end"), selectedFolderNode == null ? string.Empty : selectedFolderNode.Text));

            Trace.Log(string.Format(("** Node:{0} refreshTreeNodeRelatedElements end"), selectedFolderNode == null ? string.Empty : selectedFolderNode.Text));
        }

        /// <summary>
        /// The caption, tooltip and image are cleared first, so a null node leaves an empty
        /// caption. Authors also get the carousel folder title reset.
        /// </summary>
        internal void refreshFolderNameGridLabel(FolderNodeBase selectedNode)
        {
            Trace.LogEnter("FrmWorkListMain", "refreshFolderNameGridLabel");

            if (ApplicationInfo.I.Role == Role.Author)
            {
                SpExec.Controls.Wpf.Carousel.ViewModels.CarouselVM.I.TitlePrefix = WLStrings.FOLDER_INDICATION;
                SpExec.Controls.Wpf.Carousel.ViewModels.CarouselVM.I.SelectedFolderName = "";
            }

            dockContainer.GridCaption.Text = "";
            dockContainer.SetGridCaptionTooltip("");
            dockContainer.SetGridCaptionImage(null);
            dockContainer.SetGridCaptionImageTooltip("");

            if (selectedNode != null)
            {
                // The caption is the node text with a leading space and every "\)" turned into
                // ")". For example, "DPM (E:\)" becomes " DPM (E:)".
                dockContainer.GridCaption.Text = " " + selectedNode.BaseText.Replace("\\)", ")");

                // Online/offline nodes use the caption itself as the tooltip and may get the
                // archive warning image.
                if (selectedNode is IOnlineOfflineTreenode)
                {
                    // no default tooltip
                    dockContainer.SetGridCaptionTooltip(dockContainer.GridCaption.Text);

                    refreshSELiveFolderGridLabelImage(selectedNode);
                }
                else if (selectedNode is PhysFolderNode)
                {
                    PhysFolderNode selectedPhysFolderNode = selectedNode as PhysFolderNode;

                    string tempPath = selectedPhysFolderNode == null ? "" : selectedPhysFolderNode.FolderPath;
                    // The path is wrapped in parentheses for the tooltip. For the DPM node the
                    // regex removes the greedy " (...)" part of its text, so "DPM (E:\)" with path
                    // "E:\" gives the tooltip "DPM (E:)".
                    if (tempPath != "") tempPath = "(" + tempPath + ")";

                    // bug: if we have "DPM (x:)", then cut away the drive letter and everything after ('(')
                    dockContainer.SetGridCaptionTooltip(string.Format("{0} {1}", selectedNode is DPMNode ? Regex.Replace(selectedNode.BaseText, @"( \(.+\))", "") : selectedNode.BaseText, tempPath == null ? "" : tempPath.Replace("\\)", ")")));
                }

                // The carousel shows the same folder name as the grid caption, but only for
                // authors.
                if (ApplicationInfo.I.Role == Role.Author)
                {
                    SpExec.Controls.Wpf.Carousel.ViewModels.CarouselVM.I.SelectedFolderName = dockContainer.GridCaption.Text;
                }
            }
        }

        internal void refreshSELiveFolderGridLabelImage(
            FolderNodeBase selectedNode
            )
        {
            // Only WebDrive special folders get the subscription name and the archive warning.
            // Other nodes keep the caption already set.
            WebDriveSpecialPhysFolderNode webDriveSpecialPhysFolderNode = selectedNode as WebDriveSpecialPhysFolderNode;
            if (webDriveSpecialPhysFolderNode == null)
            {
                return;
            }

            WebDriveSettingsController webDriveSettingsController = ObjectFactory.GetInstance<WebDriveSettingsController>(false);
            // With WebDrive enabled, the caption is prefixed with the subscription name read from
            // the app settings.
            if (webDriveSettingsController != null && webDriveSettingsController.IsWebDriveEnabled)
            {
                // Label SELive Top Node um den Namen der SELive Subscription ergänzen
                string subscriptionName = webDriveSettingsController.Settings.APPSETTINGS.GetSettingValue(
                    "WebDrive_SubscriptionName");
                dockContainer.GridCaption.Text = String.Format(" {0} {1}", subscriptionName, selectedNode.BaseText.Replace("\\)", ")"));

                // Ist der aktive Ornder ein Archiv, dann noch mehr!
                if (webDriveSpecialPhysFolderNode.FolderType == FolderType.AUTH_ARCHIVE_FOLDER ||
                    webDriveSpecialPhysFolderNode.FolderType == FolderType.TRAN_ARCHIVE_FOLDER)
                {
                    // Archive folders show the warning image only while automatic refresh of
                    // archive folders is off.
                    if (webDriveSettingsController.IsAutoRefreshArchiveFolderEnabled)
                    {
                        dockContainer.SetGridCaptionImage(null);
                        dockContainer.SetGridCaptionImageTooltip("");
                    }
                    else
                    {
                        SetSELiveArchiveWarningForGridLabel();
                    }
                }
            }
        }

        private void SetSELiveArchiveWarningForGridLabel()
        {
            // Sets the warning image and its tooltip on the grid caption.
            dockContainer.SetGridCaptionImage(Zentevik.GALNENIA.SpeechExec.UICommon.Properties.Resources.CloudWarning_32x32);
            dockContainer.SetGridCaptionImageTooltip(WLStrings.TOOLTIP_WARNING_SELIVE_ARCHIVE_NOT_REFRESHED);
        }

        internal void refreshTreeNodeRelatedDictationElements()
        {
            // Passes no existence result, so the node's own availability decides.
            refreshTreeNodeRelatedDictationElements(null);
        }

        internal void refreshTreeNodeRelatedDictationElements(bool? doesFolderExist)
        {
            Trace.LogEnter("FrmWorkListMain", "refreshTreeNodeRelatedDictationElements");

            // The grid caption is refreshed first, even when the folder turns out to be
            // unavailable.
            FolderNodeBase selectedNode = FolderTreeController.SelectedTree.SelectedFolderNode;

            refreshFolderNameGridLabel(selectedNode);

            // Contents count as available when a node exists and, if a probe result was given,
            // that result is true. Without a probe, the node's FolderContentsAvailable decides.
            // For example, false from a probe means unavailable even if the node reports contents.
            bool folderContentsAvailable = selectedNode != null &&
                                           (doesFolderExist ??
                                               selectedNode.FolderContentsAvailable);

            if (folderContentsAvailable)
            {
                // Switching the view moves the focus into the grid, so the focused control is
                // remembered and restored afterwards. If this fails, it stays null and nothing is
                // restored.
                Control controlWithFocus = null;
                try
                {
                    // when switching, windows view automatically assigns focus to grid. we need to assign focus
                    // to "some other control", OTOH reassigning the same control causes extra switches which
                    // are slow. so we first memorize the control with focus, and reset it if the grid does not
                    // have it.

                    controlWithFocus = this.ActiveControl;
                }
                catch
                {
                }

                // do the time consuming and flickering stuff, one at once without redrawing
                try
                {
                    // Layout is suspended while the grid switches to the node's dictation list and
                    // resumed in finally, even when the switch throws.
                    SuspendLayout();
                    MainGridController.changeView(selectedNode.DictationList);
                }
                finally
                {
                    ResumeLayout();

                    if (controlWithFocus != null)
                    {
                        try
                        {
                            this.ActiveControl = controlWithFocus;
                        }
                        catch { }
                    }
                }
            }
            else
            {
                // Unavailable folders deactivate all grids, and the counts are refreshed to match.
                MainGridController.deactivateAll();
                resetStatusBarPanels();
            }
        }

        private void ReinitializeWorklistGrid()
        {
            Trace.LogEnter("FrmWorkListMain", "ReinitializeWorklistGrid");
            try
            {
                // Both controllers detach before the grid control is recreated. They reattach in
                // the reverse order, so each attaches to the new grid. A failure is logged and
                // ends the method.
                GridDragDropController.I.detachGrid();
                FileListController.Instance.detachGrid();

                dockContainer.ReinitializeFileListGrid();

                FileListController.Instance.attachGrid(dockContainer.FileGrid);
                GridDragDropController.I.attachControl(dockContainer.FileGrid);
            }
            catch (Exception ex)
            {
                Trace.LogErrorC("FrmWorkListMain.ReinitializeWorklistGrid failed with the following error:", null, "ReinitializeWorklistGrid");
                Trace.LogErrorC(ex, "ReinitializeWorklistGrid");
            }
        }

        internal void refreshTreeNodeRelatedDictationElements(bool keepSelectionIndex, bool? doesFolderExist)
        {
            Trace.LogEnter("FrmWorkListMain", "refreshTreeNodeRelatedDictationElements", "{0}", keepSelectionIndex);

            // -1 means no row is scrolled into view.
            refreshTreeNodeRelatedDictationElements(keepSelectionIndex, -1, doesFolderExist);
        }

        internal void refreshTreeNodeRelatedDictationElements(bool keepSelectionIndex, int scrollBarRowIndex, bool? doesFolderExist)
        {
            Trace.LogEnter("FrmWorkListMain", "refreshTreeNodeRelatedDictationElements", "{0}, {1}", keepSelectionIndex, scrollBarRowIndex);

            // The first selected row index is captured before the refresh and selected again
            // afterwards by position. For example, index 4 in a refreshed list of 3 rows selects
            // nothing.
            int iRowIndex = -1;
            FileListController fileListController = null;
            if (keepSelectionIndex)
            {
                try
                {
                    // When keeping the selection and the active controller is not a
                    // FileListController, the method returns before any refresh.
                    fileListController = MainGridController.ActiveController as FileListController;
                    if (fileListController == null)
                    {
                        return;
                    }
                    iRowIndex = fileListController.Grid.FirstSelectedRowIndex;
                }
                catch (Exception)
                {
                }
            }

            refreshTreeNodeRelatedDictationElements(doesFolderExist);

            try
            {
                fileListController = MainGridController.ActiveController as FileListController;
                if (fileListController == null)
                {
                    return;
                }
                // The requested row is scrolled into view only when its index is inside the
                // current row count.
                if (scrollBarRowIndex >= 0 && scrollBarRowIndex < fileListController.Grid.Rows.Count)
                {
                    fileListController.Grid.DisplayLayout.RowScrollRegions[0].ScrollRowIntoView(fileListController.Grid.Rows[scrollBarRowIndex]);
                }
            }
            catch (Exception)
            {
            }

            if (keepSelectionIndex)
            {
                try
                {
                    // Restores the selection by position, so after the refresh a different
                    // dictation may sit at that index.
                    if (iRowIndex >= 0 && iRowIndex < fileListController.Grid.Rows.Count)
                    {
                        fileListController.Grid.Rows[iRowIndex].Selected = true;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        internal bool toggleShowStatusbar()
        {
            Trace.LogEnter("FrmWorkListMain", "toggleShowStatusbar");

            // Returns the visibility after the toggle.
            setShowStatusbar(!SB.Visible);

            return SB.Visible;
        }

        internal void setShowStatusbar(bool bVisible)
        {
            Trace.LogEnter("FrmWorkListMain", "setShowStatusbar", "{0}", bVisible);

            // The separator label above the status bar is shown and hidden together with it.
            SB.Visible = bVisible;
            lblBottomSeparator.Visible = bVisible;
        }

        internal bool toggleShowGridLines()
        {
            Trace.LogEnter("FrmWorkListMain", "toggleShowGridLines");

            // Without an active WorklistGrid nothing changes and false is returned.
            if (MainGridController.ActiveController == null)
            {
                return (false);
            }

            WorklistGrid ug = MainGridController.ActiveGrid as WorklistGrid;
            if (ug == null)
            {
                return (false);
            }

            // The new value is the inverse of the active grid's state and is applied to every grid
            // controller.
            return (setShowGridLines(!ug.GridLinesVisible));

        }

        internal bool setShowGridLines(bool bVisible)
        {
            Trace.LogEnter("FrmWorkListMain", "setShowGridLines", "{0}", bVisible);

            // All registered grid controllers get the same setting, and the requested value is
            // returned.
            foreach (GridControllerBase controller in MainGridController.getAllGridControllers())
            {
                controller.Grid.GridLinesVisible = bVisible;
            }
            return bVisible;

        }

        /// <summary>
        /// puts the main window into "minimized" and "hidden" mode, so it is removed completely and a tray icon is shown in the windows taskbar tray.
        /// 
        /// to reactivate the main window again, use activateWindow().
        /// </summary>
        internal void minimizeApplicationToTray()
        {
            Trace.LogEnter("FrmWorkListMain", "minimizeApplicationToTray");

            // A maximized window is set to normal before hiding, but the maximized state is kept
            // in m_prevWindowState so unhideWindow restores it. For example, a maximized window is
            // stored as Maximized and the window itself is left Normal and hidden.
            m_bShowInTaskbarWhenMinimized = true;

            FormWindowState tempPrevState = WindowState;
            // when the state was "maximized", then change the state to "normal" to ensure
            // the normal state window position gets not fucked up by some windows internal
            // implementations or warnings or some overflows.
            if (WindowState == FormWindowState.Maximized)
            {
                WindowState = FormWindowState.Normal;
            }
            m_prevWindowState = tempPrevState;


            // Hidden and removed from the taskbar, so only the tray icon remains.
            Visible = false;
            WorklistMainClass.I.NormalMainForm.MainToolbarHost.Visible = true;
            ShowInTaskbar = false;
        }

        internal void minimizeApplication()
        {
            Trace.LogEnter("FrmWorkListMain", "minimizeApplication");
            // Minimizes without hiding, so the window stays in the taskbar.
            WindowState = FormWindowState.Minimized;
        }


        /// <summary>
        /// in the main window thread, create an Author mail notif dialog and show it.
        /// could be wrong if dialog initialization order is internally relevant....
        /// </summary>
        internal void doAuthorMailNotifInWLThread(AuthorMailNotifParam param)
        {
            Trace.LogEnter("FrmWorkListMain", "doAuthorMailNotifInWLThread");

            // Invoke is synchronous, so the caller waits until the dialog is closed.
            if (InvokeRequired)
            {
                this.Invoke(new TemplatedVoidDelegate<AuthorMailNotifParam>(doAuthorMailNotifInWLThread), param);
                return;
            }

            using (FrmNewNotifReceived notifDialog = new FrmNewNotifReceived())
            {
                notifDialog.DictationName = param.DictationName;
                notifDialog.DictationState = DictContWrapper.getEnumText("Status", (int)param.DictationState);

                // Attachments are offered only when saving is enabled, and closing with unsaved
                // attachments asks through onAuthorMailNotifUnsavedAttachmentsQuery.
                if (param.SaveAttachmentsEnabled)
                {
                    notifDialog.setAttachments(param.ReceivingPath, param.Attachments);
                    notifDialog.UnsavedAttachmentsQuery += new CancelEventHandler(onAuthorMailNotifUnsavedAttachmentsQuery);
                }

                notifDialog.ShowDialog(this);

                // if unchecked, set checkbox state in user settings to "disable", and "display for all dictations", and "display for urgent" forusers settings
                if (!notifDialog.IsDisplayDialogCheckboxChecked)
                {
                    UserSettController.I.setBoolItemValue(SettingIDs.Notif_NotificationDisabled, true, false, false);
                    UserSettController.I.setBoolItemValue(SettingIDs.Notif_ForAllDictations, false, false, false);
                    UserSettController.I.setBoolItemValue(SettingIDs.Notif_ForUrgentDictationsOnly, false, false, true);

                    // (remark: store user settings only at the last that the xml's get not broken on network problems
                }
            }
        }

        internal void onAuthorMailNotifUnsavedAttachmentsQuery(object sender, CancelEventArgs e)
        {
            Trace.LogEnter("FrmWorkListMain", "onAuthorMailNotifUnsavedAttachmentsQuery");

            // Answering No cancels the dialog's close, so the user can still save the attachments.
            e.Cancel = (DialogResult.No ==
                        MessageBox.Show(this, WLStrings.MESSAGE_CONFIRM_DISCARD_AUTHOR_NOTIF_WITHOUT_SAVING_ATTACHMENTS,
                            this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question));
        }

        /// <summary>
        /// in the main window thread, create a fileop dialog.
        /// </summary>
        internal FrmFileOpDlgBase createFileOpDlgFormInWLThread()
        {
            Trace.LogEnter("FrmWorkListMain", "createFileOpDlgFormInWLThread");

            // The dialog is created on the UI thread, so the caller receives a form owned by that
            // thread.
            if (InvokeRequired)
            {
                return (this.Invoke(new TemplatedEmptyDelegate<FrmFileOpDlgBase>(createFileOpDlgFormInWLThread)) as FrmFileOpDlgBase);
            }
            else
            {
                return new FrmFileOpDlgBase();
            }
        }


        internal FrmPwdDlg createFrmPwdDlgFormInWLThread(string sDialogTitle, string descriptionText, bool bConfirmPasswordEditable, bool bCanCancelPwdDialog)
        {

            Trace.LogEnter("FrmWorkListMain", "createFrmPwdDlgFormInWLThread");

            if (InvokeRequired)
            {
                // The same four arguments are passed through Invoke, and the created form is
                // returned.
                return (this.Invoke(new Func<string, string, bool, bool, FrmPwdDlg>(createFrmPwdDlgFormInWLThread), sDialogTitle, descriptionText, bConfirmPasswordEditable, bCanCancelPwdDialog) as FrmPwdDlg);
            }
            else
            {
                // The dialog gets its title, OK handler, description, confirm-field editability,
                // help object and cancel availability before it is returned unshown.
                FrmPwdDlg f = new FrmPwdDlg();
                f.Text = sDialogTitle;
                f.OKButtonClick += new CancelEventHandler(PasswordHelper.commonOnEncryPwdOKButtonClick);

                f.DescriptionText = descriptionText;
                f.ConfirmPasswordEditable = bConfirmPasswordEditable;
                f.HelpWrapperObject = Help.I;
                f.CancelButtonEnabled = bCanCancelPwdDialog;

                return f;
            }
        }


        /// <summary>
        /// in the main window thread, create a WL window.
        /// </summary>
        internal FrmNewDictNotif createTranNotifFormInWLThread()
        {
            Trace.LogEnter("FrmWorkListMain", "createTranNotifFormInWLThread");

            if (InvokeRequired)
            {
                // Created on the UI thread and returned unshown.
                return (this.Invoke(new Func<FrmNewDictNotif>(createTranNotifFormInWLThread)) as FrmNewDictNotif);
            }
            else
            {
                return new FrmNewDictNotif();
            }
        }

        
        internal void SetNotifWindowWidthInWLThread(FrmNewDictNotif notifWindow, int diff)
        {
            // The width is changed on the UI thread. A null or disposed window is skipped.
            if (InvokeRequired)
            {
                this.Invoke(new Action<FrmNewDictNotif, int>(SetNotifWindowWidthInWLThread), notifWindow, diff);
            }
            else
            {
                if (notifWindow != null && !notifWindow.IsDisposed)
                {
                    notifWindow.Width += diff;
                }
            }
        }

        /// <summary>
        /// in the main window thread, save attachments of an author transcription mail from mq in the corresponding directory (interactive).
        /// </summary>
        internal void detachAttachmentsInWLThread(string sAttachmentSourcePath, string[] arrAttachmentFiles, string sDlgTitle)
        {
            // An empty or null attachment array returns before any marshalling. One file opens a
            // save-file dialog, several files open a folder dialog. Only files whose source exists
            // and whose target directory exists are copied.
            Trace.LogEnter("FrmWorkListMain", "detachAttachmentsInWLThread", "{0}, {1}", sAttachmentSourcePath, sDlgTitle);

            if (arrAttachmentFiles == null || arrAttachmentFiles.Length == 0)
            {
                return;
            }

            if (InvokeRequired)
            {
                this.Invoke(new TemplatedVoidThreeParamsDelegate<string, string[], string>(detachAttachmentsInWLThread), sAttachmentSourcePath, arrAttachmentFiles, sDlgTitle);
                return;
            }


            // Source paths are the keys and target paths the values of the collection below.
            int iAttachmentCount = arrAttachmentFiles.Length;

            // we have the array now, but it contains path and filename. but we need a
            // array of sourcefilenames nad targetpathnames, so we combine this to a notemap,
            // while the source names are [0]...[x-1] and the target names are [1]...[x]
            System.Collections.Specialized.NameValueCollection mappedFiles = new System.Collections.Specialized.NameValueCollection(iAttachmentCount);

            string sSource = "";

            string sTarget = "";
            string sTargetFilename = "";
            string sFilesList = "";

            // File names are appended while the list is shorter than 30 characters. Once it
            // reaches 30, "..." is appended and the loop stops. For example, with a 24-character
            // first name the second name is still added, and the third step adds "...".
            foreach (string path in arrAttachmentFiles)
            {
                try
                {
                    if (sFilesList.Length < 30)
                    {
                        StringHelper.addPostfixIfNotEmpty(ref sFilesList, ", ");
                        sFilesList += Path.GetFileName(path);
                    }
                    else
                    {
                        sFilesList += "...";
                        break;
                    }
                }
                catch
                {
                }
            }

            // The dialog title combines the caller's title with the shortened file list.
            string sFormText = string.Format(WLStrings.FORM_TEXT_SAVE_ATTACHMENTS_FOR_FILE_X, sDlgTitle, sFilesList);

            // One attachment: the save dialog proposes its file name. Cancel or an empty name ends
            // the method without copying.
            if (iAttachmentCount == 1)
            {
                sSource = arrAttachmentFiles[0];
                sTargetFilename = DirectoryHelper.getFileName(sSource, true);
                using (SaveFileDialog saveFileDialog =
                    FileDialogHelper.getSaveFileDialog("", ""))
                {
                    saveFileDialog.Title = sFormText;
                    saveFileDialog.FileName = sTargetFilename;
                    if (saveFileDialog.ShowDialog(FormManager.I.TopMostForm) ==
                        DialogResult.Cancel || saveFileDialog.FileName.Trim() == "")
                    {
                        return;
                    }
                    else
                    {
                        mappedFiles.Add(sSource, saveFileDialog.FileName);
                    }
                }
            }
            else
            {
                // Several attachments: the target folder must be chosen and non-blank. Each file
                // then keeps its own name inside that folder.
                using (FolderSelectDialog folderDialog =
                    FolderDialogHelper.getFolderBrowserdialog(null, sFormText))
                {
                    if (!folderDialog.ShowDialog(FormManager.I.TopMostForm) ||
                        string.IsNullOrWhiteSpace(folderDialog.SelectedPath))
                    {
                        return;
                    }

                    string sSelectedTargetPath = DirectoryHelper.addMissingBackslash(folderDialog.SelectedPath);

                    for (int iCount = 0; iCount < iAttachmentCount; ++iCount)
                    {
                        sSource = arrAttachmentFiles[iCount];

                        sTargetFilename = DirectoryHelper.getFileName(sSource, true);
                        sTarget = sSelectedTargetPath + sTargetFilename;
                        mappedFiles.Add(sSource, sTarget);
                    }
                }
            }

            // copy the attachment files to author mailupload
            if (mappedFiles.Count > 0)
            {
                // Each file is copied only when the source exists and the target directory exists.
                // A failed copy is logged and the rest continue.
                for (int iCount = 0; iCount < mappedFiles.Count; ++iCount)
                {
                    sSource = mappedFiles.Keys[iCount];
                    sTarget = mappedFiles[iCount];

                    if ((DirectoryHelper.CommonFastFileExists(sSource)) && (Directory.Exists(DirectoryHelper.getDirectory(sTarget))))
                    {
                        try
                        {
                            DirectoryHelper.copyFile(sSource, sTarget);
                        }
                        catch (Exception e)
                        {
                            Trace.LogError(e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// in the main window thread, create a message box to let the user decide
        /// </summary>
        internal DialogResult showMsgBoxInWLThread(string sMessage, string sTitle, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Trace.LogEnter("FrmWorkListMain", "showMsgBoxInWLThread", "{0}, {1}", sMessage, sTitle);

            // A last modal dialog that lives on another thread runs this call on its own thread.
            // Otherwise the message box is owned by that dialog while it is alive, or by nothing.
            SpExec.Core.UI.IWindow lastOpenedDialog = FormManager.I.LastOpenedModalDialog;

            if (lastOpenedDialog != null && lastOpenedDialog.IsInvokeRequired && !lastOpenedDialog.Disposing && !lastOpenedDialog.IsDisposed)
            {
                return (DialogResult)lastOpenedDialog.Invoke(new TemplatedFourParamsDelegate<DialogResult, string, string, MessageBoxButtons, MessageBoxIcon>(showMsgBoxInWLThread), new object[] { sMessage, sTitle, buttons, icon });
            }
            else
            {
                return MessageBox.Show((lastOpenedDialog != null && !lastOpenedDialog.Disposing && !lastOpenedDialog.IsDisposed) ? lastOpenedDialog : null, sMessage, sTitle, buttons, icon);
            }
        }

        /// <summary>
        /// The filter pane inside the dock container.
        /// </summary>
        internal FilterPanel FilterPanel
        {
            get { return dockContainer.FilterPanel; }
        }

        /// <summary>
        /// The upload queue pane that initStatusBar hands to the uploader.
        /// </summary>
        internal UploadQueuePanel UploadQueuePanel
        {
            get { return dockContainer.UploadQueuePanel; }
        }

        public AdaptationFolderMonitor AdaptationFolderMonitor
        {
            // The adaptation monitor owned by the dock container.
            get { return dockContainer.AdaptationFolderMonitor; }
        }

        internal Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.OfflineRecognition.Controls.RecognitionQueuePanel RecognitionQueuePanel
        {
            // May be null, which is why callers check it before use.
            get { return dockContainer.RecognitionQueuePanel; }
        }

        /// <summary>
        /// restart the adaptation folder monitor if any of the relevant recognition settings changed
        /// </summary>
        internal void RestartAdaptationFolderMonitorIfNeeded()
        {
            // Only acts while the recognition pane is open and the settings exist. The folder path
            // and roaming path are compared case-insensitively. Any change in folder, roaming use,
            // roaming path, the all-profiles flag or the used profile updates the manager and
            // triggers one restart.
            Trace.LogEnter("FrmWorkListMain", "RestartAdaptationFolderMonitorIfNeeded");

            try
            {
                DockableControlPane pane = dockContainer.DockManager.ControlPanes[WorklistPanelType.SpeechRecognition.ToString()];
                if (pane != null && !pane.Closed && dockContainer.RecognitionQueuePanel != null && UserSettController.I != null)
                {
                    bool restartNeeded = false;

                    if (string.Compare(AdaptationManager.I.AdaptationFolderPath, UserSettController.QuickAccess.USER_ADAPTATION_FOLDER_PATH, true) != 0)
                    {
                        AdaptationManager.I.AdaptationFolderPath = UserSettController.QuickAccess.USER_ADAPTATION_FOLDER_PATH;
                        restartNeeded = true;
                    }

                    bool isRoamingUsed = SingletonManager.DragonWrapper.IsRoamingUsed;
                    if (AdaptationManager.I.IsRoamingUsed != isRoamingUsed)
                    {
                        AdaptationManager.I.IsRoamingUsed = isRoamingUsed;
                        restartNeeded = true;
                    }

                    if (string.Compare(AdaptationManager.I.RoamingPath, UserSettController.QuickAccess.SR_DragonRoamingDirectory, true) != 0 ||
                        AdaptationManager.I.IsAllRoamingProfileUsed != UserSettController.QuickAccess.SR_AdaptationForAllRoamingProfileEnabled)
                    {
                        AdaptationManager.I.SetRoamingPath(UserSettController.QuickAccess.SR_DragonRoamingDirectory, null,
                            UserSettController.QuickAccess.SR_AdaptationForAllRoamingProfileEnabled);
                        restartNeeded = true;
                    }

                    // The profile is built from the current recognition settings and replaces the
                    // used profile when it differs or when its offline dictation source has
                    // changed.
                    DragonProfile usedProfile = new DragonProfile(UserSettController.QuickAccess.SR_DragonUserName,
                        UserSettController.QuickAccess.SR_DragonTopic,
                        UserSettController.QuickAccess.SR_DragonSpeaker,
                        UserSettController.QuickAccess.SR_DragonOfflineSpeaker,
                        UserSettController.QuickAccess.SR_DragonRoamingDirectory);

                    if (AdaptationManager.I.UsedProfile != usedProfile ||
                        AdaptationManager.I.UsedProfile.OfflineDictationSource != UserSettController.QuickAccess.SR_DragonOfflineSpeaker)
                    {
                        AdaptationManager.I.UsedProfile = usedProfile;
                        restartNeeded = true;
                    }

                    // The monitor is restarted at most once, however many settings changed.
                    if (restartNeeded)
                    {
                        dockContainer.RecognitionQueuePanel.AdaptationFolderMonitor.Restart();
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }
        }

        internal void UpdateRecognitionQueuePanelStartStopButton()
        {
            Trace.LogEnter("FrmWorkListMain", "UpdateRecognitionQueuePanelStartStopButton");

            // Forwards to the dock container.
            dockContainer.UpdateRecognitionQueuePanelStartStopButton();
        }

        internal void UpdateRecognitionQueuePanelVisibleState()
        {
            Trace.LogEnter("FrmWorkListMain", "UpdateRecognitionQueuePanelVisibleState");

            // Recognition counts as available only when the recognition environment check passes
            // and recognition is enabled in the settings.
            bool isRecognitionAvailable = SingletonManager.DragonEnvironment.CheckDragon(false) && UserSettController.QuickAccess.SR_UseDragonRecognition;

            if (ToolbarMan != null && ToolbarMan.Tools.Exists(FunctionalityID.MNU_VIEW_RECOGNITION_PANEL.ID))
            {
                DockableControlPane pane = dockContainer.DockManager.ControlPanes[WorklistPanelType.SpeechRecognition.ToString()];
                if (pane != null)
                {
                    UIItemInfo panelInfo = LocalPreferencesManager.I.loadUIItemInfo(RoleInfo.UserRoleAsInt, FunctionalityID.MNU_VIEW_RECOGNITION_PANEL.LocalizationID);
                    if (panelInfo != null)
                    {
                        // The pane is closed when recognition is unavailable or the saved
                        // preference says hidden. Without a saved preference, availability alone
                        // decides.
                        pane.Closed = !isRecognitionAvailable || !panelInfo.Visible;
                    }
                    else
                    {
                        pane.Closed = !isRecognitionAvailable;
                    }

                    dockContainer.UpdateRecognitionQueuePanelStartStopButton();
                }
            }
        }

        internal void showFormInWLThread(FrmBase frm)
        {
            Trace.LogEnter("FrmWorkListMain", "showFormInWLThread");

            if (InvokeRequired)
            {
                // Invoke waits until the form has been shown on the UI thread. The form is shown
                // non-modally.
                this.Invoke(new Action<FrmBase>(showFormInWLThread), frm);
                return;
            }

            frm.Show();
        }

        internal DialogResult showModalFormInWLThread(FrmBase frm)
        {
            Trace.LogEnter("FrmWorkListMain", "showModalFormInWLThread");

            if (InvokeRequired)
            {
                // The dialog result is returned through Invoke. The form is shown modally over the
                // top-most form.
                return (DialogResult)this.Invoke(new DelModalForm(showModalFormInWLThread), frm);
            }

            return frm.ShowDialog(FormManager.I.TopMostForm);
        }

        internal override void activateWindow()
        {
            Trace.LogEnter("FrmWorkListMain", "activateWindow");

            // Uses the default arguments: no minimize hack, and the forced-hidden check applies.
            activateWindow(false);
        }

        internal void activateWindow(bool bMinimizeHack)
        {
            Trace.LogEnter("FrmWorkListMain", "activateWindow", "{0}", bMinimizeHack);

            // Uses the given hack flag, no forced hack, and the forced-hidden check applies.
            activateWindow(bMinimizeHack, false, true);
        }

        internal void activateWindow(bool bMinimizeHack, bool forceMinimizeHack, bool checkIfHiddenModeForced = true)
        {
            Trace.LogEnter("FrmWorkListMain", "activateWindow", "{0}, {1}", bMinimizeHack, forceMinimizeHack);

            if (InvokeRequired)
            {
                // Off the UI thread, this re-invokes itself on the UI thread with the same arguments.
                this.Invoke(new Action<bool, bool, bool>(activateWindow), bMinimizeHack, forceMinimizeHack, checkIfHiddenModeForced);
                return;
            }

            // Command-line forced hidden mode blocks activation unless the caller opted out of
            // this check.
            if (checkIfHiddenModeForced && WorklistMainClass.CommandLineInfo.ForcedHiddenMode)
            {
                return;
            }

            setAppTitle();

            // if the player is visible, bring it to front instead of the worklist
            if (PlayRecController.I.IsPlayerVisible)
            {
                if (PlayRecController.I.UIMode == enUIMode.STANDARD_MODE)
                {
                    PlayRecController.I.showAsStandardWindow();
                }
                else if (PlayRecController.I.UIMode == enUIMode.COMPACT_MODE)
                {
                    PlayRecController.I.showAsCompactWindow();
                }
                activateTopMostForm();
                return;
            }

            if (RecognitionHelper.IsRecognitionCorrectionVisible)
            {
                FrmSpecialRestorable restorableForm = FormManager.I.TopMostForm as FrmSpecialRestorable;
                if (restorableForm != null)
                {
                    restorableForm.RestoreWindow();
                    activateTopMostForm();
                }
                return;
            }

            CarouselTest.CarouselWindow carouselWindow = FormManager.I.TopMostForm as CarouselTest.CarouselWindow;
            // A carousel without a dialog result is still open and is shown instead of the
            // worklist.
            if (carouselWindow != null && !carouselWindow.DialogResult.HasValue)
            {
                carouselWindow.ShowCarousel();
                activateTopMostForm();
                return;
            }

            // The window is minimized first only when forced, or when the hack is requested on
            // Windows 2000. The restore below then brings it back.
            if (forceMinimizeHack || (bMinimizeHack && WorklistMainClass.IsOSWin2000))
            {
                WindowState = FormWindowState.Minimized;
            }

            ShowInTaskbar = true;

            bool toolbarVisible = true;
            try
            {
                // The toolbar defaults to visible when no preference is saved or it cannot be
                // read.
                UIItemInfo toolbarVisibleInfo = LocalPreferencesManager.I.loadUIItemInfo(RoleInfo.UserRoleAsInt, FunctionalityID.MNU_VIEW_TOOLBAR.LocalizationID);
                if (toolbarVisibleInfo != null)
                {
                    toolbarVisible = toolbarVisibleInfo.Visible;
                }
            }
            catch
            {
            }

            WorklistMainClass.I.NormalMainForm.MainToolbarHost.Visible = toolbarVisible;

            // Makes the window visible and restores the remembered window state.
            unhideWindow();

            // On scaled displays the location is reset to the origin and the saved size is
            // restored again.
            if (DpiHelper.GetScaleFactor(true) > 1d)
            {
                Location = new Point(0, 0);
                restoreSizeFromUserLocalPreferences();
            }

            // SW_SHOW
            APIHelper.ShowWindow(Handle, 5);
            BringToFront();
            APIHelper.SetForegroundWindow(Handle);
            Activate();
            Focus();

            // Finally brings any top-most dialog above the worklist.
            activateTopMostForm();
        }

        internal void activateTopMostForm()
        {
            Trace.LogEnter("FrmWorkListMain", "activateTopMostForm");

            // In forced hidden mode nothing is activated.
            if (WorklistMainClass.CommandLineInfo.ForcedHiddenMode)
            {
                return;
            }

            if (FormManager.I.TopMostForm != null)
            {
                SpExec.Core.UI.IWindow topMostForm = FormManager.I.TopMostForm;
                if (topMostForm != null && !topMostForm.IsDisposed && !topMostForm.Disposing)
                {
                    // A top-most form on another thread runs this method again on its own thread.
                    // A form disposed meanwhile is ignored.
                    if (topMostForm.IsInvokeRequired)
                    {
                        try
                        {
                            topMostForm.Invoke(new Action(activateTopMostForm), null);
                        }
                        catch (ObjectDisposedException)
                        {
                        }
                        return;
                    }

                    topMostForm.ActivateForm();
                }
            }

            try
            {
                // The main window handle is passed to DragonWrapper on every activation. Failures
                // are logged.
                DragonWrapper.MainWindowHandle = WorklistMainClass.I.NormalMainForm.Handle.ToInt32();
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }
        }

        internal int HiddenWindowHandle
        {
            get
            {
                // The form is created once. CreateControl creates its handle without showing it,
                // and later reads return the same handle.
                if (_frmHiddenWindowForDragon == null)
                {
                    _frmHiddenWindowForDragon = new Form();
                    _frmHiddenWindowForDragon.CreateControl();
                }
                return _frmHiddenWindowForDragon.Handle.ToInt32();
            }
        }

        internal void unhideWindow()
        {
            Trace.LogEnter("FrmWorkListMain", "unhideWindow");

            if (InvokeRequired)
            {
                // Invoke waits until the window is visible.
                this.Invoke(new Action(unhideWindow), new object[0]);
                return;
            }

            Visible = true;
            // The previous state is restored unless it was minimized, so a window hidden while
            // maximized comes back maximized.
            if (m_prevWindowState != FormWindowState.Minimized)
            {
                WindowState = m_prevWindowState;
            }
        }

        internal void flashWindow(IntPtr hWndHandle)
        {
            Trace.LogEnter("FrmWorkListMain", "flashWindow");

            if (InvokeRequired)
            {
                this.Invoke(new DelIntPtr(flashWindow), hWndHandle);
                return;
            }

            // The taskbar entry flashes only while the window is minimized or hidden.
            if (WindowState == FormWindowState.Minimized || !Visible)
            {
                APIHelper.FlashWindow(hWndHandle);
            }
        }

        internal void flashWindow()
        {
            Trace.LogEnter("FrmWorkListMain", "flashWindow");

            // Flashes this window's own handle.
            flashWindow(Handle);
        }

        internal void swUpdatersQueryDownloadUpdateInWLThread(QueryDownloadUpdateEventArgs e)
        {
            Trace.LogEnter("FrmWorkListMain", "swUpdatersQueryDownloadUpdateInWLThread");

            if (InvokeRequired)
            {
                // The update query dialog is shown modally on the UI thread, and the result is
                // stored in the event args for the caller.
                this.Invoke(new DelSWUpdatersQueryDownloadUpdate(swUpdatersQueryDownloadUpdateInWLThread), e);
                return;
            }

            e.QueryFormResult = e.QueryForm.ShowDialog(FormManager.I.TopMostForm);
        }

        internal void unselectRow(UltraGridRow row)
        {
            Trace.LogEnter("FrmWorkListMain", "unselectRow");

            // A null row returns before marshalling. Failures to deselect are ignored.
            if (row == null)
            {
                return;
            }

            if (InvokeRequired)
            {
                this.Invoke(new DelGridRow(unselectRow), row);
                return;
            }

            try
            {
                row.Selected = false;
            }
            catch
            {
            }
        }

        #endregion

        #region barcode scan

        public void CreateNewDictationWithScannedBarcode(BarcodeScanArgs args)
        {
            Trace.LogEnter("FrmWorkListMain", "CreateNewDictationWithScannedBarcode");

            // When confirmation is enabled, anything other than Yes cancels the creation.
            if (UserSettController.QuickAccess.BarCode_ConfirmCreateDictationWithScannedBarcode &&
                DialogResult.Yes != FrmAskQuestion.showDialog(WLStrings.FORM_TITLE_CONFIRM_CREATE_DICTATION, WLStrings.MESSAGE_CONFIRM_CREATE_DICTATION_WITH_SCANNED_BARCODE))
            {
                return;
            }

            // The next jog dial release is ignored, so creating a dictation from the scan is not
            // followed by a device action.
            DPMController.I.IgnoreNextJogDialReleasedEvent = true;
            FunctionalityHandlers.CreateNewDictation(false, false, args);
        }

        public void NewBarcodeScanned(BarcodeScanArgs args)
        {
            Trace.LogEnter("FrmWorkListMain", "NewBarcodeScanned", "{0}", args.ScannedBarcode);

            // Nothing happens without an active grid or when the setting says to ignore scans.
            if (MainGridController.ActiveController == null || UserSettController.QuickAccess.BarCode_DoNothingWithScannedBarcode)
            {
                return;
            }

            // With the create setting on, every scan creates a dictation without looking up
            // existing ones.
            if (UserSettController.QuickAccess.BarCode_CreateDictationWithScannedBarcode)
            {
                CreateNewDictationWithScannedBarcode(args);
                return;
            }

            // Here the create setting is already false, so createIfNotFound follows the
            // open-or-create setting alone.
            bool createIfNotFound = UserSettController.QuickAccess.BarCode_CreateDictationWithScannedBarcode ||
                                    UserSettController.QuickAccess.BarCode_OpenOrCreateDictationWithScannedBarcode;
            string propertyID = UserSettController.QuickAccess.BarCode_CreateOrOpenDictationWithPropertyID;

            // The grid row whose property column equals the scanned code supplies the file name
            // and then its path. An empty file name means no match.
            string dictationPath = GridHelper.getColumnValue(MainGridController.ActiveController.Grid, propertyID, args.ScannedBarcode, "WL_FILENAME");
            if (dictationPath != "")
            {
                dictationPath = GridHelper.getColumnValue(MainGridController.ActiveController.Grid, propertyID, args.ScannedBarcode, "WL_FILEPATH") + dictationPath;
                IDictationProperty dictationProperty = DictContWrapper.getDictationPropertyObject(dictationPath);

                // The matching dictation opens directly or after a Yes confirmation, depending on
                // the setting.
                if (!UserSettController.QuickAccess.BarCode_ConfirmOpenDictationWithScannedBarcode ||
                    DialogResult.Yes == FrmAskQuestion.showDialog(WLStrings.FORM_TITLE_CONFIRM_OPEN_DICTATION, WLStrings.MESSAGE_CONFIRM_OPEN_DICTATION_WITH_SCANNED_BARCODE))
                {
                    FunctionalityHandlers.processExistingDictation(dictationProperty.DictationFileName);
                }
            }
            else if (!createIfNotFound)
            {
                // With no match and no creation allowed, an information dialog names the scanned
                // code and the property's display name.
                using (FrmDPMAutoDismissBase dlg = new FrmDPMAutoDismissBase())
                {
                    dlg.Text = WLStrings.FORM_TITLE_NO_APPROPRIATE_DICTATE_FOUND;
                    dlg.DialogIcon = MessageBoxIcon.Information;
                    dlg.DialogMessageText = string.Format(WLStrings.MESSAGE_NO_APPROPRIATE_DICTATE_FOUND, args.ScannedBarcode,
                        DictContWrapper.getDictationPropertyInfoObject(propertyID).DisplayName);
                    dlg.ShowDialog(this);
                }
            }
            else
            {
                // With no match and creation allowed, a new dictation is created from the scan.
                CreateNewDictationWithScannedBarcode(args);
            }
        }

        #endregion

        #region progress callback

        public void Begin(int minimum, int maximum)
        {
            // Sets the range and then shows the progress panel, both on the UI thread.
            Trace.LogEnter("FrmWorkListMain", "Begin", "{0}, {1}", minimum, maximum);

            if (InvokeRequired)
            {
                this.Invoke(new Action<int, int>(Begin), minimum, maximum);
                return;
            }

            if (IsDisposed || Disposing)
            {
                return;
            }

            // SetRange and Begin re-check the thread themselves, but this call is already on the
            // UI thread.
            SetRange(minimum, maximum);
            Begin();
        }

        public void Begin()
        {
            Trace.LogEnter("FrmWorkListMain", "Begin");

            if (InvokeRequired)
            {
                this.Invoke(new Action(Begin));
                return;
            }

            if (IsDisposed || Disposing)
            {
                return;
            }

            // Clears the abort flag and shows the progress panel in place of the sync text.
            IsAborting = false;
            _sbpWebDriveText.Visible = false;
            _sbpWebDriveProgress.Visible = true;
        }

        public void End()
        {
            Trace.LogEnter("FrmWorkListMain", "End");

            if (InvokeRequired)
            {
                this.Invoke(new Action(End));
                return;
            }

            if (IsDisposed || Disposing)
            {
                return;
            }

            // Shows the sync text panel again in place of the progress panel.
            _sbpWebDriveProgress.Visible = false;
            _sbpWebDriveText.Visible = true;
        }

        public void Increment(int val)
        {
            Trace.LogEnter("FrmWorkListMain", "Increment", "{0}", val);

            if (InvokeRequired)
            {
                this.Invoke(new Action<int>(Increment), val);
                return;
            }

            if (IsDisposed || Disposing)
            {
                return;
            }

            // Sets the absolute value, the same as StepTo, rather than adding to the current
            // value.
            _progressWebDriveSync.Value = val;
        }

        public void InterruptBackgroundSynchronization()
        {
            Trace.LogEnter("FrmWorkListMain", "InterruptBackgroundSynchronization");

            // Only raises the flag. The synchronization reads IsAborting, and the next Begin
            // clears it.
            IsAborting = true;
        }

        public bool IsAborting { get; private set; }

        public int ProgressValue
        {
            get
            {
                // Reads 0 once the window is disposed or disposing.
                if (IsDisposed || Disposing)
                {
                    return 0;
                }
                return _progressWebDriveSync.Value;
            }
        }

        public void SetProgressLabel(string progressLabel)
        {
            Trace.LogEnter("FrmWorkListMain", "SetProgressLabel", "{0}", progressLabel);

            if (InvokeRequired)
            {
                this.Invoke(new Action<string>(SetProgressLabel), progressLabel);
                return;
            }

            if (IsDisposed || Disposing)
            {
                return;
            }

            // The label goes both into the bar's text and into the panel tooltip.
            _progressWebDriveSync.Text = progressLabel;
            _sbpWebDriveProgress.ToolTipText = progressLabel;
        }

        public void SetRange(int minimum, int maximum)
        {
            Trace.LogEnter("FrmWorkListMain", "SetRange", "{0}, {1}", minimum, maximum);

            if (InvokeRequired)
            {
                this.Invoke(new Action<int, int>(SetRange), minimum, maximum);
                return;
            }

            if (IsDisposed || Disposing)
            {
                return;
            }

            // The new range applies to later StepTo and Increment values.
            _progressWebDriveSync.Minimum = minimum;
            _progressWebDriveSync.Maximum = maximum;
        }

        public void StepTo(int val)
        {
            Trace.LogEnter("FrmWorkListMain", "StepTo", "{0}", val);

            if (InvokeRequired)
            {
                this.Invoke(new Action<int>(StepTo), val);
                return;
            }

            if (IsDisposed || Disposing)
            {
                return;
            }

            // Sets the bar to the given value within the current range.
            _progressWebDriveSync.Value = val;
        }

        public void StepToMax()
        {
            Trace.LogEnter("FrmWorkListMain", "StepToMax");

            if (InvokeRequired)
            {
                this.Invoke(new Action(StepToMax));
                return;
            }

            if (IsDisposed || Disposing)
            {
                return;
            }

            // Fills the bar to its current maximum.
            _progressWebDriveSync.Value = _progressWebDriveSync.Maximum;
        }

        #endregion

        #region ---------- protected members -------------------------
        // Dispose is called automatically when the control is being deleted (e.g. closing the owner form).

        protected override void Dispose(bool disposing)
        {
            // When disposing, any running synchronization is interrupted and awaited first, then
            // child bindings are cleared and the hidden window form is disposed before the base
            // class runs.
            Trace.LogEnter("FrmWorkListMain", "Dispose", "{0}", disposing);

            if (disposing)
            {
                // abort any running synchronization (this should be the last task on shutdown, resp.
                // the same last task as aborting the syncfor the last time bevore exit clbak is called)
                WebDriveAutoSynchronizator.I.InterruptSynchronizationAndWaitForExitIfRunning(true, null);

                this.clearChildBindings(this);

                try
                {
                    _frmHiddenWindowForDragon?.Dispose();
                }
                catch
                {
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region ---------- private methods -------------------------
        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.OptionSet TM_Toolbars_Dock_Area_Left_OptionSet = new Infragistics.Win.UltraWinToolbars.OptionSet("OPTS_COLUMN_SORT");
            Infragistics.Win.UltraWinToolbars.UltraToolbar TB_MNU = new Infragistics.Win.UltraWinToolbars.UltraToolbar("TB_MNU");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmWorkListMain));
            this.TM = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._FrmBase_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._FrmBase_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._FrmBase_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._FrmBase_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.SB = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this.dockContainer = new Zentevik.GALNENIA.SpeechExec.Worklist.Controls.WorklistDockContainer();
            this.wpfToolbarHost = new ElementHost();
            this.mainToolbar = new global::SpExec.Controls.Wpf.Toolbar.Toolbar();
            this.lblBottomSeparator = new Infragistics.Win.Misc.UltraLabel();
            this.TM.BeginInit();
            this.SuspendLayout();
            // 
            // TM
            // 
            this.TM.AlwaysShowMenusExpanded = Infragistics.Win.DefaultableBoolean.True;
            this.TM.DesignerFlags = 1;
            this.TM.DockWithinContainer = this;
            this.TM.DockWithinContainerBaseType = typeof(Zentevik.GALNENIA.SpeechExec.UICommon.Forms.SpecialMinimizableForm);
            TM_Toolbars_Dock_Area_Left_OptionSet.AllowAllUp = false;
            this.TM.OptionSets.Add(TM_Toolbars_Dock_Area_Left_OptionSet);
            this.TM.ShowFullMenusDelay = 500;
            this.TM.ShowQuickCustomizeButton = false;
            this.TM.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.VisualStudio2005;
            TB_MNU.DockedColumn = 0;
            TB_MNU.DockedRow = 0;
            TB_MNU.IsMainMenuBar = true;
            TB_MNU.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            TB_MNU.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
            TB_MNU.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            TB_MNU.ShowInToolbarList = false;
            this.TM.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            TB_MNU});
            this.TM.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this.TM.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.True;
            this.TM.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.True;
            this.TM.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.True;
            this.TM.ToolbarSettings.CaptionPlacement = Infragistics.Win.TextPlacement.BelowText;
            this.TM.ToolbarSettings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            this.TM.UseLargeImagesOnToolbar = true;
            // 
            // _FrmBase_Toolbars_Dock_Area_Left
            // 
            this._FrmBase_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmBase_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._FrmBase_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._FrmBase_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._FrmBase_Toolbars_Dock_Area_Left, "_FrmBase_Toolbars_Dock_Area_Left");
            this._FrmBase_Toolbars_Dock_Area_Left.Name = "_FrmBase_Toolbars_Dock_Area_Left";
            this._FrmBase_Toolbars_Dock_Area_Left.ToolbarsManager = this.TM;
            // 
            // _FrmBase_Toolbars_Dock_Area_Right
            // 
            this._FrmBase_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmBase_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._FrmBase_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._FrmBase_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._FrmBase_Toolbars_Dock_Area_Right, "_FrmBase_Toolbars_Dock_Area_Right");
            this._FrmBase_Toolbars_Dock_Area_Right.Name = "_FrmBase_Toolbars_Dock_Area_Right";
            this._FrmBase_Toolbars_Dock_Area_Right.ToolbarsManager = this.TM;
            // 
            // _FrmBase_Toolbars_Dock_Area_Top
            // 
            this._FrmBase_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmBase_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._FrmBase_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._FrmBase_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._FrmBase_Toolbars_Dock_Area_Top, "_FrmBase_Toolbars_Dock_Area_Top");
            this._FrmBase_Toolbars_Dock_Area_Top.Name = "_FrmBase_Toolbars_Dock_Area_Top";
            this._FrmBase_Toolbars_Dock_Area_Top.ToolbarsManager = this.TM;
            // 
            // _FrmBase_Toolbars_Dock_Area_Bottom
            // 
            this._FrmBase_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FrmBase_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._FrmBase_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._FrmBase_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._FrmBase_Toolbars_Dock_Area_Bottom, "_FrmBase_Toolbars_Dock_Area_Bottom");
            this._FrmBase_Toolbars_Dock_Area_Bottom.Name = "_FrmBase_Toolbars_Dock_Area_Bottom";
            this._FrmBase_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.TM;
            // 
            // SB
            // 
            resources.ApplyResources(this.SB, "SB");
            this.SB.Name = "SB";
            // 
            // dockContainer
            // 
            this.dockContainer.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.dockContainer, "dockContainer");
            this.dockContainer.Name = "dockContainer";
            // 
            // wpfToolbarHost
            // 
            resources.ApplyResources(this.wpfToolbarHost, "wpfToolbarHost");
            this.wpfToolbarHost.Name = "wpfToolbarHost";
            this.wpfToolbarHost.Child = this.mainToolbar;
            // 
            // lblBottomSeparator
            // 
            this.lblBottomSeparator.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            resources.ApplyResources(this.lblBottomSeparator, "lblBottomSeparator");
            this.lblBottomSeparator.Name = "lblBottomSeparator";
            // 
            // FrmWorkListMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblBottomSeparator);
            this.Controls.Add(this.dockContainer);
            this.Controls.Add(this.wpfToolbarHost);
            this.Controls.Add(this._FrmBase_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._FrmBase_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._FrmBase_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._FrmBase_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this.SB);
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.Name = "FrmWorkListMain";
            this.ShowInTaskbar = true;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.TM.EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Delegate used by unselectRow to marshal to the UI thread.
        /// </summary>
        private delegate void DelGridRow(UltraGridRow row);
        /// <summary>
        /// Delegate used by flashWindow to marshal to the UI thread.
        /// </summary>
        private delegate void DelIntPtr(IntPtr intPtr);
        /// <summary>
        /// Delegate used by showModalFormInWLThread to marshal and return the dialog result.
        /// </summary>
        private delegate DialogResult DelModalForm(FrmBase frm);
        /// <summary>
        /// Delegate used by swUpdatersQueryDownloadUpdateInWLThread.
        /// </summary>
        private delegate void DelSWUpdatersQueryDownloadUpdate(QueryDownloadUpdateEventArgs e);
        #endregion
        
        #region ---------- Member variables -------------------------
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Toolbars manager whose first toolbar is the main menu bar. The Load handler hooks that
        /// toolbar's first paint.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager TM;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FrmBase_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FrmBase_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FrmBase_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FrmBase_Toolbars_Dock_Area_Bottom;
        /// <summary>
        /// Status bar filled with panels by initStatusBar. Its visibility is toggled together with
        /// lblBottomSeparator.
        /// </summary>
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar SB;
        /// <summary>
        /// Container for every pane: the trees, the file grid, the filter, the upload queue and the
        /// recognition queue.
        /// </summary>
        private Zentevik.GALNENIA.SpeechExec.Worklist.Controls.WorklistDockContainer dockContainer;
        /// <summary>
        /// Hosts the WPF main toolbar, exposed as MainToolbarHost.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost wpfToolbarHost;
        private global::SpExec.Controls.Wpf.Toolbar.Toolbar mainToolbar;
        private Infragistics.Win.Misc.UltraLabel lblBottomSeparator;
        #endregion
    }
}
