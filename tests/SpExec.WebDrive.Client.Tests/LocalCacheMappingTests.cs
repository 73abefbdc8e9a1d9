/*
 * Tests how LocalCacheMapping indexes the cache items of one web folder by local path. Items are
 * written straight into a LocalCacheRepository under subscription 3, and FolderUtility makes the
 * temporary folder the local root of that web folder. Each expected path is therefore that root
 * joined with the item's hierarchy and file name.
 */
using System;
using System.IO;
using System.Linq;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.Helpers;
using SpExec.WebDrive.LocalCache.Helpers;
using SpExec.WebDrive.LocalCache.Interfaces;
using SpExec.WebDrive.LocalCache.Model;
using SpExec.WebDrive.LocalCache.Repositories;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace SpExec.WebDrive.Client.Tests
{
    /// <summary>
    /// LocalCacheMapping over a LocalCacheRepository in a temporary folder.
    /// </summary>
    [Collection("ObjectFactory")]
    public class LocalCacheMappingTests : IDisposable
    {
        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "lcm" + Guid.NewGuid().ToString("N"));
        private readonly Guid _Folder = Guid.NewGuid();
        private readonly LocalCacheRepository _Repo;

        /// <summary>The web folder's local folder is the test folder.</summary>
        private class FolderUtility : WebDriveUtility
        {
            /// <summary>
            /// Returned for any subscription and folder id.
            /// </summary>
            public string Root;
            public override string GetLocalPathForWebfolderId(int subscriptionId, Guid webfolderId) => Root;
        }

        public LocalCacheMappingTests()
        {
            ObjectFactory.RegisterInstance(new LocalCacheFolderPathProvider(Path.Combine(_Dir, "cache")));
            ObjectFactory.RegisterInstance<WebDriveUtility>(new FolderUtility { Root = _Dir });
            _Repo = new LocalCacheRepository();
            _Repo.Initialize();
            ObjectFactory.RegisterInstance<ILocalCacheRepository>(_Repo);
        }

        public void Dispose()
        {
            ObjectFactory.UnregisterInstance(typeof(ILocalCacheRepository));
            _Repo.Dispose();
            Directory.Delete(_Dir, true);
        }

        private void AddFile(string name, string hierarchy)
        {
            // The last argument is the subscription id, matching the 3 passed to FillMapping and
            // GetItem.
            var info = new CacheItemInfo(Guid.NewGuid(), name, hierarchy, _Folder, 3);
            // The repository records an item through this start and finish pair; finishing with
            // one byte of content completes the add.
            _Repo.StartAddOrUpdateCacheItemIfItHasNoOperation(info);
            _Repo.FinishAddOrUpdateCacheItem(info, new byte[] { 1 });
        }

        [Fact]
        public void FillMapping_MapsXmlFilesBySubfolder_AndPurgesDuplicates()
        {
            // The hierarchy is a backslash-separated subfolder path, so A\\B maps to A/B below the
            // root and an empty hierarchy to the root itself.
            AddFile("Memo.dss.xml", "A\\B");
            AddFile("Memo.dss", "A\\B");
            AddFile("Top.dss.xml", "");
            AddFile("Dup.dss.xml", "A");
            AddFile("DUP.dss.xml", "A");

            var mapping = new LocalCacheMapping();
            mapping.FillMapping(3, _Folder);

            // The lookup ignores case: the upper-case path still finds Memo.dss.xml.
            Assert.Equal("Memo.dss.xml", mapping.GetItem(3, _Folder, Path.Combine(_Dir, "A", "B", "MEMO.DSS.XML")).FileName);
            Assert.Equal("Top.dss.xml", mapping.GetItem(3, _Folder, Path.Combine(_Dir, "Top.dss.xml")).FileName);
            // The same name in a different subfolder does not match.
            Assert.Null(mapping.GetItem(3, _Folder, Path.Combine(_Dir, "Memo.dss.xml")));
            // Only .xml property files are mapped, so the audio file Memo.dss is not found.
            Assert.Null(mapping.GetItem(3, _Folder, Path.Combine(_Dir, "A", "B", "Memo.dss")));
            // Two items in the same subfolder whose names differ only in case count as duplicates:
            // neither is mapped, and FillMapping removes both from the repository.
            Assert.Null(mapping.GetItem(3, _Folder, Path.Combine(_Dir, "A", "Dup.dss.xml")));
            // A null path returns null rather than throwing.
            Assert.Null(mapping.GetItem(3, _Folder, null));
            Assert.DoesNotContain(_Repo.GetCacheItemsForFolder(3, _Folder), i => i.FileName.StartsWith("Dup", StringComparison.OrdinalIgnoreCase));
        }
    }
}
