/*
 * Exercises worklist settings, dialogs and dictation helpers against a temporary folder. The
 * constructor sets up an author environment, loads the configuration and initializes FormManager.
 * Each test then loads its own default settings through defaults before using UserSettController.
 * Dialog tests register an onDialog handler before the blocking call that opens the window; the
 * handler runs from Application.Idle once the window is visible. fileList installs a grid in
 * FileListController through private fields, so that helpers acting on the selected dictations
 * find rows. Dispose detaches that grid, shuts down the folder manager and deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SpExec.Common.Environment;
using SpExec.Common.Profiles;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering;
using Zentevik.GALNENIA.SpeechExec.UICommon.Filtering;
using Zentevik.GALNENIA.SpeechExec.UICommon.Windows.EULA;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    public class LicensingAndSettingsTests : IDisposable
    {
        private readonly string _dir = TestEnvironment.NewTempFolder("wlls");

        /// <summary>
        /// FormManager is initialized here, before any test opens a dialog, with a form that is
        /// never shown.
        /// </summary>
        public LicensingAndSettingsTests()
        {
            TestEnvironment.UseFolderAsAuthor(_dir);
            TestEnvironment.LoadConfiguration();
            FormManager.initialize(new Form());
        }

        public void Dispose()
        {
            // Undoes the grid that fileList installs and the folder manager that tests start, then
            // deletes the directory last.
            FileListController.Instance.detachGrid();
            FolderDSManager.deinitialize();
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// The test fills a new SettingsBase, which is then loaded as the defaults. It must run
        /// before any setting is read, because the assertions depend on these values.
        /// </summary>
        private void defaults(Action<SettingsBase> fill)
        {
            var settings = new SettingsBase();
            fill(settings);
            TestEnvironment.LoadSettings(settings);
        }

        /// <summary>Runs the action on the first open window of the type once the dialog is shown.</summary>
        private static void onDialog<T>(Action<T> action) where T : Form
        {
            // The handler starts as null so the lambda can refer to itself when it unsubscribes.
            EventHandler idle = null;
            idle = (s, e) =>
            {
                // Only a visible window counts, so a form that is created but not yet shown is
                // skipped until a later idle event.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                // The handler unsubscribes before running the action, so the action runs once even
                // if it pumps messages and raises more idle events. Note that with T as Form, the
                // first visible form of any type ends the wait.
                Application.Idle -= idle;
                action(form);
            };
            Application.Idle += idle;
        }

        /// <summary>
        /// The main window attaches the list's grid to its controller and makes it the active
        /// list; here the grid is put in place.
        /// </summary>
        private static FileListGrid fileList()
        {
            // Static is included because m_activeController is a static field (set with a null
            // target), while m_griMain is an instance field.
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            var grid = new FileListGrid();
            // Puts the grid where the controller keeps its main grid, so FileListController reads
            // its rows and selection from it.
            typeof(GridControllerBase).GetField("m_griMain", flags).SetValue(FileListController.Instance, grid);
            // Makes FileListController the active list controller for helpers that go through
            // MainGridController.
            typeof(MainGridController).GetField("m_activeController", flags).SetValue(null, FileListController.Instance);
            return grid;
        }

        /// <summary>
        /// Creates the folder, writes placeholder audio, applies the caller's property changes and
        /// saves them, then returns the audio path. The unarchive test expects the saved properties
        /// beside the audio as name plus ".xml".
        /// </summary>
        private string dictation(string folder, string name, Action<IDictationProperty> set)
        {
            Directory.CreateDirectory(folder);
            string audio = Path.Combine(folder, name);
            File.WriteAllText(audio, "audio");
            IDictationProperty dict = DictContWrapper.getDictationPropertyObject(audio);
            set(dict);
            dict.SaveDictationProperties();
            return audio;
        }

        // The general settings dialog opens on the asked page, OK stores the pages' changes
        // (a value the administrator locked cannot be changed), Cancel drops them.
        [Fact]
        public void GeneralSettingsDialogStoresChangesOnOKAndDropsThemOnCancel()
        {
            // Two filters, with the second one as default. Deleting it in the dialog must also
            // clear the default.
            var filters = new FilterList();
            filters.AddOrUpdateUserFilter(new GridFilter { Guid = "g1", Name = "Urgent" });
            filters.AddOrUpdateUserFilter(new GridFilter { Guid = "g2", Name = "Mine" });
            filters.DefaultFilterGuid = "g2";
            defaults(s =>
            {
                s.setItem(new SettingItemBase(SettingIDs.List_PollingInterval, 0, "30", false));
                // The last argument locks this item, so the dialog shows its checkbox disabled and
                // the stored value stays true.
                s.setItem(new SettingItemBase(SettingIDs.WL_DeleteToRecycleBin, 0, "true", true));
                s.setItem(new SettingItemBase(SettingIDs.WL_Filters, 0, filters.ToBase64(), false));
                s.getFolders(0).Add(new FolderItem("f1", FolderType.AUTH_FINISH_FOLDER, Path.Combine(_dir, "finished"), "Finished"));
            });
            // Counts how often the dialog-finished event fires; it must fire exactly once per
            // dialog.
            int closed = 0;
            Action onClosed = () => closed++;
            UserSettController.I.GeneralSettingsDialogInProgressPassedAway += onClosed;
            try
            {
                onDialog<FrmGeneralSettings>(f =>
                {
                    Assert.True(UserSettController.I.IsGeneralSettingsDialogInProgress);
                    // Opened on the filters page: the second filter goes, and with it the default.
                    var list = (ListBox)f.ActivePage.Controls.Find("Filters", true).Single();
                    // Index 1 is the second filter, the one that is also the default.
                    list.SelectedIndex = 1;
                    ((Button)f.ActivePage.Controls.Find("DeleteFilter", true).Single()).PerformClick();
                    TreeView pages = f.Controls.OfType<TreeView>().Single();
                    // The page tree's first node holds the polling and recycle-bin settings, and
                    // its second node holds the folder paths.
                    pages.SelectedNode = pages.Nodes[0];
                    ((NumericUpDown)f.ActivePage.Controls.Find("List_PollingInterval", true).Single()).Value = 45;
                    var recycle = (CheckBox)f.ActivePage.Controls.Find("WL_DeleteToRecycleBin", true).Single();
                    Assert.False(recycle.Enabled);
                    recycle.Checked = false;
                    pages.SelectedNode = pages.Nodes[1];
                    f.ActivePage.Controls.Find("Folder_f1", true).Single().Text = Path.Combine(_dir, "done");
                    ((Button)f.AcceptButton).PerformClick();
                });
                // Opening on the filters node is what lets the handler find the filter list on the
                // active page. The call returns only after OK.
                UserSettController.I.showGeneralSettingsDialog(enGeneralSettingsNode.Filters);
                Assert.False(UserSettController.I.IsGeneralSettingsDialogInProgress);
                Assert.Equal(1, closed);

                // Reinitializing reloads the settings from storage, so the values read afterwards
                // prove the dialog stored them.
                UserSettController.initialize();
                Assert.Equal(45, UserSettController.I.getIntItem(SettingIDs.List_PollingInterval).IntValue);
                Assert.True(UserSettController.I.getBoolItem(SettingIDs.WL_DeleteToRecycleBin).BoolValue);
                Assert.Equal(Path.Combine(_dir, "done"), UserSettController.I.getFolderItem("f1").Path);
                Assert.Equal(new[] { "Urgent" }, UserSettController.I.getFilterList().Filters.Select(x => x.Name));
                Assert.Null(UserSettController.I.getDefaultFilter());

                onDialog<FrmGeneralSettings>(f =>
                {
                    ((NumericUpDown)f.ActivePage.Controls.Find("List_PollingInterval", true).Single()).Value = 99;
                    ((Button)f.CancelButton).PerformClick();
                });
                UserSettController.I.showGeneralSettingsDialog();
                // After Cancel, a reload still reads 45, so the value 99 was never stored.
                UserSettController.initialize();
                Assert.Equal(45, UserSettController.I.getIntItem(SettingIDs.List_PollingInterval).IntValue);
            }
            finally
            {
                // The event subscription lives on the shared controller, so it is removed even if
                // an assertion fails.
                UserSettController.I.GeneralSettingsDialogInProgressPassedAway -= onClosed;
            }
        }

        // The columns dialog gives the columns' order and the unticked ones; cancel, and a
        // request without the window, leave the given lists.
        [Fact]
        public void ColumnDialogGivesOrderAndHiddenColumnsAndCancelKeepsThem()
        {
            var columns = new GridColumnCollection { new GridColumn("Author", "Author"), new GridColumn("Status", "State"), new GridColumn("Due", "Due") };
            // Order and hidden lists use column IDs, while the dialog lists captions. Ordered
            // columns come first, then the remaining ones, which gives "State", "Author", "Due".
            var e = new EditDictationPropertiesVisibilityAndOrderEventArgs { GridColumns = columns, HiddenProperties = "Due", PropertiesOrder = "Status,Author", ShowUI = true };
            onDialog<FrmVisibilityAndOrder>(f =>
            {
                Assert.Equal(new[] { "State", "Author", "Due" }, f.List.Items.Cast<object>().Select(i => i.ToString()));
                // Moving "Due" up one place gives Status, Due, Author. Unticking the first and
                // ticking the second hides Status and shows Due.
                f.List.SelectedIndex = 2;
                f.moveSelected(-1);
                f.List.SetItemChecked(0, false);
                f.List.SetItemChecked(1, true);
                ((Button)f.AcceptButton).PerformClick();
            });
            ChangeDictPropsVisibilityAndOrderHelper.I.OnEditDictationListColumnsVisibilityAndOrder(e);
            Assert.Equal("Status,Due,Author", e.PropertiesOrder);
            Assert.Equal("Status", e.HiddenProperties);

            // Cancel, and a call with ShowUI false that opens no window, both leave the event's
            // lists as they were.
            onDialog<FrmVisibilityAndOrder>(f => ((Button)f.CancelButton).PerformClick());
            ChangeDictPropsVisibilityAndOrderHelper.I.OnEditDictationListColumnsVisibilityAndOrder(e);
            e.ShowUI = false;
            ChangeDictPropsVisibilityAndOrderHelper.I.OnEditDictationListColumnsVisibilityAndOrder(e);
            Assert.Equal("Status,Due,Author", e.PropertiesOrder);
            Assert.Equal("Status", e.HiddenProperties);
        }

        // Unarchive and take over: an archived dictation goes back to the finished folder (one
        // outside the archive stays); a dictation another user works on becomes the user's, a
        // recall brings back only one requested from the transcription service.
        [Fact]
        public void UnarchiveMovesArchivedDictationsBackAndTakeOverUnlocks()
        {
            string archive = Path.Combine(_dir, "archive"), finished = Path.Combine(_dir, "finished");
            Directory.CreateDirectory(finished);
            defaults(s =>
            {
                s.getFolders(0).Add(new FolderItem("a", FolderType.AUTH_ARCHIVE_FOLDER, archive, "Archive"));
                s.getFolders(0).Add(new FolderItem("f", FolderType.AUTH_FINISH_FOLDER, finished, "Finished"));
            });
            // The archived dictation lies in a dated subfolder of the archive. isInArchive still
            // recognizes it from its path.
            string archived = dictation(Path.Combine(archive, "2026-01-02"), "old.wav", d => d.State = enDictationState.Finished);
            // Held means in progress under another user's name.
            string held = dictation(Path.Combine(_dir, "pending"), "held.wav", d => { d.State = enDictationState.InProgress; d.LastUserName = "other"; });
            string requested = dictation(Path.Combine(_dir, "pending"), "ts.wav", d => d.State = enDictationState.STATE_REQTS);
            Assert.True(DictUnarchiveHelper.isInArchive(archived));
            Assert.False(DictUnarchiveHelper.isInArchive(held));
            Assert.True(DictUnarchiveHelper.isHeldByOtherUser(held));

            var grid = fileList();
            FolderDSManager.initialize();
            // The node points at the archive subfolder itself. refreshInfo loads its dictation
            // list before the grid is bound to it.
            var archiveNode = new PhysFolderNode("a", Path.Combine(archive, "2026-01-02"), FolderType.AUTH_ARCHIVE_FOLDER, null);
            archiveNode.refreshInfo();
            grid.setDS(archiveNode.DictationList);
            // Only the archived dictation's row is selected, so unarchiving acts on that row
            // alone.
            grid.Selected.Rows.All = new object[] { grid.Rows[0] };
            DictUnarchiveHelper.UnarchiveDictation();
            Assert.False(File.Exists(archived));
            // The audio and its property file both move to the finished folder.
            Assert.True(File.Exists(Path.Combine(finished, "old.wav")) && File.Exists(Path.Combine(finished, "old.wav.xml")));

            var pendingNode = new PhysFolderNode("p", Path.Combine(_dir, "pending"), FolderType.GENERIC_FOLDER, null);
            pendingNode.refreshInfo();
            grid.setDS(pendingNode.DictationList);
            // All rows are selected. With true, TakeOverDictation only recalls the dictation
            // requested from the transcription service and sets it back to Pending, leaving the
            // held one with its other user.
            grid.Selected.Rows.All = grid.Rows.Cast<object>().ToArray();
            DictUnarchiveHelper.TakeOverDictation(true);
            Assert.Equal(enDictationState.Pending, DictContWrapper.getDictationPropertyObject(requested).State);
            Assert.Equal("other", DictContWrapper.getDictationPropertyObject(held).LastUserName);
            // With false the held dictation is taken over and carries the environment's user name.
            DictUnarchiveHelper.TakeOverDictation(false);
            IDictationProperty takenOver = DictContWrapper.getDictationPropertyObject(held);
            Assert.Equal("tester", takenOver.LastUserName);
            Assert.False(DictUnarchiveHelper.isHeldByOtherUser(held));
        }

        // Search: the search panel selects the next dictation holding the text (from the top
        // again after the last), and tells when none does.
        [Fact]
        public void SearchPanelSelectsTheNextMatchingDictation()
        {
            defaults(s => { });
            string folder = Path.Combine(_dir, "list");
            dictation(folder, "a.wav", d => d.Author = "Smith");
            dictation(folder, "b.wav", d => d.Author = "Jones");
            dictation(folder, "c.wav", d => d.Author = "Smithers");
            FileListGrid grid = fileList();
            FolderDSManager.initialize();
            var node = new PhysFolderNode("l", folder, FolderType.GENERIC_FOLDER, null);
            node.refreshInfo();
            grid.setDS(node.DictationList);
            // Row changes switch the dictation commands (and the toolbar of the running program).
            typeof(WorklistMainClass).GetProperty("I", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(WorklistMainClass)));
            try
            {
                DictSearchHelper.InitializeSearchPanel();
                var panel = (FrmDictSearch)DictSearchHelper.SearchPanel;
                panel.Show();
                // The lowercase text matches two authors written with a capital letter, so the
                // search ignores case.
                panel.SearchText = "smith";
                panel.FindNext();
                string first = FileListController.Instance.SelectedDictationFileSpec;
                panel.FindNext();
                string second = FileListController.Instance.SelectedDictationFileSpec;
                // The third search wraps past the last match back to the first. The order of the
                // first two matches is not fixed, so they are compared sorted.
                panel.FindNext();
                Assert.Equal(new[] { "a.wav", "c.wav" }, new[] { first, second }.Select(Path.GetFileName).OrderBy(n => n));
                Assert.Equal(first, FileListController.Instance.SelectedDictationFileSpec);
                // ResultText stays empty while matches are found.
                Assert.Equal("", panel.ResultText);

                panel.SearchText = "Miller";
                panel.FindNext();
                Assert.Equal("No dictation in the list contains \"Miller\".", panel.ResultText);
                panel.Close();
                // Closing the panel clears the helper's reference to it.
                Assert.Null(DictSearchHelper.SearchPanel);
            }
            finally
            {
                typeof(WorklistMainClass).GetProperty("I", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
        }

        // Purge and archive: dictations of the archive older than the days set go, newer ones
        // stay; the archived main document is copied to the external folder, ".rtf" named ".doc".
        [Fact]
        public void PurgeDeletesOldArchivedDictationsAndArchiveCopiesTheDocument()
        {
            string archive = Path.Combine(_dir, "archive"), external = Path.Combine(_dir, "external");
            defaults(s =>
            {
                s.getFolders(0).Add(new FolderItem("a", FolderType.AUTH_ARCHIVE_FOLDER, archive, "Archive"));
                s.setItem(new SettingItemBase(SettingIDs.WL_Archive_CopyAttachDocumentToExternalFolder, 0, "true", false));
                s.setItem(new SettingItemBase(SettingIDs.WL_Archive_ExternalFolderPath, 0, external, false));
                s.setItem(new SettingItemBase(SettingIDs.WL_Archive_RenameCopiedDocumentIfRtf, 0, "true", false));
            });
            // The archive folder for today is created under the archive folder set above, and both
            // dictations go into it.
            string today = ArchiveHelper.createTodaysArchiveFolder(false);
            string kept = dictation(today, "new.wav", d => d.MainDocumentFileName = "new.rtf");
            File.WriteAllText(Path.Combine(today, "new.rtf"), "{\\rtf1 text}");
            string old = dictation(today, "old.wav", d => { });
            // This dictation is 40 days old and the purge below uses a limit of 30 days, so this
            // one goes while the new one stays.
            File.SetLastWriteTime(old, DateTime.Now.AddDays(-40));

            // Copying to the external folder with the rename setting on stores the ".rtf" main
            // document as "new.doc", with its content unchanged.
            ArchiveHelper.ArchiveDocument(kept, "");
            Assert.Equal("{\\rtf1 text}", File.ReadAllText(Path.Combine(external, "new.doc")));

            PurgeHelper.startPurge(true, 30, true, false, 0, false);
            Assert.False(File.Exists(old));
            Assert.True(File.Exists(kept));
        }

        // Proxy: the stored proxy settings fill the proxy dialog, and what it gives is stored
        // back with the credentials encrypted.
        [Fact]
        public void ProxySettingsRoundTripThroughTheDialogAndTheSettings()
        {
            defaults(s => { });
            // User name and password are stored as encrypted strings. Setting QuickAccess stores
            // them, and the reload shows the stored password item is not the plain text.
            UserSettController.QuickAccess.WL_Proxy_Settings = new ProxySettings(Encryption.I.EncryptString("proxyuser"), Encryption.I.EncryptString("secret"))
            {
                ProxyMode = ProxyMode.CustomProxy, ProxyServerAddress = "localhost", ProxyServerPort = 3128, UseCustomProxyAuthentication = true
            };
            UserSettController.initialize();
            Assert.NotEqual("secret", UserSettController.I.getStringItem(SettingIDs.WL_Proxy_Auth_Password).Value);
            using (var frm = new FrmProxySettings())
            {
                // The dialog is filled from the stored settings and read back without being shown.
                // Decrypting the credentials it returns must give the original values.
                frm.SetProxySettings(UserSettController.QuickAccess.WL_Proxy_Settings);
                ProxySettings back = frm.GetProxySettings();
                Assert.Equal(ProxyMode.CustomProxy, back.ProxyMode);
                Assert.Equal("localhost:3128", back.ProxyServerAddress + ":" + back.ProxyServerPort);
                Assert.True(back.UseCustomProxyAuthentication && back.IsProxyServerUsed());
                Assert.Equal("proxyuser", Encryption.I.DecryptString(back.GetCustomAuthenticationUserNameEncrypted()));
                Assert.Equal("secret", Encryption.I.DecryptString(back.GetCustomAuthenticationPasswordEncrypted()));
            }
        }

        // The values of the properties to reuse go from a finished dictation to the next
        // new one only while reuse is on.
        [Fact]
        public void PropertiesOfTheLastDictationAreReusedOnlyWhenEnabled()
        {
            defaults(s =>
            {
                // Reuse is on, and only the property IDs in the second item are carried over.
                s.setItem(new SettingItemBase(SettingIDs.Dict_AutoReusePreviousDictPropAtNewDict, 0, "true", false));
                s.setItem(new SettingItemBase(SettingIDs.Dict_AutoReusePreviousDictPropIDs, 0, "Department", false));
            });
            string first = dictation(_dir, "a.wav", d => d.SetCustomProperty("Department", "Radiology"));
            // Saves the first dictation's reusable values so that the next new dictation can start
            // from them.
            StorePropertyController.I.SaveEditablePropertiesIfEnabled(DictContWrapper.getDictationPropertyObject(first));

            IDictationProperty next = DictContWrapper.getDictationPropertyObject(dictation(_dir, "b.wav", d => { }));
            StorePropertyController.I.InitializePropertiesFromSavedData(next);
            object value = null;
            next.GetCustomProperty("Department", ref value);
            Assert.Equal("Radiology", value);

            // With reuse switched off, a new dictation gets no saved value and the property stays
            // null.
            UserSettController.I.setBoolItemValue(SettingIDs.Dict_AutoReusePreviousDictPropAtNewDict, false);
            IDictationProperty third = DictContWrapper.getDictationPropertyObject(dictation(_dir, "c.wav", d => { }));
            StorePropertyController.I.InitializePropertiesFromSavedData(third);
            value = null;
            third.GetCustomProperty("Department", ref value);
            Assert.Null(value);
        }

        // Without a licence no recognition licence and no site licence is held, even
        // with a licence server set; the licence agreement window shows the installed agreement.
        [Fact]
        public void WithoutALicenceNoRecognitionOrSiteLicenceIsHeld()
        {
            defaults(s => { });
            // With no licence, the recognition check returns false and also leaves the
            // quick-access flag false.
            Assert.False(UserSettController.I.UpdateAndReturnSrLicenseState());
            Assert.False(UserSettController.QuickAccess.IsSrLicenseAvailable);
            Assert.Equal("", SiteLicHelper.I.SiteLicInfo);

            UserSettController.I.setBoolItemValue(SettingIDs.WL_UseLicenseServer, true);
            UserSettController.I.setStringItemValue(SettingIDs.WL_LicenseServer, "localhost:27000");
            // Once a licence server is set, the site licence text names it and reports that no
            // licence was granted, while the offline-days text stays empty.
            Assert.Equal("Site licence: the licence server localhost:27000 has granted no licence.", SiteLicHelper.I.SiteLicInfo);
            Assert.Equal("", SiteLicHelper.I.RemainingOfflineDayText);

            // An RTF agreement is written to the path the controller reads. The rich text box then
            // shows it as plain text.
            File.WriteAllText(EulaController.EulaFilePath, "{\\rtf1 Terms of use}");
            string shown = null;
            onDialog<Form>(f =>
            {
                // Any visible form reaches this handler, so windows with another title are
                // ignored.
                if (f.Text != "Legal") return;
                shown = f.Controls.OfType<RichTextBox>().Single().Text;
                f.Close();
            });
            new EulaController("Legal").ShowEULAWindow(IntPtr.Zero, true);
            Assert.Equal("Terms of use", shown?.Trim());
        }

        // The password that encrypts without asking is the author profile's when
        // profile passwords are on, else the master password; none when the user is always asked.
        [Fact]
        public void ActivePasswordFollowsProfileMasterAndAlwaysAskSettings()
        {
            defaults(s =>
            {
                // Both profile and master passwords are on. The profile password wins for the
                // active profile's author, and the master password applies to any other author.
                s.setItem(new SettingItemBase(SettingIDs.Encr_UseAuthorProfilePwd, 0, "true", false));
                s.setItem(new SettingItemBase(SettingIDs.Encr_UseMasterPwd, 0, "true", false));
                s.setItem(new SettingItemBase(SettingIDs.Encr_MasterPassword, 0, "master", false));
            });
            UserSettController.I.addNewAuthorProfile(new AuthorProfile("Ann") { Password = "ann-pwd", FileCounterWidth = 4, DestinationFolder = "%TEMP%" });
            UserSettController.I.setActiveAuthorProfile("Ann");

            // The author name is matched regardless of case, as are the names passed to the
            // destination-folder lookup.
            Assert.Equal("ann-pwd", UserSettController.I.getActivePasswordFromSettings("ANN"));
            Assert.Equal("master", UserSettController.I.getActivePasswordFromSettings("Bob"));
            Assert.Equal(4, UserSettController.I.getFileCounterWidthFromActiveAuthorProfile());
            Assert.Equal("%TEMP%", UserSettController.I.getDestinationFolderFromAuthorProfile("ann"));
            // An author without a profile gets an empty destination folder.
            Assert.Equal("", UserSettController.I.getDestinationFolderFromAuthorProfile("Bob"));
            // With always-ask on, no stored password is returned, even for the profile's author.
            UserSettController.I.setBoolItemValue(SettingIDs.Encr_AlwaysAskPwd, true);
            Assert.Equal("", UserSettController.I.getActivePasswordFromSettings("Ann"));
        }
    }
}
