using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Keeps the main window's menus: one tool per registered functionality, keyed by its full
    /// FunctionalityID.ID and placed in the menu of its group (MNU_FILE_..., MNU_EDIT_...);
    /// clicking a tool executes the functionality, and the tool follows its enabled state.
    /// </summary>
    internal static class MainToolbarController
    {
        /// <summary>Menu groups of the main menu bar, in their order, with the popups they hold.</summary>
        private static readonly string[] MainMenuKeys = { "MNU_FILE", "MNU_EDIT", "MNU_VIEW", "MNU_FOLDER", "MNU_DPM", "MNU_SR", "MNU_SETT", "MNU_HELP" };

        /// <summary>Popup key of the folder tree's context menu and the groups it shows.</summary>
        private const string FolderPopupKey = "MNU_FOLDER_TOP";
        private static readonly string[] FolderPopupGroups = { "MNU_FOLDER", "MNU_TREE" };

        /// <summary>Popup shown for the file list (an empty key).</summary>
        private const string GridPopupKey = "MNU_EDIT";

        private static UltraToolbarsManager m_TM;
        private static readonly Dictionary<string, string> m_hshAdditionalText = new Dictionary<string, string>();
        private static readonly Dictionary<string, bool> m_hshCheckedStates = new Dictionary<string, bool>();

        /// <summary>Functionalities shown as checkable menu entries.</summary>
        private static readonly FunctionalityID[] StateToolIDs =
        {
            FunctionalityID.MNU_VIEW_TOOLBAR, FunctionalityID.MNU_VIEW_STATUSBAR, FunctionalityID.MNU_VIEW_TREE,
            FunctionalityID.MNU_VIEW_DEVICES_TREE, FunctionalityID.MNU_VIEW_RECOGNITION_PANEL, FunctionalityID.MNU_VIEW_FILTER_PANEL,
            FunctionalityID.MNU_VIEW_UPLOAD_QUEUE, FunctionalityID.MNU_VIEW_GRIDLINES, FunctionalityID.MNU_VIEW_FILTERED_VIEW,
            FunctionalityID.MNU_FILE_PLAY_STOP_DICT_TOGGLE, FunctionalityID.MNU_FILE_PLAY_SPEC_INSTR
        };

        internal static event DelRequestStateButtonCheckedState RequestStateButtonCheckedState;
        /// <summary>Asks the active grid for the sort menu's entries (the sort menu is not built yet).</summary>
        internal static event DelRequestSortMenuItems RequestSortMenuItems;

        /// <summary>
        /// Builds the main menu bar and the popup menus on the window's toolbars manager, adds a
        /// tool for every functionality registered from now on and follows their states.
        /// </summary>
        internal static void initialize(UltraToolbarsManager tm)
        {
            Trace.LogEnter("MainToolbarController", "initialize");
            deinitialize();
            m_TM = tm;

            UltraToolbar mainMenu = null;
            foreach (UltraToolbar tb in tm.Toolbars)
            {
                if (tb.IsMainMenuBar) mainMenu = tb;
            }

            foreach (string sKey in MainMenuKeys)
            {
                PopupMenuTool popup = getOrCreatePopup(sKey);
                if (mainMenu != null && !mainMenu.Tools.Exists(sKey)) mainMenu.Tools.Add(popup);
            }
            PopupMenuTool folderPopup = getOrCreatePopup(FolderPopupKey);
            folderPopup.SharedProps.Caption = getCaption("MNU_FOLDER");

            tm.ToolClick += onToolClick;
            tm.BeforeToolDropdown += onBeforeToolDropdown;
            FunctionalityController.FunctionalityAdded += onFunctionalityAdded;
            FunctionalityController.FunctionalityEnabledChanged += onFunctionalityEnabledChanged;
            FunctionalityController.FunctionalityRemoved += onFunctionalityRemoved;
            tm.RebuildMenuBar();
        }

        internal static void deinitialize()
        {
            Trace.LogEnter("MainToolbarController", "deinitialize");
            FunctionalityController.FunctionalityAdded -= onFunctionalityAdded;
            FunctionalityController.FunctionalityEnabledChanged -= onFunctionalityEnabledChanged;
            FunctionalityController.FunctionalityRemoved -= onFunctionalityRemoved;
            if (m_TM != null)
            {
                m_TM.ToolClick -= onToolClick;
                m_TM.BeforeToolDropdown -= onBeforeToolDropdown;
            }
            m_TM = null;
        }

        /// <summary>The toolbars manager the menus live on, or null before initialize.</summary>
        internal static UltraToolbarsManager ToolbarsManager
        {
            get { return m_TM; }
        }

        /// <summary>Shows the popup menu of the given key (the file list's for an empty key) at a
        /// point of the control.</summary>
        internal static void showPopupMenu(Control ctl, Point location, string sPopupToolKey)
        {
            Trace.LogEnter("MainToolbarController", "showPopupMenu", "{0}", sPopupToolKey);
            if (m_TM == null) return;
            string sKey = string.IsNullOrEmpty(sPopupToolKey) ? GridPopupKey : sPopupToolKey;
            if (m_TM.Tools.Exists(sKey))
                ((PopupMenuTool)m_TM.Tools[sKey]).ShowPopup(location, ctl);
        }

        /// <summary>Sets the checked state of the state button of the given key; with
        /// bAlsoToolbarButton the WPF toolbar's button follows.</summary>
        internal static void setStateToolCheckedState(string sToolKey, bool bChecked)
        {
            setStateToolCheckedState(sToolKey, bChecked, false);
        }

        internal static void setStateToolCheckedState(string sToolKey, bool bChecked, bool bAlsoToolbarButton)
        {
            Trace.LogEnter("MainToolbarController", "setStateToolCheckedState", "{0}, {1}", sToolKey, bChecked);
            m_hshCheckedStates[sToolKey] = bChecked;
            StateButtonTool tool = m_TM != null && m_TM.Tools.Exists(sToolKey) ? m_TM.Tools[sToolKey] as StateButtonTool : null;
            if (tool != null) tool.Checked = bChecked;
            if (bAlsoToolbarButton) FunctionalityController.UpdateToolbarItemCheckedState(sToolKey, bChecked);
        }

        /// <summary>The checked state of the state button of the given key; false for an unknown key.</summary>
        internal static bool getStateToolCheckedState(string sToolKey)
        {
            bool bChecked;
            return m_hshCheckedStates.TryGetValue(sToolKey, out bChecked) && bChecked;
        }

        /// <summary>Shows a text after the tool's caption (empty removes it).</summary>
        internal static void setStateToolAdditionalText(string sToolKey, string sText)
        {
            m_hshAdditionalText[sToolKey] = sText ?? "";
            if (m_TM != null && m_TM.Tools.Exists(sToolKey))
                m_TM.Tools[sToolKey].SharedProps.Caption = getCaption(sToolKey);
        }

        /// <summary>Shows (bShow) or removes the text after the functionality's menu entry.</summary>
        internal static void setStateToolAdditionalText(FunctionalityID funcID, string sText, bool bShow)
        {
            setStateToolAdditionalText(funcID.ID, bShow ? sText : "");
        }

        /// <summary>Enables or disables the functionality's menu entry alone.</summary>
        internal static void setStateToolEnabledState(FunctionalityID funcID, bool bEnabled)
        {
            if (m_TM != null && m_TM.Tools.Exists(funcID.ID))
                m_TM.Tools[funcID.ID].SharedProps.Enabled = bEnabled;
        }

        #region private

        private static PopupMenuTool getOrCreatePopup(string sKey)
        {
            if (m_TM.Tools.Exists(sKey)) return (PopupMenuTool)m_TM.Tools[sKey];
            PopupMenuTool popup = new PopupMenuTool(sKey);
            popup.SharedProps.Caption = getCaption(sKey);
            m_TM.Tools.Add(popup);
            return popup;
        }

        /// <summary>The group of a functionality: its id up to the second underscore
        /// (MNU_FILE_OPEN_... is in MNU_FILE).</summary>
        private static string getGroupKey(string sLocalizationID)
        {
            int first = sLocalizationID.IndexOf('_');
            int second = first < 0 ? -1 : sLocalizationID.IndexOf('_', first + 1);
            return second < 0 ? sLocalizationID : sLocalizationID.Substring(0, second);
        }

        /// <summary>The localized text of the key, followed by its additional text.</summary>
        private static string getCaption(string sKey)
        {
            string sLocalizationKey = sKey.Length > 33 && sKey[sKey.Length - 33] == '_' ? sKey.Substring(0, sKey.Length - 33) : sKey;
            string sText = WLStrings.ResourceManager.GetString(sLocalizationKey) ?? sLocalizationKey;
            string sAdditional;
            if (m_hshAdditionalText.TryGetValue(sKey, out sAdditional) && sAdditional != "")
                sText += " " + sAdditional;
            return sText;
        }

        private static void onFunctionalityAdded(FunctionalityID funcID)
        {
            if (m_TM == null || m_TM.Tools.Exists(funcID.ID)) return;
            string sGroup = getGroupKey(funcID.LocalizationID);
            // The folder tree's own commands (MNU_TREE_...) have no menu of their group, only the folder tree's popup.
            bool bFolderPopupTool = System.Array.IndexOf(FolderPopupGroups, sGroup) >= 0;
            if (!m_TM.Tools.Exists(sGroup) && !bFolderPopupTool) return;

            ButtonTool tool = isStateTool(funcID) ? new StateButtonTool(funcID.ID) : new ButtonTool(funcID.ID);
            if (tool is StateButtonTool) ((StateButtonTool)tool).Checked = getStateToolCheckedState(funcID.ID);
            tool.SharedProps.Caption = getCaption(funcID.ID);
            tool.SharedProps.Enabled = FunctionalityController.isFunctionalityEnabled(funcID);
            m_TM.Tools.Add(tool);
            if (m_TM.Tools.Exists(sGroup)) ((PopupMenuTool)m_TM.Tools[sGroup]).Tools.Add(tool);
            if (bFolderPopupTool) ((PopupMenuTool)m_TM.Tools[FolderPopupKey]).Tools.Add(tool);
        }

        private static bool isStateTool(FunctionalityID funcID)
        {
            foreach (FunctionalityID id in StateToolIDs)
            {
                if (id.ID == funcID.ID) return true;
            }
            return false;
        }

        private static void onFunctionalityRemoved(FunctionalityID funcID)
        {
            if (m_TM == null || !m_TM.Tools.Exists(funcID.ID)) return;
            ToolBase tool = m_TM.Tools[funcID.ID];
            foreach (ToolBase t in m_TM.Tools)
            {
                PopupMenuTool popup = t as PopupMenuTool;
                if (popup != null) popup.Tools.Remove(tool);
            }
            m_TM.Tools.Remove(funcID.ID);
        }

        private static void onFunctionalityEnabledChanged(FunctionalityID funcID, bool bNewEnabledState)
        {
            if (m_TM != null && m_TM.Tools.Exists(funcID.ID))
                m_TM.Tools[funcID.ID].SharedProps.Enabled = bNewEnabledState;
        }

        private static void onToolClick(object sender, ToolClickEventArgs e)
        {
            Trace.LogEnter("MainToolbarController", "onToolClick", "{0}", e.Tool.Key);
            if (e.Tool is PopupMenuTool) return;
            FunctionalityController.executeFunctionality(e.Tool.Key);
        }

        /// <summary>Before a menu opens, its state buttons get their current checked state from
        /// the window.</summary>
        private static void onBeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            PopupMenuTool popup = e.Tool as PopupMenuTool;
            if (popup == null) return;
            foreach (ToolBase tool in popup.Tools)
            {
                StateButtonTool stateTool = tool as StateButtonTool;
                if (stateTool != null && RequestStateButtonCheckedState != null)
                {
                    RequestStateButtonCheckedStateEventArgs args = new RequestStateButtonCheckedStateEventArgs(stateTool.Key, stateTool.Checked);
                    RequestStateButtonCheckedState(args);
                    stateTool.Checked = args.NewChecked;
                    m_hshCheckedStates[stateTool.Key] = args.NewChecked;
                }
            }
        }

        #endregion
    }
}
