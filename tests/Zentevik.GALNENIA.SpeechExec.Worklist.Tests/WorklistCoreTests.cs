/*
 * Tests the Worklist core against a temporary folder set up for the author "tester" and a
 * configuration with three properties. Status is an enum property; Urgent and Due are custom
 * properties. The tests cover author profiles, user settings and UI states across restarts,
 * dictation properties in the ".xml" sidecar, WAV audio information, and the folder scan with its
 * filter and file events. Dispose ends what TestEnvironment.Start opened and deletes the folder,
 * so each test starts from empty settings and an unwatched folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using SpExec.Common.Environment;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;


public class WorklistCoreTests : IDisposable
{
    private readonly string _dir = TestEnvironment.NewTempFolder("wl");

    public WorklistCoreTests()
    {
        TestEnvironment.UseFolderAsAuthor(_dir);
        var config = new DictationPropertyConfiguration();
        // Status maps the values 5 and 8 to the names that getEnumText returns, so 5 reads back as
        // "Pending".
        config.Properties.Add(new DictationPropertyInformation { PropertyIdentifier = "Status", DisplayName = "State", Type = enBasicTypes.ENUM,
            EnumValues = new IEnumDescription[] { new EnumDescription(5, "Pending"), new EnumDescription(8, "Finished") } });
        config.Properties.Add(new DictationPropertyInformation { PropertyIdentifier = "Urgent", DisplayName = "Urgent", Type = enBasicTypes.Bool, CustomProperty = true });
        config.Properties.Add(new DictationPropertyInformation { PropertyIdentifier = "Due", DisplayName = "Due", Type = enBasicTypes.DateTime, CustomProperty = true });
        TestEnvironment.LoadConfiguration(config);
    }

    public void Dispose()
    {
        TestEnvironment.End();
        Directory.Delete(_dir, true);
    }

    internal static void writeWav(string path, int milliseconds)
    {
        // These values give mono 16-bit PCM at 8000 samples a second, which is 16000 bytes a
        // second. For 1500 ms, dataSize = 16000 * 1500 / 1000 = 24000 bytes of silence. The long
        // cast keeps the product from overflowing int for long durations.
        const int rate = 8000, bytesPerSec = rate * 2;
        int dataSize = (int)((long)bytesPerSec * milliseconds / 1000);
        using (var w = new BinaryWriter(File.Create(path)))
        {
            // A standard 44-byte WAV header. The RIFF size 36 + dataSize counts everything after
            // its own field. The fmt chunk holds 16 bytes: PCM format 1, 1 channel, the rate, the
            // byte rate, block align 2 and 16 bits. The data chunk then holds the zero samples.
            w.Write("RIFF".ToCharArray()); w.Write(36 + dataSize); w.Write("WAVE".ToCharArray());
            w.Write("fmt ".ToCharArray()); w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(bytesPerSec); w.Write((short)2); w.Write((short)16);
            w.Write("data".ToCharArray()); w.Write(dataSize); w.Write(new byte[dataSize]);
        }
    }

    // Author profiles are kept in the settings (one per author, ignoring case); the active one
    // names new dictations.
    [Fact]
    public void AuthorProfilesAreKeptAndSwitched()
    {
        TestEnvironment.LoadSettings();
        UserSettController.I.addNewAuthorProfile(new SpExec.Common.Profiles.AuthorProfile("Ann") { FileNamePrefix = "AN" });
        UserSettController.I.addNewAuthorProfile(new SpExec.Common.Profiles.AuthorProfile("Bob") { FileNamePrefix = "BO" });
        // "ann" matches "Ann" when case is ignored, so it replaces that profile; the expected list
        // is Bob then ann.
        UserSettController.I.addNewAuthorProfile(new SpExec.Common.Profiles.AuthorProfile("ann") { FileNamePrefix = "A2" });
        UserSettController.I.setActiveAuthorProfile("Bob");

        // Reinitializing reads the settings back, so the checks below show that the profiles and
        // the active choice were kept.
        UserSettController.initialize();
        Assert.Equal(new[] { "Bob", "ann" }, UserSettController.I.getAllAuthorProfiles().Select(p => p.AuthorName));
        Assert.Equal("BO", UserSettController.I.getFileNamePrefixFromActiveAuthorProfile());
        UserSettController.I.setActiveAuthorProfile("ANN");
        Assert.Equal("A2", UserSettController.I.getFileNamePrefixFromActiveAuthorProfile());
    }

    // Settings: system defaults under the user's file, per role; a locked default stays; saved
    // values and UI states are read back by a new start.
    [Fact]
    public void SettingsDefaultsChangeSaveAndRoles()
    {
        var defaults = new SettingsBase();
        // The second argument picks the role's defaults: 0 for the author, 1 for the
        // transcriptionist. The last argument locks an item. Only PollingEnabled is locked, to
        // true, for the author.
        defaults.setItem(new SettingItemBase(SettingIDs.List_PollingInterval, 0, "30", false));
        defaults.setItem(new SettingItemBase(SettingIDs.List_PollingInterval, 1, "60", false));
        defaults.setItem(new SettingItemBase(SettingIDs.List_PollingEnabled, 0, "true", true));
        defaults.getFolders(0).Add(new FolderItem("f1", FolderType.AUTH_FINISH_FOLDER, Path.Combine(_dir, "Finished"), "Finished"));
        TestEnvironment.LoadSettings(defaults);

        int changes = 0;
        Action<UserSettingsChangedEventArgs> handler = e => changes++;
        // UserSettingsChanged is static, so the handler is removed in finally; otherwise it would
        // keep counting in other tests.
        UserSettController.UserSettingsChanged += handler;
        try
        {
            Assert.Equal(30, UserSettController.I.getIntItem(SettingIDs.List_PollingInterval).IntValue);
            // A setting without a default reads as an empty string.
            Assert.Equal("", UserSettController.I.getStringItem(SettingIDs.WL_DictationListColumnsOrder).Value);
            UserSettController.I.setIntItemValue(SettingIDs.List_PollingInterval, 45);
            UserSettController.I.setBoolItemValue(SettingIDs.List_PollingEnabled, false);
            UserSettController.I.getFolderItem(FolderType.AUTH_FINISH_FOLDER).DisplayName = "Done";
            UserSettController.I.save();
            Assert.Equal(3, changes);
        }
        finally
        {
            UserSettController.UserSettingsChanged -= handler;
        }

        // The new start reads the user file saved above: the changed interval and folder name come
        // back, but the locked item keeps its default true although false was set.
        TestEnvironment.Start();
        Assert.Equal(45, UserSettController.I.getIntItem(SettingIDs.List_PollingInterval).IntValue);
        BoolSettingItem locked = UserSettController.I.getBoolItem(SettingIDs.List_PollingEnabled);
        Assert.True(locked.BoolValue && locked.Locked);
        Assert.Equal("Done", UserSettController.I.getFolderItem(FolderType.AUTH_FINISH_FOLDER).DisplayName);
        Assert.True(File.Exists(Path.Combine(_dir, "user", "tester.xml")));

        // No UI state is stored before storeUIItemInfo. The states for menu index 0 and 1 are kept
        // apart and survive a restart after safeUpdatePreferences.
        Assert.Null(LocalPreferencesManager.I.loadUIItemInfo(0, "MNU_VIEW_TREE"));
        LocalPreferencesManager.I.storeUIItemInfo(0, "MNU_VIEW_TREE", false);
        LocalPreferencesManager.I.storeUIItemInfo(1, "MNU_VIEW_TREE", true);
        LocalPreferencesManager.safeUpdatePreferences();
        TestEnvironment.Start();
        Assert.False(LocalPreferencesManager.I.loadUIItemInfo(0, "MNU_VIEW_TREE").Visible);
        Assert.True(LocalPreferencesManager.I.loadUIItemInfo(1, "MNU_VIEW_TREE").Visible);

        // For the transcriptionist, the interval comes from the role-1 default, 60, and not from
        // the author's saved 45. Polling is off because role 1 has no such default, and the folder
        // list is empty because the folder was added only for role 0.
        TestEnvironment.Start("Transcriptionist");
        Assert.Equal(60, UserSettController.I.getIntItem(SettingIDs.List_PollingInterval).IntValue);
        Assert.False(UserSettController.I.getBoolItem(SettingIDs.List_PollingEnabled).BoolValue);
        Assert.Empty(UserSettController.I.getFolderItems());
    }

    // Dictation properties: written to the ".xml" beside the audio file, read back typed by the
    // configuration; audio length from the WAV data.
    [Fact]
    public void PropertiesRoundTripThroughSidecarAndAudioLength()
    {
        string audio = Path.Combine(_dir, "d1.wav");
        writeWav(audio, 1500);
        IDictationProperty dict = DictContWrapper.getDictationPropertyObject(audio);
        dict.State = enDictationState.aarAuthorFinished;
        dict.Author = "Smith";
        dict.Priority = 8;
        dict.SetCustomProperty("Urgent", true);
        dict.SetCustomProperty("Due", new DateTime(2026, 1, 2, 3, 4, 5));
        // "Note" is not in the configuration, so it is stored untyped and reads back as the string
        // "12".
        dict.SetCustomProperty("Note", 12);
        dict.SaveDictationProperties();
        Assert.True(File.Exists(audio + ".xml"));

        IDictationProperty reread = DictContWrapper.getDictationPropertyObject(audio + ".xml");
        Assert.Equal(audio, reread.DictationFileName);
        // Rereading from the sidecar gives Pending, not the state set above. The Status custom
        // property reads back as 5, which the configuration names "Pending".
        Assert.Equal(enDictationState.Pending, reread.State);
        Assert.Equal("Smith", reread.Author);
        object value = null;
        reread.GetCustomProperty("Urgent", ref value);
        Assert.Equal(true, value);
        reread.GetCustomProperty("Due", ref value);
        Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), value);
        reread.GetCustomProperty("Status", ref value);
        Assert.Equal(5, value);
        reread.GetCustomProperty("Note", ref value);
        Assert.Equal("12", value);
        // GetCustomProperty sets value to null for an unknown name rather than leaving the
        // previous DateTime.
        reread.GetCustomProperty("Missing", ref value);
        Assert.Null(value);
        Assert.Equal("Pending", DictContWrapper.getEnumText("Status", 5));
        // The priority of 8 saved above counts as urgent.
        Assert.True(DictContWrapper.isUrgent(reread.Priority));

        IDictationFileAudioInformation audioInfo = DictContWrapper.getDictationAudioInfoObject(audio);
        // The length is in milliseconds, the 1500 written by writeWav, read from the header and
        // data size.
        Assert.Equal(1500, audioInfo.Length);
        Assert.Equal(8000u, audioInfo.SamplesPerSec);
        // A file with a dictation extension but no audio content gives null rather than an
        // exception.
        File.WriteAllText(Path.Combine(_dir, "bad.dss"), "no audio");
        Assert.Null(DictContWrapper.getDictationAudioInfoObject(Path.Combine(_dir, "bad.dss")));
    }

    // Folder scan lists the folder's dictations with their properties; a new dictation file
    // raises the event and joins the list; a deleted one leaves it.
    [Fact]
    public void FolderScanWatcherAndFilter()
    {
        string folderPath = Path.Combine(_dir, "pending");
        Directory.CreateDirectory(Path.Combine(folderPath, "sub"));
        writeWav(Path.Combine(folderPath, "a.wav"), 2000);
        IDictationProperty a = DictContWrapper.getDictationPropertyObject(Path.Combine(folderPath, "a.wav"));
        a.State = enDictationState.Pending;
        a.Author = "Jones";
        a.SaveDictationProperties();
        // Files that should be left out of the list: a text file, and a dictation in a subfolder,
        // which the scan does not enter.
        File.WriteAllText(Path.Combine(folderPath, "b.dss"), "x");
        File.WriteAllText(Path.Combine(folderPath, "notes.txt"), "x");
        File.WriteAllText(Path.Combine(folderPath, "m.mp3"), "x");
        File.WriteAllText(Path.Combine(folderPath, "sub", "c.ds2"), "x");

        FolderDSManager.initialize();
        var folder = new FolderItem("p1", FolderType.TRAN_PENDING_FOLDER, folderPath, "Pending");
        FolderDSManager.I.addWatchedFolder(folder, true);
        DSFILELIST list = FolderDSManager.I.getFolderDataSet("p1");
        // The list holds only a.wav, b.dss and m.mp3, sorted here because the scan order is not
        // checked.
        Assert.Equal(new[] { "a.wav", "b.dss", "m.mp3" }, list.DICTATION.Rows.Cast<DSFILELIST.DICTATIONRow>().Select(r => r.FILENAME).OrderBy(n => n));
        DSFILELIST.DICTATIONRow rowA = list.DICTATION.FindByFileSpec(Path.Combine(folderPath, "a.wav"));
        Assert.Equal("Jones", rowA["Author"]);
        Assert.Equal((int)enDictationState.Pending, rowA["Status"]);
        Assert.Single(FolderDSManager.I.getTypistTrayInputDSs());

        // The filter is a DataView row filter expression on the property columns; the empty string
        // removes it again.
        FolderDSManager.I.setFileListFilter(null, "Author = 'Jones'");
        Assert.Equal(1, list.DICTATION.DefaultView.Count);
        FolderDSManager.I.setFileListFilter(null, "");
        Assert.Equal(3, list.DICTATION.DefaultView.Count);

        // The folder watcher reports new files on another thread, so the handler signals this
        // event and the test waits up to ten seconds. The handler also fires for other changes, so
        // it ignores any file other than new.wav and any file the list already held.
        var created = new ManualResetEvent(false);
        ModifiedDictationFolderType kind = ModifiedDictationFolderType.Other;
        FolderDSManager.I.DictationCreatedOrModified += (ds, props, existing, type, id) =>
        {
            if (((DSFILELIST.DICTATIONRow)ds.DICTATION.Rows[0]).FILENAME == "new.wav" && !existing) { kind = type; created.Set(); }
        };
        string deleted = null;
        FolderDSManager.I.DictationDeleted += (path, type) => deleted = path;
        writeWav(Path.Combine(folderPath, "new.wav"), 100);
        Assert.True(created.WaitOne(10000), "no event for the new dictation");
        Assert.Equal(ModifiedDictationFolderType.TranPendingFolder, kind);
        Assert.NotNull(list.DICTATION.FindByFileSpec(Path.Combine(folderPath, "new.wav")));

        // DictationDeleted is raised before deleteDictationEntry returns, since the path is
        // checked right after the call, and the row leaves the list.
        FolderDSManager.I.deleteDictationEntry(Path.Combine(folderPath, "b.dss"));
        Assert.Equal(Path.Combine(folderPath, "b.dss"), deleted);
        Assert.Null(list.DICTATION.FindByFileSpec(Path.Combine(folderPath, "b.dss")));
    }
}
