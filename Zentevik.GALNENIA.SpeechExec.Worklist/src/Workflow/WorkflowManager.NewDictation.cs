using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Workflow
{
    public static partial class WorkflowManager
    {
        /// <summary>
        /// Creates a new dictation with recording (with speech recognition when asked, with the
        /// scanned barcode when given).
        /// </summary>
        /// <returns>The state the new dictation ended in.</returns>
        internal static enDictationState createNewDictation(bool withRecognition, BarcodeScanArgs barcodeScanArgs = null)
        {
            Trace.LogEnter("WorkflowManager", "createNewDictation", "{0}", withRecognition);
            return createNewDictationInner(withRecognition, barcodeScanArgs);
        }
    }
}
