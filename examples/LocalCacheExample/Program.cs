using System;
using System.IO;
using SpExec.WebDrive.LocalCache.Helpers;
using SpExec.WebDrive.LocalCache.Model;
using SpExec.WebDrive.LocalCache.Repositories;
using Zentevik.GALNENIA.SpeechExec.Core;

// Usage: LocalCacheExample.exe [cache folder]  (default: a new folder under the temp folder)
class Program
{
    static void Main(string[] args)
    {
        var folder = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "LocalCacheExample");
        ObjectFactory.RegisterInstance(new LocalCacheFolderPathProvider(folder));
        using (var repository = new LocalCacheRepository())
        {
            repository.Initialize();
            Console.WriteLine("Database: " + new LocalCacheFolderPathProvider(folder).GetLocalCacheDbFilePath());

            var webFolder = Guid.NewGuid();
            var dictationId = Guid.NewGuid();
            var xml = new CacheItemInfo(dictationId, "Memo.dss.xml", "Letters", webFolder, 1);

            // Add: a new local file (operation New), then its upload is done.
            repository.AddCacheItemWithNewOperation(xml, new byte[] { 1, 1 }, false, false);
            repository.ExecuteCacheItemOperation(dictationId, new[] { xml });
            Console.WriteLine("Added:   " + Describe(repository.GetCacheItem(xml)));

            // Update: the file changed locally; the old state is kept until the upload is done.
            repository.SetUpdateOperation(xml,
                new CacheItemInfoWithHash("Memo.dss.xml", "Letters", webFolder, 1, new byte[] { 2, 2 }, dictationId), false);
            Console.WriteLine("Updated: " + Describe(repository.GetCacheItem(xml)) +
                              ", before update hash " + BitConverter.ToString(repository.GetOldCacheItemBeforeUpdate(dictationId).Hash));

            // Queue it for upload and query the queue back.
            repository.AddCacheItemOfDictationToUploadQueue(dictationId, "anna", DateTime.Now, 1, "example");
            foreach (var queued in repository.GetUploadQueueContent(1, "anna", null))
            {
                Console.WriteLine("Queued:  {0}\\{1} for {2} ({3})", queued.CacheItemInfo.Hierarchy,
                    queued.CacheItemInfo.FileName, queued.AccountName, queued.ExtraInfo);
            }
        }
    }

    static string Describe(CacheItemChangeInfo item)
    {
        return String.Format("{0}\\{1} hash {2} operation {3}", item.CacheItemInfoWithHash.Hierarchy,
            item.CacheItemInfoWithHash.FileName, BitConverter.ToString(item.CacheItemInfoWithHash.Hash),
            item.Operation?.ToString() ?? "none");
    }
}
