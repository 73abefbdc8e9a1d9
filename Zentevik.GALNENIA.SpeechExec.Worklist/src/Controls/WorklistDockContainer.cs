/*
 * Builds the Worklist's main work area from WinForms controls and registers its side panels with
 * an Infragistics dock manager. The constructor lays out the left panel with both trees, the
 * caption bar, the filter panel, the file grid and the upload queue. InitializeDockLayout must run
 * afterwards, because only it creates the recognition queue, initialises the filter panel and adds
 * the dock panes. Each pane is keyed by its WorklistPanelType name, and the same name maps it to
 * its view menu entry for saving the layout and checking menu items. Whenever a pane opens or
 * closes, its menu check and the left panel's visibility are updated.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.OfflineRecognition.Controls;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Panels.Filter;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Panels.UploadQueue;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controls
{
    /// <summary>
    /// The main window's work area: the folder and devices trees on the left, the caption of
    /// the shown folder, the filter panel and the file list in the middle, the recognition and
    /// upload queues below. Each side panel is a dock pane keyed by its WorklistPanelType name,
    /// which can be shown and hidden; the menu's view entries follow the panes.
    /// </summary>
    internal class WorklistDockContainer : UserControl
    {
        private readonly UltraDockManager m_dockManager = new UltraDockManager();
        private readonly Panel m_panLeft = new Panel();
        private readonly Splitter m_splitLeft = new Splitter();
        private readonly Panel m_panCaption = new Panel();
        private readonly Label m_lblGridCaption = new Label();
        private readonly PictureBox m_picGridCaption = new PictureBox();
        private readonly ToolTip m_toolTip = new ToolTip();
        private readonly FolderTreePanel m_folderTree = new FolderTreePanel("FolderTree");
        private readonly FolderTreePanel m_devicesTree = new FolderTreePanel("DevicesTree");
        private readonly FilterPanel m_filterPanel = new FilterPanel();
        private readonly UploadQueuePanel m_uploadQueuePanel = new UploadQueuePanel();
        /// <summary>
        /// Stays null until InitializeDockLayout creates it, so callers of its property must expect
        /// null.
        /// </summary>
        private RecognitionQueuePanel m_recognitionQueuePanel;
        /// <summary>
        /// Not readonly because ReinitializeFileListGrid swaps in a new grid.
        /// </summary>
        private FileListGrid m_fileGrid = new FileListGrid();

        internal WorklistDockContainer()
        {
            m_fileGrid.Name = "FileGrid";
            m_fileGrid.Dock = DockStyle.Fill;

            m_lblGridCaption.Dock = DockStyle.Fill;
            m_lblGridCaption.TextAlign = ContentAlignment.MiddleLeft;
            // Bold at 1.2 times the control's font size, e.g. 8.25 pt becomes 9.9 pt.
            m_lblGridCaption.Font = new Font(Font.FontFamily, Font.Size * 1.2f, FontStyle.Bold);
            m_picGridCaption.Dock = DockStyle.Right;
            m_picGridCaption.Width = 32;
            m_picGridCaption.SizeMode = PictureBoxSizeMode.CenterImage;
            m_panCaption.Dock = DockStyle.Top;
            m_panCaption.Height = 32;
            // WinForms docks the last added control first, so the picture box takes the right edge
            // and the label fills what is left.
            m_panCaption.Controls.Add(m_lblGridCaption);
            m_panCaption.Controls.Add(m_picGridCaption);

            m_filterPanel.Dock = DockStyle.Top;
            m_uploadQueuePanel.Dock = DockStyle.Bottom;
            m_uploadQueuePanel.Height = 120;

            m_devicesTree.Dock = DockStyle.Bottom;
            m_devicesTree.Height = 150;
            m_folderTree.Dock = DockStyle.Fill;
            m_panLeft.Dock = DockStyle.Left;
            m_panLeft.Width = 250;
            // The devices tree, added second, is docked first at the bottom, and the folder tree
            // fills the space above it.
            m_panLeft.Controls.Add(m_folderTree);
            m_panLeft.Controls.Add(m_devicesTree);
            m_splitLeft.Dock = DockStyle.Left;

            // Adding order sets docking order in reverse: the left panel docks first at the far
            // left, then the splitter beside it, then the upload queue at the bottom, the caption
            // at the top, the filter below the caption, and last the grid fills the rest.
            Controls.Add(m_fileGrid);
            Controls.Add(m_filterPanel);
            Controls.Add(m_panCaption);
            Controls.Add(m_uploadQueuePanel);
            // Docked right after the left panel, the splitter sits on its edge and resizes it.
            Controls.Add(m_splitLeft);
            Controls.Add(m_panLeft);
        }

        #region properties

        internal UltraDockManager DockManager
        {
            get { return m_dockManager; }
        }

        internal FolderTreePanel FolderTree
        {
            get { return m_folderTree; }
        }

        internal FolderTreePanel DevicesTree
        {
            get { return m_devicesTree; }
        }

        internal FileListGrid FileGrid
        {
            get { return m_fileGrid; }
        }

        internal Label GridCaption
        {
            get { return m_lblGridCaption; }
        }

        internal FilterPanel FilterPanel
        {
            get { return m_filterPanel; }
        }

        internal UploadQueuePanel UploadQueuePanel
        {
            get { return m_uploadQueuePanel; }
        }

        /// <summary>The recognition queue pane; null until the dock layout is initialized.</summary>
        internal RecognitionQueuePanel RecognitionQueuePanel
        {
            get { return m_recognitionQueuePanel; }
        }

        internal AdaptationFolderMonitor AdaptationFolderMonitor
        {
            // Null until InitializeDockLayout has created the recognition queue.
            get { return m_recognitionQueuePanel == null ? null : m_recognitionQueuePanel.AdaptationFolderMonitor; }
        }

        #endregion

        #region dock layout

        /// <summary>Creates the recognition queue, initialises the filter panel (its "filter
        /// options" entry opens the filter settings) and makes a dock pane for every side panel.</summary>
        internal void InitializeDockLayout()
        {
            Trace.LogEnter("WorklistDockContainer", "InitializeDockLayout");
            m_recognitionQueuePanel = new RecognitionQueuePanel();
            m_recognitionQueuePanel.Dock = DockStyle.Bottom;
            m_recognitionQueuePanel.Height = 150;
            Controls.Add(m_recognitionQueuePanel);
            // Moving the new panel to the upload queue's index shifts the upload queue one place
            // back. E.g. with the upload queue at index 3, the recognition queue takes 3 and the
            // upload queue 4, so the upload queue docks first at the bottom and the recognition
            // queue sits just above it.
            Controls.SetChildIndex(m_recognitionQueuePanel, Controls.GetChildIndex(m_uploadQueuePanel));
            m_filterPanel.Initialize();
            // The filter panel's options entry runs the same functionality as the menu's edit
            // filter command.
            m_filterPanel.FilterOptionsSelected += (s, e) => FunctionalityController.executeFunctionality(FunctionalityID.MNU_VIEW_EDIT_FILTER);

            // Each pane's key is its enum value's name; ShowPanel, ToggleShowPanel and
            // getViewFunctionality find panes by that name.
            m_dockManager.AddPane(WorklistPanelType.FolderTree.ToString(), "", m_folderTree);
            m_dockManager.AddPane(WorklistPanelType.DevicesTree.ToString(), "", m_devicesTree);
            m_dockManager.AddPane(WorklistPanelType.Filter.ToString(), "", m_filterPanel);
            m_dockManager.AddPane(WorklistPanelType.SpeechRecognition.ToString(), "", m_recognitionQueuePanel);
            m_dockManager.AddPane(WorklistPanelType.UploadQueue.ToString(), "", m_uploadQueuePanel);
            // Every open or close keeps the view menu check and the left side in step with the
            // panes.
            m_dockManager.AfterPaneClosedChanged += (s, e) => { UpdatePaneStateToolCheckedState(e.Pane); updateLeftPanel(); };
        }

        /// <summary>The trees need no toolbars of their own here; their commands are in the
        /// folder menu.</summary>
        internal void InitializeFolderToolbars()
        {
            Trace.LogEnter("WorklistDockContainer", "InitializeFolderToolbars");
        }

        /// <summary>Stores which panes are open.</summary>
        internal void SaveDockLayout()
        {
            Trace.LogEnter("WorklistDockContainer", "SaveDockLayout");
            // Without a preferences manager nothing is stored.
            if (LocalPreferencesManager.I == null) return;
            foreach (DockableControlPane pane in m_dockManager.ControlPanes)
            {
                FunctionalityID funcID = getViewFunctionality(pane.Key);
                // Stored per user role under the menu entry's localization ID, true for an open
                // pane; panes with no view entry are skipped.
                if (funcID != null) LocalPreferencesManager.I.storeUIItemInfo(RoleInfo.UserRoleAsInt, funcID.LocalizationID, !pane.Closed);
            }
        }

        /// <summary>Back to the first layout: the trees open, the other panes closed.</summary>
        internal void ResetDockLayout()
        {
            Trace.LogEnter("WorklistDockContainer", "ResetDockLayout");
            ShowPanel(WorklistPanelType.FolderTree, true);
            ShowPanel(WorklistPanelType.DevicesTree, true);
            ShowPanel(WorklistPanelType.Filter, false);
            ShowPanel(WorklistPanelType.SpeechRecognition, false);
            ShowPanel(WorklistPanelType.UploadQueue, false);
            // The same left width the constructor sets.
            m_panLeft.Width = 250;
        }

        internal void ShowPanel(WorklistPanelType type, bool show)
        {
            DockableControlPane pane = m_dockManager.ControlPanes[type.ToString()];
            // Closed is the inverse of shown.
            if (pane != null) pane.Closed = !show;
        }

        /// <summary>Opens a closed pane or closes an open one; returns whether it is open.</summary>
        internal bool ToggleShowPanel(WorklistPanelType type)
        {
            DockableControlPane pane = m_dockManager.ControlPanes[type.ToString()];
            if (pane == null) return false;
            pane.Closed = !pane.Closed;
            // Returns the new state, e.g. a closed pane becomes open and true is returned.
            return !pane.Closed;
        }

        /// <summary>Checks the pane's view menu entry while the pane is open.</summary>
        internal void UpdatePaneStateToolCheckedState(DockableControlPane pane)
        {
            FunctionalityID funcID = getViewFunctionality(pane.Key);
            // The entry is checked while the pane is open and unchecked while it is closed.
            if (funcID != null) MainToolbarController.setStateToolCheckedState(funcID.ID, !pane.Closed, true);
        }

        private static FunctionalityID getViewFunctionality(string sPaneKey)
        {
            // Keys that match no panel type give null, which every caller skips.
            if (sPaneKey == WorklistPanelType.FolderTree.ToString()) return FunctionalityID.MNU_VIEW_TREE;
            if (sPaneKey == WorklistPanelType.DevicesTree.ToString()) return FunctionalityID.MNU_VIEW_DEVICES_TREE;
            if (sPaneKey == WorklistPanelType.Filter.ToString()) return FunctionalityID.MNU_VIEW_FILTER_PANEL;
            if (sPaneKey == WorklistPanelType.SpeechRecognition.ToString()) return FunctionalityID.MNU_VIEW_RECOGNITION_PANEL;
            if (sPaneKey == WorklistPanelType.UploadQueue.ToString()) return FunctionalityID.MNU_VIEW_UPLOAD_QUEUE;
            return null;
        }

        /// <summary>The left side is shown while one of the trees is open.</summary>
        private void updateLeftPanel()
        {
            // The splitter follows the left panel, so it is hidden together with both trees.
            m_panLeft.Visible = m_folderTree.Visible || m_devicesTree.Visible;
            m_splitLeft.Visible = m_panLeft.Visible;
            // With both trees open the devices tree stays at the bottom below the folder tree;
            // alone it fills the left panel.
            if (m_folderTree.Visible && m_devicesTree.Visible) m_devicesTree.Dock = DockStyle.Bottom;
            else if (m_devicesTree.Visible) m_devicesTree.Dock = DockStyle.Fill;
        }

        /// <summary>Lets the recognition queue show whether recognition can be started.</summary>
        internal void UpdateRecognitionQueuePanelStartStopButton()
        {
            if (m_recognitionQueuePanel != null)
                m_recognitionQueuePanel.IsSrAvailableAndEnabled = SingletonManager.DragonEnvironment.IsDragonAvailable && UserSettController.QuickAccess.SR_UseDragonRecognition;
        }

        #endregion

        #region grid caption

        internal void InitializeGridCaptionTooltip()
        {
            // The tooltip gets the caption text as it is now; later caption changes need
            // SetGridCaptionTooltip.
            m_toolTip.SetToolTip(m_lblGridCaption, m_lblGridCaption.Text);
        }

        internal void SetGridCaptionTooltip(string sText)
        {
            m_toolTip.SetToolTip(m_lblGridCaption, sText ?? "");
        }

        internal void SetGridCaptionImage(Image image)
        {
            m_picGridCaption.Image = image;
            // Hidden without an image, so the caption label, docked to fill, gets the whole width.
            m_picGridCaption.Visible = image != null;
        }

        internal void SetGridCaptionImageTooltip(string sText)
        {
            m_toolTip.SetToolTip(m_picGridCaption, sText ?? "");
        }

        #endregion

        /// <summary>Puts a new file list grid in place of the current one.</summary>
        internal void ReinitializeFileListGrid()
        {
            Trace.LogEnter("WorklistDockContainer", "ReinitializeFileListGrid");
            // The old grid's index is kept so the new grid takes its place in the docking order
            // and still fills the space the other controls leave.
            int index = Controls.GetChildIndex(m_fileGrid);
            Controls.Remove(m_fileGrid);
            // The old grid is removed before it is disposed, so it no longer takes part in the
            // layout.
            m_fileGrid.Dispose();
            m_fileGrid = new FileListGrid();
            m_fileGrid.Name = "FileGrid";
            m_fileGrid.Dock = DockStyle.Fill;
            Controls.Add(m_fileGrid);
            Controls.SetChildIndex(m_fileGrid, index);
            // The new grid gets the constructor's name and dock before it is initialised.
            m_fileGrid.Initialize();
        }
    }
}
