using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.Helpers;
using SpExec.WebDrive.LocalCache.Model;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.Client.WebDriveServer;

namespace SpExec.WebDrive.Client.ViewModels
{
    /// <summary>
    /// Brings a cloud folder's local copy up to date with the server.
    /// </summary>
    public class RefreshFolderVM
    {
        private readonly IRefreshFolderView _view;

        public RefreshFolderVM(IRefreshFolderView view)
        {
            _view = view;
        }

        /// <summary>The account's folders that the background synchronisation refreshes; null when the server cannot be reached.</summary>
        public WebDriveFolder[] GetFoldersForBackgroundSynchronization()
        {
            Trace.LogEnter("RefreshFolderVM", "GetFoldersForBackgroundSynchronization");
            try
            {
                return WebDriveDictation.Connect().GetFolders();
            }
            catch (Exception ex)
            {
                // Without the account's folders the client is not connected: offline until it signs in again.
                ObjectFactory.GetInstance<ConnectionManager>().Disconnect();
                _view.HandleException(ex);
                return null;
            }
        }

        /// <summary>
        /// Brings the folder's local copy to the server's state: the information files (and
        /// documents) of dictations new or changed on the server are fetched - audio files only
        /// where they are here already - and the dictations gone from the server are deleted here,
        /// unless they have changes not uploaded yet. The local cache mapping tells what is here.
        /// A refresh that failed or was asked to stop (the view is aborting) is reported as
        /// interrupted, so that it is not taken as done and is resumed at this folder.
        /// </summary>
        public RefreshFolderResultWithOperation RefreshFolder(WebDriveFolder folder, string folderName, int progressPercent)
        {
            Trace.LogEnter("RefreshFolderVM", "RefreshFolder", "{0}, {1}", folderName, progressPercent);
            var downloaded = new List<string>();
            var deleted = new List<string>();
            var operation = RefreshFolderOperation.Interrupted;
            try
            {
                WebDriveServiceClient client = WebDriveDictation.Connect();
                int subscriptionId = ObjectFactory.GetInstance<ConnectionManager>().SubscriptionId;
                string localPath = ObjectFactory.GetInstance<WebDriveUtility>().GetLocalPathForWebfolderId(subscriptionId, folder.FolderId);
                var mapping = new LocalCacheMapping();
                mapping.FillMapping(subscriptionId, folder.FolderId);
                WebDriveFile[] serverFiles = client.GetFiles(folder.FolderId);
                Func<string, string> localFilePath = file => Path.Combine(localPath, file.Replace('\\', Path.DirectorySeparatorChar));

                foreach (WebDriveFile xmlFile in serverFiles.Where(f => f.Name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)).TakeWhile(f => !_view.IsAborting))
                {
                    string localXmlPath = localFilePath(Path.Combine(xmlFile.Hierarchy, xmlFile.Name));
                    CacheItem cached = mapping.GetItem(subscriptionId, folder.FolderId, localXmlPath);
                    if (cached == null || !File.Exists(localXmlPath) || (cached.Operation == null && WebDriveDictation.Hex(cached.Hash) != xmlFile.Hash))
                    {
                        // A dictation fetched counts once, by its information file.
                        if (WebDriveDictation.Of(localXmlPath).Download(client, false, serverFiles).Length > 0)
                        {
                            downloaded.Add(localXmlPath);
                        }
                    }
                }

                if (Directory.Exists(localPath) && !_view.IsAborting)
                {
                    foreach (string xmlFile in _view.GetXmlFilesInFolder(localPath).Select(localFilePath))
                    {
                        CacheItem cached = mapping.GetItem(subscriptionId, folder.FolderId, xmlFile);
                        if (cached != null && cached.Operation == null
                            && !serverFiles.Any(f => String.Equals(f.Name, cached.FileName, StringComparison.OrdinalIgnoreCase) && String.Equals(f.Hierarchy, cached.Hierarchy ?? "", StringComparison.OrdinalIgnoreCase)))
                        {
                            WebDriveDictation dictation = WebDriveDictation.Of(xmlFile);
                            dictation.Delete(client);
                            foreach (string fileName in dictation.LocalFiles())
                            {
                                File.Delete(Path.Combine(dictation.LocalFolder, fileName));
                                deleted.Add(Path.Combine(dictation.LocalFolder, fileName));
                            }
                        }
                    }
                }
                operation = _view.IsAborting ? RefreshFolderOperation.Interrupted : RefreshFolderOperation.Completed;
            }
            catch (Exception ex)
            {
                _view.HandleException(ex);
            }
            return new RefreshFolderResultWithOperation
            {
                Result = new RefreshFolderResult { FolderID = folder.FolderId, DownloadedFiles = downloaded.ToArray(), DeletedFiles = deleted.ToArray() },
                Operation = operation,
            };
        }
    }

    public enum RefreshFolderOperation
    {
        Completed,
        Interrupted,
    }

    /// <summary>What a folder refresh changed locally.</summary>
    public class RefreshFolderResult
    {
        public Guid FolderID { get; set; }

        public string[] DownloadedFiles { get; set; }

        public string[] DeletedFiles { get; set; }
    }

    public class RefreshFolderResultWithOperation
    {
        public RefreshFolderResult Result { get; set; }

        public RefreshFolderOperation Operation { get; set; }
    }
}
