using System;
using System.IO;
using System.Linq;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.LocalCache.Interfaces;
using SpExec.WebDrive.LocalCache.Model;
using SpExec.WebDrive.LocalCache.Repositories;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace SpExec.WebDrive.Client.Helpers
{
    /// <summary>
    /// Housekeeping of the local copies of the web folders.
    /// </summary>
    public class LocalCacheHelper
    {
        /// <summary>
        /// Deletes the subfolder (a backslash-joined hierarchy below the web folder's local
        /// folder) when it holds nothing, then each emptied parent up to the web folder.
        /// </summary>
        public void DeleteSubfolderIfEmpty(string localPath, string subfolderHierarchy)
        {
            var parts = subfolderHierarchy.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            for (int count = parts.Length; count > 0; count--)
            {
                var folder = Path.Combine(new[] { localPath }.Concat(parts.Take(count)).ToArray());
                if (!Directory.Exists(folder) || Directory.EnumerateFileSystemEntries(folder).Any())
                {
                    return;
                }
                Directory.Delete(folder);
            }
        }

        /// <summary>
        /// Where the cloud dictation stands in the upload queue (its queue entry is on one of its
        /// files); a dictation outside the web folders is in none.
        /// </summary>
        public CacheItemStateInUploadQueue GetCacheItemStateInUploadQueue(string dictationFilePath, IWebDriveViewBase view)
        {
            WebDriveDictation dictation = WebDriveDictation.Of(dictationFilePath);
            if (dictation == null)
            {
                return CacheItemStateInUploadQueue.NotInQueue;
            }
            var repository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();
            return dictation.CachedFiles()
                .Select(item => repository.GetCacheItemStateInUploadQueue(new CacheItemInfo(item.DictationId, item.FileName, item.Hierarchy, item.WebDriveFolderId, item.SubscriptionId)))
                .FirstOrDefault(state => state != CacheItemStateInUploadQueue.NotInQueue);
        }
    }
}
