using System;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// One entry of an error or result list: what it is about, a short and a full description;
    /// each entry has its own key.
    /// </summary>
    public class LogItem
    {
        public string ItemKey { get; } = Guid.NewGuid().ToString("N");

        public string ItemName { get; set; }

        public string Description { get; set; }

        private string m_fullDescription;

        /// <summary>The full text; the description when none was given.</summary>
        public string FullDescription
        {
            get { return m_fullDescription ?? Description; }
            set { m_fullDescription = value; }
        }
    }
}
