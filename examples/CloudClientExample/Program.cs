/*
 * Signs an account in through the settings controller, prints its folders of every type, writes a
 * dictation with its XML file into the generic folder, queues and uploads it, then refreshes the
 * folders chosen for background synchronization. Everything is wired through ObjectFactory, so the
 * path provider, the folder utility and the initialized repository are registered before any
 * controller or view model is fetched.
 */
using System;
using System.IO;
using System.Linq;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.Client.ViewModels;
using SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations;
using SpExec.WebDrive.LocalCache.Helpers;
using SpExec.WebDrive.LocalCache.Interfaces;
using SpExec.WebDrive.LocalCache.Repositories;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;

/// <summary>
/// CloudClientExample.exe &lt;account&gt; &lt;password&gt; &lt;work folder&gt;: signs the account in
/// at the broker address setting, lists its folders, uploads a dictation made in its first
/// folder through the upload queue and refreshes the folders.
/// </summary>
internal class Program
{
    /// <summary>
    /// Console host for the view models: errors are printed, there is no background synchronization
    /// to interrupt, it never aborts, and the XML search recurses into subfolders.
    /// </summary>
    private class ConsoleView : IRefreshFolderView
    {
        public string DictationFileSpec { get; private set; }
        public void SetDictationFileSpec(string spec) => DictationFileSpec = spec;
        public void HandleException(Exception ex) => Console.WriteLine("error: " + ex.Message);
        public void InterruptBackgroundSynchronizationAndWaitForExitIfRunning() { }
        public string[] GetXmlFilesInFolder(string path) => Directory.GetFiles(path, "*.xml", SearchOption.AllDirectories);
        public bool IsAborting => false;
    }

    private static void Main(string[] args)
    {
        Console.WriteLine("broker address: " + AzureController.BrokerServerAddress);
        // Both the cache and the local folders live under the work folder given as the third
        // argument.
        ObjectFactory.RegisterInstance(new LocalCacheFolderPathProvider(Path.Combine(args[2], "cache")));
        ObjectFactory.RegisterInstance(new WebDriveUtility(Path.Combine(args[2], "Folders")));
        var repository = new LocalCacheRepository();
        repository.Initialize();
        ObjectFactory.RegisterInstance<ILocalCacheRepository>(repository);

        var settings = ObjectFactory.GetInstance<WebDriveSettingsController>();
        // The password is handed over encrypted; the account name is also the one the upload queue
        // is queried with below.
        settings.UpdateSettingsSilently(0, args[0], Encryption.I.EncryptString(args[1]));
        foreach (WebDriveFolderTypes type in Enum.GetValues(typeof(WebDriveFolderTypes)))
        {
            foreach (var folder in settings.GetSELiveFoldersForType(type))
                Console.WriteLine("{0,-10} {1,-15} {2}", type, folder.Key, folder.Value);
        }

        var view = new ConsoleView();
        string local = settings.GetSELiveFolderPath(WebDriveFolderTypes.Generic);
        Directory.CreateDirectory(local);
        string dictation = Path.Combine(local, "example.dss");
        // The dictation and its properties file sit side by side, as example.dss and
        // example.dss.xml.
        File.WriteAllText(dictation, "a recorded dictation");
        File.WriteAllText(dictation + ".xml", "<properties author=\"Example\"/>");
        var upload = new CommonDictationUploadVM(view, GetWebDriveFileTypes.Both);
        upload.AddDictationToUploadQueue(dictation);
        // Counted with the same subscription and account before and after the upload, so the two
        // numbers show what the upload did to the queue.
        Console.WriteLine("queued: " + repository.GetUploadQueueContent(ObjectFactory.GetInstance<ConnectionManager>().SubscriptionId, args[0], null).Length);
        upload.UploadChangedDictation(dictation, true);
        Console.WriteLine("queued after upload: " + repository.GetUploadQueueContent(ObjectFactory.GetInstance<ConnectionManager>().SubscriptionId, args[0], null).Length);

        var refresh = new RefreshFolderVM(view);
        foreach (var folder in refresh.GetFoldersForBackgroundSynchronization())
        {
            // Result blocks until the refresh task ends, so the folders are refreshed one at a
            // time.
            var result = refresh.RefreshFolder(folder, folder.GetFriendlyName(), 90).Result;
            Console.WriteLine("refreshed {0}: {1} downloaded, {2} deleted; on the server: {3}", folder.GetFriendlyName(), result.DownloadedFiles.Length, result.DeletedFiles.Length,
                string.Join(", ", ObjectFactory.GetInstance<ConnectionManager>().Client.GetFiles(folder.FolderId).Select(f => f.Name)));
        }
        repository.Dispose();
    }
}
