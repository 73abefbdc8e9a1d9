/*
 * Exercises the Worklist side of the cloud client with no server running. Each test gets its own
 * temp folder and a fresh settings controller, connection manager, client-state controller and
 * WebDrive utility, registered in ObjectFactory so the code under test resolves these instances.
 * Configure loads WebDrive app settings for subscription 7 and account "anna", and SetOnline flips
 * the connection's offline flag directly, so a test picks the state without connecting. Dispose
 * ends the test environment, unregisters the four instances, clears the static WorklistMainClass.I
 * and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Activation.ClientState;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.LocalCache.Helpers;
using SpExec.WebDrive.LocalCache.Model;
using SpExec.WebDrive.LocalCache.Interfaces;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings;
using Zentevik.GALNENIA.SpeechExec.Worklist;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue;

/// <summary>
/// The cloud on the Worklist side: client state, refresh period, upload queue, LocalWork; an account
/// (subscription 7, "anna") configured in the WebDrive settings, offline unless a test connects.
/// </summary>
public class CloudWorklistTests : IDisposable
{
    /// <summary>
    /// Static, so one folder id is shared by every test of the class; the upload test files its
    /// cache items and local path under it.
    /// </summary>
    private static readonly Guid Folder = Guid.NewGuid();
    private readonly string _dir = TestEnvironment.NewTempFolder("cw");
    private readonly WebDriveSettingsController _settings;
    private readonly ConnectionManager _connection = new ConnectionManager();
    private readonly ClientStateController _clientState = new ClientStateController();
    private readonly WebDriveUtility _utility;

    public CloudWorklistTests()
    {
        // The settings are kept in this folder's user folder.
        TestEnvironment.UseFolder(_dir);
        _settings = new WebDriveSettingsController();
        _utility = new WebDriveUtility(Path.Combine(_dir, "WebDrive"));
        ObjectFactory.RegisterInstance(_settings);
        ObjectFactory.RegisterInstance(_connection);
        ObjectFactory.RegisterInstance(_clientState);
        ObjectFactory.RegisterInstance(_utility);
        ObjectFactory.RegisterInstance(new LocalCacheFolderPathProvider(_dir));
    }

    public void Dispose()
    {
        // Runs first, while the registered instances and the temp folder still exist.
        TestEnvironment.End();
        ObjectFactory.UnregisterInstance(_settings);
        ObjectFactory.UnregisterInstance(_connection);
        ObjectFactory.UnregisterInstance(_clientState);
        ObjectFactory.UnregisterInstance(_utility);
        // The refresh-period test stores its main class in this static property; resetting it
        // keeps that instance from reaching later tests.
        typeof(WorklistMainClass).GetProperty("I", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Directory.Delete(_dir, true);
    }

    /// <summary>
    /// Seconds, as stored in the setting; the refresh-period test reads them back in milliseconds,
    /// e.g. 90 becomes 90000, and 10 is raised to the 30000 minimum.
    /// </summary>
    private void Configure(bool webDriveOn, int refreshSeconds = 60)
    {
        var settings = new DSAPPSETTINGS();
        settings.APPSETTINGS.SetSettingValue("WebDrive_UseWebDrive", webDriveOn);
        settings.APPSETTINGS.SetSettingValue("WebDrive_SubscriptionId", 7);
        settings.APPSETTINGS.SetSettingValue("WebDrive_AccountName", "anna");
        settings.APPSETTINGS.SetSettingValue("WebDrive_AutoRefreshIntervalSeconds", refreshSeconds);
        _settings.LoadSettings(settings);
    }

    /// <summary>The connection to the server, as connecting leaves it.</summary>
    private void SetOnline(bool online)
    {
        // Writes the backing field of IsOffline, storing the inverse of online.
        typeof(ConnectionManager).GetField("<IsOffline>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(_connection, !online);
    }

    // Not configured - standalone - offline - online - WebDrive active once the folders were
    // refreshed on the connection; a lost connection needs a new refresh; each change told once.
    [Fact]
    public void ClientStateFollowsSettingsConnectionAndRefresh()
    {
        var told = new List<AggregatedClientState>();
        _clientState.AggregatedClientStateChanged += e => told.Add(e.ClientState);

        // Nine updates give seven notifications: nothing loaded gives NotConfigured, WebDrive off
        // gives Standalone, on but unconnected gives Offline; the refresh flag while offline keeps
        // Offline and tells nothing; connected gives Online, and the refresh flag then gives
        // WebDriveActive; a plain update repeats it silently; losing the connection gives Offline,
        // and regaining it only Online until another refreshed update.
        _clientState.UpdateClientState();
        Configure(false);
        _clientState.UpdateClientState();
        Configure(true);
        _clientState.UpdateClientState();
        _clientState.UpdateClientState(true);
        SetOnline(true);
        _clientState.UpdateClientState();
        _clientState.UpdateClientState(true);
        _clientState.UpdateClientState();
        SetOnline(false);
        _clientState.UpdateClientState();
        SetOnline(true);
        _clientState.UpdateClientState();

        Assert.Equal(new[] { AggregatedClientState.NotConfigured, AggregatedClientState.ClientStateStandalone, AggregatedClientState.Offline,
                             AggregatedClientState.Online, AggregatedClientState.WebDriveActive, AggregatedClientState.Offline, AggregatedClientState.Online }, told.ToArray());
    }

    // The background refresh runs every 60 s unless set, never more often than every 30 s, and
    // at half the rate while the main window is minimized (for an author).
    [Fact]
    public void RefreshPeriodHasDefaultMinimumAndDoublesWhenMinimized()
    {
        TestEnvironment.UseFolder(_dir);
        TestEnvironment.Start();
        var mainClass = new WorklistMainClass();
        var mainForm = new Form();
        // The configuration reaches the main window through the static WorklistMainClass.I, so an
        // instance and its form are planted by reflection.
        typeof(WorklistMainClass).GetProperty("I", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, mainClass);
        typeof(WorklistMainClass).GetField("m_MainForm", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(mainClass, mainForm);
        var configuration = new WebDriveAutoRefresherConfiguration();

        // TickInterval is fixed at 1000 ms; with no settings loaded the period is the 60000 ms
        // default.
        Assert.Equal(1000, configuration.TickInterval);
        Assert.Equal(60000, configuration.RefreshPeriod);
        Configure(true, 10);
        Assert.Equal(30000, configuration.RefreshPeriod);
        Configure(true, 90);
        Assert.Equal(90000, configuration.RefreshPeriod);
        mainForm.WindowState = FormWindowState.Minimized;
        // Minimizing alone, with no new settings, doubles the configured 90000 ms to 180000.
        Assert.Equal(180000, configuration.RefreshPeriod);
    }

    // A cloud dictation is queued and taken out again; one already on the server is not taken
    // out; while offline nothing uploads; an upload that fails leaves it queued in conflict.
    [Fact]
    public void UploadQueueAddsRemovesAndKeepsWhatCannotBeDequeued()
    {
        Configure(true);
        TestEnvironment.UseFolder(_dir);
        TestEnvironment.Start();
        var repo = ObjectFactory.GetInstance<ILocalCacheRepository>();
        Guid soundId = Guid.NewGuid(), xmlId = Guid.NewGuid();
        // Both files of one dictation in subfolder "A" of Folder, subscription 7; each is added
        // with a new operation, so neither counts as on the server yet.
        var sound = new CacheItemInfo(soundId, "Memo.dss", "A", Folder, 7);
        var xml = new CacheItemInfo(xmlId, "Memo.dss.xml", "A", Folder, 7);
        repo.AddCacheItemWithNewOperation(sound, new byte[] { 1 }, false, false);
        repo.AddCacheItemWithNewOperation(xml, new byte[] { 2 }, false, false);
        // The local audio path the uploader is asked about: the folder's local path, then "A",
        // then the file name.
        string dictation = Path.Combine(_utility.GetLocalPathForWebfolderId(7, Folder), "A", "Memo.dss");
        var uploader = WebDriveQueueUploader.I;

        Assert.Equal(DequeueResult.NotInQueue, uploader.DequeueDictationIfInQueue(dictation));
        uploader.AddDictationToQueue(dictation);
        // The queue entry carries the information file's id, not the audio's.
        Assert.Equal(xmlId, repo.GetUploadQueueContent(7, "anna", null).Single().CacheItemInfo.DictationId);
        // Still offline, so the queue does not run even with an item in it.
        Assert.False(uploader.IsRunningAndHasItems);
        Assert.Equal(DequeueResult.Dequeued, uploader.DequeueDictationIfInQueue(dictation));
        Assert.Empty(repo.GetUploadQueueContent(7, "anna", null));

        // Executing the xml item's operation makes the dictation count as on the server, so the
        // next dequeue answers ExistsOnServer and the entry stays queued.
        repo.ExecuteCacheItemOperation(xmlId, new[] { sound, xml });
        uploader.AddDictationToQueue(dictation);
        Assert.Equal(DequeueResult.ExistsOnServer, uploader.DequeueDictationIfInQueue(dictation));

        // Online, the queue uploads; without a server the upload fails.
        SetOnline(true);
        uploader.RestartUploadQueueIfNeeded();
        // Waits at most 100 × 100 ms = 10 s for the queue to stop; with no server the upload fails
        // and the item is left InConflict.
        for (int i = 0; i < 100 && uploader.IsRunningAndHasItems; i++) Thread.Sleep(100);
        Assert.True(uploader.CancelUploadAndWaitForExit(UploadQueueCancelOption.ShowWarningWithNoAsDefault));
        Assert.Equal(UploadState.InConflict, uploader.QueuedItems.Single().State);
        // An item in conflict cannot be taken out, so the repository keeps its one entry.
        Assert.Equal(DequeueResult.CannotDequeueIsInConflictState, uploader.DequeueDictationIfInQueue(dictation));
        Assert.Single(repo.GetUploadQueueContent(7, "anna", null));
    }

    // Dictations left in LocalWork go on to their folders: a suspended one to the suspended
    // folder, any other to the finished folder.
    [Fact]
    public void LocalWorkDictationsMoveOnToTheirFolders()
    {
        TestEnvironment.UseFolder(_dir);
        TestEnvironment.LoadConfiguration();
        TestEnvironment.LoadSettings();
        string localWork = Path.Combine(_dir, "LocalWork"), suspended = Path.Combine(_dir, "Suspended"), finished = Path.Combine(_dir, "Finished");
        // Registers the LocalWork, suspended and finished folders by type in the user settings,
        // each created on disk first.
        foreach (var folder in new[] { new FolderItem("lw", FolderType.LOCAL_WORK_FOLDER, localWork, "LocalWork"),
                                       new FolderItem("su", FolderType.AUTH_SUSPENDED_FOLDER, suspended, "Suspended"),
                                       new FolderItem("fi", FolderType.AUTH_FINISH_FOLDER, finished, "Finished") })
        {
            Directory.CreateDirectory(folder.Path);
            UserSettController.I.setFolderItem(folder);
        }
        foreach (string name in new[] { "a.wav", "b.wav" })
        {
            File.WriteAllText(Path.Combine(localWork, name), "audio");
            DictContWrapper.DictFileMan.CreateXMLFile(Path.Combine(localWork, name) + ".xml");
        }
        IDictationProperty a = DictContWrapper.getDictationPropertyObject(Path.Combine(localWork, "a.wav"));
        // Only a is marked DR_SUSPEND; b keeps the state its new information file gives it and so
        // goes to the finished folder.
        a.State = enDictationState.DR_SUSPEND;
        a.SaveDictationProperties();

        LocalWorkSyncHelper.Synchronize(SynchronizationType.Normal);

        Assert.True(File.Exists(Path.Combine(suspended, "a.wav")) && File.Exists(Path.Combine(suspended, "a.wav.xml")));
        Assert.True(File.Exists(Path.Combine(finished, "b.wav")));
        // Audio and information files were both moved, so LocalWork holds no file.
        Assert.Empty(Directory.GetFiles(localWork));
    }

    // A cloud operation runs in its own thread and reports to a progress form the process gives
    // it (shown while the operation takes long); an operation that fails ends as aborted.
    [Fact]
    public void CloudProcessRunsTheOperationInItsThreadWithAProgressForm()
    {
        var threadParam = new SpExec.WebDrive.Client.ThreadParams.WebDriveThreadParamBase();
        int operationThread = 0;
        Zentevik.GALNENIA.SpeechExec.Common.Interfaces.IProgressCallback progressForm = null;
        // The operation records its thread and the progress form from the params it receives; the
        // asserts read them as soon as Start returns, so this call waits for the operation to end.
        new WebDriveProcess().Start(p =>
        {
            operationThread = Thread.CurrentThread.ManagedThreadId;
            progressForm = ((SpExec.WebDrive.Client.ThreadParams.WebDriveThreadParamBase)p).ProgressForm;
            progressForm.Begin();
            progressForm.StepTo(50);
            Thread.Sleep(800);
            progressForm.End();
        }, threadParam, false, true);

        Assert.NotEqual(0, operationThread);
        // A thread id other than the test's shows the operation ran off the calling thread; zero
        // would mean it never ran.
        Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, operationThread);
        Assert.IsType<Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FrmProgressWindow>(progressForm);
        Assert.False(threadParam.IsAborted);

        // The same threadParam is reused: the IOException does not escape Start and leaves
        // IsAborted set instead.
        new WebDriveProcess().Start("memo.dss", p => { throw new IOException("no server"); }, threadParam);
        Assert.True(threadParam.IsAborted);
    }

    // The state a cloud state change sets is written to the dictation; its last user stays.
    [Fact]
    public void CloudStateChangeSetsTheStateAndKeepsTheLastUser()
    {
        TestEnvironment.UseFolder(_dir);
        TestEnvironment.LoadConfiguration();
        string audio = Path.Combine(_dir, "memo.wav");
        File.WriteAllText(audio, "audio");
        DictContWrapper.DictFileMan.CreateXMLFile(audio + ".xml");
        IDictationProperty dictation = DictContWrapper.getDictationPropertyObject(audio);
        // A last user is saved first so the state change can be checked not to overwrite it.
        dictation.LastUserName = "ann";
        dictation.SaveDictationProperties();

        var threadParam = new ChangeDictationStateThreadParam { NewState = enDictationState.STATE_REQTS };
        // Called on the view directly, with the new state taken from the thread param.
        new Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views.ChangeDictationStateView(threadParam).SetDictationState(audio);

        dictation = DictContWrapper.getDictationPropertyObject(audio, false);
        Assert.Equal(enDictationState.STATE_REQTS, dictation.State);
        Assert.Equal("ann", dictation.LastUserName);
    }
}
