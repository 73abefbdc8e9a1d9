using System;
using SpExec.WebDrive.LocalCache.Model;

namespace SpExec.WebDrive.LocalCache.Exceptions {
    /// <summary>
    /// No cache row matches the given item (the item is null when it is not known).
    /// </summary>
    public class CacheItemNotFoundException : Exception {
        public CacheItemNotFoundException()
            : this(null) {
        }

        public CacheItemNotFoundException(CacheItemInfoWithoutId cacheItemInfo)
            : base("Cache item not found: " + cacheItemInfo) {
            CacheItemInfo = cacheItemInfo;
        }

        public CacheItemInfoWithoutId CacheItemInfo { get; private set; }
    }

    /// <summary>
    /// A repository member was called before Initialize.
    /// </summary>
    public class LocalCacheRepositoryNotInitializedException : Exception {
        public LocalCacheRepositoryNotInitializedException()
            : base("The local cache repository has not been initialized.") {
        }
    }

    /// <summary>
    /// Initialize could not provide a database file.
    /// </summary>
    public class LocalCacheRepositoryInitializationException : Exception {
        public LocalCacheRepositoryInitializationException(string message, Exception innerException)
            : base(message, innerException) {
        }
    }
}
