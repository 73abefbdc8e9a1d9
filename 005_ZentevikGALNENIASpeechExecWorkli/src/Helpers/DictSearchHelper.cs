using System;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// The search panel of the dictation list: one at a time, null while none is open. The panel
    /// belongs to the search job (W19) and is not written yet.
    /// </summary>
    internal static class DictSearchHelper
    {
        internal static Form SearchPanel { get; private set; }

        internal static void InitializeSearchPanel()
        {
            throw new NotImplementedException("W19: search panel");
        }
    }
}
