using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;

namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    /// <summary>
    /// The dictations of folders and the properties last read of them, so that a folder is not read
    /// again for every question; file system events keep it current while they are enabled.
    /// </summary>
    public class DictationPropertyController
    {
        private static readonly string[] DictationExtensions = { ".dss", ".ds2", ".dra" };

        private readonly Func<DictationPropertyConfiguration> m_configuration;
        private readonly Dictionary<string, IDictationProperty> m_cache = new Dictionary<string, IDictationProperty>(StringComparer.OrdinalIgnoreCase);

        public DictationPropertyController(Func<DictationPropertyConfiguration> configuration)
        {
            m_configuration = configuration;
        }

        public bool FileSystemEventsEnabled { get; set; } = true;

        public DictationPropertyConfiguration Configuration
        {
            get { return m_configuration(); }
        }

        /// <summary>
        /// The cached properties of the dictation, read (and cached) when not yet known.
        /// </summary>
        public IDictationProperty GetDictationProperty(string dictFileSpec)
        {
            IDictationProperty dict;
            string key = dictFileSpec.EndsWith(DictationProperty.XML_EXTENSION, StringComparison.OrdinalIgnoreCase) ? dictFileSpec.Substring(0, dictFileSpec.Length - DictationProperty.XML_EXTENSION.Length) : dictFileSpec;
            if (!m_cache.TryGetValue(key, out dict))
            {
                dict = new DictationProperty(dictFileSpec, Configuration);
                SaveFileToCache(dict);
            }
            return dict;
        }

        public void SaveFileToCache(IDictationProperty dict)
        {
            m_cache[dict.DictationFileName] = dict;
        }

        public void DeleteFileFromCache(string dictFileSpec)
        {
            m_cache.Remove(dictFileSpec);
        }

        /// <summary>
        /// The dictation audio files of the folder (with subfolders when recursive; only those that
        /// have a properties file when asked).
        /// </summary>
        public string[] GetDictationPaths(string path, bool recursive, bool withPropertiesOnly)
        {
            if (!Directory.Exists(path))
            {
                return new string[0];
            }
            return Directory.GetFiles(path, "*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
                .Where(f => DictationExtensions.Contains(Path.GetExtension(f).ToLowerInvariant()) || f.fileHasMediaExtension())
                .Where(f => !withPropertiesOnly || File.Exists(f + DictationProperty.XML_EXTENSION))
                .ToArray();
        }

        /// <summary>
        /// Reads the properties of all dictations of the folder (and caches them).
        /// </summary>
        public void GetDictationPropertiesOfAllFiles(string path, out IDictationProperty[] properties)
        {
            properties = GetDictationPaths(path, false, false).Select(f => (IDictationProperty)new DictationProperty(f, Configuration)).ToArray();
            foreach (IDictationProperty dict in properties)
            {
                SaveFileToCache(dict);
            }
        }
    }
}
