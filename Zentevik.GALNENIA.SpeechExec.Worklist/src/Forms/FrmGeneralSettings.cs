/*
 * Builds a settings dialog whose pages are all created in the constructor and swapped into a host
 * panel as the user picks entries in the tree. Each page's items read their current value from
 * UserSettController and register an apply closure in _apply. createSettingsPage sets the shared
 * _currentPage before running its adders, and addBool, addInt and addString append to that panel.
 * Clicking OK runs applyChanges, which runs every closure in registration order and then saves
 * once. Each closure writes only when its control differs from the value it compared against.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering;
using Zentevik.GALNENIA.SpeechExec.UICommon.Filtering;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    /// The general settings dialog: a page list on the left (general, folders, sounds and audio
    /// devices, filters, speech recognition, download) and the chosen page on the right. Each page
    /// shows the user's settings (those the administrator locked cannot be changed); OK stores
    /// the changes of all pages and saves them once, Cancel drops them.
    /// </summary>
    internal class FrmGeneralSettings : FrmBase
    {
        /// <summary>
        /// Each tree node carries its page control in Tag. HideSelection false keeps the current
        /// page's entry highlighted while focus is in the page.
        /// </summary>
        private readonly TreeView _pages = new TreeView { Dock = DockStyle.Left, Width = 230, HideSelection = false };
        private readonly Panel _pageHost = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8) };
        /// <summary>
        /// One closure per editable item or page, in the order the pages were built. They are run
        /// only by applyChanges.
        /// </summary>
        private readonly List<Action> _apply = new List<Action>();

        internal FrmGeneralSettings(enGeneralSettingsNode node)
        {
            Trace.LogEnter("FrmGeneralSettings", "FrmGeneralSettings", "{0}", node);
            Text = WLStrings.TEXT_SETT_TITLE;
            DialogLayout.SetFixedDialog(this, FormStartPosition.CenterParent, new Size(680, 440));
            ShowInTaskbar = false;

            // Every page is built here, even ones the user never opens, so every apply closure
            // exists before OK can be clicked. The order of the addPage calls is the order of the
            // tree.
            TreeNode general = addPage(WLStrings.TEXT_SETT_PAGE_GENERAL, createGeneralPage());
            TreeNode folders = addPage(WLStrings.TEXT_SETT_PAGE_FOLDERS, createFoldersPage());
            TreeNode audio = addPage(WLStrings.TEXT_SETT_PAGE_AUDIO, createSettingsPage(
                s => s.addString(SettingIDs.PR_RecordingDevice, WLStrings.TEXT_SETT_PR_RecordingDevice),
                s => s.addString(SettingIDs.PR_PlaybackDevice, WLStrings.TEXT_SETT_PR_PlaybackDevice),
                s => s.addBool(SettingIDs.Audio_EnableRecordStandby, WLStrings.TEXT_SETT_Audio_EnableRecordStandby),
                s => s.addBool(SettingIDs.Audio_PushToTalkEnabled, WLStrings.TEXT_SETT_Audio_PushToTalkEnabled),
                s => s.addBool(SettingIDs.Notif_SoundNotificationEnabled, WLStrings.TEXT_SETT_Notif_SoundNotificationEnabled),
                s => s.addString(SettingIDs.Notif_SoundNotificationFileSpec, WLStrings.TEXT_SETT_Notif_SoundNotificationFileSpec)));
            TreeNode filters = addPage(WLStrings.TEXT_SETT_PAGE_FILTERS, createFiltersPage());
            TreeNode sr = addPage(WLStrings.TEXT_SETT_PAGE_SR, createSettingsPage(
                s => s.addBool(SettingIDs.SR_UseDragonRecognition, WLStrings.TEXT_SETT_SR_UseDragonRecognition),
                s => s.addBool(SettingIDs.SR_StartQueueAutomaticallyAfterDictationWasAdded, WLStrings.TEXT_SETT_SR_StartQueueAutomaticallyAfterDictationWasAdded),
                s => s.addBool(SettingIDs.SR_ShowQueueDoesNotRunWarningAfterDictationWasAdded, WLStrings.TEXT_SETT_SR_ShowQueueDoesNotRunWarningAfterDictationWasAdded),
                s => s.addBool(SettingIDs.SR_CorrectionEnableHighlight, WLStrings.TEXT_SETT_SR_CorrectionEnableHighlight),
                s => s.addString(SettingIDs.SR_OnlineRecognitionFinishExportPath, WLStrings.TEXT_SETT_SR_OnlineRecognitionFinishExportPath)));
            TreeNode download = addPage(WLStrings.TEXT_SETT_PAGE_DOWNLOAD, createSettingsPage(
                s => s.addBool(SettingIDs.DPM_AutoDownloadEnabled, WLStrings.TEXT_SETT_DPM_AutoDownloadEnabled),
                s => s.addBool(SettingIDs.DPM_KeepSourceSubfolderStructure, WLStrings.TEXT_SETT_DPM_KeepSourceSubfolderStructure),
                s => s.addBool(SettingIDs.DPM_CreateDictationPropertiesAfterDownload, WLStrings.TEXT_SETT_DPM_CreateDictationPropertiesAfterDownload),
                s => s.addBool(SettingIDs.DPM_BackupAfterDownload, WLStrings.TEXT_SETT_DPM_BackupAfterDownload),
                s => s.addBool(SettingIDs.SpeechAir_AutoDownloadEnabled, WLStrings.TEXT_SETT_SpeechAir_AutoDownloadEnabled),
                s => s.addBool(SettingIDs.SpeechAir_DeleteFilesAfterDownload, WLStrings.TEXT_SETT_SpeechAir_DeleteFilesAfterDownload)));

            // Several requested nodes share one page. For example, Dragon and SR_Troubleshooting
            // both select the speech recognition page. Any value not listed opens the general
            // page.
            switch (node)
            {
                case enGeneralSettingsNode.Folders: _pages.SelectedNode = folders; break;
                case enGeneralSettingsNode.Filters: _pages.SelectedNode = filters; break;
                case enGeneralSettingsNode.SoundsAndAudioDevices: _pages.SelectedNode = audio; break;
                case enGeneralSettingsNode.DPMAdvSettings:
                case enGeneralSettingsNode.SpeechAirDownload: _pages.SelectedNode = download; break;
                case enGeneralSettingsNode.SR:
                case enGeneralSettingsNode.SR_Troubleshooting:
                case enGeneralSettingsNode.Dragon:
                case enGeneralSettingsNode.SpeechLiveSR: _pages.SelectedNode = sr; break;
                default: _pages.SelectedNode = general; break;
            }
            // SelectedNode was set before AfterSelect was subscribed, so the first page is shown
            // by this explicit call rather than by the handler.
            showPage(_pages.SelectedNode);
            _pages.AfterSelect += (s, e) => showPage(e.Node);

            var btnOK = new Button { Text = WLStrings.TEXT_OK, DialogResult = DialogResult.OK };
            // Only OK has a click handler, so Cancel closes the dialog without running any apply
            // closure.
            btnOK.Click += (s, e) => applyChanges();
            // The fill-docked host is added before the left-docked tree. WinForms docks
            // later-added controls first, so the tree takes its width and the host fills the rest.
            Controls.Add(_pageHost);
            Controls.Add(_pages);
            DialogLayout.AddButtonRow(this, btnOK, new Button { Text = WLStrings.TEXT_CANCEL, DialogResult = DialogResult.Cancel });
        }

        /// <summary>The page shown now.</summary>
        internal Control ActivePage => _pageHost.Controls.Count > 0 ? _pageHost.Controls[0] : null;

        /// <summary>Stores the changes of all pages and saves the settings once.</summary>
        internal void applyChanges()
        {
            Trace.LogEnter("FrmGeneralSettings", "applyChanges");
            // Each closure passes false as the last argument of its setter. The single save call
            // follows after all of them have run.
            foreach (Action apply in _apply)
            {
                apply();
            }
            UserSettController.I.save();
        }

        private TreeNode addPage(string title, Control page)
        {
            // Set here so that whichever page is swapped into _pageHost fills it.
            page.Dock = DockStyle.Fill;
            var node = new TreeNode(title) { Tag = page };
            _pages.Nodes.Add(node);
            return node;
        }

        private void showPage(TreeNode node)
        {
            // Clear detaches the previous page without disposing it, so its edited controls
            // survive and their closures still read them at apply time.
            _pageHost.Controls.Clear();
            if (node != null)
            {
                _pageHost.Controls.Add((Control)node.Tag);
            }
        }

        #region Pages

        private Control createGeneralPage()
        {
            return createSettingsPage(
                s => s.addBool(SettingIDs.WL_StartupUseAutoStartup, WLStrings.TEXT_SETT_WL_StartupUseAutoStartup),
                s => s.addBool(SettingIDs.WL_StartupHiddenMode, WLStrings.TEXT_SETT_WL_StartupHiddenMode),
                s => s.addBool(SettingIDs.WL_CloseAppWhenClickingX, WLStrings.TEXT_SETT_WL_CloseAppWhenClickingX),
                s => s.addBool(SettingIDs.WL_DeleteToRecycleBin, WLStrings.TEXT_SETT_WL_DeleteToRecycleBin),
                s => s.addBool(SettingIDs.WL_ToolbarDisplayToolbarItemText, WLStrings.TEXT_SETT_WL_ToolbarDisplayToolbarItemText),
                s => s.addString(SettingIDs.User_DisplayedName, WLStrings.TEXT_SETT_User_DisplayedName),
                s => s.addBool(SettingIDs.List_PollingEnabled, WLStrings.TEXT_SETT_List_PollingEnabled),
                s => s.addInt(SettingIDs.List_PollingInterval, WLStrings.TEXT_SETT_List_PollingInterval),
                s => s.addBool(SettingIDs.WL_PurgingEnabled, WLStrings.TEXT_SETT_WL_PurgingEnabled),
                s => s.addInt(SettingIDs.WL_PurgingDays, WLStrings.TEXT_SETT_WL_PurgingDays));
        }

        private Control createSettingsPage(params Action<FrmGeneralSettings>[] adders)
        {
            // _currentPage is state shared with addBool, addInt and addString. The adders must run
            // inside this method, one page at a time, or their controls would land on another
            // page.
            _currentPage = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            foreach (Action<FrmGeneralSettings> add in adders)
            {
                add(this);
            }
            return _currentPage;
        }

        private FlowLayoutPanel _currentPage;

        private void addBool(SettingID id, string text)
        {
            // The item is captured by the closure. A locked item gets a disabled check box, so its
            // value stays unchanged and the closure writes nothing.
            BoolSettingItem item = UserSettController.I.getBoolItem(id);
            var check = new CheckBox { Name = id.ID, Text = text, Checked = item.BoolValue, Enabled = !item.Locked, AutoSize = true };
            _currentPage.Controls.Add(check);
            _apply.Add(() => { if (check.Checked != item.BoolValue) UserSettController.I.setBoolItemValue(id, check.Checked, false); });
        }

        private void addInt(SettingID id, string text)
        {
            IntSettingItem item = UserSettController.I.getIntItem(id);
            // NumericUpDown rejects a Value outside 0..Maximum, so the stored value is clamped for
            // display. For example, 250000 is shown as 100000 and -5 as 0.
            var number = new NumericUpDown { Name = id.ID, Maximum = 100000, Value = Math.Max(0, Math.Min(100000, item.IntValue)), Enabled = !item.Locked };
            _currentPage.Controls.Add(new Label { Text = text, AutoSize = true });
            _currentPage.Controls.Add(number);
            _apply.Add(() => { if ((int)number.Value != item.IntValue) UserSettController.I.setIntItemValue(id, (int)number.Value, false); });
        }

        private void addString(SettingID id, string text)
        {
            StringSettingItem item = UserSettController.I.getStringItem(id);
            // The closure compares the box text with item.Value and writes the text only when the
            // two differ.
            var box = new TextBox { Name = id.ID, Text = item.Value, Enabled = !item.Locked, Width = 380 };
            _currentPage.Controls.Add(new Label { Text = text, AutoSize = true });
            _currentPage.Controls.Add(box);
            _apply.Add(() => { if (box.Text != item.Value) UserSettController.I.setStringItemValue(id, box.Text, false); });
        }

        /// <summary>The path of each folder of the user (folders the administrator locked cannot be changed).</summary>
        private Control createFoldersPage()
        {
            var page = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            foreach (FolderItem folder in UserSettController.I.getFolderItems())
            {
                // Each closure captures its own item and box, so each folder is checked against
                // its own path.
                FolderItem item = folder;
                var box = new TextBox { Name = "Folder_" + item.ID, Text = item.Path, Enabled = !item.LockedForCurrentUser, Width = 380 };
                page.Controls.Add(new Label { Text = item.DisplayName, AutoSize = true });
                page.Controls.Add(box);
                _apply.Add(() =>
                {
                    if (box.Text != item.Path)
                    {
                        // The new path is set on the item itself before the item is handed to
                        // setFolderItem.
                        item.Path = box.Text;
                        UserSettController.I.setFolderItem(item, false, false);
                    }
                });
            }
            return page;
        }

        /// <summary>
        /// The saved filters: which one is the default, and deleting filters (filters the
        /// administrator locked cannot be changed). Filters are made in the filter panel.
        /// </summary>
        private Control createFiltersPage()
        {
            FilterList filterList = UserSettController.I.getFilterList();
            // Any lock type other than None disables all three controls, and the apply closure
            // then writes nothing.
            bool locked = UserSettController.I.GetFilterLockType() != FilterLockType.None;
            var list = new ListBox { Name = "Filters", Dock = DockStyle.Fill, DisplayMember = "Name", Enabled = !locked };
            var defaultFilter = new ComboBox { Name = "DefaultFilter", Dock = DockStyle.Bottom, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name", Enabled = !locked };
            var btnDelete = new Button { Name = "DeleteFilter", Text = WLStrings.TEXT_SETT_DELETE_FILTER, Dock = DockStyle.Bottom, Enabled = !locked };
            // This extra entry has a null Guid and stands for having no default filter. Choosing
            // it sets DefaultFilterGuid to null.
            GridFilter noDefault = new GridFilter { Guid = null, Name = WLStrings.TEXT_SETT_NO_DEFAULT_FILTER };
            Action fill = () =>
            {
                list.Items.Clear();
                list.Items.AddRange(filterList.Filters);
                defaultFilter.Items.Clear();
                defaultFilter.Items.Add(noDefault);
                defaultFilter.Items.AddRange(filterList.Filters);
                // fill rebuilds both lists from filterList. It is used for the first display and
                // again after each deletion.
                defaultFilter.SelectedItem = filterList.DefaultFilter ?? noDefault;
            };
            // The first fill runs before SelectedIndexChanged is subscribed, so setting the
            // initial selection does not write back to filterList.
            fill();
            defaultFilter.SelectedIndexChanged += (s, e) => filterList.DefaultFilterGuid = ((GridFilter)defaultFilter.SelectedItem)?.Guid;
            btnDelete.Click += (s, e) =>
            {
                var selected = list.SelectedItem as GridFilter;
                if (selected == null) return;
                // The filter is removed by reference, and a new array is assigned back to Filters.
                filterList.Filters = filterList.Filters.Where(f => f != selected).ToArray();
                // If the deleted filter was the default, the default is cleared so
                // DefaultFilterGuid does not point at a missing filter.
                if (filterList.DefaultFilterGuid == selected.Guid) filterList.DefaultFilterGuid = null;
                fill();
            };
            var page = new Panel();
            page.Controls.Add(list);
            page.Controls.Add(new Label { Text = WLStrings.TEXT_SETT_DEFAULT_FILTER, Dock = DockStyle.Bottom });
            page.Controls.Add(defaultFilter);
            page.Controls.Add(btnDelete);
            // This snapshot of the serialized list is taken when the page is built. Any later
            // change to the list, whether a deletion or a new default, makes the serialization
            // differ.
            string stored = filterList.ToBase64();
            _apply.Add(() =>
            {
                // All filter changes are written together as one string, the whole list serialized
                // again, under WL_Filters.
                if (!locked && filterList.ToBase64() != stored)
                {
                    UserSettController.I.setStringItemValue(SettingIDs.WL_Filters, filterList.ToBase64(), false);
                }
            });
            return page;
        }

        #endregion
    }
}
