/*
 * Tests of the account-and-folders settings page for a transcriptionist: loading the folder lists
 * and the stored pending folder from a DSAPPSETTINGS model, validating the pending-folder choice,
 * and writing edits back on Save. Each test builds a model with Settings, wraps it in
 * PageUnderMono, drives the page through its lists and properties, and checks the page or the
 * model.
 */
using System;
using System.Linq;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Activation.ViewModels;
using SpExec.WebDrive.Client.Helpers;
using Xunit;

namespace SpExec.WebDrive.Client.Activation.Tests
{
    public class AccountAndFoldersPageTests
    {
        private static readonly Guid Smith = Guid.NewGuid(), Jones = Guid.NewGuid(), Mine = Guid.NewGuid(),
            Typing = Guid.NewGuid(), Done = Guid.NewGuid(), Odd = Guid.NewGuid();

        /// <summary>
        /// xUnit makes a new instance for each test, so the static role and level are set again
        /// before every test.
        /// </summary>
        public AccountAndFoldersPageTests()
        {
            ApplicationInfo.I.Role = Role.Transcriptionist;
            ApplicationInfo.I.Level = ApplicationLevel.Enterprise;
        }

        /// <summary>
        /// Builds six folders of subscription 7: two author folders of others (optional), an owned
        /// author, transcriptionist and archive folder, and one of the unknown type 9. Use of the
        /// web drive is on and the refresh interval is 10 seconds.
        /// </summary>
        private static DSAPPSETTINGS Settings(bool withOthersAuthorFolders = true)
        {
            var ds = new DSAPPSETTINGS();
            ds.APPSETTINGS.SetSettingValue("WebDrive_UseWebDrive", true);
            ds.APPSETTINGS.SetSettingValue("WebDrive_AutoRefreshIntervalSeconds", 10);
            if (withOthersAuthorFolders)
            {
                Folder(ds, Smith, "Smith", FolderTypeId.Author, false);
                Folder(ds, Jones, "Jones", FolderTypeId.Author, false);
            }
            Folder(ds, Mine, "Mine", FolderTypeId.Author, true);
            Folder(ds, Typing, "Typing", FolderTypeId.Transcriptionist, true);
            Folder(ds, Done, "Done", FolderTypeId.Archive, true);
            Folder(ds, Odd, "Odd", (FolderTypeId)9, false);
            ds.AcceptChanges();
            return ds;
        }

        private static void Folder(DSAPPSETTINGS ds, Guid id, string name, FolderTypeId type, bool owned)
        {
            DSAPPSETTINGS.LIVEFOLDERSRow row = ds.LIVEFOLDERS.NewLIVEFOLDERSRow();
            row.SubscriptionID = 7;
            row.FolderID = id;
            row.FolderName = name;
            row.FolderTypeForCurrentUser = (int)type;
            row.IsOwnedByCurrentUser = owned;
            ds.LIVEFOLDERS.AddLIVEFOLDERSRow(row);
        }

        [Fact]
        public void Load_FillsTheListsAndSelectsTheStoredPendingFolder()
        {
            DSAPPSETTINGS ds = Settings();
            // The pending folder is stored per subscription id, here 7, the id the rows carry.
            ds.APPSETTINGS.SetSettingDictionary("WebDrive_TranscribePendingFolder", 7, Jones);

            var page = new PageUnderMono(ds, true);

            // Of the others' author folders only Jones, the stored pending one, is listed,
            // together with Done and Typing, sorted by name. Mine and the type-9 folder are left
            // out.
            Assert.Equal(new[] { "Done", "Jones", "Typing" }, page.FolderList.Select(f => f.FriendlyName));
            Assert.Equal(new[] { "Jones", "Smith" }, page.PendingFolderList.Cast<FolderVM>().Select(f => f.FriendlyName));
            Assert.Equal(Jones, ((FolderVM)page.PendingFolderList.CurrentItem).FolderId);
            // The stored 10 seconds comes back as 30.
            Assert.Equal(30, page.AutoRefreshIntervalSeconds);
            Assert.Equal("[Default]", page.CurrentAccountName);
            Assert.False(page.HasErrors || page.HasWarnings);
        }

        [Fact]
        public void MissingPendingFolder_IsAnErrorWhenOneCanBePickedElseAWarning()
        {
            var page = new PageUnderMono(Settings(), true);
            Assert.True(page.HasErrors);
            page.PendingFolderList.MoveCurrentToFirst();
            Assert.False(page.HasErrors);
            // Clearing the choice is no error once the web drive is turned off.
            page.PendingFolderList.MoveCurrentTo(null);
            page.UseWebDrive = false;
            Assert.False(page.HasErrors);

            // Without others' author folders there is nothing to pick, so a missing pending folder
            // gives only a warning.
            var noCandidates = new PageUnderMono(Settings(withOthersAuthorFolders: false), true);
            Assert.False(noCandidates.HasErrors);
            Assert.True(noCandidates.HasWarnings);
        }

        [Fact]
        public void Save_WritesSettingsPendingFolderAndFolderEditsToTheModel()
        {
            DSAPPSETTINGS ds = Settings();
            var page = new PageUnderMono(ds, true);
            page.UseWebDrive = false;
            page.AutoRefreshIntervalSeconds = 45;
            // The pending list is Jones, Smith, so the last item is Smith.
            page.PendingFolderList.MoveCurrentToLast();
            ((FolderVM)page.PendingFolderList.CurrentItem).IsSelected = true;
            page.FolderList.OfType<FolderVM>().Single(f => f.FriendlyName == "Typing").IsSelected = true;

            page.Save();

            Assert.False(ds.APPSETTINGS.GetSettingValue("WebDrive_UseWebDrive", true));
            Assert.Equal(45, ds.APPSETTINGS.GetSettingValue("WebDrive_AutoRefreshIntervalSeconds", 0));
            Assert.Equal(Smith, ds.APPSETTINGS.GetSettingDictionary("WebDrive_TranscribePendingFolder")[7]);
            // Smith, picked in the pending list, and Typing are the selected rows, in the order
            // the rows were added.
            Assert.Equal(new[] { Smith, Typing }, ds.LIVEFOLDERS.Where(f => f.IsSelected).Select(f => f.FolderID));
        }
    }
}
