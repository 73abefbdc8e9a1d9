using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Activation.ClientState;
using SpExec.WebDrive.Client.Activation.ViewModels;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.Client.ThreadParams;
using SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations;
using SpExec.WebDrive.Client.WebDriveServer;
using SpExec.WebDrive.LocalCache.Helpers;
using SpExec.WebDrive.LocalCache.Interfaces;
using SpExec.WebDrive.LocalCache.Repositories;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition;
using Zentevik.GALNENIA.SpeechExec.UICommon.Windows.CreateAccountWizard;
using Zentevik.GALNENIA.SpeechExec.Worklist;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.SR;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views;
using Server = global::WebDriveServer.WebDriveServer;

/// <summary>
/// The cloud from the Worklist side against the cloud server stand-in on this machine (reached through
/// the broker address setting): an account "anna" of the subscription "Practice" with a folder of
/// each kind, and a dictation (memo.dss) in its author folder.
/// </summary>
public class CloudServerTests : IDisposable
{
    private readonly string _dir = TestEnvironment.NewTempFolder("cs");
    private readonly Server _server;
    private readonly int _subscription;
    private readonly Guid _dictations, _reports, _newTranscription, _archive, _shared;
    private readonly WebDriveSettingsController _settings = new WebDriveSettingsController();
    private readonly ConnectionManager _connection = new ConnectionManager();
    private readonly ClientStateController _clientState = new ClientStateController();
    private readonly WebDriveUtility _utility;
    private readonly LocalCacheRepository _repo;

    public CloudServerTests()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        _server = new Server("http://localhost:" + port + "/");
        _subscription = _server.AddAccount("anna@example.com", "secret", "Practice");
        // Listed by the server in this order; folder types: 0 WebDrive, 1 new transcription,
        // 2 processor, 3 shared transcription, 4 shared written reports, 5 archive.
        _dictations = _server.AddFolder(_subscription, "Dictations", 0, 1, true);
        _reports = _server.AddFolder(_subscription, "Reports", 4, 1, false);
        _server.AddFolder(_subscription, "Processor", 2, 2, false);
        _newTranscription = _server.AddFolder(_subscription, "New transcription", 1, 2, false);
        _archive = _server.AddFolder(_subscription, "Archive", 5, 3, true);
        _shared = _server.AddFolder(_subscription, "Shared", 3, 2, false);
        _server.Start();

        TestEnvironment.UseFolder(_dir);
        TestEnvironment.LoadConfiguration();
        string memo = Path.Combine(_dir, "memo.dss");
        DictContWrapper.DictFileMan.CreateXMLFile(memo + ".xml");
        _server.PutFile(_dictations, "", "memo.dss", new byte[] { 1, 2, 3 });
        _server.PutFile(_dictations, "", "memo.dss.xml", File.ReadAllBytes(memo + ".xml"));

        _utility = new WebDriveUtility(Path.Combine(_dir, "WebDrive"));
        ObjectFactory.RegisterInstance(_settings);
        ObjectFactory.RegisterInstance(_connection);
        ObjectFactory.RegisterInstance(_clientState);
        ObjectFactory.RegisterInstance(_utility);
        TestEnvironment.Start();
        _repo = (LocalCacheRepository)ObjectFactory.GetInstance<ILocalCacheRepository>();
        AzureController.BrokerServerAddress = _server.Address;
    }

    public void Dispose()
    {
        TestEnvironment.End();
        AzureController.BrokerServerAddress = null;
        _server.Dispose();
        ObjectFactory.UnregisterInstance(_settings);
        ObjectFactory.UnregisterInstance(_connection);
        ObjectFactory.UnregisterInstance(_clientState);
        ObjectFactory.UnregisterInstance(_utility);
        Directory.Delete(_dir, true);
    }

    private string Local(Guid folder, string name) => Path.Combine(_utility.GetLocalPathForWebfolderId(_subscription, folder), name);

    /// <summary>The configuration wizard signs the account in; its settings are taken over as ShowSpeechLiveWizard does.</summary>
    private void SignInWithTheWizard()
    {
        using (var wizard = new ConfigurationWizardVM(SpExec.WebDrive.Client.WebDriveServer.UserRole.Author, null, null, Dispatcher.CurrentDispatcher))
        {
            Assert.True(wizard.SignIn("anna@example.com", "secret"));
            _settings.LoadSettings(wizard.WebDriveSettings);
        }
        _clientState.UpdateClientState(false);
    }

    /// <summary>A background synchronisation pass (its thread's work) in a cloud process; returns the folders in the order refreshed.</summary>
    private List<Guid> Synchronize()
    {
        var refreshed = new List<Guid>();
        var synchronizator = new WebDriveAutoSynchronizator();
        synchronizator.SynchronizationFinishedForFolder = (downloaded, deleted, folder) => refreshed.Add(folder);
        MethodInfo synchronize = typeof(WebDriveAutoSynchronizator).GetMethod("Synchronize", BindingFlags.Instance | BindingFlags.NonPublic);
        new WebDriveProcess().Start(p => synchronize.Invoke(synchronizator, new[] { p }), new WebDriveThreadParamBase(), false, false);
        return refreshed;
    }

    // The wizard's sign-in switches the cloud on with the account's subscription and folders (the
    // client goes online when it refreshes them); the background synchronisation refreshes transcription folders
    // first, drops processor folders, and (Premium) takes the author folders and the archive; the
    // server's dictation arrives in its local folder. Without the server the client is offline.
    [Fact]
    public void WizardSignsInAndTheSynchronisationRefreshesTheFoldersInPriorityOrder()
    {
        ApplicationInfo.I.Level = ApplicationLevel.Premium;
        SignInWithTheWizard();

        Assert.True(_settings.IsWebDriveEnabled);
        Assert.Equal(_subscription, _settings.Settings.APPSETTINGS.GetSettingValue("WebDrive_SubscriptionId", -1));
        Assert.Equal(6, _settings.Settings.LIVEFOLDERS.Rows.Count);
        Assert.Equal(AggregatedClientState.Offline, _clientState.ClientState);

        Assert.Equal(new[] { _shared, _newTranscription, _reports, _dictations, _archive }, Synchronize().ToArray());
        Assert.True(File.Exists(Local(_dictations, "memo.dss.xml")));

        // Pro: the author folders and the archive stay out of the background synchronisation.
        ApplicationInfo.I.Level = ApplicationLevel.Pro;
        Assert.Equal(new[] { _shared, _newTranscription, _reports }, Synchronize().ToArray());

        // The server gone, the synchronisation finds no folders and the client is offline.
        _server.Dispose();
        Assert.Empty(Synchronize());
        _clientState.UpdateClientState(false);
        Assert.Equal(AggregatedClientState.Offline, _clientState.ClientState);
    }

    // A refresh the server refuses (a suspended subscription) and one the user cancels stop the
    // background synchronisation at their folder; the next pass resumes there. The archive counts
    // as refreshed once its refresh completed.
    [Fact]
    public void FailedAndInterruptedRefreshesAreResumedAtTheirFolder()
    {
        ApplicationInfo.I.Level = ApplicationLevel.Premium;
        SignInWithTheWizard();
        var refreshed = new List<Guid>();
        var synchronizator = new WebDriveAutoSynchronizator();
        MethodInfo synchronize = typeof(WebDriveAutoSynchronizator).GetMethod("Synchronize", BindingFlags.Instance | BindingFlags.NonPublic);
        Action<Action<FrmProgressWindow>> pass = afterFolder =>
        {
            var progress = new FrmProgressWindow();
            progress.Show();
            refreshed.Clear();
            synchronizator.SynchronizationFinishedForFolder = (downloaded, deleted, folder) => { refreshed.Add(folder); afterFolder(progress); };
            synchronize.Invoke(synchronizator, new object[] { new WebDriveThreadParamBase { ProgressForm = progress } });
            progress.Dispose();
        };
        Action<FrmProgressWindow> cancel = progress => progress.Controls.OfType<Panel>().Single().Controls.OfType<Button>().Single().PerformClick();

        _server.GetAccount("anna@example.com").IsSuspended = true;
        pass(progress => { });
        Assert.Equal(new[] { _shared }, refreshed);
        Assert.True(synchronizator.IsInterrupted);
        Assert.False(_settings.FirstArchiveFolderRefreshCompleted);

        // Resumed at the shared folder; Cancel pressed while it is refreshed.
        _server.GetAccount("anna@example.com").IsSuspended = false;
        pass(cancel);
        Assert.Equal(new[] { _shared, _newTranscription }, refreshed);
        Assert.False(_settings.FirstArchiveFolderRefreshCompleted);

        pass(progress => { });
        Assert.Equal(new[] { _newTranscription, _reports, _dictations, _archive }, refreshed);
        Assert.True(_settings.FirstArchiveFolderRefreshCompleted);

        // Two passes and three minutes later a later archive refresh is cancelled; the user then
        // turns the archive's refresh off: the pass after the one that skips it takes all folders.
        _settings.Settings.APPSETTINGS.SetSettingValue("WebDrive_IsAutoRefreshArchiveFolderEnabled", true);
        typeof(WebDriveAutoSynchronizator).GetField("_archiveFolderRefreshCount", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(synchronizator, 2);
        typeof(WebDriveAutoSynchronizator).GetField("_archiveFolderLastRefreshDateTimeUtc", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(synchronizator, DateTime.UtcNow.AddMinutes(-3));
        pass(progress => { if (refreshed.Last() == _dictations) cancel(progress); });
        Assert.Equal(new[] { _shared, _newTranscription, _reports, _dictations, _archive }, refreshed);
        _settings.Settings.APPSETTINGS.SetSettingValue("WebDrive_IsAutoRefreshArchiveFolderEnabled", false);
        pass(progress => { });
        Assert.Empty(refreshed);
        pass(progress => { });
        Assert.Equal(new[] { _shared, _newTranscription, _reports, _dictations }, refreshed);
    }

    // A dictation another device deletes on the server is removed here by the next refresh.
    [Fact]
    public void DictationDeletedOnTheServerIsRemovedHereOnRefresh()
    {
        ApplicationInfo.I.Level = ApplicationLevel.Premium;
        SignInWithTheWizard();
        Synchronize();
        Assert.True(File.Exists(Local(_dictations, "memo.dss.xml")));

        var otherDevice = new WebDriveServiceClient(_server.Address, new UserAccount(_subscription, "anna@example.com", Zentevik.GALNENIA.SpeechExec.Common.Utility.Encryption.I.EncryptString("secret"), SpExec.WebDrive.Client.WebDriveServer.UserRole.Author).ToBase64());
        otherDevice.Delete(_dictations, "", "memo.dss");
        otherDevice.Delete(_dictations, "", "memo.dss.xml");
        Synchronize();
        Assert.False(File.Exists(Local(_dictations, "memo.dss.xml")));
    }

    // A dictation changed here goes into the upload queue, which uploads it to the server while
    // online; sending it to the transcription service sets the state on the server's copy, and a
    // recall sets it back to pending there too.
    [Fact]
    public void UploadQueueAndSendToTranscriptionServiceReachTheServer()
    {
        ApplicationInfo.I.Level = ApplicationLevel.Premium;
        SignInWithTheWizard();
        Synchronize();
        string memo = Local(_dictations, "memo.dss");
        IDictationProperty dictation = DictContWrapper.getDictationPropertyObject(memo);
        dictation.Worktype = "Letter";
        dictation.SaveDictationProperties();

        Assert.True(new CommonDictationUploadVM(new OfflineSRSyncView(), GetWebDriveFileTypes.Dictation).AddDictationToUploadQueue(memo));
        for (int i = 0; i < 100 && (WebDriveQueueUploader.I.IsRunningAndHasItems || _repo.GetUploadQueueContent(_subscription, "anna@example.com", null).Any()); i++) Thread.Sleep(100);
        Assert.Equal(File.ReadAllBytes(memo + ".xml"), _server.GetFile(_dictations, "", "memo.dss.xml").Content);
        Assert.Empty(_repo.GetUploadQueueContent(_subscription, "anna@example.com", null));
        Assert.Empty(WebDriveQueueUploader.I.QueuedItems);

        var threadParam = new ChangeDictationStateThreadParam { NewState = enDictationState.STATE_REQTS };
        Assert.True(new ChangeDictationStateVM(new ChangeDictationStateView(threadParam)).SetDictationState(memo, false));
        Assert.Equal(enDictationState.STATE_REQTS, DictContWrapper.getDictationPropertyObject(memo, false).State);
        Assert.Equal(File.ReadAllBytes(memo + ".xml"), _server.GetFile(_dictations, "", "memo.dss.xml").Content);
        Assert.Equal("", _server.GetFile(_dictations, "", "memo.dss.xml").CheckedOutBy);

        // Recalled (the selected dictation in the list): pending again, on the server too.
        TestEnvironment.LoadSettings();
        FolderDSManager.initialize();
        var grid = new FileListGrid();
        typeof(GridControllerBase).GetField("m_griMain", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(FileListController.Instance, grid);
        var node = new PhysFolderNode("d", Path.GetDirectoryName(memo), Zentevik.GALNENIA.SpeechExec.Common.IDs.FolderType.GENERIC_FOLDER, null);
        node.refreshInfo();
        grid.setDS(node.DictationList);
        grid.Selected.Rows.All = grid.Rows.Cast<object>().ToArray();
        DictUnarchiveHelper.TakeOverDictation(true);
        for (int i = 0; i < 100 && (WebDriveQueueUploader.I.IsRunningAndHasItems || _repo.GetUploadQueueContent(_subscription, "anna@example.com", null).Any()); i++) Thread.Sleep(100);
        Assert.Equal(enDictationState.Pending, DictContWrapper.getDictationPropertyObject(memo, false).State);
        Assert.Equal(File.ReadAllBytes(memo + ".xml"), _server.GetFile(_dictations, "", "memo.dss.xml").Content);

        // Deleted with synchronisation: gone here and on the server.
        Assert.Single(DeleteHelper.deleteDictations(new[] { memo }, false, true, enWebDriveSynchronizationMode.Automatic));
        Assert.False(File.Exists(memo) || File.Exists(memo + ".xml"));
        Assert.Null(_server.GetFile(_dictations, "", "memo.dss.xml"));
    }

    // The create-account wizard has the broker make the account; it can sign in at once; an
    // address that has an account already is refused. The configuration wizard signs in an
    // account of a suspended subscription with its folders, telling it is suspended.
    [Fact]
    public void CreateAccountMakesAnAccountAtTheBroker()
    {
        var createAccount = new CreateAccountVM(AzureController.BrokerServerAddress, null, new Dictionary<string, string> { { "country", "DE" } });

        Assert.True(createAccount.CreateAccount("ben@example.com", "pw"));
        Assert.Equal(_server.GetAccount("ben@example.com").SubscriptionId, createAccount.CreatedAccount.AccountID);
        _connection.SetAccount("ben@example.com", new UserAccount(-1, "ben@example.com", Zentevik.GALNENIA.SpeechExec.Common.Utility.Encryption.I.EncryptString("pw"), SpExec.WebDrive.Client.WebDriveServer.UserRole.Author).ToBase64());
        _connection.Connect();
        Assert.Equal(createAccount.CreatedAccount.AccountID, _connection.SubscriptionId);
        var closer = new System.Windows.Forms.Timer { Interval = 50 };
        closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList().ForEach(f => f.Close());
        closer.Start();
        Assert.False(createAccount.CreateAccount("ben@example.com", "other"));
        closer.Dispose();

        _server.GetAccount("ben@example.com").IsSuspended = true;
        _connection.Disconnect();
        using (var wizard = new ConfigurationWizardVM(SpExec.WebDrive.Client.WebDriveServer.UserRole.Author, null, null, Dispatcher.CurrentDispatcher))
        {
            Assert.True(wizard.SignIn("ben@example.com", "pw"));
            Assert.True(wizard.IsAccountSuspended);
            Assert.Equal(1, wizard.WebDriveSettings.LIVEFOLDERS.Rows.Count);
        }
    }

    // A dictation the synchronisation brings into a transcription folder is queued
    // for recognition (author, recogniser on, automatic queueing on) once, by its audio file, and
    // the server gets the queued dictation's properties back; one in an author folder is not queued.
    // The queue recognises it and uploads it with its recognised document and state; without
    // the server it is rejected as not uploaded.
    [Fact]
    public void SynchronisedDictationOfATranscriptionFolderIsRecognisedAndUploaded()
    {
        Directory.CreateDirectory(Path.Combine(_dir, "profiles", "Ann"));
        File.WriteAllLines(Path.Combine(_dir, "profiles", "Ann", "vocabulary.txt"), new[] { "the", "patient", "was", "seen", "today" });
        string oldProfilesRoot = SpeechRecognitionEngine.RecognitionEngine.Instance.ProfilesRoot;
        SpeechRecognitionEngine.RecognitionEngine.Instance.ProfilesRoot = Path.Combine(_dir, "profiles");
        TestEnvironment.LoadSettings();
        UserSettController.I.setBoolItemValue(Zentevik.GALNENIA.SpeechExec.Common.Constants.SettingIDs.SR_UseDragonRecognition, true);
        UserSettController.I.setBoolItemValue(Zentevik.GALNENIA.SpeechExec.Common.Constants.SettingIDs.SR_Dragon_SpeechLiveAutoQueueDictations, true);
        FormManager.initialize(new Form());
        var main = (WorklistMainClass)Activator.CreateInstance(typeof(WorklistMainClass), true);
        typeof(WorklistMainClass).GetField("m_MainForm", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, new Form());
        typeof(WorklistMainClass).GetProperty("I", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, main);
        LicenseChecker.Initialize(SpeechExecLicenseType.SpeechLive, null);
        string letter = Path.Combine(_dir, "letter.wav");
        File.WriteAllText(letter, "the patiant was seen todai");
        DictContWrapper.DictFileMan.CreateXMLFile(letter + ".xml");
        IDictationProperty ready = DictContWrapper.getDictationPropertyObject(letter);
        ready.State = enDictationState.Ready;
        ready.SaveDictationProperties();
        foreach (Guid folder in new[] { _newTranscription, _dictations })
        {
            _server.PutFile(folder, "", "letter.wav", File.ReadAllBytes(letter));
            _server.PutFile(folder, "", "letter.wav.xml", File.ReadAllBytes(letter + ".xml"));
        }
        // An older recording of it is here already: the synchronisation fetches audio and information file.
        Directory.CreateDirectory(Path.GetDirectoryName(Local(_newTranscription, "letter.wav")));
        File.WriteAllText(Local(_newTranscription, "letter.wav"), "the patient");
        try
        {
            ApplicationInfo.I.Level = ApplicationLevel.Premium;
            SignInWithTheWizard();
            SRController.I.InitializeOfflineQueue();
            var downloaded = new Dictionary<Guid, string[]>();
            var synchronizator = new WebDriveAutoSynchronizator();
            synchronizator.SynchronizationFinishedForFolder = (files, deleted, folder) => downloaded[folder] = files;
            typeof(WebDriveAutoSynchronizator).GetMethod("Synchronize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(synchronizator, new object[] { new WebDriveThreadParamBase { ProgressForm = new FrmProgressWindow() } });

            // As the main window hands each synchronised folder on (SendSynchronizedSpeechLiveDictationsToSRQueue).
            foreach (Guid folder in new[] { _newTranscription, _dictations })
            {
                new SRQueueDictationValidator().SendDownloadedDictationsToSRQueue(downloaded[folder], folder);
            }

            var queued = SRController.I.QueueManager.Queue.Single();
            Assert.Equal(Local(_newTranscription, "letter.wav"), queued.DictationPath);
            Assert.True(string.IsNullOrEmpty(DictContWrapper.getDictationPropertyObject(queued.DictationPath, false).SELiveLastDictationErrorText));
            Assert.Equal(File.ReadAllBytes(Local(_newTranscription, "letter.wav.xml")), _server.GetFile(_newTranscription, "", "letter.wav.xml").Content);

            // Recognised by the queue with the cloud view registered (as starting the cloud does),
            // it goes back to the server after the wait, with its recognised document and state.
            ObjectFactory.RegisterInstance<IWebDriveViewBase>(new OfflineSRSyncView());
            foreach (string name in new[] { "QueueContentChanged", "QueueStateChange" })
            {
                // Their handlers refresh the main window, which cannot load under Mono.
                typeof(QueueManager).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(SRController.I.QueueManager, null);
            }
            SRController.I.QueueManager.Start();
            for (int i = 0; i < 400 && SRController.I.QueueManager.IsQueueRunning; i++) { Application.DoEvents(); Thread.Sleep(50); }
            Assert.Equal(OfflineRecognitionState.Finished, queued.RecognitionState);
            IDictationProperty recognised = DictContWrapper.getDictationPropertyObject(queued.DictationPath, false);
            Assert.Equal("letter.wav.txt", recognised.MainDocumentFileName);
            Assert.Equal(enDictationState.FOR_TRANSCRIPTION, recognised.State);
            Assert.Equal(File.ReadAllBytes(Local(_newTranscription, "letter.wav.xml")), _server.GetFile(_newTranscription, "", "letter.wav.xml").Content);
            Assert.Equal(File.ReadAllBytes(Local(_newTranscription, "letter.wav.txt")), _server.GetFile(_newTranscription, "", "letter.wav.txt").Content);

            // The server gone, the recognised dictation is rejected as not uploaded.
            _server.Dispose();
            Assert.Null(SRController.I.QueueManager.Add(queued.DictationPath));
            SRController.I.QueueManager.Start();
            for (int i = 0; i < 400 && SRController.I.QueueManager.IsQueueRunning; i++) { Application.DoEvents(); Thread.Sleep(50); }
            Assert.Equal(Zentevik.GALNENIA.SpeechExec.Recognition.Resources.RecognitionErrorStrings.OFFLINE_RECOGNITION_REJECT_REASON_WEBDRIVE_UPLOAD_FAILED, SRController.I.QueueManager.Queue.Single(r => r.RecognitionState == OfflineRecognitionState.Rejected).ErrorMessage);
        }
        finally
        {
            ObjectFactory.UnregisterInstance(typeof(IWebDriveViewBase));
            SRController.deinitialize();
            LicenseChecker.Initialize(SpeechExecLicenseType.None, null);
            SpeechRecognitionEngine.RecognitionEngine.Instance.ProfilesRoot = oldProfilesRoot;
        }
    }
}
