/*
 * Exercises the client's dictation operations end to end. Each test puts files on an in-process
 * WebDriveServer or writes them into the folder's local path, runs a view model with the test
 * View, and checks the server, the disk and the local cache repository. The constructor creates
 * two accounts and one folder, points the broker address at the server, registers the cache path,
 * the folder utility and the repository in ObjectFactory, and signs the author in. SignIn replaces
 * the registered ConnectionManager, which is how a test switches user between steps. The
 * ObjectFactory collection keeps xUnit from running this class in parallel with the other classes
 * that share those registrations.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.Helpers;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.Client.ViewModels;
using SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations;
using SpExec.WebDrive.Client.ViewModels.SingleDictationOperations;
using SpExec.WebDrive.Client.WebDriveServer;
using SpExec.WebDrive.LocalCache.Helpers;
using SpExec.WebDrive.LocalCache.Interfaces;
using SpExec.WebDrive.LocalCache.Model;
using SpExec.WebDrive.LocalCache.Repositories;
using Xunit;
using Server = global::WebDriveServer.WebDriveServer;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace SpExec.WebDrive.Client.Tests
{
    /// <summary>
    /// The client's cloud operations against the server stand-in on this machine, reached
    /// through the broker address setting, with the local cache in a temporary folder.
    /// </summary>
    [Collection("ObjectFactory")]
    public class CloudOperationsTests : IDisposable
    {
        /// <summary>
        /// Both the cache and the local copies of the web folders live under this folder, so
        /// Dispose removes them together.
        /// </summary>
        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "cloud" + Guid.NewGuid().ToString("N"));
        private readonly Server _Server;
        private readonly LocalCacheRepository _Repo;
        private readonly int _Subscription;
        private readonly Guid _Folder;
        private readonly string _Local;
        /// <summary>
        /// One view shared by the operations of a test; its members record what the view models
        /// reported or requested.
        /// </summary>
        private readonly View _View = new View();

        /// <summary>The Worklist side: deletes, attaches and sets states by writing the files.</summary>
        private class View : IRefreshFolderView, IDeleteDictationView, IAttachDetachDocumentView, IChangeDictationStateView, IEditDictationPropertiesView, IRecordOrTranscribeDictationView
        {
            /// <summary>
            /// HandleException stores the exception here, so tests check this field instead of
            /// seeing the exception thrown.
            /// </summary>
            public Exception Error;
            public bool ReadOnly;
            public string DictationFileSpec { get; private set; }
            public string[] OpenedDictations { get; set; }
            public bool SimplePlayerRequested { get; set; }
            public bool IsCheckOutStopped { get; set; }
            public void SetDictationFileSpec(string spec) => DictationFileSpec = spec;
            public void HandleException(Exception ex) => Error = ex;
            public void InterruptBackgroundSynchronizationAndWaitForExitIfRunning() { }
            public string[] GetXmlFilesInFolder(string path) => Directory.GetFiles(path, "*.xml", SearchOption.AllDirectories);
            public bool IsAborting => false;
            /// <summary>
            /// Reporting every dictation as not queued lets deletes proceed without a Worklist
            /// queue.
            /// </summary>
            public DequeueForDeleteResult DequeueDictation(string path) => DequeueForDeleteResult.DictNotInQueue;
            /// <summary>
            /// Deletes every file whose name starts with the dictation's name, so the audio, its
            /// .xml properties and any .rtf document go together.
            /// </summary>
            public void DeleteDictation(string path) { foreach (var f in Directory.GetFiles(Path.GetDirectoryName(path), Path.GetFileName(path) + "*")) File.Delete(f); }
            /// <summary>
            /// Attach, detach and state change only write or remove side files on disk; the view
            /// models must upload those changes themselves.
            /// </summary>
            public bool AttachDocument(string path) { File.WriteAllText(path + ".rtf", "letter"); return true; }
            public void DetachDocument(string path) => File.Delete(path + ".rtf");
            public void SetDictationState(string path) => File.WriteAllText(path + ".xml", "<state>finished</state>");
            public void SetDictationPropertiesReadOnly() => ReadOnly = true;
        }

        public CloudOperationsTests()
        {
            // Port 0 is bound, its assigned number read and the listener stopped before the server
            // is started on that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _Server = new Server("http://localhost:" + port + "/");
            // Both accounts exist before Start; only the author's subscription id is kept, and the
            // single folder is created in it.
            _Subscription = _Server.AddAccount("author@example.com", "secret", "Practice");
            _Server.AddAccount("typist@example.com", "typing", "Practice");
            _Folder = _Server.AddFolder(_Subscription, "Dictations", 1, 1, true);
            _Server.Start();
            AzureController.BrokerServerAddress = _Server.Address;

            ObjectFactory.RegisterInstance(new LocalCacheFolderPathProvider(Path.Combine(_Dir, "cache")));
            ObjectFactory.RegisterInstance(new WebDriveUtility(Path.Combine(_Dir, "Folders")));
            _Repo = new LocalCacheRepository();
            _Repo.Initialize();
            ObjectFactory.RegisterInstance<ILocalCacheRepository>(_Repo);
            // Signing in here makes the author's connection the starting point of every test.
            SignIn("author@example.com", "secret");
            // Local copies of the folder's files are expected under this path, which
            // WebDriveUtility derives from the subscription and the folder id.
            _Local = ObjectFactory.GetInstance<WebDriveUtility>().GetLocalPathForWebfolderId(_Subscription, _Folder);
        }

        public void Dispose()
        {
            ObjectFactory.UnregisterInstance(typeof(ILocalCacheRepository));
            ObjectFactory.UnregisterInstance(typeof(ConnectionManager));
            _Repo.Dispose();
            _Server.Dispose();
            Directory.Delete(_Dir, true);
        }

        /// <summary>
        /// Each call replaces the registered connection; a wrong password is not rejected at this
        /// point but only once an operation logs in.
        /// </summary>
        private static void SignIn(string account, string password)
        {
            var connection = new ConnectionManager();
            connection.SetAccount(account, Credentials(account, password));
            ObjectFactory.RegisterInstance(connection);
        }

        /// <summary>
        /// Packs the credentials the way UserAccount.ToBase64 does, with -1 as account id and the
        /// Author role for either user.
        /// </summary>
        private static string Credentials(string account, string password) => new UserAccount(-1, account, Encryption.I.EncryptString(password), UserRole.Author).ToBase64();

        /// <summary>
        /// Files go to the folder's top level, the empty string being the subfolder path.
        /// </summary>
        private void OnServer(string name, string content) => _Server.PutFile(_Folder, "", name, Encoding.UTF8.GetBytes(content));

        private string ServerText(string name)
        {
            var file = _Server.GetFile(_Folder, "", name);
            // Null when the server has no such file, which the tests use to check deletions.
            return file == null ? null : Encoding.UTF8.GetString(file.Content);
        }

        private string Local(string name) => Path.Combine(_Local, name);

        private void Here(string name, string content)
        {
            // The local folder may not exist yet if nothing has been downloaded.
            Directory.CreateDirectory(_Local);
            File.WriteAllText(Local(name), content);
        }

        [Fact]
        public void ConnectAndRefresh_FetchesNewDictationsAndDropsThoseGoneFromTheServer()
        {
            // With a wrong password the login for a dictation inside the web folder fails, the
            // view receives the error and the connection goes offline.
            SignIn("author@example.com", "wrong");
            var upload = new CommonDictationUploadVM(_View, GetWebDriveFileTypes.Dictation);
            Assert.False(upload.TryLoginToWebDriveIfNeeded(new[] { Local("a.dss") }, ErrorHandlingType.ShowAllMessagesAndKeepInWorkList));
            Assert.NotNull(_View.Error);
            Assert.True(ObjectFactory.GetInstance<ConnectionManager>().IsOffline);
            // A dictation outside every web folder needs no login, so the same view model returns
            // true while offline.
            Assert.True(upload.TryLoginToWebDriveIfNeeded(new[] { Path.Combine(_Dir, "local.dss") }));

            SignIn("author@example.com", "secret");
            OnServer("memo.dss", "audio");
            OnServer("memo.dss.xml", "<props/>");
            var refresh = new RefreshFolderVM(_View);
            // Listing the folders for background sync logs in with the correct password and leaves
            // the connection online.
            WebDriveFolder folder = refresh.GetFoldersForBackgroundSynchronization().Single();
            Assert.False(ObjectFactory.GetInstance<ConnectionManager>().IsOffline);
            // SetAccount with the same account keeps the connection online, while switching to
            // another account marks it offline.
            ObjectFactory.GetInstance<ConnectionManager>().SetAccount("author@example.com", Credentials("author@example.com", "secret"));
            Assert.False(ObjectFactory.GetInstance<ConnectionManager>().IsOffline);
            ObjectFactory.GetInstance<ConnectionManager>().SetAccount("typist@example.com", Credentials("typist@example.com", "typing"));
            Assert.True(ObjectFactory.GetInstance<ConnectionManager>().IsOffline);
            SignIn("author@example.com", "secret");

            // The refresh downloads only the properties file: the audio stays on the server and
            // one cache item is recorded.
            RefreshFolderResult result = refresh.RefreshFolder(folder, folder.GetFriendlyName(), 90).Result;
            Assert.Equal(new[] { Local("memo.dss.xml") }, result.DownloadedFiles);
            Assert.False(File.Exists(Local("memo.dss")));
            Assert.Single(_Repo.GetCacheItemsForFolder(_Subscription, _Folder));

            // Playback fetches the audio on demand.
            Assert.True(new PlaybackDictationVM(_View).Playback(Local("memo.dss.xml")));
            Assert.Equal("audio", File.ReadAllText(Local("memo.dss")));

            // A changed properties file on the server is downloaded again by the next refresh and
            // overwrites the local copy.
            OnServer("memo.dss.xml", "<props changed/>");
            Assert.Equal(new[] { Local("memo.dss.xml") }, refresh.RefreshFolder(folder, "", 90).Result.DownloadedFiles);
            Assert.Equal("<props changed/>", File.ReadAllText(Local("memo.dss.xml")));

            // A second client with other credentials deletes both files; the refresh then removes
            // the two local files, including the audio fetched by playback, and their cache
            // entries.
            var otherDevice = new WebDriveServiceClient(_Server.Address, Credentials("typist@example.com", "typing"));
            otherDevice.Delete(_Folder, "", "memo.dss");
            otherDevice.Delete(_Folder, "", "memo.dss.xml");
            result = refresh.RefreshFolder(folder, "", 90).Result;
            Assert.Equal(2, result.DeletedFiles.Length);
            Assert.Empty(Directory.GetFiles(_Local));
            Assert.Empty(_Repo.GetCacheItemsForFolder(_Subscription, _Folder));
        }

        [Fact]
        public void UploadQueue_AddsLocalChangesUploadsThemAndDeletes()
        {
            // Locally recorded files are only queued at first: the queue holds one entry and
            // nothing reaches the server until UploadChangedDictation runs.
            Here("new.dss", "recorded");
            Here("new.dss.xml", "<props/>");
            var upload = new CommonDictationUploadVM(_View, GetWebDriveFileTypes.Both);
            var cacheHelper = new LocalCacheHelper();

            Assert.True(upload.AddDictationToUploadQueue(Local("new.dss")));
            Assert.Equal(CacheItemStateInUploadQueue.NewOrUpdateWaitingForUpload, cacheHelper.GetCacheItemStateInUploadQueue(Local("new.dss"), _View));
            Assert.Single(_Repo.GetUploadQueueContent(_Subscription, "author@example.com", null));
            Assert.Null(ServerText("new.dss"));

            // The upload sends both the audio and its properties and takes the dictation out of
            // the queue.
            Assert.True(upload.UploadChangedDictation(Local("new.dss"), true));
            Assert.Equal("recorded", ServerText("new.dss"));
            Assert.Equal("<props/>", ServerText("new.dss.xml"));
            Assert.Equal(CacheItemStateInUploadQueue.NotInQueue, cacheHelper.GetCacheItemStateInUploadQueue(Local("new.dss"), _View));

            // A later change to the properties alone is queued and uploaded the same way; the call
            // with false still sends the new properties and empties the queue.
            Here("new.dss.xml", "<props author=\"X\"/>");
            Assert.True(upload.AddDictationToUploadQueue(Local("new.dss")));
            Assert.True(upload.UploadChangedDictation(Local("new.dss"), false));
            Assert.Equal("<props author=\"X\"/>", ServerText("new.dss.xml"));
            Assert.Empty(_Repo.GetUploadQueueContent(_Subscription, "author@example.com", null));

            // A dictation deleted while still queued leaves both the queue and the disk without
            // ever reaching the server.
            Here("queued.dss", "never uploaded");
            Assert.True(upload.AddDictationToUploadQueue(Local("queued.dss")));
            Assert.True(new DeleteDictationVM(_View).Delete(Local("queued.dss")));
            Assert.Empty(_Repo.GetUploadQueueContent(_Subscription, "author@example.com", null));
            Assert.False(File.Exists(Local("queued.dss")));

            // Deleting an uploaded dictation removes both server files, the local files and their
            // cache items.
            Assert.True(new DeleteDictationVM(_View).Delete(Local("new.dss")));
            Assert.Null(ServerText("new.dss"));
            Assert.Null(ServerText("new.dss.xml"));
            Assert.Empty(Directory.GetFiles(_Local));
            Assert.Empty(_Repo.GetCacheItemsForFolder(_Subscription, _Folder));
        }

        [Fact]
        public void RecordOrTranscribe_ChecksOutAgainstOtherUsersAndUploadsTheFinishedDictation()
        {
            OnServer("letter.dss", "audio");
            OnServer("letter.dss.xml", "<props/>");
            var author = new RecordOrTranscribeDictationVM(_View);
            // Checking out marks the file on the server as held by the signed-in account.
            Assert.True(author.CheckOut(Local("letter.dss")));
            Assert.Equal("author@example.com", _Server.GetFile(_Folder, "", "letter.dss").CheckedOutBy);

            SignIn("typist@example.com", "typing");
            var typistView = new View();
            // Another account's check-out fails while the author holds the file, and the view is
            // told the check-out stopped.
            Assert.False(new RecordOrTranscribeDictationVM(typistView).CheckOut(Local("letter.dss")));
            Assert.True(typistView.IsCheckOutStopped);

            // The author view model created before the switch keeps working with the connection
            // registered again here.
            SignIn("author@example.com", "secret");
            Here("letter.dss", "audio recorded longer");
            // Finishing uploads the longer local recording and releases the check-out, which the
            // server then shows as an empty string.
            Assert.True(author.FinishOrSuspend(Local("letter.dss")));
            Assert.Equal("audio recorded longer", ServerText("letter.dss"));
            Assert.Equal("", _Server.GetFile(_Folder, "", "letter.dss").CheckedOutBy);

            Assert.True(author.CheckOut(Local("letter.dss")));
            // Cancel releases the check-out as well.
            Assert.True(author.Cancel(Local("letter.dss")));
            Assert.Equal("", _Server.GetFile(_Folder, "", "letter.dss").CheckedOutBy);
            Assert.True(author.CheckOut(Local("letter.dss")));
            // The files are renamed on disk first; FinishOrSuspendWithNewName then gets both
            // names, removes the old one from the server, uploads under the new one and passes the
            // new file spec to the view.
            File.Move(Local("letter.dss"), Local("letter.ds2"));
            File.Move(Local("letter.dss.xml"), Local("letter.ds2.xml"));
            Assert.True(author.FinishOrSuspendWithNewName(Local("letter.dss"), Local("letter.ds2")));
            Assert.Equal(Local("letter.ds2"), _View.DictationFileSpec);
            Assert.Null(ServerText("letter.dss"));
            Assert.Equal("audio recorded longer", ServerText("letter.ds2"));

            // Deleting through the same view model removes the dictation from the server and
            // empties the cache for the folder.
            Assert.True(author.Delete(Local("letter.ds2")));
            Assert.Null(ServerText("letter.ds2"));
            Assert.Empty(_Repo.GetCacheItemsForFolder(_Subscription, _Folder));
        }

        [Fact]
        public void SingleDictationOperations_RenameAttachDetachStateAndProperties()
        {
            OnServer("a.dss", "audio");
            OnServer("a.dss.xml", "<props/>");
            // Playback brings a.dss into the local folder before the rename.
            Assert.True(new PlaybackDictationVM(_View).Playback(Local("a.dss")));

            // Renaming moves the audio and its properties both locally and on the server, and the
            // view gets the new file spec.
            Assert.True(new RenameDictationVM(_View).Rename(Local("a.dss"), Local("b.dss"), false));
            Assert.Equal(Local("b.dss"), _View.DictationFileSpec);
            Assert.True(File.Exists(Local("b.dss.xml")) && !File.Exists(Local("a.dss")));
            Assert.Equal("audio", ServerText("b.dss"));
            Assert.Null(ServerText("a.dss"));

            var document = new AttachDetachDocumentVM(_View);
            // The view writes the .rtf document, the view model uploads it next to the dictation,
            // and detach removes it from the server again.
            Assert.True(document.DoAttachDetach(Local("b.dss"), DocumentOperationType.Attach));
            Assert.Equal("letter", ServerText("b.dss.rtf"));
            Assert.True(document.DoAttachDetach(Local("b.dss"), DocumentOperationType.Detach));
            Assert.Null(ServerText("b.dss.rtf"));

            var state = new ChangeDictationStateVM(_View);
            // Already signed in, so the login check passes; SetDictationState has the view write
            // the state into the properties file and then uploads that file.
            Assert.True(state.TryLoginToWebDriveIfNeeded(new[] { Local("b.dss") }, ErrorHandlingType.ReLogInAndContinue));
            Assert.True(state.SetDictationState(Local("b.dss"), false));
            Assert.Equal("<state>finished</state>", ServerText("b.dss.xml"));

            var properties = new EditDictationPropertiesVM(_View);
            // Only b.dss lies in a web folder; the path under the temporary folder is left out,
            // giving a count of one.
            Assert.True(properties.CollectWebDrivenDictationsNotInUploadQueue(new[] { Local("b.dss"), Path.Combine(_Dir, "local.dss") }));
            Assert.Equal(1, properties.NumberOfWebDrivenDictationsNotInUploadQueue);
            // While the typist holds b.dss, CheckOut still returns true but puts the view in
            // read-only mode and opens nothing.
            new WebDriveServiceClient(_Server.Address, Credentials("typist@example.com", "typing")).CheckOut(_Folder, "", "b.dss");
            Assert.True(properties.CheckOut(false));
            Assert.True(_View.ReadOnly);
            Assert.Empty(_View.OpenedDictations);
            new WebDriveServiceClient(_Server.Address, Credentials("typist@example.com", "typing")).CheckIn(_Folder, "", "b.dss");

            // Once the typist checks in, CheckOut opens the dictation; after its properties are
            // edited, CheckIn with Finish uploads them and clears the check-out.
            Assert.True(properties.CheckOut(false));
            Assert.Equal(new[] { Local("b.dss") }, _View.OpenedDictations);
            Here("b.dss.xml", "<props worktype=\"Letter\"/>");
            properties.CheckIn(EditDictationPropertiesCheckInType.Finish);
            Assert.Equal("<props worktype=\"Letter\"/>", ServerText("b.dss.xml"));
            Assert.Equal("", _Server.GetFile(_Folder, "", "b.dss").CheckedOutBy);
        }
    }
}
