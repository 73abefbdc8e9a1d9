/*
 * Collects dictation file paths into one list per folder, with folder names matched ignoring case,
 * and enumerates every file one folder's list after another.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>Dictation files grouped by their folder; enumerates all files, folder by folder.</summary>
    internal class FilesByFolderCollection : IEnumerable<string>
    {
        /// <summary>
        /// Folders are compared ordinally ignoring case, so "C:\Dict" and "c:\dict" share one list.
        /// </summary>
        private readonly Dictionary<string, List<string>> m_FilesByFolder = new Dictionary<string, List<string>>(System.StringComparer.OrdinalIgnoreCase);

        internal void Add(string fileSpec)
        {
            // A root path such as "C:\" has no directory name (null), so it is filed under the
            // empty key.
            string folder = Path.GetDirectoryName(fileSpec) ?? "";
            List<string> files;
            if (!m_FilesByFolder.TryGetValue(folder, out files))
            {
                m_FilesByFolder[folder] = files = new List<string>();
            }
            // Duplicates are kept, so a path added twice is enumerated twice.
            files.Add(fileSpec);
        }

        public IEnumerator<string> GetEnumerator()
        {
            // Within a folder, files come in the order they were added.
            return m_FilesByFolder.Values.SelectMany(files => files).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
