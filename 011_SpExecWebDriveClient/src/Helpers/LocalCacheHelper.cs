using System;
using System.IO;
using System.Linq;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.LocalCache.Model;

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

        public CacheItemStateInUploadQueue GetCacheItemStateInUploadQueue(string dictationFilePath, IWebDriveViewBase view)
        {
            throw new NotImplementedException("W17: the upload queue is not joined yet.");
        }
    }
}
