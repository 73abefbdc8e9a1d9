using System.Collections.Generic;
using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Fills a document template: loads its text, replaces the "[PropertyID]" placeholders with the
    /// dictation's values (or any text with another) and saves it.
    /// </summary>
    internal class TernManager
    {
        private static TernManager m_instance;
        private string m_text = "";

        internal static TernManager I
        {
            get { return m_instance ?? (m_instance = new TernManager()); }
        }

        internal void LoadFile(string fileSpec)
        {
            m_text = File.ReadAllText(fileSpec);
        }

        internal void Replace(string oldText, string newText)
        {
            m_text = m_text.Replace(oldText, newText);
        }

        internal void MassReplace(IDictionary<string, string> values)
        {
            foreach (KeyValuePair<string, string> pair in values)
            {
                Replace("[" + pair.Key + "]", pair.Value);
            }
        }

        internal void SaveFile(string fileSpec)
        {
            File.WriteAllText(fileSpec, m_text);
        }
    }
}
