using System;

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

        public string GetTemplatePath(string author, string worktype, bool forOnlineRecognition)
        {
            throw new NotImplementedException("W16: the author/worktype template table is not part of this build yet.");
        }
    }
}
