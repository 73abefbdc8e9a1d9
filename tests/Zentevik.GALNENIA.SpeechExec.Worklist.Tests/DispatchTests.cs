/*
 * Tests the command registry, where each level is created from the one below it and a lookup falls
 * through to lower levels. The first test builds the application, role and UI levels by hand. The
 * second brings up the worklist's registration against a temporary author folder, a mail profile
 * and registered cloud objects, a shown form with a folder tree, and a file list. It then checks
 * which commands can run after each selection. The tree, toolbar and functionality controllers are
 * initialized in that order before registration. The finally block undoes the static singletons,
 * ObjectFactory registrations and folders in reverse.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Folders.Controls.Treenodes;
using SpExec.WebDrive.Client.Folders.FolderTree;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    public class DispatchTests
    {
        [Fact]
        public void CommandsFallThroughTheLevelsAndARefusedCommandStaysDisabled()
        {
            var app = new EnabledFunctionalities();
            // Each level comes from the one below it: app, then role, then ui.
            var role = app.createNextLevelFunctionalitiesObject();
            var ui = role.createNextLevelFunctionalitiesObject();
            int runs = 0;
            var create = FunctionalityID.MNU_FILE_CREATE_DICTATION;
            var sendReceive = FunctionalityID.ICON_FILE_SEND_RECEIVE_NOW;
            // Registered at the lowest level as enabled; each run adds one to runs.
            app.addFunctionality(create, true, () => runs++);
            // This overload takes two flags. Given false and false, a later request to enable the
            // command is refused at any level above.
            role.addFunctionality(sendReceive, false, false, () => runs++);

            // Registered at the application level, found and run from the UI level.
            Assert.True(ui.isFunctionalityEnabled(create));
            ((DelVoidFunctionality)ui.getFunctionality(create).FunctionalityExecutorHandler)();
            Assert.Equal(1, runs);

            // A command registered as not allowed to be enabled stays disabled.
            ui.setFunctionalityEnabledState(sendReceive, true);
            Assert.False(ui.isFunctionalityEnabled(sendReceive));

            // A context command added and removed at the UI level leaves the lower one in place.
            var removed = new List<FunctionalityID>();
            ui.FunctionalityRemoved += id => removed.Add(id);
            // A disabled entry at the UI level shadows the enabled application entry while it is
            // there.
            ui.addFunctionality(create, false, () => runs += 10);
            Assert.False(ui.isFunctionalityEnabled(create));
            ui.removeFunctionality(create);
            Assert.Equal(new[] { create }, removed);
            // After removal, the lookup falls through to the application entry again, which is
            // enabled.
            Assert.True(ui.isFunctionalityEnabled(create));
        }

        // After the program's registration, the delivery, cloud, folder tree and
        // "discover more" commands can run where the program places them: send/receive and
        // "discover more" at once (delivery set up), the tree commands in the folder tree's popup,
        // the cloud folder's backup on selecting it, FTP upload, delivery info and the cloud
        // commands for a selected cloud dictation; "create top folder" adds an added folder.
        [Fact]
        public void RegisteredCommandsCanRunWhereTheProgramPlacesThem()
        {
            string dir = TestEnvironment.NewTempFolder("wldisp");
            TestEnvironment.UseFolderAsAuthor(dir);
            TestEnvironment.LoadConfiguration();
            var defaults = new SettingsBase();
            // An active mail profile in the defaults counts as delivery being set up, which
            // send/receive needs.
            defaults.setItem(new SettingItemBase(SettingIDs.ManDel_ActiveMailProfileID, 0, "smtp://localhost:25/typist@example.com", false));
            TestEnvironment.LoadSettings(defaults);
            // FolderDSManager is a static manager; it is deinitialized in the finally block.
            FolderDSManager.initialize();
            var utility = new WebDriveUtility(Path.Combine(dir, "WebDrive"));
            var cloudSettings = new WebDriveSettingsController();
            var appSettings = new DSAPPSETTINGS();
            // Switches on the cloud drive, the transcription service and voice recognition before
            // the settings controller loads them.
            foreach (string setting in new[] { "WebDrive_UseWebDrive", "WebDrive_UseTranscriptionService", "WebDrive_UseVoiceRecognition" })
                appSettings.APPSETTINGS.SetSettingValue(setting, true);
            cloudSettings.LoadSettings(appSettings);
            // Both instances are registered in ObjectFactory and unregistered by type in the
            // finally block.
            ObjectFactory.RegisterInstance(utility);
            ObjectFactory.RegisterInstance(cloudSettings);
            typeof(WorklistMainClass).GetProperty("I", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, new WorklistMainClass());
            var form = new Form();
            var tree = new DictationFoldersTree();
            form.Controls.Add(tree);
            form.Show();
            try
            {
                // The tree, toolbar and functionality controllers must be initialized before the
                // app- and role-dependent commands are registered.
                FolderTreeController.initialize(tree, new DictationFoldersTree());
                MainToolbarController.initialize(new UltraToolbarsManager());
                FunctionalityController.initialize();
                FunctionalityController.registerAppDependentFunctionalities(WorklistMainClass.AppType);
                FunctionalityController.registerRoleDependentFunctionalities(WorklistMainClass.AppType, RoleInfo.UserRole);

                Assert.True(FunctionalityController.isFunctionalityExecutableNow(FunctionalityID.MNU_FILE_SEND_RECEIVE_NOW));
                Assert.True(FunctionalityController.isFunctionalityExecutableNow(FunctionalityID.MNU_DISCOVER_MORE_SELIVE));
                // The folder tree's popup menu tool; each tree command must appear in it under its
                // ID, and a failure names the localization ID.
                var folderPopup = (PopupMenuTool)MainToolbarController.ToolbarsManager.Tools["MNU_FOLDER_TOP"];
                foreach (FunctionalityID id in new[] { FunctionalityID.MNU_TREE_CREATE_TOP_FOLDER, FunctionalityID.MNU_TREE_FOLDER_PROPERTIES,
                                                        FunctionalityID.MNU_TREE_REMOVE_FOLDER_FROM_TREE, FunctionalityID.MNU_TREE_DPM_FOLDER_PROPERTIES })
                    Assert.True(folderPopup.Tools.Exists(id.ID), id.LocalizationID);

                // A cloud folder with a recorded dictation, selected in the tree and in the list.
                Guid folderId = Guid.NewGuid();
                // The local path for cloud folder 7 with a new GUID; the same pair forms the
                // folder key below.
                string cloudFolder = utility.GetLocalPathForWebfolderId(7, folderId);
                Directory.CreateDirectory(cloudFolder);
                string memo = Path.Combine(cloudFolder, "memo.wav");
                // The file holds text, not audio. Its length (5000) and Pending state come from
                // the saved properties.
                File.WriteAllText(memo, "audio");
                IDictationProperty props = DictContWrapper.getDictationPropertyObject(memo);
                props.DictationLength = 5000;
                props.State = enDictationState.Pending;
                props.SaveDictationProperties();
                var cloudNode = FolderTreeController.createFolderNode(new SELiveFolderItem(new SELiveFolderKey(7, folderId), FolderType.GENERIC_FOLDER, cloudFolder, "Shared"), true, true);
                tree.Nodes.Add(cloudNode);
                cloudNode.Selected = true;
                // Folder-related commands are updated only after the node is selected; cloud
                // backup and the tree commands depend on that selection.
                FolderTreeController.updateFolderRelatedFunctionality(tree, true);
                Assert.True(FunctionalityController.isFunctionalityExecutableNow(FunctionalityID.MNU_FOLDER_BACKUP_ENTIRE_WEBDRIVEFOLDER));
                Assert.True(FunctionalityController.isFunctionalityExecutableNow(FunctionalityID.MNU_TREE_FOLDER_PROPERTIES));
                Assert.True(FunctionalityController.isFunctionalityExecutableNow(FunctionalityID.MNU_TREE_REMOVE_FOLDER_FROM_TREE));

                // Attaching the grid, refreshing the node and binding its list must happen before
                // the row can be selected for row-related commands.
                FileListController.Instance.attachGrid(new FileListGrid());
                cloudNode.refreshInfo();
                FileListController.Instance.setDS(FileListController.Instance.Grid, cloudNode.DictationList);
                FileListController.Instance.SelectDictationRow(memo);
                foreach (FunctionalityID id in new[] { FunctionalityID.MNU_FILE_UPLOAD_FTP, FunctionalityID.MNU_EDIT_SHOW_DELIVERY_INFO,
                                                        FunctionalityID.MNU_EDIT_SEND_FOR_TRANSCRIPTION_SERVICE, FunctionalityID.MNU_EDIT_SEND_FOR_SPEECHLIVE_SPEECH_RECOGNITION })
                    Assert.True(FunctionalityController.isFunctionalityExecutableNow(id), id.LocalizationID);
                // Recall is not available while the dictation is Pending. It becomes available
                // after the state is saved as STATE_REQTS and row commands are updated.
                Assert.False(FunctionalityController.isFunctionalityExecutableNow(FunctionalityID.MNU_EDIT_RECALL_FROM_TRANSCRIPTION_SERVICE));
                props.State = enDictationState.STATE_REQTS;
                props.SaveDictationProperties();
                FileListController.Instance.updateRowRelatedFunctionality();
                Assert.True(FunctionalityController.isFunctionalityExecutableNow(FunctionalityID.MNU_EDIT_RECALL_FROM_TRANSCRIPTION_SERVICE));

                // "Create top folder" asks for the new folder's name and path (its handler,
                // createNewFolderNode, hands on to the folder tree; the handlers' class holds WPF
                // fields and does not load under Mono).
                Assert.True(FunctionalityController.isFunctionalityExecutableNow(FunctionalityID.MNU_TREE_CREATE_TOP_FOLDER));
                string letters = Path.Combine(dir, "letters");
                // The dialog handler fills the value column of the first two rows with the name
                // and path, then accepts.
                TestEnvironment.OnDialog<FrmPropertyList>(dlg =>
                {
                    DataGridView grid = dlg.Controls.OfType<DataGridView>().Single();
                    grid.Rows[0].Cells[1].Value = "Letters";
                    grid.Rows[1].Cells[1].Value = letters;
                    dlg.AcceptButton.PerformClick();
                });
                FolderTreeController.showNewFolderContextMenu();
                // Single holds because the setup registered no other generic folder.
                FolderItem added = UserSettController.I.getFolderItems(FolderType.GENERIC_FOLDER).Single();
                Assert.Equal(new[] { "Letters", letters }, new[] { added.DisplayName, added.Path });
                Assert.True(Directory.Exists(letters));
                // The new folder's node becomes the selected node in the tree.
                Assert.Same(FolderTreeController.getNode(added.ID), FolderTreeController.SelectedFolderNode);
            }
            finally
            {
                // The finally block disposes the form, detaches the controllers, unregisters the
                // cloud objects, clears the main instance and deletes the folder.
                form.Dispose();
                MainToolbarController.deinitialize();
                FileListController.Instance.detachGrid();
                FolderDSManager.deinitialize();
                ObjectFactory.UnregisterInstance(typeof(WebDriveUtility));
                ObjectFactory.UnregisterInstance(typeof(WebDriveSettingsController));
                typeof(WorklistMainClass).GetProperty("I", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
                Directory.Delete(dir, true);
            }
        }
    }
}
