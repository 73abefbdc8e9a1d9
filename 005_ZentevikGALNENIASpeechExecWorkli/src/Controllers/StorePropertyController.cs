using System;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Keeps the editable properties of the last dictation, when the user wants new dictations to
    /// start with them (job W7).
    /// </summary>
    internal class StorePropertyController
    {
        private static StorePropertyController m_instance;

        internal static StorePropertyController I
        {
            get { return m_instance ?? (m_instance = new StorePropertyController()); }
        }

        internal void InitializePropertiesFromSavedData(IDictationProperty dict) { throw new NotImplementedException(); }

        internal void SaveEditablePropertiesIfEnabled(IDictationProperty dict) { throw new NotImplementedException(); }
    }
}
