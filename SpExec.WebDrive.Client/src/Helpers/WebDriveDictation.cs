using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.ErrorHandling;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.Client.WebDriveServer;
using SpExec.WebDrive.LocalCache.Interfaces;
using SpExec.WebDrive.LocalCache.Model;
using SpExec.WebDrive.LocalCache.Repositories;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace SpExec.WebDrive.Client.Helpers
{
    /// <summary>
    /// A dictation of a local web folder - its audio file and the files named after it ("x.dss",
    /// "x.dss.xml", "x.dss.rtf") - and what the cloud operations do with it: fetch the server's
    /// version, queue and upload the local changes, check it out and in, delete it. The local
    /// cache records the server's version (hash) of each file and the changes not yet uploaded.
    /// </summary>
    internal class WebDriveDictation
    {
        private static ILocalCacheRepository Repository
        {
            get { return ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>(); }
        }

        public int SubscriptionId { get; private set; }

        public Guid FolderId { get; private set; }

        public string Hierarchy { get; private set; }

        public string LocalFolder { get; private set; }

        public string AudioFileName { get; private set; }

        /// <summary>The dictation of the path (audio or information file); null outside the web folders.</summary>
        public static WebDriveDictation Of(string dictationFilePath)
        {
            var utility = ObjectFactory.GetInstance<WebDriveUtility>();
            if (!utility.IsWebDrivePath(dictationFilePath))
            {
                return null;
            }
            string audioFilePath = Path.GetFullPath(utility.GetAudioFileNameForDictation(dictationFilePath));
            int subscriptionId = utility.GetSubscriptionId(audioFilePath);
            Guid folderId = utility.GetWebfolderId(audioFilePath);
            return new WebDriveDictation
            {
                SubscriptionId = subscriptionId,
                FolderId = folderId,
                Hierarchy = utility.ConstructSubfolderHierarchy(subscriptionId, folderId, audioFilePath),
                LocalFolder = Path.GetDirectoryName(audioFilePath),
                AudioFileName = Path.GetFileName(audioFilePath),
            };
        }

        /// <summary>The connected service client; connects first when offline.</summary>
        public static WebDriveServiceClient Connect()
        {
            var connectionManager = ObjectFactory.GetInstance<ConnectionManager>();
            connectionManager.Connect();
            return connectionManager.Client;
        }

        /// <summary>
        /// Runs the operation on the dictation of the path with the connected client; a path
        /// outside the web folders needs none. An error is reported through the view and gives false.
        /// </summary>
        public static bool Perform(IWebDriveViewBase view, string dictationFilePath, Action<WebDriveDictation, WebDriveServiceClient> operation, bool connect = true)
        {
            WebDriveDictation dictation = Of(dictationFilePath);
            if (dictation == null)
            {
                return true;
            }
            try
            {
                operation(dictation, connect ? Connect() : null);
                return true;
            }
            catch (Exception ex)
            {
                view.HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// Signs in when one of the paths is a cloud dictation and the client is offline. A failure
        /// is reported through the view unless the error handling is quiet or silent.
        /// </summary>
        public static bool TryLogin(IWebDriveViewBase view, string[] dictationFilePaths, ErrorHandlingType errorHandlingType)
        {
            if (!ObjectFactory.GetInstance<WebDriveUtility>().IsAnyWebDrivePath(dictationFilePaths))
            {
                return true;
            }
            try
            {
                Connect();
                return true;
            }
            catch (Exception ex)
            {
                Zentevik.GALNENIA.SpeechExec.Trace.LogError(ex);
                if (errorHandlingType != ErrorHandlingType.Quiet && errorHandlingType != ErrorHandlingType.SilentErrorCallback)
                {
                    view.HandleException(ex);
                }
                return false;
            }
        }

        public static string Hex(byte[] hash)
        {
            return hash == null ? null : BitConverter.ToString(hash).Replace("-", "");
        }

        private static byte[] Bytes(string hex)
        {
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }

        /// <summary>True when the server refused because it holds no such folder or file.</summary>
        public static bool IsNotFound(Exception ex)
        {
            return HasStatus(ex, 404);
        }

        /// <summary>True when the server refused because another user has the dictation checked out.</summary>
        public static bool IsCheckedOutByOther(Exception ex)
        {
            return HasStatus(ex, 409);
        }

        private static bool HasStatus(Exception ex, int status)
        {
            var fault = ex as FaultException<GenericFaultDetail>;
            var refused = fault == null ? null : fault.Detail.Exception as WebDriveServerRefusedException;
            return refused != null && refused.Status == status;
        }

        /// <summary>The audio file or a file named after it with one more extension that is no media extension.</summary>
        public bool IsFileOfDictation(string fileName)
        {
            if (String.Equals(fileName, AudioFileName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            if (!fileName.StartsWith(AudioFileName + ".", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            string extension = fileName.Substring(AudioFileName.Length);
            return extension.Count(c => c == '.') == 1 && !extension.fileHasMediaExtension();
        }

        public string[] LocalFiles()
        {
            return Directory.Exists(LocalFolder)
                ? Directory.GetFiles(LocalFolder).Select(Path.GetFileName).Where(IsFileOfDictation).ToArray()
                : new string[0];
        }

        /// <summary>The dictation's files on the server, from the folder's listing when one is given.</summary>
        public WebDriveFile[] ServerFiles(WebDriveServiceClient client, WebDriveFile[] folderFiles = null)
        {
            return (folderFiles ?? client.GetFiles(FolderId)).Where(f => String.Equals(f.Hierarchy, Hierarchy, StringComparison.OrdinalIgnoreCase) && IsFileOfDictation(f.Name)).ToArray();
        }

        public CacheItem[] CachedFiles()
        {
            return Repository.GetCacheItemsForFolder(SubscriptionId, FolderId)
                .Where(i => String.Equals(i.Hierarchy ?? "", Hierarchy, StringComparison.OrdinalIgnoreCase) && IsFileOfDictation(i.FileName)).ToArray();
        }

        private CacheItemInfo Info(Guid dictationId, string fileName)
        {
            return new CacheItemInfo(dictationId, fileName, Hierarchy, FolderId, SubscriptionId);
        }

        private static CacheItem Find(IEnumerable<CacheItem> items, string fileName)
        {
            return items.FirstOrDefault(i => String.Equals(i.FileName, fileName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Fetches the files that the server holds in another version than the cache knows, but
        /// none changed here and not uploaded yet; without includingAudio an audio file not here
        /// stays on the server. A caller that listed the folder hands the listing on. Returns the
        /// local paths written.
        /// </summary>
        public string[] Download(WebDriveServiceClient client, bool includingAudio, WebDriveFile[] folderFiles = null)
        {
            var written = new List<string>();
            CacheItem[] cached = CachedFiles();
            foreach (WebDriveFile file in ServerFiles(client, folderFiles))
            {
                CacheItem item = Find(cached, file.Name);
                string localPath = Path.Combine(LocalFolder, file.Name);
                if ((item != null && item.Operation != null)
                    || (!includingAudio && String.Equals(file.Name, AudioFileName, StringComparison.OrdinalIgnoreCase) && !File.Exists(localPath))
                    || (item != null && File.Exists(localPath) && Hex(item.Hash) == file.Hash))
                {
                    continue;
                }
                byte[] content = client.Download(FolderId, Hierarchy, file.Name);
                CacheItemInfo info = Info(item != null ? item.DictationId : Guid.NewGuid(), file.Name);
                Repository.StartAddOrUpdateCacheItemIfItHasNoOperation(info);
                Directory.CreateDirectory(LocalFolder);
                File.WriteAllBytes(localPath, content);
                Repository.FinishAddOrUpdateCacheItem(info, Bytes(file.Hash));
                written.Add(localPath);
            }
            return written.ToArray();
        }

        /// <summary>
        /// Records the local changes in the cache - new files New, changed ones Update, files gone
        /// Delete - and puts the dictation (its information file's entry) in the upload queue.
        /// </summary>
        public void Queue(string accountName)
        {
            CacheItem[] cached = CachedFiles();
            string[] localFiles = LocalFiles();
            foreach (string fileName in localFiles)
            {
                byte[] hash = Bytes(WebDriveServiceClient.HashOf(File.ReadAllBytes(Path.Combine(LocalFolder, fileName))));
                CacheItem item = Find(cached, fileName);
                if (item == null)
                {
                    Repository.AddCacheItemWithNewOperation(Info(Guid.NewGuid(), fileName), hash, false, false);
                }
                else if (Hex(item.Hash) != Hex(hash))
                {
                    if (item.Operation == (byte)CacheItemOperation.Update)
                    {
                        Repository.UpdateHashOfPendingCacheItem(Info(item.DictationId, fileName), hash);
                    }
                    else
                    {
                        Repository.SetUpdateOperation(Info(item.DictationId, fileName), new CacheItemInfoWithHash(fileName, Hierarchy, FolderId, SubscriptionId, hash, item.DictationId), false);
                    }
                }
            }
            foreach (CacheItem item in cached.Where(i => !localFiles.Contains(i.FileName, StringComparer.OrdinalIgnoreCase) && i.Operation != (byte)CacheItemOperation.Delete))
            {
                Repository.SetDeleteOperation(Info(item.DictationId, item.FileName));
            }
            CacheItem entry = CachedFiles().OrderBy(i => i.FileName.EndsWith(ExtensionConstants.XML_FILE_EXTENSION, StringComparison.OrdinalIgnoreCase) ? 0 : 1).FirstOrDefault();
            if (entry != null)
            {
                Repository.AddCacheItemOfDictationToUploadQueue(entry.DictationId, accountName, DateTime.Now, 0, null);
            }
        }

        /// <summary>
        /// Uploads the files that differ from the server's (the audio file only with includingAudio
        /// or when the server has none), deletes on the server the files gone here, records the
        /// server's state in the cache and takes the dictation out of the upload queue.
        /// </summary>
        public void Upload(WebDriveServiceClient client, bool includingAudio)
        {
            WebDriveFile[] serverFiles = ServerFiles(client);
            CacheItem[] cached = CachedFiles();
            string[] localFiles = LocalFiles();
            foreach (string fileName in localFiles)
            {
                byte[] content = File.ReadAllBytes(Path.Combine(LocalFolder, fileName));
                string hash = WebDriveServiceClient.HashOf(content);
                CacheItem item = Find(cached, fileName);
                WebDriveFile onServer = serverFiles.FirstOrDefault(f => String.Equals(f.Name, fileName, StringComparison.OrdinalIgnoreCase));
                if (onServer == null || onServer.Hash != hash)
                {
                    if (!includingAudio && onServer != null && String.Equals(fileName, AudioFileName, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    client.Upload(FolderId, Hierarchy, fileName, content);
                }
                Record(item, fileName, hash);
            }
            foreach (CacheItem item in cached.Where(i => !localFiles.Contains(i.FileName, StringComparer.OrdinalIgnoreCase)))
            {
                DeleteOnServer(client, item.FileName);
                Repository.DeleteCacheItem(item.DictationId, Info(item.DictationId, item.FileName));
            }
            foreach (CacheItem item in CachedFiles())
            {
                Repository.RemoveCacheItemOfDictationFromUploadQueue(item.DictationId);
            }
        }

        /// <summary>The cache takes the server's version of the file as the one here.</summary>
        private void Record(CacheItem item, string fileName, string hash)
        {
            CacheItemInfo info = Info(item != null ? item.DictationId : Guid.NewGuid(), fileName);
            if (item != null && item.Operation != null)
            {
                if (item.Operation == (byte)CacheItemOperation.Update)
                {
                    Repository.UpdateHashOfPendingCacheItem(info, Bytes(hash));
                }
                else
                {
                    Repository.SetUpdateOperation(info, new CacheItemInfoWithHash(fileName, Hierarchy, FolderId, SubscriptionId, Bytes(hash), info.DictationId), false);
                }
                Repository.ExecuteCacheItemOperation(info.DictationId, new[] { info });
            }
            else if (item == null || Hex(item.Hash) != hash)
            {
                Repository.StartAddOrUpdateCacheItemIfItHasNoOperation(info);
                Repository.FinishAddOrUpdateCacheItem(info, Bytes(hash));
            }
        }

        private void DeleteOnServer(WebDriveServiceClient client, string fileName)
        {
            try
            {
                client.Delete(FolderId, Hierarchy, fileName);
            }
            catch (Exception ex) when (IsNotFound(ex))
            {
                // The server has it no more.
            }
        }

        /// <summary>Deletes the dictation's files on the server and in the cache (not here).</summary>
        public void Delete(WebDriveServiceClient client)
        {
            foreach (WebDriveFile file in ServerFiles(client))
            {
                DeleteOnServer(client, file.Name);
            }
            foreach (CacheItem item in CachedFiles())
            {
                Repository.DeleteCacheItem(item.DictationId, Info(item.DictationId, item.FileName));
            }
        }

        /// <summary>Checks the dictation's files out on the server; refused when another user has them.</summary>
        public void CheckOut(WebDriveServiceClient client)
        {
            foreach (WebDriveFile file in ServerFiles(client))
            {
                client.CheckOut(FolderId, Hierarchy, file.Name);
            }
        }

        public void CheckIn(WebDriveServiceClient client)
        {
            foreach (WebDriveFile file in ServerFiles(client))
            {
                client.CheckIn(FolderId, Hierarchy, file.Name);
            }
        }

        /// <summary>
        /// Renames the dictation's files here, on the server and in the cache to the new audio
        /// file name (same folder); returns the new audio file's path.
        /// </summary>
        public string Rename(WebDriveServiceClient client, string newAudioFileName)
        {
            Func<string, string> newName = name => newAudioFileName + name.Substring(AudioFileName.Length);
            foreach (string fileName in LocalFiles())
            {
                File.Move(Path.Combine(LocalFolder, fileName), Path.Combine(LocalFolder, newName(fileName)));
            }
            foreach (WebDriveFile file in ServerFiles(client))
            {
                client.Rename(FolderId, Hierarchy, file.Name, newName(file.Name));
            }
            foreach (CacheItem item in CachedFiles())
            {
                Repository.DeleteCacheItem(item.DictationId, Info(item.DictationId, item.FileName));
                if (item.Operation == null)
                {
                    CacheItemInfo info = Info(item.DictationId, newName(item.FileName));
                    Repository.StartAddOrUpdateCacheItemIfItHasNoOperation(info);
                    Repository.FinishAddOrUpdateCacheItem(info, item.Hash);
                }
            }
            return Path.Combine(LocalFolder, newAudioFileName);
        }
    }
}
