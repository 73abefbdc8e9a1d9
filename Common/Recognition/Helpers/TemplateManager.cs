using System;
using System.IO;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Helpers
{
    /// <summary>
    /// Finds the document template set for an author and worktype.
    /// </summary>
    public class TemplateManager
    {
        private static readonly TemplateManager _instance = new TemplateManager();

        public static TemplateManager I
        {
            get { return _instance; }
        }

        /// <summary>The folder of the templates, named "author_worktype.ext" or "author.ext".</summary>
        public string TemplateFolder
        {
            get { return Path.Combine(SpeechExecEnvironment.I.UserDataDirectory ?? string.Empty, "Templates"); }
        }

        /// <summary>
        /// The template of the author and worktype, else the author's; online recognition takes
        /// RTF templates only. Null when there is none.
        /// </summary>
        public string GetTemplatePath(string author, string worktype, bool forOnlineRecognition)
        {
            if (string.IsNullOrEmpty(author) || !Directory.Exists(TemplateFolder))
            {
                return null;
            }
            foreach (string name in new[] { author + "_" + worktype, author })
            {
                string path = Directory.GetFiles(TemplateFolder, name + ".*").OrderBy(p => p)
                    .FirstOrDefault(p => Path.GetFileNameWithoutExtension(p).Equals(name, StringComparison.OrdinalIgnoreCase)
                        && (!forOnlineRecognition || Path.GetExtension(p).Equals(".rtf", StringComparison.OrdinalIgnoreCase)));
                if (path != null)
                {
                    return path;
                }
            }
            return null;
        }
    }
}
