using System;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Counts of the active grid for the status bar: all and selected dictations with their
    /// total lengths, and the number of priority dictations.
    /// </summary>
    internal struct ActiveGridDictationsInfo
    {
        internal bool IsInfoValid;
        internal int RowCount;
        internal int SelectedRowCount;
        internal int PriorityDictationCount;
        internal TimeSpan LengthOfAllDictations;
        internal TimeSpan LengthOfSelectedDictations;
    }
}
